namespace Prironor.Common.ResCode
{
    /// <summary>Error numbers of the UFX/command replies.</summary>
    public enum UfxResCode
    {
        NO_ERROR = 0,
    }
}
