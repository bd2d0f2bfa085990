namespace Prironor.Common.Constants
{
    /// <summary>
    /// Return codes of the request methods (0 is success).
    /// </summary>
    public static class ErrorCodeType
    {
        public const int Success = 0;
    }
}
