/*
 * Reports whether contract code data is ready for the logged-in user's business type. A type whose
 * status is Init is ready at once. For the merged ALL type, every one of Futu, Secu, Spot and Gold
 * that has user entries must have finished loading. Any other case reports not ready.
 */
using Prironor.DataModel.Common;
using Prironor.Common.Config;
using Prironor.Business.Core.Services.Detail;
using Prironor.Persistence;
using Prironor.Common.Constants;
using Prironor.Log;
using HSUCF.WPF.Core;
using Prironor.Api.HQAPI;

namespace Prironor.Business.Core.Services
{
    public static class CodeInfoInitEx
    {
        public static bool CodeInfoInitCheck(this CodeInfoInit info)
        {
            if (info.GetCodeStatus(UserLoginMgr.GetInstance().BusiType) == CodeStatus.Init)
            {
                return true;
            }
            if (UserLoginMgr.GetInstance().BusiType == BusiType.ALL)//合并类型是在没有当前类型的合约数据的情况下进入的，避免卡顿
            {
                // The null-conditional makes a null user list compare as not equal to zero, so a
                // missing list still requires that type's finish flag; only an empty list skips
                // the check.
                if (UserLoginMgr.GetInstance().GetUserBase(BusiType.Futu)?.Count != 0 && !info.IsFutuCodeFinish)
                    return false;

                if (UserLoginMgr.GetInstance().GetUserBase(BusiType.Secu)?.Count != 0 && !info.IsSecuCodeFinish)
                    return false;

                if (UserLoginMgr.GetInstance().GetUserBase(BusiType.Spot)?.Count != 0 && !info.IsSoptCodeFinish)
                    return false;

                if (UserLoginMgr.GetInstance().GetUserBase(BusiType.Gold)?.Count != 0 && !info.IsGoldCodeFinish)
                    return false;

                return true;
            }
            return false;
        }
    }
}
