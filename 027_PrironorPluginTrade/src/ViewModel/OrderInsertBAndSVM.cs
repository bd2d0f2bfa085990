/*
 * View model for a two-way order panel that places one buy and one sell order on the currently
 * selected contract from a single command. EntrustCommand builds both requests with the same
 * request id, contract, price and amount, then EntrustAction checks them, may show a confirmation
 * dialog, logs each leg and submits the buy through BindUserBase and the sell through
 * BindUserBase1. Replies come back through onRspEntrustRecv. It drops any reply whose request id
 * differs from the shared one, and logs success or plays a failure sound otherwise. Members ending
 * in "1" belong to the sell-side request.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.External.UserOperateInfoCollect;
using Prironor.Plugin;
using Prironor.Plugin.Trade;
using Prironor.Log;
using Prironor.CustomControls.Dialog;
using Prironor.Plugin.Trade.View;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class OrderInsertBAndSVM : OrderInsertBAndSBaseVM
    {
        public OrderInsertBAndSVM()
        {
            // Both close-today flags are switched on as soon as the panel is built, so neither leg
            // needs them set later.
            IsSupportCloseToday = true;
            IsSupportCloseToday1 = true;
        }
        public RspQryHQSnapshot SecondCode
        {
            get
            {
                return GetValue(() => SecondCode);
            }
            set
            {
                SetValue(() => SecondCode, value);
            }
        }

        public ObservableCollection<CommonInfo<WeaveType>> WeaveTypes
        {
            get
            {
                return GetValue(() => WeaveTypes);
            }
            set
            {
                SetValue(() => WeaveTypes, value);
            }
        }


        public CommonInfo<WeaveType> SelectedWeaveType
        {
            get
            {
                return GetValue(() => SelectedWeaveType);
            }
            set
            {
                SetValue(() => SelectedWeaveType, value);
            }
        }

        #region Commands
        public ICommand EntrustCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Buy leg, EntrustBs '1'. If SelectedCode is null, EntrustCode and
                    // ExchangeType become null instead of throwing, and EntrustAction then stops
                    // on the empty code.
                    var req = new DataModel.Request.ReqEntrustField()
                    {
                        RequestID = base.requestId,
                        ExchangeType = SelectedCode?.ExchangeType,
                        EntrustCode = SelectedCode?.Code,
                        EntrustBs = '1',
                        EntrustKp = EntrustKp,
                        EntrustPrice = EntrustPrice,
                        EntrustAmount = EntrustAmount
                    };

                    // Only '1' and '2' pass through unchanged. Any other HedgeTypeBuy value,
                    // including the default char, is sent as '0'.
                    if (HedgeTypeBuy == '1')
                        req.Hedge = '1';
                    else if (HedgeTypeBuy == '2')
                        req.Hedge = '2';
                    else
                        req.Hedge = '0';

                    // Weave_type '6' is set only when the combo-shift option is both checked and
                    // shown. Otherwise the field keeps whatever the request type gives it by
                    // default.
                    if (IsComboShift && ShiftVisibility == Visibility.Visible)
                    {
                        req.Weave_type = '6';
                    }

                    // Sell leg, EntrustBs '2'. It reuses the buy leg's request id, contract, price
                    // and amount, so the two orders differ only in side, open/close flag, hedge
                    // and combo shift.
                    var req1 = new DataModel.Request.ReqEntrustField()
                    {
                        RequestID = base.requestId,
                        ExchangeType = SelectedCode?.ExchangeType,
                        EntrustCode = SelectedCode?.Code,
                        EntrustBs = '2',
                        EntrustKp = EntrustKp1,
                        EntrustPrice = EntrustPrice,
                        EntrustAmount = EntrustAmount
                    };
                    // Same hedge mapping as the buy leg, read from HedgeTypeSell.
                    if (HedgeTypeSell == '1')
                        req1.Hedge = '1';
                    else if (HedgeTypeSell == '2')
                        req1.Hedge = '2';
                    else
                        req1.Hedge = '0';

                    if (IsComboShift1 && ShiftVisibility1 == Visibility.Visible)
                    {
                        req1.Weave_type = '6';
                    }

                    // The operation is recorded before any checks, so it is counted even when
                    // EntrustAction later aborts.
                    UserOperateInfoService.GetInstance().AddOperateRecord("Two-WayOrder");

                    EntrustAction(req, req1);
                }
                );
            }
        }

        public ICommand PriceEnableChangedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Console.WriteLine("111");
                }
                );
            }
        }
        #endregion

        protected override void loaded()
        {
            fundAccountChanged(this.BindUserBase);
        }

        protected override void unLoaded()
        { }

        protected override void contractChanged()
        {
            base.contractChanged();
        }


        protected override void fundAccountChanged(UserBase user)
        { }


        /// <summary>
        /// Both legs carry the same request id, so replies for either leg get past this filter.
        /// Replies raised by other panels are ignored.
        /// </summary>
        protected override void onRspEntrustRecv(DataModel.Rsponse.RspEntrust rspEntrust)
        {
            if (rspEntrust == null || rspEntrust.RequestID != base.requestId)
            {
                return;
            }
            if (rspEntrust.ErrorNo == 0)
            {
                // The arbitrage code is shown when present, and the plain entrust code when it is
                // blank or whitespace.
                NLogger.LogBusiInfo(string.Format("[{0}]{1} {2} {3} {4}", ResourceUtility.LoadString("strEntrustSucc"), ResourceUtility.LoadString("strContract"),
                    string.IsNullOrWhiteSpace(rspEntrust.ArbitCode) ? rspEntrust.EntrustCode : rspEntrust.ArbitCode, ResourceUtility.LoadString("strEntrustNumber"), rspEntrust.EntrustNo));
            }
            else
            {
                // Failures play a sound as well as being logged, while successes are only logged.
                SoundUtility.GetInstance().PlayEntrustFailed();
                NLogger.LogBusiError(string.Format("[{0}]{1} {2} {3} {4}", ResourceUtility.LoadString("strEntrustFailed"), ResourceUtility.LoadString("strContract"),
                    string.IsNullOrWhiteSpace(rspEntrust.ArbitCode) ? rspEntrust.EntrustCode : rspEntrust.ArbitCode, ResourceUtility.LoadString("strErrorMessage"), rspEntrust.ErrorInfo));
            }
        }

        /// <summary>
        /// The checks run in order and stop at the first failure: contract code, then both
        /// accounts, then SelectedCode. Only after they pass are the accounts written into the
        /// requests and the orders sent.
        /// </summary>
        private void EntrustAction(DataModel.Request.ReqEntrustField req,
            DataModel.Request.ReqEntrustField req1)
        {
            //校验
            if (string.IsNullOrEmpty(req.EntrustCode))
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("strTradeContractInformWrong"));
                return;
            }
            // Both accounts are required even when one of them would do, because each leg is sent
            // through its own account.
            if (BindUserBase == null || BindUserBase1 == null)
            {
                HSUCF.WPF.Controls.HsMessageBox.Show(
                    ResourceUtility.LoadString("strSelectFundAccuntWhenOrder"), ResourceUtility.LoadString("strPrompt"));
                return;
            }

            req.FundAccount = BindUserBase.AccountID;
            req.OperatorNo = BindUserBase.OperatorNo;
            req1.FundAccount = BindUserBase1.AccountID;
            req1.OperatorNo = BindUserBase1.OperatorNo;

            if (SelectedCode == null)
            {
                HSUCF.WPF.Controls.HsMessageBox.Show(
                    ResourceUtility.LoadString("strTradeContractInformWrong"), ResourceUtility.LoadString("strPrompt"));
                return;
            }

            // The confirmation dialog appears only while NewOrderPrompt is on. The contract type
            // is looked up once from the buy leg and used for both lines, since the two legs share
            // the contract.
            if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
            {
                //下单画面确认
                BusiType busiType = PublicDataService.GetInstance().GetCodeType(req.EntrustCode, req.ExchangeType);
                string strHedge = EntrustConverter.GetHedge(req.Hedge);
                string orderInfo = ResourceUtility.LoadString("strBuying") + "：" + req.EntrustCode + " ";
                // For StockBull contracts the open/close text is left out of the confirmation
                // line.
                if (busiType != BusiType.StockBull) orderInfo += EntrustConverter.GetKp(req.EntrustKp) + " ";
                orderInfo += strHedge + " " + BindUserBase.AccountID;

                string strHedge1 = EntrustConverter.GetHedge(req1.Hedge);
                string orderInfo1 = ResourceUtility.LoadString("strSale") + "：" + req1.EntrustCode + " ";
                if (busiType != BusiType.StockBull) orderInfo1 += EntrustConverter.GetKp(req1.EntrustKp) + " ";
                orderInfo1 += strHedge1 + " " + BindUserBase1.AccountID;

                // The buy line and the sell line are separated by a blank line in the dialog.
                orderInfo += "\n\n" + orderInfo1;

                string warnInfo = "";
                if (busiType == BusiType.StockBull)
                {
                    RspQryHQSnapshot quotation = PublicDataService.GetInstance().GetLastHQ(req.EntrustCode, req.ExchangeType);
                    // TradeDate is parsed as yyyyMMdd. Seven days are added and the result is
                    // turned back into a yyyyMMdd integer. AddDays handles month and year
                    // rollover, and the integer form keeps calendar order, so it can be compared
                    // directly with ExeEndDate and ExeDate.
                    DateTime dt = DateTime.ParseExact($"{PBoxContext.TradeDate}", "yyyyMMdd", CultureInfo.CurrentCulture);
                    int aWeekLater = int.Parse(dt.AddDays(7).ToString("yyyyMMdd"));
                    
                    // The end-date warning takes priority. The exercise-date warning is checked
                    // only when the end date is more than a week away.
                    if (quotation.ExeEndDate <= aWeekLater)
                    {
                        warnInfo += $"{ResourceUtility.LoadString("strExerciseEnddate")}{quotation.ExeEndDate}\n";
                    }
                    else if (quotation.ExeDate <= aWeekLater)
                    { 
                        warnInfo += $"{ResourceUtility.LoadString("strExerciseDeadline")}{quotation.ExeDate}\n";
                    }
                    // Any status other than 'M' adds a warning that shows the raw status
                    // character.
                    if (quotation.OptionUpdatedStatus != 'M')
                    {
                        warnInfo += $"{ResourceUtility.LoadString("strSpotCodeChanged")}{quotation.OptionUpdatedStatus.ToString()}\n";
                    }
                    // A halt warning is added only when TradeStatus is non-empty and contains both
                    // "P" and "1".
                    if (!string.IsNullOrEmpty(quotation.TradeStatus) && quotation.TradeStatus.Contains("P") && quotation.TradeStatus.Contains("1"))
                    {
                        warnInfo += $"{ResourceUtility.LoadString("strTradingHaltState")}{(quotation.TradeStatus.Contains("P") ?
                        ResourceUtility.LoadString("strTempTradingHalt") : ResourceUtility.LoadString("strAllDayTradingHalt"))}\n";
                    }
                }

                // Cancelling the dialog stops both legs, so neither order is sent.
                MTOrderConfirmDialog dlg = new MTOrderConfirmDialog(Application.Current.FindResource("strOrderConfirmation").ToString(), orderInfo, warnInfo);
                if (!dlg.ShowModal())
                {
                    return;
                }
                // If the user clears the "prompt again" choice, NewOrderPrompt is switched off in
                // the shared config, and later orders skip the dialog.
                if (!dlg.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
                }
            }

            // Each leg is written to the business log before it is submitted. The combo-shift
            // label is added whenever IsComboShift is set.
            string orderInfo2 = string.Format(" {0},{1} {2} {3} {4} {5} {6}", BindUserBase.AccountID, ResourceUtility.LoadString("strOrder"), req.EntrustCode, EntrustConverter.GetBs(req.EntrustBs),
                    EntrustConverter.GetKp(req.EntrustKp), EntrustConverter.GetHedge(req.Hedge), IsComboShift ? ResourceUtility.LoadString("strCombShift") : "");
            string orderInfo3 = string.Format(" {0} {1} ", ResourceUtility.LoadString("strPrice"), req.EntrustPrice.ToString());
            string orderInfo4 = string.Format(" {0} {1} ", ResourceUtility.LoadString("strNumber"), req.EntrustAmount.ToString());
            NLogger.LogBusiBasic($"{orderInfo2}{orderInfo3}{orderInfo4}");
            // The buy leg is sent first. EntrustAmount is reset only when Entrust returns true and
            // ResetAmountAfterEntrustSucceed is on. req1 already holds its own amount, so the
            // reset does not change what the sell leg sends.
            if (ClientService.GetInstance().Entrust(req, BindUserBase)
                && ConfigManager.GetInstance().BizConfig.ResetAmountAfterEntrustSucceed)
            {
                this.EntrustAmount = 0;
            }

            orderInfo2 = string.Format(" {0},{1} {2} {3} {4} {5} {6}", BindUserBase1.AccountID, ResourceUtility.LoadString("strOrder"), req1.EntrustCode, EntrustConverter.GetBs(req1.EntrustBs),
                    EntrustConverter.GetKp(req1.EntrustKp), EntrustConverter.GetHedge(req1.Hedge), IsComboShift1 ? ResourceUtility.LoadString("strCombShift") : "");
            orderInfo3 = string.Format(" {0} {1} ", ResourceUtility.LoadString("strPrice"), req1.EntrustPrice.ToString());
            orderInfo4 = string.Format(" {0} {1} ", ResourceUtility.LoadString("strNumber"), req1.EntrustAmount.ToString());
            NLogger.LogBusiBasic($"{orderInfo2}{orderInfo3}{orderInfo4}");
            // The sell leg is sent whatever the buy leg's result was. Either leg can reset the
            // shared amount on success.
            if (ClientService.GetInstance().Entrust(req1, BindUserBase1)
                && ConfigManager.GetInstance().BizConfig.ResetAmountAfterEntrustSucceed)
            {
                this.EntrustAmount = 0;
            }
        }
    }
}
