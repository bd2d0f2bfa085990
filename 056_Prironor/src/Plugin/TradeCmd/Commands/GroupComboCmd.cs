/*
 * Builds the display fields for a combination order command from the protobuf parameters in
 * ExtraParam. The tip names the combination, its spread formula and each leg, and
 * SpeculativeHedging gets a comma-joined hedge label per leg. Any parse or indexing error is
 * logged as a warning and leaves both Tip and SpeculativeHedging unset.
 */
using Prironor.Log;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Common;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prironor.Common.Converters;

namespace Prironor.Plugin.TradeCmd.Commands
{
    public class GroupComboCmd : ICmd
    {
        public GroupComboCmd(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd)
            : base(tradeCmd)
        {
            StrategyName = ResourceUtility.LoadString("cmd_groupcombo_name");
            try
            {
                if (tradeCmd.ExtraParam != null)
                {
                    UserCombContractModelProto extraParamInfo = UserCombContractModelProto.Parser.ParseFrom(tradeCmd.ExtraParam);
                    string tip = ResourceUtility.LoadString("cmd_groupcombo_usercomb") + ":" + extraParamInfo.Name;
                    tip = tip + ";" + ResourceUtility.LoadString("cmd_groupcombo_spreadformula") + ":" + extraParamInfo.SpreadFormula;
                    List<UserCombLegModelProto> list = extraParamInfo.CombLegs.ToList();
                    foreach (UserCombLegModelProto proto in list)
                    {
                        // Legs with Mode 1 start on a new line, and every other leg follows a
                        // semicolon on the same line.
                        if (proto.Mode == 1)
                        {
                            // Only the first character of Direction is turned into a direction
                            // label.
                            tip = tip + "\n" + proto.Contract + " " + EntrustConverter.GeDirection(proto.Direction[0]) + " " + ResourceUtility.LoadString("cmd_groupcombo_contractbasesize") + "：" + proto.BaseSize;
                        }
                        else
                        {
                            tip = tip + ";" + proto.Contract + " " + EntrustConverter.GeDirection(proto.Direction[0]) + " " + ResourceUtility.LoadString("cmd_groupcombo_contractbasesize") + "：" + proto.BaseSize;
                        }
                    }
                    // Hedge labels follow leg order, one per leg, each from the first character of
                    // that leg's HedgeFlag; an empty flag throws and is caught below.
                    SpeculativeHedging = string.Join(",",list.Select(l =>
                    {
                        return DataDictionary.GetInstance().GetDisp<Char>(DataDictionary.DictNoHedgeType, l.HedgeFlag[0]);
                    }));

                    // Tip is set only after every leg has been formatted, so a failure part way
                    // through leaves it unset.
                    Tip = tip;
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysWarn(ex.Message, "");
            }
        }
    }
}
