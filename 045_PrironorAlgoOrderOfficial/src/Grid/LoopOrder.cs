/*
 * Builds and submits a loop ("回转") algorithm order from an entrust request and a set of
 * user-editable parameters. Entrust can first show a confirmation dialog, which adds expiry and
 * out-of-the-money warnings for options. It then checks the amount against the instrument's
 * minimum lot and packs two protobuf messages into a TradeCmdParam. Finally it sends that as an
 * algorithm-order command. The constructor and Reset load default parameters, and each parameter
 * setter raises PropertyChanged so the LoopConfig control bound to this instance shows the change;
 * Brief condenses the same parameters into a short summary.
 */
using Google.Protobuf;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Public;
using Prironor.Common.Extend;
using Prironor.Common.Converters;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Attributes;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using Prironor.StrategyOrder.Official.Grid;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.AlgoOrder.Official.Grid
{
    /// <summary>
    /// 回转申报
    /// </summary>
    public class LoopOrder : IAlgoOrder, INotifyPropertyChanged
    {
        /// <summary>
        /// Loaded labels of the two trigger choices. Entrust compares TriggerBase to TriggerBase2
        /// by string equality, so these must be the exact strings placed in TriggerBases.
        /// </summary>
        private string TriggerBase1;
        private string TriggerBase2;

        public string Group { get { return "5"; } }
        public string Name { get { return ResourceUtility.LoadString("算法委托-回转申报-显示名"); } }
        /// <summary>
        /// Each read creates a new LoopConfig that receives this instance, so the control works on
        /// these same parameter properties.
        /// </summary>
        public UserControl Config { get { return new LoopConfig(this); } }
        public bool IsSupportServer { get { return false; } }

        /// <summary>
        /// Returns the resource key itself, while Name returns the text loaded for that same key.
        /// </summary>
        public string Link { get { return "算法委托-回转申报-显示名"; } }


        /// <summary>
        /// 构造
        /// </summary>
        public LoopOrder()
        {
            // The labels are loaded before Reset runs, because Reset selects TriggerBase1 as the
            // default trigger.
            TriggerBase1 = ResourceUtility.LoadString("行情价触发");
            TriggerBase2 = ResourceUtility.LoadString("成交价触发");
            TriggerBases = new ObservableCollection<String> { TriggerBase1, TriggerBase2 };
            this.Reset();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Notifies bound listeners of a changed property; when no handler is attached, nothing
        /// happens.
        /// </summary>
        public void RaisePropertyChanged(String propertyName)
        {
            if (null != this.PropertyChanged)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 发送算法委托
        /// </summary>
        public bool Entrust<T>(T reqEntrust, UserBase user = null, bool isServerCmd = false)
        {
            // Only a ReqEntrustField is accepted; any other type, or null, returns false before
            // any dialog is shown or any command is sent.
            ReqEntrustField entrust = reqEntrust as ReqEntrustField;
            if (entrust == null)
                return false;

            try
            {
                // Filled only when the confirmation prompt is on. It is also written to the log
                // below, so with the prompt off that log line carries only the algorithm name.
                string contentString = "";

                #region 窗口提示

                if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
                {
                    // The business type picks the dialog layout. Stock options show only the
                    // amount and get expiry and out-of-the-money warnings; other codes also show
                    // the open/close type.
                    var busiType = PublicDataService.GetInstance().GetCodeType(entrust.EntrustCode, entrust.ExchangeType);

                    string entrustBSText = EntrustConverter.GetBs(entrust.EntrustBs);
                    string hedgeText = EntrustConverter.GetHedge(entrust.Hedge);

                    contentString += string.Format("{0}:{1}\r\n", ResourceUtility.LoadString("资金账户"), entrust.FundAccount);
                    contentString += string.Format("{0}:{1}\r\n", ResourceUtility.LoadString("委托代码"), entrust.EntrustCode);
                    contentString += string.Format("{0}:{1}\r\n", ResourceUtility.LoadString("买卖类型"), entrustBSText);
                    contentString += string.Format("{0}:{1}\r\n", ResourceUtility.LoadString("委托价格"), entrust.EntrustPrice.ToString());

                    if (busiType != BusiType.STOCK_OPT)
                    {
                        var extraVol = ResourceUtility.LoadString("开平类型") + ":";
                        var extraSum = ResourceUtility.LoadString("委托数量") + ":";
                         // An open/close value of 'A' is shown with the auto-match label instead
                         // of going through EntrustConverter.
                         if (entrust.EntrustKp == 'A')
                        {
                            extraVol += ResourceUtility.LoadString("自动匹配");
                            extraSum += entrust.EntrustAmount.ToString();
                        }
                        else
                        {
                            extraVol += EntrustConverter.GetKp(entrust.EntrustKp)?.ToString() + "\r\n";
                            extraSum += entrust.EntrustAmount.ToString() + "\r\n";
                        }

                        contentString += extraVol + "\r\n" + extraSum + "\r\n";
                    }
                    else
                    {
                        contentString += string.Format("{0}:{1}\r\n", ResourceUtility.LoadString("委托数量"), entrust.EntrustAmount.ToString());
                    }

                    contentString += string.Format("{0}:{1}\r\n", ResourceUtility.LoadString("投保标志"), hedgeText);
                    contentString += string.Format("{0}:{1}\r\n", ResourceUtility.LoadString("触发条件"), this.TriggerBase);
                    contentString += string.Format("{0}:{1}\r\n", ResourceUtility.LoadString("多头延指"), this.LongTick);
                    contentString += string.Format("{0}:{1}\r\n", ResourceUtility.LoadString("空头延指"), this.ShortTick);
                    contentString += string.Format("{0}:{1}", ResourceUtility.LoadString("回转次数"), this.LoopCount);

                    // The stop range appears only when loss is enabled, which matches the suffix
                    // that Brief adds.
                    if (this.EnableLoss == true)
                    {
                        contentString += string.Format("\r\n{0}:{1}", ResourceUtility.LoadString("止损范围"), this.StopTick);
                    }

                    var contentWarning = "";

                    // Stays 0 for non-option codes, or when the underlying quote is missing or its
                    // last price is 0, so no out-of-the-money line is added in those cases.
                    double pctDeepOutOfTheMoney = 0;// 深度虚值程度

                    if (busiType == BusiType.STOCK_OPT)
                    {
                        var hq = PublicDataService.GetInstance().GetLastHQ(entrust.EntrustCode, entrust.ExchangeType);

                        // The trade date is parsed as yyyyMMdd, seven days are added, and the
                        // result is turned back into an int. Integers in yyyyMMdd form sort in the
                        // same order as the dates they encode, so a comparison with <= means the
                        // date falls within the next seven days.
                        DateTime dtToday = DateTime.ParseExact(Prironor.Common.Public.PBoxContext.TradeDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
                        int intToDayPlusSevenDays = int.Parse(dtToday.AddDays(7).ToString("yyyyMMdd"));

                        // The exercise-end date takes precedence; the exercise date is checked
                        // only when the end date is further out than seven days.
                        if (hq.ExeEndDate <= intToDayPlusSevenDays)
                        {
                            contentWarning += string.Format("{0}{1}\r\n", ResourceUtility.LoadString("距行权截止日为"), hq.ExeEndDate);
                        }
                        else if (hq.ExeDate <= intToDayPlusSevenDays)
                        {
                            contentWarning += string.Format("{0}{1}\r\n", ResourceUtility.LoadString("距行权日为"), hq.ExeDate);
                        }

                        // Any status character other than 'M' is appended to the warning as it
                        // stands.
                        if (hq.OptionUpdatedStatus != 'M')
                        {
                            contentWarning += string.Concat(ResourceUtility.LoadString("执行价为"), hq.OptionUpdatedStatus.ToString(), "\r\n");
                        }

                        if (hq.TradeStatus != null && hq.TradeStatus.Contains("N") && hq.TradeStatus.Contains("H"))
                        {
                            contentWarning += string.Format("{0}{1}\r\n", ResourceUtility.LoadString("风险提示：以认沽认购为例，"), hq.TradeStatus.Contains("N") ? ResourceUtility.LoadString("虚值") : ResourceUtility.LoadString("实值"));
                        }

                        // The underlying's quote is looked up with the option's own exchange type.
                        var relatedHq = PublicDataService.GetInstance().GetLastHQ(hq.UnderlyingCode, entrust.ExchangeType);

                        if (relatedHq != null && relatedHq.LastPx != 0)
                        {
                            if (HQExtend.GetOptionType(hq) == OptionType.CALL)
                            {
                                // Call example: exercise price 3.0 and underlying 2.4 give
                                // (3.0-2.4)/3.0 = 0.2. An underlying above the exercise price
                                // gives a negative value, which is clamped to 0.
                                pctDeepOutOfTheMoney = Math.Max((hq.ExePrice - relatedHq.LastPx) / hq.ExePrice, 0);
                            }
                            else if (HQExtend.GetOptionType(hq) == OptionType.PUT)
                            {
                                // Put example: exercise price 3.0 and underlying 3.6 give
                                // (3.6-3.0)/3.0 = 0.2; an underlying below the exercise price
                                // clamps to 0.
                                pctDeepOutOfTheMoney = Math.Max((relatedHq.LastPx - hq.ExePrice) / hq.ExePrice, 0);
                            }
                        }
                    }

                    // The cast truncates, so 0.299 becomes 29. That lands in the lower band, not
                    // the 30-and-above band; 0.333 becomes 33 and gets the extreme label.
                    var pctToShow = (int)(pctDeepOutOfTheMoney * 100);

                    if (pctToShow >= 30)
                    {
                        contentWarning += string.Format("{0}{1}{2}%\r\n", ResourceUtility.LoadString("距"), ResourceUtility.LoadString("极度虚值"), pctToShow);
                    }
                    else if (pctToShow > 0)
                    {
                        contentWarning += string.Format("{0}{1}{2}%\r\n", ResourceUtility.LoadString("距"), ResourceUtility.LoadString("深度虚值"), pctToShow);
                    }

                    // The title joins the algorithm name with the MTProductVersion application
                    // resource. If that resource is missing, FindResource throws, and the catch
                    // below turns that into false.
                    var dlg = new MTOrderConfirmDialog("算法委托确认-" + Name + " OMON " + Application.Current.FindResource("MTProductVersion").ToString(), contentString + "\r\n", contentWarning);
                    // A dialog closed without confirming ends the call with false, and nothing is
                    // sent.
                    if (dlg.ShowModal() == false)
                    {
                        return false;
                    }

                    // Turning off prompt-again clears CombNewOrderPrompt and saves the settings,
                    // so later calls skip this whole confirmation block.
                    if (dlg.promptAgain == false)
                    {
                        ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                        ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                    }
                }

                #endregion

                #region 发命令
                // Line breaks are turned into tabs so that the summary fits on one log line.
                NLogger.LogBusiBasic("申报算法-" + Name + ":" + contentString.Replace("\r\n", "	").Replace("					", ""), "");
                //获取最小下单量
                var hqinfo = ClientService.GetInstance().GetLastHQ(entrust.EntrustCode, entrust.ExchangeType);
                if (hqinfo == null)
                {
                    NLogger.LogBusiError(entrust.EntrustCode + "对应品种为空，请检查！", "");
                    return false;
                }

                var MinLimitedAmount = hqinfo.MinLimitedAmount;
                // Besides rejecting bad data, this also keeps the modulo check below from using a
                // zero divisor.
                if (MinLimitedAmount <= 0)
                {
                    NLogger.LogBusiError("算法下单时最小下单量小于0请检查", "");
                    return false;
                }

                // Example: with a minimum lot of 10, an amount of 30 passes and an amount of 25 is
                // rejected.
                if (entrust.EntrustAmount % MinLimitedAmount != 0)
                {
                    NLogger.LogBusiError("算法下单时数量不合法：数量只能为" + MinLimitedAmount.ToString() + "的整数倍", "");
                    return false;
                }

                // The command header copies the entrust fields and takes ProductID from the quote.
                // The algorithm details travel in the two serialized messages built below.
                TradeCmdParam cmdParam = new TradeCmdParam();
                cmdParam.UserID = entrust.OperatorNo;
                cmdParam.StrategyKey = "";
                cmdParam.ExecuteID = "";
                cmdParam.EntrustCode = entrust.EntrustCode;
                cmdParam.ProductID = hqinfo.HqTypeCode;
                cmdParam.ExchangeType = entrust.ExchangeType;
                cmdParam.EntrustPrice = entrust.EntrustPrice;
                cmdParam.EntrustBs = entrust.EntrustBs;
                cmdParam.EntrustKp = entrust.EntrustKp;
                cmdParam.HedgeType = entrust.Hedge;
                cmdParam.EntrustAmount = entrust.EntrustAmount;
                cmdParam.CombiNo = entrust.CombiNo;
                cmdParam.ProdAccount = entrust.ProdAccount;
                cmdParam.TraderId = entrust.TraderId;
                cmdParam.TriggerID = "10";

                {
                    // Describes the loop itself: trigger, tick distances, loop count, stop-loss
                    // price and time window. It is serialized into TriggerExtraParam.
                    GridOrderModelProto gridOrder = new GridOrderModelProto();
                    //下面是具体订单内容的字号
                    gridOrder.MTSystemID = "";
                    gridOrder.MTBrokerID = "";
                    gridOrder.ExchangeType = entrust.ExchangeType;
                    gridOrder.OperatorNo = entrust.OperatorNo;
                    gridOrder.FundAccount = entrust.FundAccount;
                    // The stored password is decrypted before it is placed in the message. The
                    // same is done for the InsApi order below.
                    gridOrder.Password = entrust.Password.Decrypt();
                    gridOrder.Contract = entrust.EntrustCode;
                    gridOrder.HedgeFlag = entrust.Hedge.ToString();
                    gridOrder.OCFlag = entrust.EntrustKp.ToString();

                    gridOrder.Price = entrust.EntrustPrice;
                    gridOrder.EntrustAmount = entrust.EntrustAmount;
                    gridOrder.EntrustBs = entrust.EntrustBs.ToString();
                    // TriggerBase2 maps to TriggerByTrade; every other selection, including
                    // TriggerBase1, maps to TriggerByDeal.
                    gridOrder.Trigger = (TriggerBase == TriggerBase2 ? TriggerType.TriggerByTrade : TriggerType.TriggerByDeal);
                    gridOrder.GridCount = 1;
                    gridOrder.LongTick = LongTick;
                    gridOrder.ShortTick = ShortTick;
                    gridOrder.PreTick = 100000;
                    gridOrder.PriceStep = hqinfo.PriceStep;
                    // StopTick counts price steps, so it is converted to a price distance here.
                    // Example: 20 × 0.01 = 0.2.
                    var tickTobePriceSpread = StopTick * hqinfo.PriceStep;
                    gridOrder.EnableLoss = EnableLoss;
                    // Example with price 10.0 and a spread of 0.2: an EntrustBs of '1' gives 9.8
                    // and any other value gives 10.2. This is computed even when EnableLoss is
                    // false.
                    gridOrder.LossPrice = entrust.EntrustPrice - (entrust.EntrustBs == '1' ? tickTobePriceSpread : -tickTobePriceSpread);
                    // A loop count of 0 is sent as int.MaxValue.
                    gridOrder.LoopCount = LoopCount == 0 ? int.MaxValue : LoopCount;
                    gridOrder.Interval = 0;
                    // The algorithm window runs from now to seven days ahead, both converted by
                    // Util.TimeToLong.
                    gridOrder.StartTime = Util.TimeToLong(DateTime.Now);
                    gridOrder.EndTime = Util.TimeToLong(DateTime.Now.AddDays(7));
                    gridOrder.MinLimitedAmount = MinLimitedAmount;
                    //是否禁止多次生成
                    gridOrder.EnableOnlyOne = false;

                    // The buffer is sized with CalculateSize before WriteTo fills it, so the byte
                    // array holds exactly the message and TriggerExtraParamLen matches its length.
                    var optSize = gridOrder.CalculateSize();
                    var optMsg = new byte[optSize];
                    gridOrder.WriteTo(new CodedOutputStream(optMsg));

                    cmdParam.TriggerExtraParamLen = optSize;
                    cmdParam.TriggerExtraParam = optMsg;
                }


                {
                    // A second message that holds one UfxOrder and one InsApiOrder, serialized the
                    // same way into ExtraParam.
                    OrderModel order = new OrderModel();

                    UfxOrderModel ufxOrder = new UfxOrderModel();
                    // In the UfxOrder, only the price, amount and hedge come from the entrust;
                    // every other field is set to empty bytes or -1.
                    ufxOrder.FutuEntrustPrice = entrust.EntrustPrice;
                    ufxOrder.EntrustAmount = entrust.EntrustAmount;
                    ufxOrder.ArbitCode = ByteString.CopyFromUtf8("");
                    ufxOrder.BranchNo = -1; //营业部代码
                    ufxOrder.ClientId = ByteString.CopyFromUtf8("");
                    ufxOrder.EntrustBs = ByteString.CopyFromUtf8("");
                    ufxOrder.EntrustOccasion = ByteString.CopyFromUtf8("");
                    ufxOrder.EntrustProp = ByteString.CopyFromUtf8("");
                    ufxOrder.FexMinVolume = -1;
                    ufxOrder.FundAccount = ByteString.CopyFromUtf8("");
                    ufxOrder.FutuCode = ByteString.CopyFromUtf8("");
                    ufxOrder.FutuExchType = ByteString.CopyFromUtf8("");
                    ufxOrder.FuturesAccount = ByteString.CopyFromUtf8("");
                    ufxOrder.FuturesDirection = ByteString.CopyFromUtf8("");
                    ufxOrder.HedgeType = ByteString.CopyFromUtf8(entrust.Hedge.ToString());
                    ufxOrder.OpBranchNo = ByteString.CopyFromUtf8("");
                    ufxOrder.OpEntrustWay = ByteString.CopyFromUtf8("");
                    ufxOrder.OpStation = ByteString.CopyFromUtf8("");
                    ufxOrder.Password = ByteString.CopyFromUtf8("");
                    ufxOrder.SpringPrice = -1;
                    ufxOrder.TimeCondition = ByteString.CopyFromUtf8("");
                    ufxOrder.ValidDate = -1;
                    ufxOrder.VolumeCondition = ByteString.CopyFromUtf8("");
                    ufxOrder.WeaveType = ByteString.CopyFromUtf8("");
                    ufxOrder.SecondCode = ByteString.CopyFromUtf8("");
                    order.UfxOrder.Add(ufxOrder);

                    InsApiOrderModel insApiOrder = new InsApiOrderModel();
                    // The InsApi order carries the operator number as its account, plus the
                    // direction, exchange, code, hedge, open/close flag, price, volume and
                    // decrypted password taken from the entrust.
                    insApiOrder.AccountID = ByteString.CopyFromUtf8(entrust.OperatorNo);
                    insApiOrder.Direction = ByteString.CopyFromUtf8(entrust.EntrustBs.ToString());
                    insApiOrder.ExchangeID = ByteString.CopyFromUtf8(entrust.ExchangeType);
                    insApiOrder.HedgeType = ByteString.CopyFromUtf8(entrust.Hedge.ToString());
                    insApiOrder.InstrumentID = ByteString.CopyFromUtf8(entrust.EntrustCode);
                    insApiOrder.MinVolume = 0;
                    insApiOrder.OffsetFlag = ByteString.CopyFromUtf8(entrust.EntrustKp.ToString());
                    insApiOrder.OrderCommand = 0;
                    insApiOrder.OrderPrice = entrust.EntrustPrice;
                    insApiOrder.OrderVolume = entrust.EntrustAmount;
                    insApiOrder.PassWord = ByteString.CopyFromUtf8(entrust.Password.Decrypt());
                    insApiOrder.SpringPrice = 0;
                    insApiOrder.SwapOrderFlag = ByteString.CopyFromUtf8("");
                    order.InsApiOrder.Add(insApiOrder);

                    var optSize = order.CalculateSize();
                    var optMsg = new byte[optSize];
                    order.WriteTo(new CodedOutputStream(optMsg));

                    cmdParam.ExtraParamLen = optSize;
                    cmdParam.ExtraParam = optMsg;
                }

                int iRet = 0;

                // Sends the command under the current operator number. Any non-zero return counts
                // as failure and is logged with the returned code.
                iRet = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.SEND_ALGORITHM_ORDER, ClientService.GetInstance().CurOperatorNo, cmdParam);
                if (iRet != 0)
                {
                    NLogger.LogBusiError("申报" + Name + "算法失败,iRet=" + iRet.ToString(), "");
                    return false;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception anywhere in the try block is logged by its message only and
                // returns false. To the caller this looks the same as a cancel or a failed check.
                NLogger.LogBusiError(ex.Message, "");
                return false;
            }

            // Reached only after the prompt was confirmed or skipped, every check passed, and
            // command creation returned 0.
            return true;
        }

        /// <summary>
        /// Restores the defaults: the first trigger, 6 long and 6 short ticks, a stop of 20 ticks,
        /// loop count 0 (sent as int.MaxValue) and loss off. Each assignment goes through a setter,
        /// so bound controls refresh.
        /// </summary>
        public void Reset()
        {
            TriggerBase = TriggerBase1;
            LongTick = 6;
            ShortTick = 6;
            StopTick = 20;
            LoopCount = 0;
            EnableLoss = false;
        }


        public void SetHQ(RspQryHQSnapshot hq)
        {

        }


        public void SetDirection(char entrustBs)
        {

        }


        private ObservableCollection<string> triggerBases;
        /// <summary>
        /// The trigger labels offered to the user. Its setter raises no change notification, unlike
        /// the parameter properties below.
        /// </summary>
        public ObservableCollection<string> TriggerBases
        {
            get
            {
                return this.triggerBases;
            }
            set
            {
                this.triggerBases = value;
            }
        }
        private string triggerBase;
        /// <summary>
        /// The selected trigger label. Entrust shows it in the dialog and maps it to a TriggerType,
        /// and Brief uses its first character.
        /// </summary>
        [AlgoParam]
        public string TriggerBase
        {
            get
            {
                return this.triggerBase;
            }
            set
            {
                this.triggerBase = value;
                this.RaisePropertyChanged("TriggerBase");
            }
        }
        private int longTick;
        /// <summary>
        /// Passed unchanged to the grid message, and shown in the dialog and in Brief.
        /// </summary>
        [AlgoParam]
        public int LongTick
        {
            get
            {
                return this.longTick;
            }
            set
            {
                this.longTick = value;
                this.RaisePropertyChanged("LongTick");
            }
        }
        private int shortTick;
        [AlgoParam]
        public int ShortTick
        {
            get
            {
                return this.shortTick;
            }
            set
            {
                this.shortTick = value;
                this.RaisePropertyChanged("ShortTick");
            }
        }
        private int loopCount;
        /// <summary>
        /// Zero means the value sent to the grid message becomes int.MaxValue.
        /// </summary>
        [AlgoParam]
        public int LoopCount
        {
            get
            {
                return this.loopCount;
            }
            set
            {
                this.loopCount = value;
                this.RaisePropertyChanged("LoopCount");
            }
        }
        private bool enableLoss;
        /// <summary>
        /// Controls whether the stop range appears in the dialog and in Brief, and sets the grid
        /// message's EnableLoss flag. The loss price itself is computed either way.
        /// </summary>
        [AlgoParam]
        public bool EnableLoss
        {
            get
            {
                return this.enableLoss;
            }
            set
            {
                this.enableLoss = value;
                this.RaisePropertyChanged("EnableLoss");
            }
        }
        private int stopTick;
        /// <summary>
        /// Measured in price steps; Entrust multiplies it by the quote's PriceStep to get the
        /// loss-price distance.
        /// </summary>
        [AlgoParam]
        public int StopTick
        {
            get
            {
                return this.stopTick;
            }
            set
            {
                this.stopTick = value;
                this.RaisePropertyChanged("StopTick");
            }
        }
        public string Brief
        {
            get
            {
                // Joins the trigger's first character with the long ticks, short ticks and loop
                // count, so the defaults give the label's first character followed by /6/6/0. With
                // loss on and StopTick 20, /20 is appended.
                string str = string.Join("/", TriggerBase[0], LongTick, ShortTick, LoopCount);
                if (this.EnableLoss == true)
                {
                    str = string.Join("/", str, StopTick);
                }
                return str;
            }
        }
        public int Order
        {
            get
            {
                return 3;
            }
        }
    }
}
