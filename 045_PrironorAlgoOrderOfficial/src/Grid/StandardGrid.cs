/*
 * Validates a grid order request against the latest market snapshot, optionally asks the user to
 * confirm it, and submits it as a trade command. SetHQ supplies the snapshot and tick size and
 * snaps every price parameter onto that tick. SetDirection picks the default stop-loss price from
 * the snapshot's down or up price. Entrust must follow SetHQ, because it rejects the request while
 * no snapshot is held. It serializes the grid parameters and a per-channel order model with
 * protobuf and sends both through CMDService, as either a server marshal request or a trade notify
 * request.
 */
using System;
using System.Linq;
using Prironor.DataModel.Common;
using Prironor.Log;
using Prironor.CustomControls.Dialog;
using Google.Protobuf;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.StrategyOrder.Official.Grid;
using Prironor.Common.Utilities;
using Prironor.Common.Public;
using Prironor.Common.Converters;
using Prironor.DataModel.Request;
using System.Windows;
using System.Windows.Controls;
using Prironor.Common.Extend;
using System.ComponentModel;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Attributes;
using Prironor.DataModel.Interface;
//策略名称：网格触及交易策略
namespace Prironor.AlgoOrder.Official.Grid
{
    /// <summary>
    /// The parameter properties raise PropertyChanged, so the configuration control built in Config
    /// can bind to them two-way. The [AlgoParam] marks select which of them count as strategy
    /// parameters.
    /// </summary>
    public class StandardGrid : IAlgoOrder, INotifyPropertyChanged
    {
        /// <summary>
        /// Set only by SetHQ. While it is null, Entrust logs an error and returns false before any
        /// validation or submission.
        /// </summary>
        private RspQryHQSnapshot hq;
        /// <summary>
        /// Side code used only to choose the default LossPrice ('1' takes the snapshot's DownPx,
        /// '2' its UpPx). Entrust validates against request.EntrustBs instead.
        /// </summary>
        private char entrustBs;
        private int gridCount;
        private double interval;
        private double profitPrice;
        private double prePrice;
        /// <summary>
        /// Stays zero until SetHQ runs. With a zero step, TickInt divides by zero and returns its
        /// input unchanged, so values are stored exactly as entered.
        /// </summary>
        private double priceStep;
        private bool enableLoss;
        private double lossPrice;

        public string Group { get { return "复杂指令"; } }

        public string Name { get { return ResourceUtility.LoadString("StrAlgoOrder_StandardGrid"); } }

        /// <summary>
        /// Each read builds a fresh control bound to this instance, so callers should keep the
        /// returned control rather than read the property repeatedly.
        /// </summary>
        public UserControl Config { get { return new StandardGridConfig(this); } }

        public bool IsSupportServer => true;

