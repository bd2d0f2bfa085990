/*
 * Carries a failed request's numeric key, entrust key and error text.
 */
namespace SELLAFEN
{
    public class ErrorResponse
    {
        public int RequestKey { get; set; }

        public string EntrustKey { get; set; }

        public string ErrorInfo { get; set; }
    }
}
