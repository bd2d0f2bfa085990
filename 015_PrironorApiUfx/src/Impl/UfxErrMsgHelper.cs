/*
 * Rewrites a response's error text by looking up its error number in the ufxErrMsg pairs;
 * responses with error number zero stay unchanged.
 */
using System.IO.Compression;
using System.Linq;
using Prironor.Api;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Impl
{
    /// <summary>
    /// 上海ufx函数库 错误信息
    /// </summary>
    partial class UfxErrMsgHelper
    {
        public static void TranslateErrorMsg(IApiRsp rsp)
        {
            if (rsp.ErrorNo == 0) return;
            var errItem = ufxErrMsg.Where((value) => { if (value.Key != rsp.ErrorNo) return false; else return true; }).FirstOrDefault();
            // With no matching key, FirstOrDefault yields a default pair whose Value is null,
            // which marks an unknown number.
            if (errItem.Value == null)
            {
                // Unknown numbers keep their original text behind a prefix.
                rsp.ErrorInfo = "The Error Msg Not Translated yet: " + rsp.ErrorInfo;
                return;
            }
            rsp.ErrorInfo = errItem.Value;
        }
    }
}
