/*
 * Presents a list of combination commands for the user to review, edit and send as combination
 * orders. The constructor copies the given commands into CmdColl. The select-all command pushes
 * IsSelectAllChecked onto every command's IsChecked. The two lost-focus commands lock the edited
 * numeric box and write the cleaned amount or price back to the command bound to it. The OK
 * command then builds one UserCombEntrust per checked command whose contract lookup succeeds,
 * sends it through the command client service, and finally invokes the finish callback.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.UserComb;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CombEntrustViews
{
    internal class CombEntrustViewModel : ViewModelBase
    {
        /// <summary>
        /// Callback run once at the end of each OK press, after every checked command has been
        /// tried; when null, nothing is called.
        /// </summary>
        private Action _onFinished;

        private ObservableCollection<CombCmd> _cmdColl = null;
        /// <summary>
        /// The setter raises no change notification; the constructor creates and fills this
        /// collection.
        /// </summary>
        public ObservableCollection<CombCmd> CmdColl
        {
            get { return this._cmdColl; }
            set { this._cmdColl = value; }
        }

        /// <summary>
        /// Copies the given commands in their original order; each command's own IsChecked is left
        /// as it is, so the select-all flag starts true even if some commands are unchecked.
        /// </summary>
        public CombEntrustViewModel(List<CombCmd> cmds, Action onFinished)
        {
            this._onFinished = onFinished;

            CmdColl = new ObservableCollection<CombCmd>();
            this.IsSelectAllChecked = true;
            foreach (CombCmd cmd in cmds)
            {
                CmdColl.Add(cmd);
            }
        }

        /// <summary>
        /// Run by AllCheckedCommand; it overwrites every command's IsChecked with the current
        /// select-all flag.
        /// </summary>
        private void ApplySelectAll()
        {
            foreach (CombCmd cmd in CmdColl)
            {
                cmd.IsChecked = IsSelectAllChecked;
            }
        }

        private void EntrustChecked()
        {
            // Walks the collection from last to first; unchecked commands and those whose code has
            // no combination contract are skipped without a message.
            for (int i = CmdColl.Count - 1; i >= 0; i--)
            {
                CombCmd cmd = CmdColl[i];
                if (cmd.IsChecked)
                {
                    UserCombContractModel combContract = PublicDataService.GetInstance().GetUserCombContract(cmd.Code);
                    if (combContract != null)
                    {
                        // The order header is taken from the command; the amount sent is the
                        // command's unfilled amount, which the amount box edits.
                        UserCombEntrust obj = new UserCombEntrust();
                        obj.IsCmdServer = cmd.IsServer;
                        obj.EntrustCode = cmd.Code;
                        obj.ExchangeType = cmd.ExchangeType;

                        obj.EntrustBs = cmd.EntrustBs;
                        obj.EntrustAmount = cmd.UnfilledAmount;
                        obj.EntrustPrice = cmd.EntrustPrice;
                        obj.StrategyNo = cmd.CombiNo;
                        obj.ProductNo = cmd.ProdAccount;
                        obj.TraderId = cmd.TraderId;

                        obj.combContract = combContract;
                        obj.Remark = cmd.Remark;

                        obj.entrustLegInfo = new List<CombEntrustLeg>();

                        // Builds one entrust leg per leg of the command, in the same order,
                        // looking up each leg's account from its fund account string.
                        foreach (CombLeg cleg in cmd.LegInfo)
                        {
                            CombEntrustLeg leg = new CombEntrustLeg();

                            leg.Code = cleg.Contract;
                            leg.ExchangeType = cleg.ExchangeType;
                            leg.ProductID = cleg.ProductID;
                            leg.Account = ClientService.GetInstance().GetUserBaseByStrAcount(cleg.FundAccount, "", '\0');
                            leg.Hedge = cleg.HedgeFlag;
                            leg.KpFlag = cleg.OCFlag;
                            leg.Direction = cleg.Direction;

                            obj.entrustLegInfo.Add(leg);
                        }

                        // The third argument is true only when the command's run status is 完成单腿委托.
                        bool ret = CMDClientService.GetInstance().EntrustUserComb(obj, 0, cmd.RunStatus == CmdRunStatus.完成单腿委托, true);

                        // A failed send shows the contract, price and amount, and the loop carries
                        // on with the next command.
                        if (!ret)
                        {
                            HsMessageBox.Show(String.Format("组合报单发出失败,合约:{0},价格:{1},报单量:{2}", obj.EntrustCode, obj.EntrustPrice, obj.EntrustAmount));
                        }
                    }
                }
            }

            // Reached whether or not any order was sent or succeeded.
            if (_onFinished != null)
            {
                _onFinished();
            }
        }

        public bool IsSelectAllChecked
        {
            get
            {
                return GetValue(() => IsSelectAllChecked);
            }
            set
            {
                SetValue(() => IsSelectAllChecked, value);
            }
        }

        /// <summary>
        /// Each read builds a new command; the bound box is locked read-only with its buttons
        /// hidden before the value is checked.
        /// </summary>
        public ICommand EntrustAmountLostFocusCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    HsNumericUpDown ctrl = obj as HsNumericUpDown;
                    ctrl.IsReadOnly = true;
                    ctrl.HideUpDownButtons = HideUpDownButtons.Both;
                    // A cleared box leaves the amount untouched.
                    if (ctrl.Value == null)
                    {
                        return;
                    }
                    // Negatives become 0 and fractions are truncated, so -2 gives 0 and 3.7 gives
                    // 3; the command is updated only if the cleaned value differs from its
                    // unfilled amount.
                    ctrl.Value = ctrl.Value < 0 ? 0 : (int)ctrl.Value;
                    CombCmd cmd = ctrl.DataContext as CombCmd;

                    if (ctrl.Value != cmd.UnfilledAmount)
                    {
                        cmd.UnfilledAmount = (int)ctrl.Value;
                    }
                });
            }
        }

        public ICommand EntrustPriceLostFocusCommand
        {
            get
            {
                // For a TAP command the message is shown and the edited price is not written
                // back to the command.
                return new RelayCommand<object>((obj) =>
                {
                    HsNumericUpDown ctrl = obj as HsNumericUpDown;
                    ctrl.IsReadOnly = true;
                    ctrl.HideUpDownButtons = HideUpDownButtons.Both;
                    CombCmd cmd = ctrl.DataContext as CombCmd;
                    if (cmd.CmdName == "TAP")
                    {
                        HsMessageBox.Show("Tap命令价格不能修改!!!");
                        return;
                    }
                    // The price is written back only when it differs from the command's current
                    // entrust price; no clamping or rounding is applied.
                    if ((double)ctrl.Value.Value != cmd.EntrustPrice)
                    {
                        cmd.EntrustPrice = (double)ctrl.Value.Value;
                    }
                });
            }
        }

        /// <summary>
        /// Each read returns a new command wrapping ApplySelectAll.
        /// </summary>
        public ICommand AllCheckedCommand
        {
            get { return new RelayCommand(ApplySelectAll); }
        }

        /// <summary>
        /// Each read returns a new command wrapping EntrustChecked.
        /// </summary>
        public ICommand OkCommand
        {
            get { return new RelayCommand(EntrustChecked); }
        }
    }
}