        /// <summary>
        /// Matches the StrategyKey written into TradeCmdParam in Entrust.
        /// </summary>
        public string Link => "RiskOrder.Official.Grid.StandardGrid";

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns true only when every check passes and CMDService reports 0. Each rejection and
        /// each exception is logged and turned into false, so callers see no exception.
        /// </summary>
        public bool Entrust<T>(T reqEntrust, UserBase user = null, bool isServerCmd = false)
        {
            ReqEntrustField request = reqEntrust as ReqEntrustField;
            if (null == request)
            {
                return false;
            }

            try
            {
                if (hq == null)
                {
                    NLogger.LogBusiError(request.EntrustCode + " 行情数据为空", "");
                    return false;
                }

                // The minimum lot comes from the snapshot. Without a positive lot the modulo check
                // below would be meaningless or divide by zero.
                var minAmount = hq.MinLimitedAmount;
                if(minAmount <= 0)
                {
                    NLogger.LogBusiError("最小交易数量必须大于0", "");
                    return false;
                }

                // For example, with a lot of 10, an amount of 25 leaves 25 % 10 = 5 and is
                // rejected, while 30 passes.
                if(request.EntrustAmount % minAmount != 0)
                {
                    NLogger.LogBusiError("委托数量必须是最小交易数量的倍数，最小交易数量为" + minAmount.ToString(), "");
                    return false;
                }
                

                // The stop must lie beyond the farthest grid level. For side '1' the lowest level
                // is EntrustPrice - (GridCount - 1) * Interval. With price 100, 5 grids and
                // interval 2 that gives 92, so a loss price of 92 is rejected and 91 passes. For
                // side '2' the level is mirrored upward, and the loss price must be strictly above
                // it.
                if (EnableLoss)
                {
                    if (request.EntrustBs == '1')
                    {
                        var maxLossPrice = request.EntrustPrice - (GridCount -1) * Interval;
                        if(LossPrice >= maxLossPrice)
                        {
                            NLogger.LogBusiError("止损位：" + LossPrice.ToString() + " 不能大于等于 " + "网格最大价格：" + maxLossPrice.ToString() + "（委托价格 - 网格数 * 间隔）", "");
                            return false;
                        }
                    }
                    else if (request.EntrustBs == '2')
                    {
                        var maxLossPrice = request.EntrustPrice + (GridCount - 1) * Interval;
                        if (LossPrice <= maxLossPrice)
                        {
                            NLogger.LogBusiError("止损位：" + LossPrice.ToString() + " 不能小于等于 " + "网格最大价格：" + maxLossPrice.ToString() + "（委托价格 - 网格数 * 间隔）", "");
                            return false;
                        }
                    }
                    else
                    {
                        // Unknown side codes are rejected only when stop-loss is enabled.
                        // Otherwise they pass through to submission.
                        NLogger.LogBusiError("错误的委托方向：" + request.EntrustBs.ToString(), "");
                        return false;
                    }
                }
                

                // Stays empty when prompting is off, so the log line before submission then shows
                // only the strategy name.
                var instStr = "";

                // The whole confirmation block, option warnings included, runs only while this
                // user setting is on. The user can switch it off from the dialog below.
                if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
                {
                    BusiType type = PublicDataService.GetInstance().GetCodeType(request.EntrustCode, request.ExchangeType);
                    string entrustBs = EntrustConverter.GetBs(request.EntrustBs);
                    string hedge = EntrustConverter.GetHedge(request.Hedge);
                    instStr +=
                        ResourceUtility.LoadString("StandardGridMessageBox_1") + ":" +
                        request.FundAccount + "\n" + ResourceUtility.LoadString("StandardGridMessageBox_2") + ":" +
                        request.EntrustCode + "\n" + ResourceUtility.LoadString("StandardGridMessageBox_3") + ":" +
                        entrustBs + "\n"
                        + ResourceUtility.LoadString("GridDialog_EntrustPrice") + ":" +
                        request.EntrustPrice + "\n";

                    // Options list only the amount. Other products also show the open/close flag,
                    // where 'A' maps to a dedicated resource string and other codes go through
                    // EntrustConverter.GetKp.
                    if (type != BusiType.OPT)
                    {
                        String tmpTpKpStr = ResourceUtility.LoadString("BaseOrderView_EntrustKp") + ":", tmpTpKpStr2 = ResourceUtility.LoadString("BaseOrderView_EntrustAmount") + ":";
                        if (request.EntrustKp == 'A')
                        {
                            tmpTpKpStr += ResourceUtility.LoadString("StrEntrustBigOpen");
                            tmpTpKpStr2 += request.EntrustAmount;
                        }
                        else
                        {
                            tmpTpKpStr += EntrustConverter.GetKp(request.EntrustKp)?.ToString() + "\n";
                            tmpTpKpStr2 += request.EntrustAmount + "\n";
                        }
                        instStr += tmpTpKpStr + "\n" + tmpTpKpStr2 + "\n";
                    }
                    else
                    {
                        instStr += ResourceUtility.LoadString("BaseOrderView_EntrustAmount") + ":" + request.EntrustAmount + "\n";
                    }

                    instStr +=
                        ResourceUtility.LoadString("BaseOrderView_Hedge") + ":" + hedge + "\n" +
                        ResourceUtility.LoadString("GridDialog_GridCount") + ":" + GridCount + "\n" +
                        ResourceUtility.LoadString("GridDialog_Interval") + ":" + Interval + "\n" +
                        ResourceUtility.LoadString("GridDialog_ProfitPrice") + ":" + ProfitPrice + "\n" +
                        ResourceUtility.LoadString("GridDialog_PrePrice") + ":" + PrePrice;
                    if (EnableLoss)
                    {
                        instStr += "\n" + ResourceUtility.LoadString("GridDialog_LossPrice") + ":" + LossPrice;
                    }

                    string warn = "";
                    // For options, extra warning lines are collected from the option's last
                    // snapshot. They are shown separately in the dialog.
                    if (type == BusiType.OPT)
                    {
                        RspQryHQSnapshot optionHQ = PublicDataService.GetInstance().GetLastHQ(request.EntrustCode, request.ExchangeType);
                        // The trade date is treated as a yyyyMMdd number. Seven days are added and
                        // the result is turned back into a yyyyMMdd integer, because comparing
                        // such integers keeps calendar order. A malformed trade date throws, and
                        // the catch below turns that into false.
                        DateTime now = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        int after7 = int.Parse(now.AddDays(7).ToString("yyyyMMdd"));

                        // An expiry within seven days takes precedence. The exercise-date warning
                        // appears only when expiry is further out.
                        if (optionHQ.ExeEndDate <= after7)
                        {
                            warn += ResourceUtility.LoadString("StrIsNearExpiryDate") + optionHQ.ExeEndDate.ToString() + "\n";
                        }
                        else if (optionHQ.ExeDate <= after7)
                        {
                            warn += ResourceUtility.LoadString("StrNearExerciseDate") + optionHQ.ExeDate.ToString() + "\n";
                        }

                        // Any update status other than 'M' adds a warning that shows the raw
                        // status character.
                        if (optionHQ.OptionUpdatedStatus != 'M')
                        {
                            warn += ResourceUtility.LoadString("StrContractType") + optionHQ.OptionUpdatedStatus.ToString() + "\n";
                        }

                        if (optionHQ.TradeStatus != null &&
                            optionHQ.TradeStatus.Contains("StrTsParam_SDJYZT_T") &&
                            optionHQ.TradeStatus.Contains("StrTsParam_SXQ_YES"))
                        {
                            warn += ResourceUtility.LoadString("StrUnderlyingSuspension") + (optionHQ.TradeStatus.Contains("StrTsParam_SDJYZT_T") ? ResourceUtility.LoadString("StrHalt") : ResourceUtility.LoadString("StrSuspended")) + "\n";
                        }


                        //价内外程度
                        double atrate = 0.0;
                        {
                            // Moneyness as a fraction of strike: (strike - underlying) / strike
                            // for puts and (underlying - strike) / strike for calls, clamped at 0.
                            // It stays 0 when the underlying snapshot is missing or its last price
                            // is 0. For example, a call with strike 2.0 and underlying 2.7 gives
                            // 0.35.
                            var u = PublicDataService.GetInstance().GetLastHQ(optionHQ.UnderlyingCode, request.ExchangeType);
                            if (u != null && u.LastPx != 0)
                            {
                                if (optionHQ.GetOptionType() == OptionType.PUT)
                                {
                                    atrate = Math.Max((optionHQ.ExePrice - u.LastPx) / optionHQ.ExePrice, 0);
                                }
                                else if (optionHQ.GetOptionType() == OptionType.CALL)
                                {
                                    atrate = Math.Max((u.LastPx - optionHQ.ExePrice) / optionHQ.ExePrice, 0);
                                }
                            }
                        }
                        // Truncation, not rounding, so 0.299 becomes 29. The example 0.35 becomes
                        // 35 and takes the first branch.
                        int percent = (int)(atrate * 100);
                        // 30 percent or more uses the high-risk wording, 1 to 29 the ordinary risk
                        // wording, and 0 adds nothing.
                        if (percent >= 30)
                        {
                            warn += string.Format(ResourceUtility.LoadString("StrOptionHasAtRate"), ResourceUtility.LoadString("StrHighRisk"), ResourceUtility.LoadString("StrOptionHighRisk"), percent);
                        }
                        else if (percent > 0)
                        {
                            warn += string.Format(ResourceUtility.LoadString("StrOptionHasAtRate"), ResourceUtility.LoadString("StrHighRisk"), ResourceUtility.LoadString("StrOptionRisk"), percent);
                        }
                    }

                    MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(
                        "StrConfirm" +
                        Name +
                        "? " + Application.Current.FindResource("StrEntrustOption").ToString(),
                        instStr + "\n",
                        warn
                        );

                    // Cancelling the dialog abandons the order without sending anything.
                    bool show = dialog.ShowModal();
                    if (!show)
                        return false;
                    // Clearing the dialog's prompt-again option turns the prompt off for later
                    // orders and saves the system settings straight away.
                    if (!dialog.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                        ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                    }
                }

                // Newlines and tabs are flattened so the summary fits on one log line.
                NLogger.LogBusiBasic("" + Name + "触发了:\n" + instStr.Replace("\n", " ").Replace("\t", ""), "");

                TradeCmdParam param = new TradeCmdParam();
                param.UserID = request.OperatorNo;
                param.StrategyKey = "RiskOrder.Official.Grid.StandardGrid";
                param.ExecuteID = "-1";
                param.EntrustCode = request.EntrustCode;
                param.ExchangeType = request.ExchangeType;
                // ProductID comes from the stored snapshot, not from the request, so the snapshot
                // must belong to the same contract.
                param.ProductID = hq.HqTypeCode;
                param.EntrustPrice = request.EntrustPrice;
                param.EntrustBs = request.EntrustBs;
                param.EntrustKp = request.EntrustKp;
                param.HedgeType = request.Hedge;
                param.EntrustAmount = request.EntrustAmount;
                param.CombiNo = request.CombiNo;
                param.ProdAccount = request.ProdAccount;
                param.TraderId = request.TraderId;
                // The command is registered with a limit-price trigger, while the embedded grid
                // model below carries its own Order trigger.
                param.TriggerID = ((int)TriggerType.LimitPrice).ToString();

                //拓展字段
                var proto = new GridOrderModelProto()
                {
                    MTSystemID = "",
                    MTBrokerID = "",
                    ExchangeType = request.ExchangeType,
                    OperatorNo = request.OperatorNo,
                    FundAccount = request.FundAccount,
                    Password = request.Password.Decrypt(),
                    Contract = request.EntrustCode,
                    HedgeFlag = request.Hedge.ToString(),
                    OCFlag = request.EntrustKp.ToString(),
                    Price = request.EntrustPrice,
                    EntrustAmount = request.EntrustAmount,
                    EntrustBs = request.EntrustBs.ToString(),
                    Trigger = TriggerType.Order,
                    GridCount = GridCount,
                    LongTick = (long)Math.Round(ProfitPrice / PriceStep),
                    ShortTick = (long)Math.Round(ProfitPrice / PriceStep),
                    PreTick = (long)Math.Round(PrePrice / PriceStep),
                    PriceStep = PriceStep,
                    EnableLoss = EnableLoss,
                    LossPrice = LossPrice,
                    LoopCount = int.MaxValue,
                    Interval = Interval,
                    StartTime = Util.TimeToLong(DateTime.Now),
                    EndTime = Util.TimeToLong(DateTime.Now.AddDays(7)),
                    MinLimitedAmount = minAmount,
                    EnableOnlyOne = false,
                };

                // The grid model built above turns ProfitPrice and PrePrice into whole tick counts
                // with Math.Round (profit 1.0 at step 0.2 gives 5 ticks). Both long and short
                // ticks get the same count. The model also sets an effectively unbounded loop
                // count and a seven-day window starting now. CalculateSize fixes the buffer length
                // exactly, and the same length is stored in TriggerExtraParamLen.
                var size = proto.CalculateSize();
                var bytes = new byte[size];
                proto.WriteTo(new CodedOutputStream(bytes));
                param.TriggerExtraParamLen = size;
                param.TriggerExtraParam = bytes;

                // OrderModel carries exactly one entry per channel. The InsApi order holds the
                // real account, side, contract, price and volume. The UFX order fills only price,
                // amount and hedge flag, and leaves every other field as an empty string or -1.
                OrderModel orders = new OrderModel();
                UfxOrderModel ufxmodel = new UfxOrderModel();
                InsApiOrderModel itpmodel = new InsApiOrderModel();
                itpmodel.AccountID = ByteString.CopyFromUtf8(request.OperatorNo);
                itpmodel.Direction = ByteString.CopyFromUtf8(request.EntrustBs.ToString());
                itpmodel.ExchangeID = ByteString.CopyFromUtf8(request.ExchangeType);
                itpmodel.HedgeType = ByteString.CopyFromUtf8(request.Hedge.ToString());
                itpmodel.InstrumentID = ByteString.CopyFromUtf8(request.EntrustCode);
                itpmodel.OffsetFlag = ByteString.CopyFromUtf8(request.EntrustKp.ToString());
                itpmodel.MinVolume = 0;
                itpmodel.OrderCommand = 0;
                itpmodel.OrderPrice = request.EntrustPrice;
                itpmodel.OrderVolume = request.EntrustAmount;
                itpmodel.PassWord = ByteString.CopyFromUtf8(request.Password.Decrypt());
                itpmodel.SpringPrice = 0;
                itpmodel.SwapOrderFlag = ByteString.CopyFromUtf8("");
                ufxmodel.FutuEntrustPrice = request.EntrustPrice;
                ufxmodel.EntrustAmount = request.EntrustAmount;
                ufxmodel.ArbitCode = ByteString.CopyFromUtf8("");
                ufxmodel.BranchNo = -1;
                ufxmodel.ClientId = ByteString.CopyFromUtf8("");
                ufxmodel.EntrustBs = ByteString.CopyFromUtf8("");
                ufxmodel.EntrustOccasion = ByteString.CopyFromUtf8("");
                ufxmodel.EntrustProp = ByteString.CopyFromUtf8("");
                ufxmodel.FexMinVolume = -1;
                ufxmodel.FundAccount = ByteString.CopyFromUtf8("");
                ufxmodel.FutuCode = ByteString.CopyFromUtf8("");
                ufxmodel.FutuExchType = ByteString.CopyFromUtf8("");
                ufxmodel.FuturesAccount = ByteString.CopyFromUtf8("");
                ufxmodel.FuturesDirection = ByteString.CopyFromUtf8("");
                ufxmodel.HedgeType = ByteString.CopyFromUtf8(request.Hedge.ToString());
                ufxmodel.OpBranchNo = ByteString.CopyFromUtf8("");
                ufxmodel.OpEntrustWay = ByteString.CopyFromUtf8("");
                ufxmodel.OpStation = ByteString.CopyFromUtf8("");
                ufxmodel.Password = ByteString.CopyFromUtf8("");
                ufxmodel.SpringPrice = -1;
                ufxmodel.TimeCondition = ByteString.CopyFromUtf8("");
                ufxmodel.ValidDate = -1;
                ufxmodel.VolumeCondition = ByteString.CopyFromUtf8("");
                ufxmodel.WeaveType = ByteString.CopyFromUtf8("");
                ufxmodel.SecondCode = ByteString.CopyFromUtf8("");
                orders.UfxOrder.Add(ufxmodel);
                orders.InsApiOrder.Add(itpmodel);
                // size is reused here for the second buffer, which is serialized the same way and
                // stored in ExtraParam with its length.
                size = orders.CalculateSize();
                var bytesMode = new byte[size];
                orders.WriteTo(new CodedOutputStream(bytesMode));
                param.ExtraParamLen = size;
                param.ExtraParam = bytesMode;

                int result = 0;
                // Server-hosted commands go out as a marshal request, and others as a trade notify
                // request. Both use the current operator.
                if (isServerCmd)
                {
                    result = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.PBOX_CMD_MARSHALL_REQ, ClientService.GetInstance().CurOperatorNo, param, true);
                }
                else
                {
                    result = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.PBOX_CMD_TRADE_NOTIFY_REQ, ClientService.GetInstance().CurOperatorNo, param, true);
                }

