/*
 * Fills an iceberg order command's account, hedge and tip fields from the protobuf parameters in
 * ExtraParam; an error is logged as a warning and leaves the fields after it unset.
 */
using Prironor.Log;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using System;
using System.Windows;
using System.Windows.Controls;
using Prironor.Common.Converters;

namespace Prironor.Plugin.TradeCmd.Commands
{
    public class IcebergCmd : ICmd
    {
        public IcebergCmd(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd)
            : base(tradeCmd)
        {
            StrategyName = ResourceUtility.LoadString("cmd_iceberg_name");
            try
            {
                if (tradeCmd.ExtraParam != null)
                {
                    UserIcebergOrderModelproto extraParamInfo = UserIcebergOrderModelproto.Parser.ParseFrom(tradeCmd.ExtraParam);
                    Prironor.DataModel.Common.UserBase user = Prironor.Business.Core.Services.ClientService.GetInstance().GetUserBaseByStrAcount(extraParamInfo.FundAccount, "");
                    // The business name is shown when the account maps to a known user, otherwise
                    // the raw account.
                    FundAccount = (user == null ? extraParamInfo.FundAccount : user.BusiName);
                    SpeculativeHedging = Prironor.DataModel.Common.DataDictionary.GetInstance().GetDisp<Char>(DataDictionary.DictNoHedgeType, extraParamInfo.HedgeFlag[0]);
                    // With a maximum of 10 and a minimum of 2 the tip reads "max label:10;min
                    // label:2".
                    string tip = ResourceUtility.LoadString("cmd_iceberg_max") + ":" + extraParamInfo.MaxAmount + ";";
                    tip += ResourceUtility.LoadString("cmd_iceberg_min") + ":" + extraParamInfo.MinAmount;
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
