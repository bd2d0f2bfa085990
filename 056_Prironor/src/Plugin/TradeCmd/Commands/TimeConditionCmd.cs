/*
 * Wraps a trade command as a time-condition order and builds its display fields from the trigger's
 * protobuf parameters. The tip is assembled only when the trigger ID is "TimeCondition". It lists
 * the trigger time, the price (the entrust price or market), optional float ticks, the converted
 * Bs and Kp values with the amount, and a stop section unless the stop flag is '0'. Exceptions are
 * logged as warnings rather than thrown.
 */
using Prironor.Log;
using System;
using Prironor.Common.Converters;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services.Proto;

namespace Prironor.Plugin.TradeCmd.Commands
{
    public class TimeConditionCmd : ICmd
    {
        public TimeConditionCmd(DataModel.TradeCmd.TradeCmd tradeCmd)
            : base(tradeCmd)
        {
            this.StrategyName = ResourceUtility.LoadString(StringResources.TimeConditionOrder);

            try
            {
                // Fund account and hedge text are filled whenever trigger parameters exist, even
                // when the trigger ID is not TimeCondition, in which case the tip is set to an
                // empty string.
                if (tradeCmd.TriggerExtraParam != null)
                {
                    var user = Prironor.Business.Core.Services.ClientService.GetInstance()
                        .GetUserBaseByStrAcount(tradeCmd.AccountID, "", '\0');
                    this.FundAccount = user == null ? tradeCmd.AccountID : user.BusiName;
                    this.SpeculativeHedging = DataDictionary.GetInstance().GetDisp(DataDictionary.DictNoHedgeType, tradeCmd.HedgeType);

                    string tip = "";
                    if (tradeCmd.TriggerExtraParam != null && tradeCmd.TriggerID == "TimeCondition")
                    {
                        CommContidionModel commModel =
                            CommContidionModel.Parser.ParseFrom(tradeCmd.TriggerExtraParam);
                        if (commModel != null)
                        {
                            string contingentPriceType =
                                ConditionComm.GetPriceTypeName(commModel.ContingentPriceType.ToStringUtf8());
                            string entrustDirection
                                = EntrustConverter.GetBs(tradeCmd.EntrustBs);
                            string op = EntrustConverter.GetKp(tradeCmd.EntrustKp);
                            // Each byte field is read as UTF-8 and only its first character is
                            // kept, so an empty field becomes '\0', which takes the market-price
                            // branch and enables the stop section below.
                            char chFutuEntrustPriceType = string.IsNullOrEmpty(commModel.FutuEntrustPriceType.ToStringUtf8()) ? '\0' : commModel.FutuEntrustPriceType.ToStringUtf8()[0];
                            char cFlag = string.IsNullOrEmpty(commModel.StopEntrustFlag.ToStringUtf8()) ? '\0' : commModel.StopEntrustFlag.ToStringUtf8()[0];

                            tip += ResourceUtility.LoadString(StringResources.Condition) + ": ";
                            tip += ResourceUtility.LoadString(StringResources.TimeCondition) + ": "
                                   + commModel.ContingentTime + ", ";
                            // Only price type '0' shows the command's own entrust price, and any
                            // other character, including '\0', is shown as the market-price label.
                            if (chFutuEntrustPriceType == '0')
                            {
                                tip += ResourceUtility.LoadString(StringResources.OrderPrice) + ": "
                                       + tradeCmd.EntrustPrice;
                            }
                            else
                            {
                                tip += ResourceUtility.LoadString(StringResources.OrderPrice) + ": "
                                       + ResourceUtility.LoadString(StringResources.MarketPrice);
                            }

                            // Float ticks are appended only when positive, so zero or negative
                            // values leave the price part unchanged.
                            if (commModel.PirceFloatTicks > 0)
                            {
                                tip += "," + ResourceUtility.LoadString(StringResources.TargetPriceFloatLabel)
                                       + ": " + commModel.PirceFloatTicks + ")";
                            }
                            // The direction is appended straight after the price or float part,
                            // and the amount is followed directly by the share label, for example
                            // 10 gives "10" plus that label.
                            tip += entrustDirection + "," + op + "," +
                                   tradeCmd.EntrustAmount +
                                   ResourceUtility.LoadString(StringResources.Share);
                            // The stop section names the condition type from the flag, then
                            // appends the ratio details that ConditionComm derives from the model,
                            // entrust code and Bs.
                            if (cFlag != '0') //止损 
                            {
                                tip += ", " + ResourceUtility.LoadString(StringResources.LossProfitOrder) + ": ";
                                tip += ConditionComm.GetConditionTypeName(cFlag) + ", ";
                                tip += ResourceUtility.LoadString(StringResources.EntrustProportion);
                                tip += ConditionComm.GetLossProfitInfo(commModel, tradeCmd.EntrustCode,
                                                                       tradeCmd.EntrustBs);
                            }

                        }
                    }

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
