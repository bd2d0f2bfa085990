/*
 * Wraps a trade command as a TWAP strategy entry and decodes its protobuf extra parameters into
 * display fields. These are the fund account name, the hedge-type text, and a tip that summarizes
 * quantities, retry interval and the time window. A parse or lookup failure is logged as a
 * warning, and any fields not yet assigned are skipped.
 */
using Prironor.Log;
using System;
using HSUCF.WPF.MVVM;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.Business.Cmd.Services.Proto;

namespace Prironor.Plugin.TradeCmd.Commands
{
    public class TWAPCmd : ICmd
    {
        public TWAPCmd(DataModel.TradeCmd.TradeCmd tradeCmd)
            : base(tradeCmd)
        {
            this.StrategyName = "TWAP";

            try
            {
                // Without extra parameters only the strategy name is set here, and account, hedge
                // text and tip keep whatever the base constructor gave them.
                if (tradeCmd.ExtraParam != null)
                {
                    TwapOrderModelProto model =
                        TwapOrderModelProto.Parser.ParseFrom(tradeCmd.ExtraParam);
                    // When no user matches the account ID, the raw ID is shown instead of the
                    // business name.
                    var user = Prironor.Business.Core.Services.ClientService.GetInstance()
                        .GetUserBaseByStrAcount(tradeCmd.AccountID, "", '\0');
                    this.FundAccount = user == null ? tradeCmd.AccountID : user.BusiName;
                    this.SpeculativeHedging = DataDictionary.GetInstance().GetDisp(DataDictionary.DictNoHedgeType, tradeCmd.HedgeType);

                    // The tip is built as "label:value" pairs joined by ", ", for example a total
                    // of 100 and a per-order quantity of 10 give "<total>:100, <per>:10, ".
                    string tip = ResourceUtility.LoadString(StringResources.TotalQuantity) + ":" + model.OrderAmount
                          + ", ";
                    tip = tip + ResourceUtility.LoadString(StringResources.PerQuantity) + ":" +
                          model.OrderInterval
                          + ", ";
                    tip = tip + ResourceUtility.LoadString(StringResources.RejectRetryInterval) + ":" +
                          model.RetryInterval
                          + ", ";
                    // Start and end times are stored as longs and turned into DateTime by
                    // Util.LongToTime before formatting, and the last segment has no trailing
                    // separator.
                    tip = tip + ResourceUtility.LoadString(StringResources.OrderBeginTime) + ":" +
                          Util.LongToTime(model.StartTime)
                              .ToString("yyyy-MM-dd HH:mm:ss")
                          + ", ";
                    tip = tip + ResourceUtility.LoadString(StringResources.OrderEndTime) + ":" +
                          Util.LongToTime(model.EndTime)
                              .ToString("yyyy-MM-dd HH:mm:ss");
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
