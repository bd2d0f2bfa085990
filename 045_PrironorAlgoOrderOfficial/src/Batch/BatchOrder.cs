/*
 * Implements a batch-order algorithm. It keeps two user parameters, a split amount and a spread,
 * and raises change notifications for them. It also takes a price step and an amount step from a
 * market snapshot. Entrust checks an entrust request and can show a confirmation dialog with
 * option risk reminders. It then packs the request and the current SplitAmount and Spread into a
 * protobuf message, and sends that message as the extra parameter of a trade command through
 * CMDService. The constructor calls Reset, so every instance starts with defaults before a
 * configuration control or a snapshot changes its values.
 */
using Prironor.Log;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.TradeCmd;
using Prironor.Business.Cmd.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using System;
using System.ComponentModel;
using System.Linq;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Attributes;
using Prironor.DataModel.Common;
using System.Windows.Controls;
using System.Reflection;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.CustomControls.Dialog;
using Prironor.Common.Public;
using Prironor.Common.Converters;
using Prironor.Common.Config;

namespace Prironor.AlgoOrder.Official.Batch
{
    public class BatchOrder : IAlgoOrder, INotifyPropertyChanged
    {
        #region IAlgoOrder
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Reads the member name from the lambda body, so () =&gt; SplitAmount raises
        /// "SplitAmount". If the body is not a property access, such as a field, a method call or a
        /// constant, the cast or the PropertyInfo check fails and no event is raised.
        /// </summary>
        public void RaisePropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> property)
        {
            var x = property.Body as System.Linq.Expressions.MemberExpression;
            if (x != null && x.Member is System.Reflection.PropertyInfo) PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(x.Member.Name));
        }
        #endregion
        #region 界面内容
        public string Group { get => "HBHJQD"; }
        public string Name => ResourceHelper.LoadString("BatchOrderName");
        /// <summary>
        /// Each read creates a new BatchConfig bound to this instance, so edits in that control act
        /// on the same parameters that Entrust later reads.
        /// </summary>
        public UserControl Config => new BatchConfig(this);
        public bool IsSupportServer => false;
        /// <summary>
        /// Joins the two parameters with a slash. For example, SplitAmount 5 and Spread 0.2 give
        /// "5/0.2", with the double formatted by the current culture.
        /// </summary>
        public string Brief => string.Join("/", SplitAmount, Spread);
        #endregion

        #region 构造函数
        public BatchOrder()
        {
            Reset();
        }
        /// <summary>
        /// Defaults are a split amount of 1 and a spread of 0. Both setters raise PropertyChanged,
        /// so a bound view refreshes when Reset is called again.
        /// </summary>
        public void Reset()
        {
            SplitAmount = 1;
            Spread = 0;
        }
        public void SetDirection(char entrustBs)
        {
        }
        public void SetHQ(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot hq)
        {
            // A null snapshot leaves the previous PriceStep and AmountStep unchanged.
            if (hq == null) return;
            AmountStep = hq.MinLimitedAmount;
            PriceStep = hq.PriceStep;
        }
        #endregion
        #region 参数
        private int splitAmount;
        private double spread;
        private double priceStep;
        private int amountStep;

        [AlgoParam]
        public int SplitAmount//究竟分发多少手，全局参数
        {
            get { return splitAmount; }
            set { splitAmount = value; RaisePropertyChanged(() => SplitAmount); }
        }
        [AlgoParam]
        public double Spread
        {
            get { return spread; }
            set { spread = value; RaisePropertyChanged(() => Spread); }
        }

        public double PriceStep
        {
            get { return priceStep; }
            set { priceStep = value; RaisePropertyChanged(() => PriceStep); }
        }
        public int AmountStep
        {
            get { return amountStep; }
            set { amountStep = value; RaisePropertyChanged(() => AmountStep); }
        }

        #endregion

        #region 业务逻辑
        /// <summary>
        /// Returns false when the request is not a ReqEntrustField, the amount is below
        /// SplitAmount, the user cancels the dialog, command creation returns a nonzero code, or
        /// any exception occurs. It returns true only after a command is created with code 0.
        /// </summary>
        public bool Entrust<T>(T reqEntrust, UserBase user = null, bool isServerCmd = false)
        {
            if (!(reqEntrust is ReqEntrustField)) return false;
            var reqEntField = reqEntrust as ReqEntrustField;

            // The amount must be at least the split amount. For example, 3 against a SplitAmount
            // of 5 is rejected and logged, while 5 against 5 passes.
            if (reqEntField.EntrustAmount < this.SplitAmount)
            {
                NLogger.LogBusiError("OrderAmountCannotBeLessThanSplitNumber", "");
                return false;
            }

            try
            {
                // The confirmation dialog and its reminders are built only while
                // CombNewOrderPrompt is enabled. Otherwise the code goes straight to building the
                // command.
                if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
                {
                    var codeType = PublicDataService.GetInstance().GetCodeType(reqEntField.EntrustCode, reqEntField.ExchangeType);
                    var sEntrustBs = EntrustConverter.GetBs(reqEntField.EntrustBs);
                    var sHedgeFlag = EntrustConverter.GetHedge(reqEntField.Hedge);
                    string confirmMsg = "";
                    // The separators are verbatim strings, so each holds the literal characters
                    // backslash and r, surrounded by spaces, and not a carriage-return character.
                    confirmMsg += (ResourceUtility.LoadString("Account") + ":" + @" \r " + reqEntField.FundAccount + @" \r ");
                    confirmMsg += (ResourceUtility.LoadString("ContractCode") + ":" + @" \r " + reqEntField.EntrustCode + @" \r " + ResourceUtility.LoadString("EntrustDirection") + ":" + @" \r " + sEntrustBs + @" \r ");
                    confirmMsg += (ResourceUtility.LoadString("EntrustPrice") + ":" + @" \r " + reqEntField.EntrustPrice.ToString() + @" \r ");
                    string kp = "";
                    string entrustAmount = "";
                    // Non-financing code types show an open/close line and the amount. A close
                    // flag of 'A' shows the Auto text, and any other flag is converted through
                    // EntrustConverter.GetKp.
                    if (codeType != BusiType.BT_FINANCING)
                    {
                        kp += (ResourceUtility.LoadString("OC") + ":" + @" \r ");
                        entrustAmount += (ResourceUtility.LoadString("EntrustAmount") + ":" + @" \r ");
                        if (reqEntField.EntrustKp == 'A')
                        {
                            kp += ResourceUtility.LoadString("Auto");
                            entrustAmount += reqEntField.EntrustAmount;
                        }
                        else
                        {
                            kp += (EntrustConverter.GetKp(reqEntField.EntrustKp)?.ToString()) + @" \r ";
                            entrustAmount += reqEntField.EntrustAmount + @" \r ";
                        }
                        confirmMsg += (kp + @" \r " + entrustAmount + @" \r ");
                    }
                    else
                    {
                        confirmMsg += (ResourceUtility.LoadString("EntrustAmount") + ":" + @" \r " + reqEntField.EntrustAmount + @" \r ");
                    }
                    confirmMsg += (ResourceUtility.LoadString("HedgeFlag") + ":" + @" \r " + sHedgeFlag + @" \r ");
                    confirmMsg += (ResourceUtility.LoadString("SplitQty") + ":" + @" \r " + SplitAmount.ToString() + @" \r ");
                    confirmMsg += (ResourceUtility.LoadString("SplitPriceDifferences") + ":" + @" \r " + Spread.ToString());

                    string lastRemindMsg = "";
                    double expireRatio = 0.0;
                    // Only BT_FINANCING codes get the date, status and moneyness reminders. For
                    // other types expireRatio stays 0, so no ratio notice is added.
                    if (codeType == BusiType.BT_FINANCING)
                    {
                        var optContract = PublicDataService.GetInstance().GetLastHQ(reqEntField.EntrustCode, reqEntField.ExchangeType);
                        // The trade date is parsed as yyyyMMdd, moved 7 days ahead and turned back
                        // into a yyyyMMdd integer. This lets it be compared directly with the
                        // contract's integer exercise dates.
                        var curDate = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        var curDatePlus7 = curDate.AddDays(7);
                        var curDateNum = int.Parse(curDatePlus7.ToString("yyyyMMdd"));
                        // The exercise end date is checked first. The exercise date is reported
                        // only when the end date is not already within the 7-day window.
                        if (optContract.ExeEndDate <= curDateNum)
                        {
                            lastRemindMsg += ResourceUtility.LoadString("ContractLastExerciseDateWillBeUpdatedSoon") + optContract.ExeEndDate + @" \r ";
                        }
                        else if (optContract.ExeDate <= curDateNum)
                        {
                            lastRemindMsg += ResourceUtility.LoadString("ContractExerciseDateWillBeUpdatedSoon") + optContract.ExeDate + @" \r ";
                        }
                        // Any option update status other than 'M' is shown with its raw character.
                        if (optContract.OptionUpdatedStatus != 'M')
                        {
                            lastRemindMsg += ResourceUtility.LoadString("OptionUpdatedStatus") + optContract.OptionUpdatedStatus + @" \r ";
                        }
                        // When the status holds both "N" and "C", the "N" message wins because the
                        // ternary tests "N" first.
                        if (optContract.TradeStatus != null && (optContract.TradeStatus.Contains("N") || optContract.TradeStatus.Contains("C")))
                        {
                            lastRemindMsg += ResourceUtility.LoadString("TradeStatus") + (optContract.TradeStatus.Contains("N") ? ResourceUtility.LoadString("TraderExpireExceptionfor3Days") : ResourceUtility.LoadString("StockingTradingOnlyToday")) + @" \r ";
                        }
                        var underlyingContract = PublicDataService.GetInstance().GetLastHQ(optContract.UnderlyingCode, reqEntField.ExchangeType);
                        // The ratio is computed only when the underlying quote exists and has a
                        // nonzero last price. Otherwise it stays 0.
                        if (underlyingContract != null && underlyingContract.LastPx != 0)
                        {
                            if (optContract.GetOptionType() == OptionType.OptionType_CALL)
                            {
                                // For a call, the ratio is the share by which the strike exceeds
                                // the underlying, floored at 0. For example, strike 10 and last 6
                                // give 0.4.
                                expireRatio = Math.Max((optContract.ExePrice - underlyingContract.LastPx) / optContract.ExePrice, 0.0);
                            }
                            else if (optContract.GetOptionType() == OptionType.OptionType_PUT)
                            {
                                // For a put the difference is reversed. For example, last 13 and
                                // strike 10 give 0.3, and an underlying below the strike gives 0.
                                expireRatio = Math.Max((underlyingContract.LastPx - optContract.ExePrice) / optContract.ExePrice, 0.0);
                            }

                        }
                    }
                    // The cast truncates the percentage. So 0.4 gives 40 and the CI notice, 0.299
                    // gives 29 and the risk notice, and 0 adds nothing.
                    var expireInt = (int)(expireRatio * 100);
                    if (expireInt >= 30)
                    {
                        lastRemindMsg += string.Format(@" \r {0} \r {1} \r {2}", ResourceUtility.LoadString("CurrentReminderinformation"), ResourceUtility.LoadString("WarmTip_OptionCINotice"), expireInt);
                    }
                    else if (expireInt > 0)
                    {
                        lastRemindMsg += string.Format(@" \r {0} \r {1} \r {2}", ResourceUtility.LoadString("CurrentReminderinformation"), ResourceUtility.LoadString("OptionIRisk"), expireInt);
                    }
                    // The title joins lookup strings, this algorithm's Name and an application
                    // resource. The body gets one more trailing separator, and the reminders go in
                    // a separate argument.
                    MTOrderConfirmDialog mtOrderConfirmDialog = new MTOrderConfirmDialog(StringLookup.Lookup.IOKtIE0FRg(3782) + this.Name + StringLookup.Lookup.IOKtIE0FRg(3788) + System.Windows.Application.Current.FindResource(StringLookup.Lookup.IOKtIE0FRg(3794)).ToString(), confirmMsg + @" \r " , lastRemindMsg );
                    // A false result from ShowModal aborts the order. If the order is accepted but
                    // promptAgain was cleared, the prompt is turned off and the system settings
                    // are saved, so later orders skip the dialog.
                    if (mtOrderConfirmDialog.ShowModal() == false)
                    {
                        return false;
                    }
                    else if(mtOrderConfirmDialog.promptAgain == false)
                    {
                        ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                        ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                    }
                }

                // The command header copies routing and order fields from the request. TriggerID
                // and ExecuteID are left empty and the strategy key is fixed to "ORD".
                TradeCmdParam cmdParam = new TradeCmdParam();
                cmdParam.UserID = reqEntField.TraderId;
                cmdParam.TriggerID = "";
                cmdParam.StrategyKey = "ORD";
                cmdParam.ExecuteID = "";
                cmdParam.EntrustCode = reqEntField.EntrustCode;
                cmdParam.ExchangeType = reqEntField.ExchangeType;
                cmdParam.EntrustBs = reqEntField.EntrustBs;
                cmdParam.EntrustAmount = reqEntField.EntrustAmount;
                cmdParam.EntrustPrice = reqEntField.EntrustPrice;
                cmdParam.CombiNo = reqEntField.CombiNo;
                cmdParam.ProdAccount = reqEntField.ProdAccount;
                cmdParam.TraderId = reqEntField.TraderId;
                // The batch request repeats the order fields as strings where the source holds
                // chars, and adds the current SplitAmount and Spread. SwapOrderFlag is true only
                // when Weave_type is '6'.
                var req = new UserBatchOrderModelproto()
                {
                    MTSystemID = "",
                    MTBrokerID = "",
                    OperatorNo = reqEntField.OperatorNo,
                    Password = reqEntField.Password,
                    FundAccount = reqEntField.FundAccount,
                    ExchangeType = reqEntField.ExchangeType,

                    Contract = reqEntField.EntrustCode,
                    HedgeFlag = reqEntField.Hedge.ToString(),
                    OCFlag = reqEntField.EntrustKp.ToString(),
                    EntrustPrice = reqEntField.EntrustPrice,
                    EntrustAmount = reqEntField.EntrustAmount,
                    EntrustBs = reqEntField.EntrustBs.ToString(),
                    SplitAmount = this.SplitAmount,
                    Spread = this.Spread,
                    SwapOrderFlag = (reqEntField.Weave_type == '6' ? SwapOrderFlag.SWAP_ORDER_True : SwapOrderFlag.SWAP_ORDER_False).ToString()
                };

                // The buffer is sized by CalculateSize, so the serialized message fills it
                // exactly. The same length is passed as ExtraParamLen.
                int extraParamLen = req.CalculateSize();
                byte[] extraParam = new byte[extraParamLen];
                Google.Protobuf.CodedOutputStream outputStream = new Google.Protobuf.CodedOutputStream(extraParam);
                req.WriteTo(outputStream);


                cmdParam.ExtraParamLen = extraParamLen;
                cmdParam.ExtraParam = extraParam;
                int code = 0;
                // isServerCmd only chooses the frame type, SERVER or REQ. Both paths send the
                // current operator number and the same parameters.
                if (isServerCmd == true)
                {
                    code = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.USER_BATCH_ORDER_SERVER, ClientService.GetInstance().CurOperatorNo, cmdParam, true);
                }
                else
                {
                    code = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.USER_BATCH_ORDER_REQ, ClientService.GetInstance().CurOperatorNo, cmdParam, true);
                }
                // A nonzero result is logged together with its code, and the order is reported as
                // failed.
                if (code != 0)
                {
                    NLogger.LogBusiError("MTProAO_QRCreateTradeOrderPack=" + code.ToString(), "");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookups, the dialog, date parsing, serialization or
                // submission is logged by its message alone and turned into a false result.
                NLogger.LogBusiError(ex.Message, "");
                return false;
            }
            return true;
        }
        #endregion
        #region 临时
        public string Link => "";
        public int Order => 4;
        #endregion


    }
}
