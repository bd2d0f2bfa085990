/*
 * Validates imported condition orders, shows them in a window and submits the selected valid ones
 * to ConditionModel. The constructor copies the rows and runs checkCondition on each row once, so
 * every row's IsFalse flag and normalized contract code are set before display. LoadedCommand then
 * fills the bound collection. CheckCommand reports the first failing row. OkCommand revalidates
 * each selected row that is not flagged, submits the rows that pass and closes the window. The
 * ConditionMergeImport converter builds a one-line summary of a row's trigger condition for the
 * grid.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Converters;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.Trade.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Holds the imported rows and turns each ConditionImportInfo (all text fields from the import)
    /// into a typed ConditionInfo through checkCondition.
    /// </summary>
    class ConditionImportVM : ViewModelBase
    {
        /// <summary>
        /// The close callback is stored and called only at the end of OkCommand. Validation results
        /// and error text are discarded here. Only the side effects on each row are kept: the
        /// IsFalse flag and a possibly rewritten ContractCode.
        /// </summary>
        public ConditionImportVM(List<ConditionImportInfo> orders, Action close)
        {
            // This is a shallow copy. The rows are shared with the caller, but later changes to
            // the caller's list itself do not reach this view model.
            srcOrders = new List<ConditionImportInfo>(orders);
            this.ConditionInfos = new ObservableCollection<ConditionImportInfo>();
            this.closeWnd = close;
            // Only the header checkbox state is set here. Each row's IsSelect is left as it came
            // from the import.
            this.IsSelectAllChecked = true;
            // checkCondition resets IsFalse to 0 and then sets it to 1 if any check fails, so each
            // row ends up flagged according to its own fields.
            foreach (var order in orders)
            {
                string error = "";
                this.checkCondition(order, ref error);
            }
        }

        #region Property

        /// <summary>
        /// Starts empty and is filled only when LoadedCommand runs, so the grid receives its rows
        /// after the view has loaded.
        /// </summary>
        public ObservableCollection<ConditionImportInfo> ConditionInfos
        {
            get { return GetValue(() => ConditionInfos); }
            set { SetValue(() => ConditionInfos, value); }
        }

        /// <summary>
        /// Bound to the header checkbox. Its value reaches the rows only through AllCheckedCommand.
        /// </summary>
        public bool IsSelectAllChecked
        {
            get { return GetValue(() => IsSelectAllChecked); }
            set
            {
                SetValue(() => IsSelectAllChecked, value);
            }
        }

        #endregion

        #region Command

        /// <summary>
        /// Each read of the property builds a new RelayCommand. Running it more than once appends
        /// the same rows again.
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                    {
                        foreach (var ord in srcOrders)
                        {
                            ConditionInfos.Add(ord);
                        }
                    });
            }
        }

        /// <summary>全选复选框命令</summary>
        public ICommand AllCheckedCommand
        {
            get
            {
                // Copies the current header state onto every displayed row, both selecting and
                // clearing.
                return new RelayCommand(() =>
                    {
                        foreach (var info in ConditionInfos)
                        {
                            info.IsSelect = IsSelectAllChecked;
                        }
                    });
            }
        }

        /// <summary>确定命令</summary>
        public ICommand OkCommand
        {
            get
            {
                // Submits rows in reverse display order, so the last row is handled first.
                return new RelayCommand(() =>
                    {
                        foreach (var info in ConditionInfos.Reverse())
                        {
                            // Rows flagged earlier are skipped without being rechecked. Selected
                            // rows that are not flagged are validated again, because account,
                            // quote or exchange time data may have changed since import.
                            if (info.IsSelect && info.IsFalse != 1)
                            {
                                string error = "";
                                ConditionInfo condInfo = this.checkCondition(info, ref error);
                                // Blocks the calling thread for about a millisecond for each
                                // revalidated row.
                                Thread.Sleep(1);
                                // errorInfo is written only when a check fails, so an empty string
                                // means every check passed.
                                if (error == "")
                                {
                                    ConditionModel.GetInstance().AddConditionEntrust(condInfo, false);
                                    // Logs the fields of each submitted condition, followed by its
                                    // stop-loss, time-in-force and additional-price settings.
                                    Prironor.Log.NLogger.LogBusiBasic(string.Format("[条件单导入]编号:{0},类型:{1},合约:{2},条件:{3},价格:{4},超价:{5},委托价格:{6},买卖:{7},开平:{8},数量:{9}",
                                 condInfo.ConditionID, condInfo.CDType.ToString(), condInfo.EntrustCode, condInfo.LastExpress, condInfo.LastPriceEx,
                                 condInfo.OverTick, condInfo.EntrustPrice, condInfo.EntrustBs, condInfo.EntrustKp, condInfo.EntrustAmount) + "\n" + string.Format("止损类型:{0},时效:{1},是否附加:{2},附加:{3},价格:{4},止盈:{5},止损:{6}",
                                   condInfo.SLType, condInfo.timetype, condInfo.IsAdditional, condInfo.AddPriceExpress, condInfo.AddPriceEx, condInfo.LProfitPrice, condInfo.LLossPrice), "");
                                }
                            }
                        }
                        // The window closes after the loop whether or not any row was submitted.
                        // Rows that failed are skipped without a message.
                        if (closeWnd != null)
                        {
                            closeWnd.Invoke();
                        }
                    });
            }
        }

        public ICommand CheckCommand
        {
            get
            {
                // Validates rows in display order and stops at the first row with an error,
                // showing its 1-based position. For example, if the third row has an unknown
                // account, the message reads "第3条错误: " followed by that error. Rows after it are
                // not rechecked.
                return new RelayCommand(() =>
                    {
                        int index = 0;
                        foreach (var info in ConditionInfos)
                        {
                            index++;
                            string errorStr = "";
                            this.checkCondition(info, ref errorStr);
                            if (errorStr != "")
                            {
                                HSUCF.WPF.Controls.HsMessageBox.Show(string.Format("{0}{1}{2}{3}", "第", Convert.ToString(index), "条错误: ", errorStr));
                                return;
                            }
                        }
                    });
            }

        }

        #endregion
        /// <summary>
        /// Snapshot of the imported rows, taken by the constructor and used only by LoadedCommand.
        /// </summary>
        private List<ConditionImportInfo> srcOrders;
        /// <summary>
        /// Callback that closes the owning window. OkCommand checks it for null before calling it.
        /// </summary>
        private Action closeWnd;
        /// <summary>
        /// Runs every check even after one fails. It sets IsFalse to 1 on the row and overwrites
        /// errorInfo for each failure, so only the last failing check's message comes back. A
        /// ConditionInfo is always returned, even when invalid, with defaults for fields that
        /// failed. errorInfo is never cleared here, so callers pass in an empty string.
        /// </summary>
        public ConditionInfo checkCondition(ConditionImportInfo info, ref string errorInfo)
        {
            info.IsFalse = 0;
            ConditionInfo conditionInfo = new ConditionInfo();

            // The fund account must match a known user. Otherwise FundAccount stays unset on the
            // result.
            if (ClientService.GetInstance().GetUserBaseByStrAcount(info.FundAccount) != null)
            {
                conditionInfo.FundAccount = info.FundAccount;
            }
            else
            {
                errorInfo = ResourceUtility.LoadString("strUsername") + ResourceUtility.LoadString("strNoExist");
                info.IsFalse = 1;
            }
            conditionInfo.UpdateTime = DateTime.Now;
            conditionInfo.CDStatu = ConditionStatu.Untriggered;

            // Looks up the latest quote snapshot by the typed contract code. A missing quote means
            // the contract is unknown.
            Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot lastHQ = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(info.ContractCode);
            if (lastHQ != null)
            {
                // Replaces the typed code on the row with the snapshot's own code, so both the
                // grid and the result use the quote's form of the code.
                info.ContractCode = lastHQ.Code;
                conditionInfo.EntrustCode = info.ContractCode;
                conditionInfo.ExchangeType = lastHQ.ExchangeType;
            }
            else
            {
                errorInfo = ResourceUtility.LoadString("strContractCode") + ResourceUtility.LoadString("strNoExist");
                info.IsFalse = 1;
            }

            conditionInfo.EntrustBs = Convert.ToChar(EntrustConverter.GetBsbyName(info.EntrustBs).ToString());
            // The converter's '\0' result marks a buy/sell name it did not recognize.
            if (conditionInfo.EntrustBs == '\0')
            {
                errorInfo = ResourceUtility.LoadString("strBuyingAndSelling") + ResourceUtility.LoadString("strllegallyt");
                info.IsFalse = 1;
            }
            conditionInfo.EntrustKp = Convert.ToChar(EntrustConverter.GetKpFromName(info.EntrustKp).ToString());
            if (conditionInfo.EntrustKp == '\0')
            {
                errorInfo = ResourceUtility.LoadString("strFutuDirection") + ResourceUtility.LoadString("strllegallyt");
                info.IsFalse = 1;
            }
            else if (conditionInfo.EntrustKp == '4')
            {
                if (lastHQ != null)
                {
                    string str = lastHQ.ExchangeType;
                    if (str != "F3" && str != "F5")
                    {
                        errorInfo = ResourceUtility.LoadString("strllegallcloseToday");
                        info.IsFalse = 1;
                    }
                }

            }
            conditionInfo.Weavetype = Convert.ToChar(EntrustConverter.GetWeavebyName(info.WeaveType).ToString());
            if (conditionInfo.Weavetype == '\0')
            {
                errorInfo = ResourceUtility.LoadString("strWeaveType") + ResourceUtility.LoadString("strllegallyt");
                info.IsFalse = 1;
            }

            conditionInfo.HedgeType = Convert.ToChar(EntrustConverter.GetHedgybyName(info.HedgeType).ToString());
            if (conditionInfo.HedgeType == '\0')
            {
                errorInfo = ResourceUtility.LoadString("strSpeculativeHedging") + ResourceUtility.LoadString("strllegallyt");
                info.IsFalse = 1;
            }
            // The latest, queue and opponent price keywords are kept as text for the order side to
            // resolve. Any other value must parse as a number but is still stored as the original
            // string.
            if (info.EntrustPrice == ResourceHelper.LoadString("strLatestPrice"))
            {
                conditionInfo.EntrustPrice = info.EntrustPrice;
            }
            else if (info.EntrustPrice == ResourceHelper.LoadString("strArbQueuePrice"))
            {
                conditionInfo.EntrustPrice = info.EntrustPrice;
            }
            else if (info.EntrustPrice == ResourceHelper.LoadString("strArbOpponetPrice"))
            {
                conditionInfo.EntrustPrice = info.EntrustPrice;
            }
            else
            {
                try
                {
                    // The parsed number is discarded. The call only proves the text is numeric, so
                    // "3500.5" passes and "abc" fails.
                    Convert.ToDouble(info.EntrustPrice);
                    conditionInfo.EntrustPrice = info.EntrustPrice;
                }
                catch
                {
                    errorInfo = ResourceUtility.LoadString("strEntrustPrice") + ResourceUtility.LoadString("strType") + ResourceUtility.LoadString("strllegallyt");
                    info.IsFalse = 1;
                }
            }

            // Number of ticks to add to the price. For example, "2" gives OverTick 2 with
            // IsOverTickAdded true. "0" or a negative value disables it without an error, and
            // non-numeric text is flagged and treated as 0.
            int callPrice = 0;


            try
            {
                callPrice = Convert.ToInt32(info.OverTick);

            }
            catch
            {
                errorInfo = ResourceUtility.LoadString("OverTick") + ResourceUtility.LoadString("strllegallyt");
                callPrice = 0;
                info.IsFalse = 1;
            }

            if (callPrice > 0)
            {
                conditionInfo.IsOverTickAdded = true;
            }
            else
            {
                conditionInfo.IsOverTickAdded = false;
            }
            conditionInfo.OverTick = callPrice;

            // A non-integer quantity is flagged and stored as 0.
            try
            {
                conditionInfo.EntrustAmount = Convert.ToInt32(info.EntrustAmount);
            }
            catch
            {
                errorInfo = ResourceUtility.LoadString("strEntrustAmount") + ResourceUtility.LoadString("strType") + ResourceUtility.LoadString("strllegallyt");
                conditionInfo.EntrustAmount = 0;
                info.IsFalse = 1;
            }

            //条件类型(到价为0，到时为1，成交触发为2，手动触发为3) 
            if (info.CoditionType == ResourceUtility.LoadString("strTradePriceConditionOrder"))
            {
                conditionInfo.CDType = CoditionType.EndPrice;
            }
            else if (info.CoditionType == ResourceUtility.LoadString("strTradeTimeConditionOrder"))
            {
                conditionInfo.CDType = CoditionType.EndTime;
            }
            else if (info.CoditionType == ResourceUtility.LoadString("strTradeOpenTriggerOrder"))
            {
                conditionInfo.CDType = CoditionType.EndOpposite;
            }
            else if (info.CoditionType == ResourceUtility.LoadString("strTradeManualTriggerOrder"))
            {
                conditionInfo.CDType = CoditionType.EndHand;
            }
            else
            {
                // CDType keeps its default on the new object, so the type-specific checks below
                // depend on that default.
                errorInfo = ResourceUtility.LoadString("strConditionSheet") + ResourceUtility.LoadString("strType") + ResourceUtility.LoadString("strllegallyt");
                info.IsFalse = 1;
            }

            // Only price and time conditions carry extra trigger fields. Open-trigger and manual
            // conditions need nothing more.
            if (conditionInfo.CDType == CoditionType.EndPrice)//合约价格条件单
            {
                // The operator must be exactly one of the four comparison strings, so "=" or "=>"
                // is rejected.
                if (!string.IsNullOrEmpty(info.LastExpress) && (info.LastExpress == ">" || info.LastExpress == "<" || info.LastExpress == ">=" || info.LastExpress == "<="))
                {
                    conditionInfo.LastExpress = info.LastExpress;
                }
                else
                {
                    errorInfo = ResourceUtility.LoadString("strLastExpress") + ResourceUtility.LoadString("strllegallyt");
                    info.IsFalse = 1;
                }


                // An empty trigger price and a non-numeric one produce the same error.
                if (!string.IsNullOrEmpty(info.LastPriceEx))
                {
                    try
                    {
                        conditionInfo.LastPriceEx = Convert.ToDouble(info.LastPriceEx);

                    }
                    catch
                    {
                        errorInfo = ResourceUtility.LoadString("strLastPricetype") + ResourceUtility.LoadString("strllegallyt");
                        info.IsFalse = 1;
                    }
                }
                else
                {
                    errorInfo = ResourceUtility.LoadString("strLastPricetype") + ResourceUtility.LoadString("strllegallyt");
                    info.IsFalse = 1;
                }
            }
            else if (conditionInfo.CDType == CoditionType.EndTime)//合约时间条件单
            {
                try
                {
                    // Joins the current exchange date with the typed time of day. For example, "
                    // 14:30:00" becomes 14:30 on the exchange's current date. Both the date string
                    // and the parse follow the current culture. A failure leaves TriggerTime at
                    // DateTime's default value.
                    DateTime dateTime = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetCurrentExchangeTime();
                    string strTime = dateTime.ToShortDateString().ToString() + " " + info.TriggerTime;
                    conditionInfo.TriggerTime = Convert.ToDateTime(strTime);
                }
                catch
                {
                    errorInfo = ResourceUtility.LoadString("strTriggerTime") + ResourceUtility.LoadString("strllegallyt");
                    conditionInfo.TriggerTime = new DateTime();
                    info.IsFalse = 1;
                }
            }




            // Only the UntilTraded description is accepted. Any other value is flagged, but the
            // field is still set to UntilTraded so the object stays complete.
            if (info.TimeType == ConditionModel.GetDescriByEnumValue(Prironor.DataModel.Common.TimeType.UntilTraded))
            {
                conditionInfo.timetype = TimeType.UntilTraded;
            }
            else
            {
                conditionInfo.timetype = TimeType.UntilTraded;
                info.IsFalse = 1;
                errorInfo = ResourceUtility.LoadString("strTimeType") + ResourceUtility.LoadString("strllegallyt");
            }


            // The additional price condition applies only when AddPriceEx parses to a value above
            // 0. For example, "0" or "-5" turns it off without an error, while "3600" with an
            // empty operator is flagged.
            if (!string.IsNullOrEmpty(info.AddPriceEx))
            {
                double dPrice = 0;
                try
                {
                    dPrice = Convert.ToDouble(info.AddPriceEx);
                }
                catch
                {
                    errorInfo = ResourceUtility.LoadString("strAddPriceEx") + ResourceUtility.LoadString("strllegallyt");
                    dPrice = 0;
                    info.IsFalse = 1;
                }
                if (dPrice > 0)
                {
                    if (info.AddPriceExpress != ">" &&
                        info.AddPriceExpress != "<" &&
                        info.AddPriceExpress != ">=" &&
                        info.AddPriceExpress != "<=")
                    {
                        info.IsFalse = 1;
                        errorInfo = ResourceUtility.LoadString("strAddPriceExpress") + ResourceUtility.LoadString("strllegallyt");
                    }
                    else
                    {
                        conditionInfo.IsAdditional = true;
                        conditionInfo.AddPriceExpress = info.AddPriceExpress;
                        conditionInfo.AddPriceEx = dPrice;
                    }
                }
                else
                {
                    // The operator and price fields keep the defaults of the new ConditionInfo
                    // here.
                    conditionInfo.IsAdditional = false;
                }
            }
            else
            {
                conditionInfo.IsAdditional = false;
                conditionInfo.AddPriceExpress = "";
                conditionInfo.AddPriceEx = 0;
            }
            // Stop-loss type is matched against each enum value's description text. An unknown
            // value falls back to Gen and is flagged.
            if (info.StopLossType == ConditionModel.GetDescriByEnumValue(Prironor.DataModel.Common.StopLossType.Gen))
            {
                conditionInfo.SLType = StopLossType.Gen;
            }
            else if (info.StopLossType == ConditionModel.GetDescriByEnumValue(Prironor.DataModel.Common.StopLossType.IfTouch))
            {
                conditionInfo.SLType = StopLossType.IfTouch;
            }
            else if (info.StopLossType == ConditionModel.GetDescriByEnumValue(Prironor.DataModel.Common.StopLossType.MovingProfit))
            {
                conditionInfo.SLType = StopLossType.MovingProfit;
            }
            else if (info.StopLossType == ConditionModel.GetDescriByEnumValue(Prironor.DataModel.Common.StopLossType.OCOProfit))
            {
                conditionInfo.SLType = StopLossType.OCOProfit;
            }
            else if (info.StopLossType == ConditionModel.GetDescriByEnumValue(Prironor.DataModel.Common.StopLossType.SAR))
            {
                conditionInfo.SLType = StopLossType.SAR;
            }
            else if (info.StopLossType == ConditionModel.GetDescriByEnumValue(Prironor.DataModel.Common.StopLossType.StopLoss))
            {
                conditionInfo.SLType = StopLossType.StopLoss;
            }
            else if (info.StopLossType == ConditionModel.GetDescriByEnumValue(Prironor.DataModel.Common.StopLossType.UnConstraint))
            {
                conditionInfo.SLType = StopLossType.UnConstraint;
            }
            else
            {
                errorInfo = ResourceUtility.LoadString("strStopLossType") + ResourceUtility.LoadString("strllegallyt");
                conditionInfo.SLType = StopLossType.Gen;
                info.IsFalse = 1;
            }

            // A take-profit price is parsed only for IfTouch, MovingProfit, SAR and StopLoss. Gen,
            // OCOProfit and UnConstraint leave it at its default.
            if (conditionInfo.SLType != Prironor.DataModel.Common.StopLossType.Gen && conditionInfo.SLType != Prironor.DataModel.Common.StopLossType.OCOProfit && conditionInfo.SLType != Prironor.DataModel.Common.StopLossType.UnConstraint)
            {
                try
                {
                    conditionInfo.LProfitPrice = Convert.ToDouble(info.LProfitPrice);
                }
                catch
                {
                    errorInfo = ResourceUtility.LoadString("strLProfitPrice") + ResourceUtility.LoadString("strllegallyt");
                    conditionInfo.LProfitPrice = 0;
                    info.IsFalse = 1;
                }
            }
            // A stop-loss price is parsed only for IfTouch, OCOProfit, SAR and UnConstraint. Gen
            // therefore needs neither price.
            if (conditionInfo.SLType != Prironor.DataModel.Common.StopLossType.Gen && conditionInfo.SLType != Prironor.DataModel.Common.StopLossType.MovingProfit && conditionInfo.SLType != Prironor.DataModel.Common.StopLossType.StopLoss)
            {
                try
                {
                    conditionInfo.LLossPrice = Convert.ToDouble(info.LLossPrice);
                }
                catch
                {
                    errorInfo = ResourceUtility.LoadString("strLLossPrice") + ResourceUtility.LoadString("strllegallyt");
                    conditionInfo.LLossPrice = 0;
                    info.IsFalse = 1;
                }
            }

            conditionInfo.IsCondition = false;
            return conditionInfo;
        }
    }

    /// <summary>
    /// Builds the text shown for an imported row's trigger condition. Only values[0] is read, and
    /// it must be a ConditionImportInfo.
    /// </summary>
    public class ConditionMergeImport : IMultiValueConverter
    {
        #region IMultiValueConverter 成员

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {

            ConditionImportInfo type = values[0] as ConditionImportInfo;

            string returnstr = null;

            // Returns null when the row or the converter parameter is missing, so the cell shows
            // nothing.
            if (type == null || parameter == null)
            {
                return returnstr;
            }
            // "0" is the only parameter handled. Any other parameter value yields null. The
            // comparison expects the parameter to be the string "0".
            if (parameter.Equals("0"))
            {


                // For example, a price condition with LastExpress ">=" and LastPriceEx "3500"
                // yields the price label followed by ">=3500". A time condition appends
                // TriggerTime as typed.
                if (type.CoditionType == Prironor.Common.Utilities.ResourceUtility.LoadString("strTradePriceConditionOrder"))
                {
                    returnstr = Prironor.Common.Utilities.ResourceUtility.LoadString("strTradeCondPrice") + type.LastExpress + type.LastPriceEx;
                }
                else if (type.CoditionType == Prironor.Common.Utilities.ResourceUtility.LoadString("strTradeTimeConditionOrder"))
                {
                    returnstr = Prironor.Common.Utilities.ResourceUtility.LoadString("strTradeCondTime") + type.TriggerTime;
                }
                else if (type.CoditionType == Prironor.Common.Utilities.ResourceUtility.LoadString("strTradeOpenTriggerOrder"))
                {
                    returnstr = Prironor.Common.Utilities.ResourceUtility.LoadString("strTradeOpenTriggerOrder");
                }
                else if (type.CoditionType == Prironor.Common.Utilities.ResourceUtility.LoadString("strTradeManualTriggerOrder"))
                {
                    returnstr = Prironor.Common.Utilities.ResourceUtility.LoadString("strTradeManualTriggerOrder");
                }

                // Appends the additional condition with two spaces, such as "  >3600", unless
                // AddPriceEx is empty or "0" or the row is a manual trigger. If the condition type
                // matched none of the branches, the result begins with just the spaces.
                if (type.AddPriceEx != string.Empty && type.AddPriceEx != "0" && type.CoditionType != Prironor.Common.Utilities.ResourceUtility.LoadString("strTradeManualTriggerOrder"))
                {
                    returnstr = returnstr + "  " + type.AddPriceExpress + type.AddPriceEx;
                }

                return returnstr;
            }
            return returnstr;
        }

        /// <summary>
        /// Only one-way bindings are supported, since the summary text cannot be split back into
        /// fields.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
