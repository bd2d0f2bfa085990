/*
 * Carries a response's error code, message and finish flag to request tracking.
 */
namespace Prironor.Business.Core.Services.Detail
{
    public class ResponseInfo
    {
        public int ErrorNo;
        public string ErrorInfo;
        public bool isFinish;
    }
}
