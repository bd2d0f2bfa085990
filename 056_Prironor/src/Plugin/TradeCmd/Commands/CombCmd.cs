/*
 * Builds a combination-contract command from a protobuf message in ExtraParam. The message is
 * parsed, a tip listing the contract name, formula and each leg is built, and per-leg account and
 * hedge texts are set as ";"-joined lists. Errors are logged as warnings instead of being thrown.
 */
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Common.Converters;
using System;
using Prironor.Log;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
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
    public class CombCmd : ICmd
    {
		 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		 
        public CombCmd(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd)
            : base(tradeCmd) {

            // Same trigger-execute form as BaseCmd, for example "T1-7".
            StrategyName = tradeCmd.TriggerID + "-" + tradeCmd.ExecuteID;//模拟组合
            try
            {
                if (tradeCmd.ExtraParam != null)
                {
                    // Malformed bytes throw here and are caught below, leaving Tip, FundAccount
                    // and SpeculativeHedging unassigned by this constructor.
                    var combInfo = UserCombContractModelProto.Parser.ParseFrom(tradeCmd.ExtraParam);
                    string tip = ResourceUtility.LoadString("MT_CONTRACTNAME") + ":" + combInfo.Name;//组合合约
                    tip += "; " + ResourceUtility.LoadString("MT_FORMULA") + ":" + combInfo.SpreadFormula;//公    式
                    // The legs are copied to a list once because they are walked three times: for
                    // the tip, the accounts and the hedge flags.
                    List<UserCombLegModelProto> combLegs = combInfo.CombLegs.ToList();
                    foreach (var item in combLegs)
                    {
                        if (item.Mode == 1)
                        {
                        // Each leg adds "; contract direction ratio:size", with the direction
                        // taken from the first element of Direction.
                        tip += "; " + item.Contract + " " + EntrustConverter.GeDirection(item.Direction[0]) + " " + ResourceUtility.LoadString("MT_RATIO") + ":" + item.BaseSize;//合约比例
                    }
                    else
                    {
                        tip += "; " + item.Contract + " " + EntrustConverter.GeDirection(item.Direction[0]) + " " + ResourceUtility.LoadString("MT_RATIO") + ":" + item.BaseSize;//合约比例
                    }
                    }
                    // Each leg's account becomes the user's display name, or the raw account if no
                    // user is found. Two legs give "NameA;NameB".
                    FundAccount = string.Join(";", combLegs.Select(e=>{var userBase = ClientService.GetInstance().GetUserBaseByStrAcount(e.FundAccount, "");
            return FundAccount = userBase == null ? e.FundAccount : userBase.BusiName; }));//  资金账户
                    // The first element of each leg's HedgeFlag is mapped to its display text and
                    // the results are joined with ";". An empty HedgeFlag on any leg throws.
                    SpeculativeHedging = string.Join(";", combLegs.Select(e => DataModel.Common.DataDictionary.GetInstance().GetDisp(DataModel.Common.DataDictionary.DictNoHedgeType, e.HedgeFlag[0])));//  投机套保
                    // Tip is assigned only after both lists succeed, so a failure above leaves it
                    // unset.
                    Tip = tip;
                }
            }
            catch (Exception exp)
            {
                // The failure is logged and swallowed.
                NLogger.LogSysWarn(exp.Message, "");
            }
        }
    }
}
