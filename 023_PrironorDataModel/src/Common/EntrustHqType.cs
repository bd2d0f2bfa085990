namespace Prironor.DataModel.Common
{
    /// <summary>
    /// ClickQuote is 0 and is the default when unset.
    /// </summary>
    public enum EntrustHqType
    {
        ClickQuote = 0,
        DblClickQuote = 1,
        UpAndDown = 2,
    }
}
