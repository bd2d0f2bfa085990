/*
 * Wraps a group order command for display and price editing. The constructor decodes the group
 * parameters from ExtraParam into the tip, the joined account names and the hedge label. It then
 * takes the price step from the last quote and seeds NewPrice from OrderPrice. Modify compares
 * NewPrice, edited through the view from ModifyView, against OrderPrice and, once confirmed, sends
 * a change request with the new price. Update copies a later response price back into NewPrice.
 */
using Prironor.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.MVVM.Print;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Persistence;
using Prironor.Plugin.TradeCmd.CmdView;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.TradeCmd.Commands
{
    public class GroupCmd : ICmd
    {
        double _NewPrice;
        double _PriceStep;
        int _DecimalPlace;
        /// <summary>
        /// A new view is built on every read and given this command instance.
        /// </summary>
        public override UserControl ModifyView
        {
            get
            {
                return new GroupCmdModifyView(this);
            }
        }
        public override void Modify()
        {
            try
            {
                // Nothing is sent when the price is unchanged, so opening the editor and leaving
                // the price as it is does nothing.
                if (this.NewPrice != this.OrderPrice)
                {
                    if (HsMessageBox.Show(string.Format(ResourceUtility.LoadString("trade_groupcmd_modify_notify"), this.NewPrice), StrategyName + CmdId, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                    {
                        // The status check comes after the user confirms; for any status other
                        // than Cancel or Fail an error is shown and NewPrice keeps the edited
                        // value instead of reverting.
                        if (RunStatus != CmdRunStatus.Cancel && RunStatus != CmdRunStatus.Fail)
                        {
                            HsMessageBox.Show(ResourceUtility.LoadString("prompt_trade_groupcmd_modify_error0"));
                            return;
                        }
                        // Only the price changes; the volume is resent as the current OrderVolume.
                        TradeCmdParam eidtParams = new TradeCmdParam();
                        eidtParams.EntrustPrice = NewPrice;
                        eidtParams.EntrustAmount = OrderVolume;
                        // IsServer selects the frame type for the change request; the other
                        // arguments are the same in both branches.
                        if (IsServer)
                        {
                            Prironor.Business.Cmd.Services.CMDService.GetInstance().ModifyTradeCmd(Prironor.Business.Cmd.Services.TradeCmdFrameType.ACTION_CHANGE_CMD_SERVER, "", this.CmdId, eidtParams, 0);
                        }
                        else
                        {
                            Prironor.Business.Cmd.Services.CMDService.GetInstance().ModifyTradeCmd(Prironor.Business.Cmd.Services.TradeCmdFrameType.ACTION_CHANGE_CMD, "", this.CmdId, eidtParams, 0);
                        }
                    }
                    else
                    {
                        // Declining puts the editor back to the order price, so a later Modify
                        // sees no difference.
                        this.NewPrice = this.OrderPrice;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 录入价
        /// </summary>
        public double NewPrice
        {
            get { return _NewPrice; }
            set
            {
                // Each setter stores the value before raising the notification, so listeners read
                // the new value.
                _NewPrice = value;
                this.RaisePropertyChanged(() => this.NewPrice);
            }
        }

        public double PriceStep
        {
            get { return _PriceStep; }
            set
            {
                _PriceStep = value;
                this.RaisePropertyChanged(() => this.PriceStep);
            }
        }

        public int DecimalPlace
        {
            get { return _DecimalPlace; }
            set
            {
                _DecimalPlace = value;
                this.RaisePropertyChanged(() => this.DecimalPlace);
            }
        }

        public GroupCmd(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd)
            : base(tradeCmd)
        {
            StrategyName = "组下单";
            CanModify = true;
            try
            {
                if (tradeCmd.ExtraParam != null)
                {
                    // The parse and the Hedge[0] read below can throw on malformed or empty data;
                    // the catch logs a warning and skips the remaining steps, leaving PriceStep
                    // and NewPrice unset.
                    Google.Protobuf.Group.GroupEntrustProto extraParamInfo = Google.Protobuf.Group.GroupEntrustProto.Parser.ParseFrom(tradeCmd.ExtraParam);
                    string info = ResourceUtility.LoadString("cmd_group_name") + ":" + extraParamInfo.Groupname.ToString();
                    Tip = info;
                    // Each user's fund account is looked up and shown by its business name,
                    // falling back to the raw account when no user is found; the results are
                    // joined with commas, so two users give "NameA,NameB".
                    FundAccount = String.Join(",", extraParamInfo.Users.Select(e =>
                    {
                        Prironor.DataModel.Common.UserBase user = Prironor.Business.Core.Services.ClientService.GetInstance().GetUserBaseByStrAcount(e.FundAccount, "");
                        FundAccount = (user == null ? e.FundAccount : user.BusiName);
                        return FundAccount;
                    }));
                    // Only the first character of Hedge is mapped through the hedge-type
                    // dictionary.
                    SpeculativeHedging = Prironor.DataModel.Common.DataDictionary.GetInstance().GetDisp<Char>(DataDictionary.DictNoHedgeType, extraParamInfo.Hedge[0]);
                }
                RspQryHQSnapshot quot = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(Code, "");
                if (quot != null)
                {
                    PriceStep = quot.PriceStep;
                }
                else
                {
                    // Without a quote the step falls back to 1.
                    PriceStep = 1;
                }
                this.NewPrice = this.OrderPrice;
            }
            catch (Exception ex)
            {
                NLogger.LogSysWarn(ex.Message, "");
            }
        }

        public override void Update(RspActionTradeCmdFeild rsp)
        {
            // Only the entered price is refreshed from the response.
            this.NewPrice = rsp.OrderPrice;
        }
    }
}
