/*
 * Builds the display form of an alignment command. It sets only the strategy name, the account
 * display name and the hedging text.
 */
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;

namespace Prironor.Plugin.TradeCmd.Commands
{
    /// <summary>
    /// 对齐类型
    /// </summary>
    public class SyncCmd : ICmd 
    {
        public SyncCmd(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd)
            : base(tradeCmd)
        {
            this.StrategyName = ResourceUtility.LoadString("Strings.PlginTradecmd.Equality");
            // No try block here, so a lookup exception reaches the caller.
            UserBase user = ClientService.GetInstance().GetUserBaseByStrAcount(tradeCmd.AccountID);
            FundAccount = (user == null) ? tradeCmd.AccountID : user.BusiName;
            SpeculativeHedging = DataDictionary.GetInstance().GetDisp<char>(DataDictionary.DictNoHedgeType, tradeCmd.HedgeType);
        }
    }
}
