namespace Prironor.Message
{
    /// <summary>
    /// Reply status codes that OptionAdapter compares a reply's text with.
    /// </summary>
    public static class Status
    {
        /// <summary>The withdraw was accepted.</summary>
        public const string P000 = "P000";
    }
}
