/*
 * Adds an extension that keys an RspProduct by its fund account.
 */
namespace Prironor.DataModel.Rsponse
{
    public static class RspReqEntrustFieldEx
    {
        public static string GetUserKey(this RspProduct rsp)
        {
            return string.Format("{0}", rsp.FundAccount);
        }
    }
}
