namespace Prironor.DataModel.Hq.Rsponse
{
    /// <summary>
    /// None is 0, for instruments that are neither call nor put.
    /// </summary>
    public enum OptionType
    {
        None = 0,

        Call = 1,

        Put = 2,
    }
}
