namespace Prironor.Message
{
    /// <summary>
    /// Reply status codes that OptionAdapter compares a reply's text with.
    /// </summary>
    public static class Status
    {
        /// <summary>
        /// The withdraw was accepted: the reply's text of an accepted cancel (ErrorNo 0) is empty, as
        /// the trade APIs pass on the gateway's reply; a refused one carries the reason.
        /// </summary>
        public const string P000 = "";
    }
}
