/*
 * Models an iceberg algorithmic order: it holds a per-slice maximum and minimum quantity, checks
 * them against a request's total amount, and submits the order as a trade command. MaxAmount and
 * MinAmount clamp against each other, so the order in which they are set matters, and Reset relies
 * on that. Entrust can show a confirmation dialog that summarises the request, with expiry and
 * risk notes for options. It then copies the request into a command parameter plus a
 * protobuf-serialized extra payload that carries the slice sizes. Change notifications let bound
 * views follow the two quantities, and Config passes this same instance to a new IcebergConfig
 * control.
 */
using Google.Protobuf;
using HSUCF.WPF.Controls;
using Prironor.AlgoOrder.Official.Iceberg;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Constants;
using Prironor.Common.Converters;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Attributes;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.AlgoOrder.Official.Iceberg
{
    public class IcebergOrder : IAlgoOrder, INotifyPropertyChanged
    {
        /// <summary>
        /// Both slice sizes start at 1 via Reset, so the clamping setters begin from a consistent
        /// pair.
        /// </summary>
        public IcebergOrder()
        {
            Reset();
        }

        /// <summary>
        /// Largest quantity per slice; its setter never lets it fall below the current minimum.
        /// </summary>
        private int _maxAmount;
        [AlgoParam]
        public int MaxAmount
        {
            get
            {
                return _maxAmount;
            }
            set
            {
                // Out-of-range values are raised to the current minimum, not rejected: with a min
                // of 100, setting 50 stores 100 and still raises the notification.
                if (value < _minAmount)
                {
                    value = _minAmount;
                }
                _maxAmount = value;
                RaisePropertyChanged("MaxAmount");
            }
        }

        //最小下单量
        private int _minAmount;
        [AlgoParam]
        public int MinAmount
        {
            get
            {
                return _minAmount;
            }
            set
            {
                // Lowered to the current maximum: with a max of 500, setting 800 stores 500.
                // Because each setter clamps against the other's stored value, raising both needs
                // MaxAmount set first.
                if (value > _maxAmount)
                {
                    value = _maxAmount;
                }
                _minAmount = value;
                RaisePropertyChanged("MinAmount");
            }
        }



        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies bound listeners by property name; does nothing when none are attached.
        /// </summary>
        public void RaisePropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }




        #region IAlgoOrder 成员

        public void Reset()
        {
            // The backing field is set first on purpose. Take a previous pair of min 5 and max 10:
            // assigning MaxAmount = 1 through its setter would be raised back to 5. With the field
            // at 1, MaxAmount accepts 1, and MinAmount = 1 then passes its clamp and fires its
            // notification.
            _minAmount = 1;
            this.MaxAmount = 1;
            this.MinAmount = 1;
        }

        public bool CheckParams(ReqEntrustField req)
        {
            // Rejects the request when one slice could exceed the whole order. Max 500 against a
            // total of 300 logs an error and returns false, while max 300 against 300 passes.
            // MinAmount is not checked here.
            if (this.MaxAmount > req.EntrustAmount)
            {
                NLogger.LogBusiError("大单委托委托数量不能小于最大单量!", "");
                return false;
            }
            return true;
        }

        public bool Entrust<T>(T reqEntrust, UserBase user = null, bool isServerCmd = false)
        {
            // The generic request is cast to ReqEntrustField, and every later step reads its
            // fields.
            ReqEntrustField stockreq = reqEntrust as ReqEntrustField;
            // The confirmation dialog appears only while this configuration flag is on; otherwise
            // the order goes straight to command creation.
            if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
            {
                string message = "";
                BusiType productType = PublicDataService.GetInstance().GetCodeType(stockreq.EntrustCode, stockreq.ExchangeType);
                string bsStr = EntrustConverter.GetBs(stockreq.EntrustBs);
                string hedgeStr = EntrustConverter.GetHedge(stockreq.Hedge);
                message += ResourceUtility.LoadString("StrTradeOption") + "：" + stockreq.FundAccount + "\r\n";
                message += ResourceUtility.LoadString("StrAccountCode") + "：" + stockreq.EntrustCode + "\r\n" + ResourceUtility.LoadString("StrTrdOperation") + "：" + bsStr + "\r\n";
                message += ResourceUtility.LoadString("StrTrdPrice") + "：" + stockreq.EntrustPrice.ToString() + "\r\n";
                // Non-option products get a quantity line and a total line; options get only the
                // total.
                if (productType != BusiType.OPTION)
                {
                    string strParam1 = ResourceUtility.LoadString("StrTrdQuantity") + "：";
                    string strStr2 = ResourceUtility.LoadString("StrTotalAmount") + "：";
                    // Open/close flag 'A' shows an automatic-quantity label in place of the
                    // converted flag text.
                    if (stockreq.EntrustKp == 'A')
                    {
                        strParam1 += ResourceUtility.LoadString("StrEveryMaxAuto");
                        strStr2 += stockreq.EntrustAmount.ToString();
                    }
                    else
                    {
                        strParam1 += EntrustConverter.GetKp(stockreq.EntrustKp)?.ToString() + "\r\n";
                        strStr2 += stockreq.EntrustAmount.ToString() + "\r\n";
                    }
                    message += strParam1 + "\r\n" + strStr2 + "\r\n";
                }
                else
                {
                    message += ResourceUtility.LoadString("StrTotalAmount") + "：" + stockreq.EntrustAmount.ToString() + "\r\n";
                }
                message += ResourceUtility.LoadString("StrHedge") + "：" + hedgeStr + "\r\n";
                message += ResourceUtility.LoadString("StrEveryMax") + "：" + this.MaxAmount.ToString() + "\r\n";
                message += ResourceUtility.LoadString("StrEveryMin") + "：" + this.MinAmount.ToString();
                string optionStatusStr = "";
                double failRisk = 0;
                // A quote snapshot is fetched only for options. For other products option stays
                // null and failRisk stays 0, so no status or risk note is added.
                RspQryHQSnapshot option = productType == BusiType.OPTION ? PublicDataService.GetInstance().GetLastHQ(stockreq.EntrustCode, stockreq.ExchangeType) : null;
                if (option != null)
                {
                    // The trade date is an int in yyyyMMdd form. Seven days are added and the
                    // result is turned back into an int, which compares correctly with the
                    // snapshot's yyyyMMdd dates because that layout sorts numerically in calendar
                    // order.
                    DateTime now = DateTime.ParseExact(PBoxContext.TradeDate.ToString(),"yyyyMMdd", CultureInfo.CurrentCulture);
                    int tdate = int.Parse(now.AddDays(+7).ToString("yyyyMMdd"));
                    // The end-of-exercise note takes precedence; the exercise-date note appears
                    // only when the end date is more than seven days away.
                    if (option.ExeEndDate <= tdate)
                    {
                        optionStatusStr += ResourceUtility.LoadString("StarOptionDeliver") + option.ExeEndDate.ToString() + "\r\n";
                    }
                    else if (option.ExeDate <= tdate)
                    {
                        optionStatusStr += ResourceUtility.LoadString("StarOptionExe") + option.ExeDate.ToString() + "\r\n";
                    }
                    // Any update status other than 'M' is shown as its raw character.
                    if (option.OptionUpdatedStatus != 'M')
                    {
                        optionStatusStr += ResourceUtility.LoadString("StatusInfo") + option.OptionUpdatedStatus.ToString() + "\r\n";
                    }
                    if (option.TradeStatus != null && option.TradeStatus.Contains(StringLookup.Lookup.IOKtIE0FRg(3502)) && option.TradeStatus.Contains(StringLookup.Lookup.IOKtIE0FRg(3508)))
                    {
                        optionStatusStr += ResourceUtility.LoadString("StatusInfoComp") + (option.TradeStatus.Contains(StringLookup.Lookup.IOKtIE0FRg(3502)) ? ResourceUtility.LoadString("StatusInfoOpen") : ResourceUtility.LoadString("StatusInfoStop")) + "\r\n";
                    }
                    RspQryHQSnapshot underlyingHQ = PublicDataService.GetInstance().GetLastHQ(option.UnderlyingCode, stockreq.ExchangeType);
                    // A non-zero underlying last price is required; otherwise failRisk stays 0 and
                    // dividing by it is avoided.
                    if (underlyingHQ != null && underlyingHQ.LastPx != 0)
                    {
                        if (option.GetOptionType() == OptionType.Put)
                        {
                            // For a put, this is how far the strike sits above the underlying,
                            // relative to the strike and floored at 0. Strike 10 with a last price
                            // of 8 gives 0.2.
                            failRisk = Math.Max((option.ExePrice - underlyingHQ.LastPx) / option.ExePrice, 0);
                        }
                        else if (option.GetOptionType() == OptionType.Call)
                        {
                            // Mirror of the put case: strike 10 with a last price of 12 gives 0.2,
                            // and a last price of 9 gives 0.
                            failRisk = Math.Max((underlyingHQ.LastPx - option.ExePrice) / option.ExePrice, 0);
                        }
                    }
                }
                // The cast truncates, so 0.299 becomes 29 and 0.2 becomes 20. A value of 30 or
                // more uses the high-risk text, 1 to 29 the normal text, and 0 adds nothing.
                int failRiskper = (int)(failRisk* 100);
                if (failRiskper >= 30)
                {
                    optionStatusStr += string.Format(StringLookup.Lookup.IOKtIE0FRg(3640), ResourceUtility.LoadString(StringLookup.Lookup.IOKtIE0FRg(3672)), ResourceUtility.LoadString("StrOptionFailRiskHigh"), failRiskper);
                }
                else if (failRiskper > 0)
                {
                    optionStatusStr += string.Format(StringLookup.Lookup.IOKtIE0FRg(3640), ResourceUtility.LoadString(StringLookup.Lookup.IOKtIE0FRg(3672)), ResourceUtility.LoadString("StrOptionFailRisk"), failRiskper);
                }
                MTOrderConfirmDialog dlg = new MTOrderConfirmDialog(StringLookup.Lookup.IOKtIE0FRg(3782) + this.Name + StringLookup.Lookup.IOKtIE0FRg(3788) + Application.Current.FindResource(StringLookup.Lookup.IOKtIE0FRg(3794)).ToString(), message + "\r\n", optionStatusStr);
                // Cancelling the dialog aborts the order before any command is built.
                if (!dlg.ShowModal())
                {
                    return false;
                }
                else
                {
                    // Unticking prompt-again turns the flag off and saves the settings, so later
                    // entrusts skip the dialog.
                    if (!dlg.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                        ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                    }
                }

            }
            // The command carries the order as a simple-entrust trigger with fixed-limit
            // execution. The iceberg slice sizes travel only in the extra payload built below.
            TradeCmdParam param = new TradeCmdParam();
            param.UserID = stockreq.OperatorNo;
            param.AccountID = stockreq.FundAccount;
            param.StrategyKey = StringLookup.Lookup.IOKtIE0FRg(4554);
            param.TriggerID = Trigger.SimpleEntrust;
            param.ExecuteID = Execute.FIXEDLIMIT;
            param.EntrustCode = stockreq.EntrustCode;
            param.ExchangeType = stockreq.ExchangeType;
            param.EntrustBs = stockreq.EntrustBs;
            param.EntrustAmount = stockreq.EntrustAmount;
            param.EntrustPrice = stockreq.EntrustPrice;
            param.CombiNo = stockreq.CombiNo;
            param.ProdAccount = stockreq.ProdAccount;
            param.TraderId = stockreq.TraderId;

            var extraparam = new UserIcebergOrderModelproto();         
            extraparam.ExchangeType = stockreq.ExchangeType;            
            extraparam.OperatorNo = stockreq.OperatorNo;
            extraparam.FundAccount = stockreq.FundAccount;
            extraparam.Password = stockreq.Password;
            extraparam.ExchangeType = stockreq.ExchangeType;
            extraparam.Contract = stockreq.EntrustCode;
            extraparam.HedgeFlag = stockreq.Hedge.ToString();
            extraparam.OCFlag = stockreq.EntrustKp.ToString();
            extraparam.EntrustPrice = stockreq.EntrustPrice;
            extraparam.EntrustAmount = stockreq.EntrustAmount;
            extraparam.EntrustBs = stockreq.EntrustBs.ToString();
            extraparam.MinAmount = this.MinAmount;
            extraparam.MaxAmount = this.MaxAmount;

            // Weave type '6' marks a swap order; any other value is sent as normal.
            extraparam.SwapOrderFlag = stockreq.Weave_type == '6' ? SwapOrderFlag.SwapOrder.ToString() : SwapOrderFlag.Normal.ToString();                       
            
            // The buffer is sized exactly by CalculateSize, and that length is recorded next to
            // the bytes in the command parameter.
            var paramSize = extraparam.CalculateSize();
            var paramBytes = new byte[paramSize];
            extraparam.WriteTo(new CodedOutputStream(paramBytes));
            param.ExtraParamLen = paramSize;
            param.ExtraParam = paramBytes;

            // A non-zero return code means failure: it is logged with the code and false is
            // returned.
            int ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.MTOAlgoOrderEntrust, WorkName.SimpleEntrust, param, true);
            if (ret != 0)
            {
                NLogger.LogBusiError("大单委托下单失败!" + ret.ToString(), "");
                return false;
            }
            return true;
        }

        public void SetHQ(RspQryHQSnapshot hq)
        {
            
        }

        public void SetDirection(char entrustBs)
        {
            
        }

        public bool IsSupportServer
        {
            get { return false; }
        }

        public string Group
        {
            get { return WorkGroup.Iceberg; }
        }

        public string Name
        {
            get { return ResourceUtility.LoadString(WorkName.Iceberg); }
        }

        public string Brief
        {
            // Summary in max:min form, for example 500:100.
            get { return string.Join(":", this.MaxAmount, this.MinAmount); }
        }

        public UserControl Config
        {
            // Each read builds a new config control bound to this instance.
            get
            {
                return new IcebergConfig(this);
            }
        }

        public string Link
        {
            get { return WorkImage.ImageUrl; }

        }

        public int Order
        {
            get { return 2; }
        }

        #endregion

    }

}
