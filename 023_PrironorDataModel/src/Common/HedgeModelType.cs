namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Char codes; no member uses '3', and Covered is '4'.
    /// </summary>
    public enum HedgeModelType
    {
        None = '0',
        Hedge = '1',
        HedgeArbitrage = '2',
        Covered = '4',
    }
}
