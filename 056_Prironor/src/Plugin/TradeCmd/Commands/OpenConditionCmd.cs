/*
 * Builds the display model for a condition-order command that places an order when a price is
 * touched. It resolves the account's display name and the hedge-type label from the command's own
 * fields. For trigger ID "00001" it decodes the trigger payload into a one-line tip. The tip
 * covers the price or price-type label, the tick offset, direction, open/close, amount and any
 * stop-loss/take-profit details. Any exception is logged as a warning, and the tip is then left
 * unset.
 */
using System;
using Prironor.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using Prironor.Common.Utilities;
using Prironor.Business.Cmd.Services.Proto;
using System.Runtime.CompilerServices;
using Prironor.Business.Core.Services;
namespace Prironor.Plugin.TradeCmd.Commands
{
    //条件单：价格触及时报单
    public class OpenConditionCmd : ICmd
    {
        /// <summary>
        /// The account comes from the command's AccountID, not from the trigger payload, and is
        /// resolved only when a trigger payload exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OpenConditionCmd(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd): base(tradeCmd) {
            StrategyName = ResourceUtility.LoadString("StrNameOpenCondition");
            try
            {
                if (tradeCmd.TriggerExtraParam != null)
                {
                  
                    var acct = ClientService.GetInstance().GetUserBaseByStrAcount(tradeCmd.AccountID, "");
                    this.FundAccount = acct == null ? tradeCmd.AccountID : acct.BusiName;
                    this.SpeculativeHedging = Prironor.DataModel.Common.DataDictionary.GetInstance().GetDisp<char>(Prironor.DataModel.Common.DataDictionary.DictNoHedgeType, tradeCmd.HedgeType);

                    string tip = "";
                   
                    // Only trigger ID "00001" adds text. Any other ID yields an empty tip.
                    if (tradeCmd.TriggerExtraParam != null && tradeCmd.TriggerID == "00001")
                    {
                        CommContidionModel trigger = CommContidionModel.Parser.ParseFrom(tradeCmd.TriggerExtraParam);
                        if (trigger != null)
                        {
                            ConditionComm.GetPriceTypeName(trigger.ContingentPriceType.ToStringUtf8()); 
                            string bsStr = Prironor.Common.Converters.EntrustConverter.GetBs(tradeCmd.EntrustBs);
                           
                            string kpStr = Prironor.Common.Converters.EntrustConverter.GetKp(tradeCmd.EntrustKp);
                            // An empty value maps to '\0'. The comparison below uses cPriceType,
                            // so an empty value is treated as not '0'.
                            char cPriceType = string.IsNullOrEmpty(trigger.FutuEntrustPriceType.ToStringUtf8()) ? '\0' : trigger.FutuEntrustPriceType.ToStringUtf8()[0];
                           
                            tip = tip + ResourceUtility.LoadString("纯期货（股指）下单（监察汪洋）") + ":";
                            tip = tip + ResourceUtility.LoadString("StrNameOpenCondition") + "  ";
                            // Any price type other than '0' shows a fixed label in place of a
                            // number. Only '0' shows the command's own entrust price.
                            if (cPriceType != '0')
                            {
                                tip = tip + ResourceUtility.LoadString("13202252") + ":" + ResourceUtility.LoadString("16116313");
                            }
                            else
                            {
                                tip = tip + ResourceUtility.LoadString("13202252") + ":" + tradeCmd.EntrustPrice;
                            }
                            // The tick offset is added only when positive, so zero or negative
                            // values leave it out.
                            if (trigger.PirceFloatTicks > 0) {
                                tip = tip + "  " + ResourceUtility.LoadString("WarningPriceType") + ":" 
                                    + trigger.PirceFloatTicks + "TickType";
                            }
                            tip = tip + bsStr + "  " + kpStr + "  " + tradeCmd.EntrustAmount + ResourceUtility.LoadString("接口化入参StrManual");
                            // An empty flag maps to '\0' the same way as the price type above.
                            // That counts as not '0', so an empty flag still enters the
                            // stop-loss/take-profit block.
                            char stopEntrustFlag = string.IsNullOrEmpty(trigger.StopEntrustFlag.ToStringUtf8()) ? '\0' : trigger.StopEntrustFlag.ToStringUtf8()[0];
                            if (stopEntrustFlag != '0')//止损止盈
                            {
                                tip += "  " + ResourceUtility.LoadString("16116360") + ":";
                              

                                // Names the condition type from the flag's character, then appends
                                // loss/profit details built from the trigger, the instrument code
                                // and the buy/sell direction.
                                tip +=  ConditionComm.GetConditionTypeName(stopEntrustFlag);
                                tip +=  "  " ;
                                tip += ResourceUtility.LoadString("16116561");
                                tip += ConditionComm.GetLossProfitInfo(trigger, tradeCmd.EntrustCode, tradeCmd.EntrustBs);
                            }
                        }
                       
                        
                    }
                    // Assigned only when the whole block completes, so any exception above leaves
                    // Tip at its prior value.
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
