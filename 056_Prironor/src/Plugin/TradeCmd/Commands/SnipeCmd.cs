/*
 * Builds the display form of a snipe trade command. When extra parameters are present, it decodes
 * them as a protobuf snipe model, resolves the account display name and hedging text, and shows
 * the order percentage in Tip. Failures are logged as warnings.
 */
using Prironor.Log;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using System;

namespace Prironor.Plugin.TradeCmd.Commands
{
    /// <summary>
    /// 狙击
    /// </summary>
    public class SnipeCmd : ICmd
    {
        public SnipeCmd(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd)
            : base(tradeCmd)
        {
            this.StrategyName = ResourceUtility.LoadString("Strings.PlginTradecmd.SnipeCmd");
            try
            {
                // Without extra parameters, FundAccount, the hedging text and Tip are not set at
                // all.
                if ((tradeCmd.ExtraParam != null))
                {
                    SnipeOrderModelProto snipeOrderModel = SnipeOrderModelProto.Parser.ParseFrom(tradeCmd.ExtraParam);
                    UserBase user = ClientService.GetInstance().GetUserBaseByStrAcount(tradeCmd.AccountID);
                    FundAccount = (user == null) ? tradeCmd.AccountID : user.BusiName;
                    SpeculativeHedging = DataDictionary.GetInstance().GetDisp<char>(DataDictionary.DictNoHedgeType, tradeCmd.HedgeType);

                    // The tip is the snipe label, a colon and OrderPercent, e.g. "label:50" for a
                    // percent of 50.
                    string tip = ResourceUtility.LoadString("Strings.PlginTradecmd.Snipe") + ":" + snipeOrderModel.OrderPercent;
                    this.Tip = tip;
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysWarn(ex.Message, "");
            }
        }
    }
}
