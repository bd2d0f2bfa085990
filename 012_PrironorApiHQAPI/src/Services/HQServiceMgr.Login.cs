using System.Linq;
using Prironor.DataModel.Common;
using Prironor.Log;

namespace Prironor.Api.HQAPI.Services
{
    public partial class HQServiceMgr
    {
        /// <summary>
        /// Logs the user's quote connections in again after a (re)connect, before the
        /// subscriptions are sent again. Connections opened without a user have no login.
        /// </summary>
        private void LoginQuote(UserBase user)
        {
            if (user == null)
                return;
            foreach (var api in HqApiDic.Values.Where(a => a.User == user))
            {
                int ret = api.ReqLogin();
                NLogger.LogSysInfo($"行情登录：{api.Info.Key}, ret:{ret}", "HQServiceMgr.LoginQuote");
            }
        }
    }
}
