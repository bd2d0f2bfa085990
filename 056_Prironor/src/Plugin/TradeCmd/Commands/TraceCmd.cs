/*
 * Builds a price-tracking command whose strategy name is a localized label. The tip describes the
 * first InsApiOrder inside an OrderModel parsed from ExtraParam: optional time and price indices,
 * the tracking direction, and optionally the track count and withdraw setting. Failures are logged
 * rather than thrown.
 */
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Common.Converters;
using System;
using Prironor.Log;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Prironor.DataModel;
using System.Windows.Interop;
using System.Windows.Ink;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.Common.Utilities;
using Google.Protobuf;

namespace Prironor.Plugin.TradeCmd.Commands
{
    /// <summary>
    /// BaseCmd
    /// </summary>
    public class TraceCmd : ICmd
    {
		 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		 
        public TraceCmd(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd)
            : base(tradeCmd) {
            StrategyName = ResourceUtility.LoadString("MT_TRACE_TRACE");
            try
            {
                if (tradeCmd.ExtraParam != null)
                {
                    // Only element 0 is used. An empty InsApiOrder list throws here and is caught,
                    // so Tip is never set.
                    InsApiOrderModel InsApiOrder = OrderModel.Parser.ParseFrom(tradeCmd.ExtraParam).InsApiOrder[0];
                    string tip = "";
                    //追价对象
                    if (InsApiOrder.IsEnableTimeIndex)
                    {
                        // Each enabled part ends with ", " so the next part can follow directly.
                        tip += ResourceUtility.LoadString("MT_PRICETYPE") + ":" + InsApiOrder.TimeIndex + ", ";//追价对象
                    }
                    if (InsApiOrder.IsEnablePriceIndex)
                    {
                        tip += ResourceUtility.LoadString("MT_PRICE") + ":" + InsApiOrder.PriceIndex + ", ";//价格指数
                    }
                    // The direction counts as positive only when TrackPriceType holds exactly the
                    // UTF-8 bytes of "+". Any other content, including empty, counts as negative.
                    tip += ResourceHelper.LoadString("MT_TRACKPRR_TYPE") + ":" + (InsApiOrder.TrackPriceType == ByteString.CopyFromUtf8("+") ? ResourceHelper.LoadString("MT_TRACKPRR_POSITIVE") : ResourceHelper.LoadString("MT_TRACKPRR_NEGATIVE")) + ", "; //追价方向

                    if (InsApiOrder.IsEnableTrackTimes)
                    {
                        // Label and count are joined without a separator, and the withdraw label
                        // follows directly after.
                        tip += ResourceHelper.LoadString("MT_TRACK_TIMES") + string.Format("{0}", InsApiOrder.TrackTimes); //追价次数
                        tip += ResourceHelper.LoadString("MT_FOLLOW_HAS_WITHDRAW") + string.Format("{0}", InsApiOrder.IsWithdrawAfterTrack ? ResourceUtility.LoadString("MT_PERFORM") : ResourceUtility.LoadString("MT_STOP")); //追价后是否撤单
                    }
                    // This drops the last character. The direction part is always appended, so tip
                    // is never empty and Remove cannot go out of range.
                    Tip = tip.Remove(tip.Length - 1, 1);
                }
            }
            catch (Exception exp)
            {
                // Only the message is logged.
                NLogger.LogSysWarn(exp.Message, "");
            }
        }
    }
}
