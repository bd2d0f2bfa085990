/*
 * Builds a batch command whose strategy name is always "BatchForm". Its tip, account and hedge
 * text come from a protobuf batch-order message carried in the command's ExtraParam bytes. The
 * base constructor runs first. Any parse or lookup failure is caught and logged, so construction
 * still finishes.
 */
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Common.Converters;
using System;
using Prironor.Log;
using System.Windows;
using System.Windows.Controls;
using Prironor.DataModel;
using System.Windows.Interop;
using System.Windows.Ink;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services;
using Prironor.DataModel.Common;
using Prironor.Common.Utilities;
using Prironor.DataModel.TradeCmd;

namespace Prironor.Plugin.TradeCmd.Commands
{
    /// <summary>
    /// BaseCmd
    /// </summary>
    public class BatchCmd : ICmd
    {
		 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		 
        public BatchCmd(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd)
            : base(tradeCmd) {

            // Set before the try block, so the name is kept even when parsing the extra bytes
            // fails.
            StrategyName = "BatchForm";
            //如果参数为空则直接返回
            try 
            {
            if (tradeCmd.ExtraParam != null)
            {
                // Bytes that do not form a valid UserBatchOrderModelproto throw here and land in
                // the catch below.
                UserBatchOrderModelproto batchModel = UserBatchOrderModelproto.Parser.ParseFrom(tradeCmd.ExtraParam);
                // The tip has the form "label:splitAmount; label:spread", for example "...:3;
                // ...:0.5".
                string tips = ResourceUtility.LoadString("MT_INDICATOR_SPLITGROUPS") + ":" + batchModel.SplitAmount + "; ";
                tips += ResourceUtility.LoadString("MT_INDICATOR_PLITNOSMACH") + ":" + batchModel.Spread;
                Tip = tips;
                var userBase = ClientService.GetInstance().GetUserBaseByStrAcount(batchModel.FundAccount, "");
                // If the lookup finds no user, the raw account string is shown instead.
                FundAccount = userBase == null ? batchModel.FundAccount : userBase.BusiName;//  资金账户
                // Only the first element of HedgeFlag is read. An empty HedgeFlag throws here,
                // after Tip and FundAccount are already assigned.
                SpeculativeHedging = DataModel.Common.DataDictionary.GetInstance().GetDisp(DataModel.Common.DataDictionary.DictNoHedgeType, batchModel.HedgeFlag[0]);//  投机套保
            }
            }
             catch (Exception exp)
            {
                // Only the exception message is logged, and the command keeps whatever fields were
                // set before the failure.
                NLogger.LogSysWarn(exp.Message, "");
            }
        }
    }
}
