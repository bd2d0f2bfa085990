/*
 * Integer result codes for the trade API: zero means success, and one fixed negative code marks
 * calls that are not implemented.
 */
using System.Security;

namespace Prironor.Api.TradeApi.Api
{
    public static class ApiError
    {
        /// <summary>
        /// 没有错误
        /// </summary>
        public const int API_OK = 0;
        public const int API_NotImplemented = -841701;
    }
}