                // Any non-zero code from CreateTradeCmd is a failure. It is logged with the code
                // and no retry is made.
                if (result != 0)
                {
                    
                    NLogger.LogBusiError("复杂指令生成错误：" + result, "");
                    return false;
                }
            }
            catch (Exception e)
            {
                // Only the message is logged. The stack trace is dropped and the caller just sees
                // false.
                NLogger.LogBusiError(e.Message, "");
                return false;
            }
            return true;
        }



        public StandardGrid()
        {
            // The side is set before Reset, so the first SetHQ call already knows which limit
            // price to use as the stop.
            entrustBs = '1';
            // PriceStep is still 0 here, so TickInt leaves the defaults exactly as written.
            Reset();
        }

        /// <summary>
        /// 配置重置
        /// </summary>
        public void Reset()
        {
            // One grid, zero interval, profit and stop, stop-loss off, and a starting price of
            // 1000. Every price goes through the tick-snapping setters.
            GridCount = 1;
            Interval = 0;
            ProfitPrice = 0;
            LossPrice = 0;
            PrePrice = 1000;
            EnableLoss = false;
        }

        /// <summary>
        /// Passing null clears the snapshot without touching the parameters, and Entrust then fails
        /// until a new one arrives.
        /// </summary>
        public void SetHQ(RspQryHQSnapshot hq)
        {
            this.hq = hq;
            if (hq != null)
            {
                // PriceStep must be assigned before the re-snapping below. Every price setter
                // rounds with the current PriceStep, so values entered with no step or an old step
                // are moved onto the new tick.
                this.PriceStep = hq.PriceStep;
                Interval = TickInt(Interval, PriceStep);
                ProfitPrice = TickInt(ProfitPrice, PriceStep);
                LossPrice = TickInt(LossPrice, PriceStep);
                PrePrice = TickInt(PrePrice, PriceStep);

                // The snapped LossPrice is replaced here by the day's down or up limit price,
                // depending on the stored side. Any other side keeps the snapped value.
                if (entrustBs == '1')
                {
                    this.LossPrice = hq.DownPx;
                }
                else if (entrustBs == '2')
                {
                    this.LossPrice = hq.UpPx;
                }
            }
        }

        /// <summary>
        /// Rounds val to the nearest multiple of unit. For example, 10.37 with unit 0.05 gives
        /// 207.4, which rounds to 207 and becomes 10.35. Math.Round's default sends exact halves to
        /// the even count. NaN input becomes 0. A zero or non-finite unit gives an infinite or NaN
        /// quotient, and the value is returned unchanged. Floating-point multiplication means the
        /// result may not be an exact decimal.
        /// </summary>
        private double TickInt(double val, double unit)
        {
            if (double.IsNaN(val))
            {
                return 0;
            }

            double num = val / unit;
            if (double.IsInfinity(num) || double.IsNaN(num))
            {
                return val;
            }
            else
            {
                return Math.Round(num, 0) * unit;
            }
        }

        public void SetDirection(char entrustBs)
        {
            // The side is saved even without a snapshot, so a later SetHQ still applies the
            // matching default stop.
            this.entrustBs = entrustBs;

            if (hq == null)
                return;
            if (entrustBs == '1')
            {
                this.LossPrice = hq.DownPx;
            }
            else if (entrustBs == '2')
            {
                this.LossPrice = hq.UpPx;
            }
        }


        /// <summary>
        /// 网格数
        /// </summary>
        [AlgoParam]
        public int GridCount
        {
            // Neither snapped nor range-checked. Entrust uses it as (GridCount - 1) * Interval, so
            // 1 gives a zero-width grid for the stop-loss check.
            get => gridCount;
            set
            {
                gridCount = value;
                RaisePropertyChanged("GridCount");
            }
        }

        /// <summary>
        /// 网格间距
        /// </summary>
        [AlgoParam]
        public double Interval { get => interval; set 
            {
                // Snapped to the tick size current at assignment. A later SetHQ snaps it again.
                interval = TickInt(value, PriceStep);
                RaisePropertyChanged("Interval");
            } }

        //止盈距离
        [AlgoParam]
        public double ProfitPrice
        {
            get => profitPrice;
            set
            {
                // Entrust divides this by PriceStep to get the take-profit distance in ticks.
                profitPrice = TickInt(value, PriceStep);
                RaisePropertyChanged("ProfitPrice");
            }
        }

        //期初价格
        [AlgoParam]
        public double PrePrice
        {
            get => prePrice;
            set
            {
                // Entrust divides this by PriceStep to get the start offset in ticks.
                prePrice = TickInt(value, PriceStep);
                RaisePropertyChanged("PrePrice");
            }
        }

        //tick价格最小间距，用于价格修正
        public double PriceStep
        {
            // Changing the step alone does not re-snap existing prices. Only SetHQ does that after
            // assigning it.
            get => priceStep;
            set
            {
                priceStep = value;
                RaisePropertyChanged("PriceStep");
            }
        }

        //是否启用止损
        [AlgoParam]
        public bool EnableLoss
        {
            // Gates the stop-loss validation in Entrust, the stop line in the confirmation text,
            // and the stop value in Brief.
            get => enableLoss; set
            {
                enableLoss = value;
                RaisePropertyChanged("EnableLoss");
            }
        }

        //止损价格
        [AlgoParam]
        public double LossPrice
        {
            get => lossPrice; set
            {
                // Set directly, or overwritten by SetHQ and SetDirection with the snapshot's limit
                // prices.
                lossPrice = TickInt(value, PriceStep);
                RaisePropertyChanged("LossPrice");
            }
        }

        public string Brief
        {
            get
            {
                // Pipe-joined summary in a fixed order: grid count, interval, profit, start price.
                // For example, 3 grids, interval 0.5, profit 1 and start 1000 give "3|0.5|1|1000".
                var txt = string.Join("|",
                    GridCount, Interval, ProfitPrice, PrePrice
                    );

                if (EnableLoss)
                {
                    // With stop-loss on, the stop price is appended as a fifth field, for example
                    // "3|0.5|1|1000|95".
                    txt = string.Join("|", txt, LossPrice);
                }

                return txt;
            }
        }

        /// <summary>
        /// Constant sort key that the host can use to order this strategy among others.
        /// </summary>
        public int Order { get => 5; }
    }
}
