namespace Prironor.Api.H5Link
{
    /// <summary>
    /// Detail tag of the link's log lines.
    /// </summary>
    internal static class StdEnum
    {
        public const string DebugType = "H5Link";
    }
}
