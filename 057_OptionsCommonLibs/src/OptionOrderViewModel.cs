/*
 * Runs a single-option order ticket. The constructor looks up the option in TradeUtility's option
 * cache, builds an OptionOrderModel with four price types and the direction controls, applies any
 * cached market snapshot, and subscribes UpdateData to pushed quotes for that code.
 * StaticUpdateData is the one routine that writes quote-derived fields, and updateTickDataFlag
 * lets pushed ticks through only outside construction and leg switching. View-bound commands
 * change direction, price type, selected leg, covered state and quantity, and each recomputes
 * EntrustPrice, BuyInPrice and SaleOutPrice from the model's level-one prices. Submit confirms in
 * a dialog, sends one entrust and publishes events that close the ticket and notify other views;
 * "1" means buy and "2" means sell throughout.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;
using System.Windows.Input;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;

namespace OptionsCommonLibs
{
    /// <summary>
    /// Besides the model it keeps two private values: divisor, a quantity fraction set by
    /// UpdateEntrustAmount and reapplied on direction change while above zero, and
    /// updateTickDataFlag, which starts false and gates UpdateData.
    /// </summary>
    public class OptionOrderViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed as the owner to HsMessageBox and HsMessage in Submit, so the view has to assign
        /// it before Submit runs.
        /// </summary>
        public HsWindow currentWindow;
        //是否是下单-默认是
        private bool IsPlaceOrderFlag = true;
        #region 成员变量
        /// <summary>
        /// The constructor puts one of these two titles into WindowTitle, choosing by
        /// IsPlaceOrderFlag; the parameterless constructor sets neither.
        /// </summary>
        private static readonly string OPTION_PLACE_ORDER_TITLE = "期权下单";
        private static readonly string OPTION_SUPPLEMENT_ORDER_TITLE = "股票期权补仓";
        /// <summary>
        /// 紧急平仓时的除数
        /// </summary>
        private double divisor;
        /// <summary>
        /// 是否更新快照数据
        /// </summary>
        private bool updateTickDataFlag;
        /// <summary>
        /// 当前下单信息对象
        /// </summary>
        public OptionOrderModel CurrentOptionOrderModel
        {
            // Stays unassigned when the constructor's cache lookup misses. The commands and
            // StaticUpdateData read it without a null check, so they need construction to have
            // found the option code.
            get { return GetValue<OptionOrderModel>(() => CurrentOptionOrderModel); }
            set { SetValue<OptionOrderModel>(() => CurrentOptionOrderModel, value); }
        }
        /// <summary>
        /// 止盈止损追踪面板的可见性
        /// </summary>
        public Visibility TraceVisibility
        {
            // Set once in the constructor from the SurportTrace config entry; nothing else in this
            // class changes it.
            get { return GetValue<Visibility>(() => TraceVisibility); }
            set { SetValue<Visibility>(() => TraceVisibility, value); }
        }

        /// <summary>
        /// Copied from the table model. When above zero it starts the bid number built in Submit;
        /// otherwise that number starts with "single".
        /// </summary>
        private int StrategicNo = 0;//策略单号
        
        /// <summary>
        /// A plain auto-property without the SetValue notification, so it has to be set in the
        /// constructor before the view reads it.
        /// </summary>
        public string WindowTitle { get; set; }
        #endregion
        #region 初始化方法
        /// <summary>
        /// Leaves every field at its default: no model, no title, no quote subscription.
        /// </summary>
        public OptionOrderViewModel()
        {
        }

        public OptionOrderViewModel(SingleEnturstTableModel singleEnturstTableModel)
        {
            // The table model supplies parallel arrays: OptionCodes, DirectionTypes and, for
            // supplements, RecordIds are read at the same index.
            StrategicNo = singleEnturstTableModel.StrategicNo;
            // A strategic supplement sets IsPlaceOrderFlag to false. That flag picks the title,
            // locks the direction and, in Submit, causes the success event to go to
            // StrategicManagementView.
            IsPlaceOrderFlag = !singleEnturstTableModel.IsStrategicSupplement;//是否是策略补仓单-若为补仓单则不能调整买卖方向
            // The first code is the primary leg. Every later step builds on it, so OptionCodes
            // must have at least one element.
            string OptionCode = singleEnturstTableModel.OptionCodes[0];
            Dictionary<string, CommonOptionInfo> optionDataDic = TradeUtility.getInstance().GetOptionData();
            // On a miss the constructor does nothing more: the model stays unset, no quote
            // subscription is made and TraceVisibility is not assigned.
            if (optionDataDic.Count > 0 && optionDataDic.ContainsKey(OptionCode))
            {
                CommonOptionInfo commonOptionInfo = optionDataDic[OptionCode];
                // Next(1, 11) returns 1 to 10 inclusive, and it is drawn separately for the buy
                // and sell maximums.
                Random _random = new Random();//生成随机最大可委托数量
                // The ticket starts as an open position, direction "1", one lot, tracing off.
                // OptPriceStep falls back to 0.0001 when the cache has no step. The leg combo box
                // is enabled only for more than one code. The upper limit "0.12" pads to "0.1200"
                // until StaticUpdateData overwrites it.
                CurrentOptionOrderModel = new OptionOrderModel
                {
                    OptionName = commonOptionInfo.option_name,
                    OptionCode = OptionCode,
                    AmountPerHand = commonOptionInfo.amount_per_hand,
                    LimitUpPrice = commonOptionInfo.opt_up_price.PadRight(6, '0'),//补0对齐，不然增加显示数值会宽度变动
                    LimitDownPrice = commonOptionInfo.opt_down_price,
                    PositionType = EnumPositionType.Open,
                    DirectionType = "1",
                    EntrustTypes = new List<EntrustType>
                    {
                        new EntrustType{ EnumEntrustType = EnumEntrustType.Opponent, EntrustTypeName="对手价"},//default
                        new EntrustType{ EnumEntrustType = EnumEntrustType.Present, EntrustTypeName="最新价"},
                        new EntrustType{ EnumEntrustType = EnumEntrustType.Register, EntrustTypeName="挂单价"},
                        new EntrustType{ EnumEntrustType = EnumEntrustType.Custom, EntrustTypeName="限价"}                        
                    },
                    IsEnableTrace = false,
                    EntrustAmount = 1,
                    OptPriceStep = (commonOptionInfo.opt_price_step == null) ? 0.0001 : ObvaVelUtils.StringToDouble(commonOptionInfo.opt_price_step),
                    MaxBuyEntrustAmount = _random.Next(1, 11),
                    MaxSaleEntrustAmount = _random.Next(1, 11),
                    ArrowResourceKey = "M511.035534 957.726597l305.264519-428.92391L612.790032 528.802688 612.790032 62.281485 409.278989 62.281485l0 466.522226L205.768969 528.803711 511.035534 957.726597z",
                    OptionInfos = new ObservableCollection<OptionInfo>(),
                    OptionComboBoxIsEnabled = ((singleEnturstTableModel.OptionCodes.Length) > 1)
                };
                // Supplement ticket: all legs are listed, and direction is fixed to the primary
                // leg's.
                if (!IsPlaceOrderFlag)//补仓窗口
                {
                    WindowTitle = OPTION_SUPPLEMENT_ORDER_TITLE;
                    // Adds one OptionInfo per code, each keeping its own direction and RecordId
                    // and pointing PrimaryCode at the first code. RecordIds must be at least as
                    // long as OptionCodes.
                    for (int i = 0; i < singleEnturstTableModel.OptionCodes.Length; i++)
                    {
                        CurrentOptionOrderModel.OptionInfos.Add(new OptionInfo
                        {
                            OptionCode = singleEnturstTableModel.OptionCodes[i],
                            DirectionType = singleEnturstTableModel.DirectionTypes[i],
                            PrimaryCode = singleEnturstTableModel.OptionCodes[0],
                            RecordId = singleEnturstTableModel.RecordIds[i]
                        });
                    }
                    // Only the primary direction's radio and button are enabled and the other side
                    // is disabled, so the user cannot switch sides. A value other than "1" or "2"
                    // leaves every flag untouched.
                    switch (singleEnturstTableModel.DirectionTypes[0])//只执行primary的买卖方向
                    {
                        case "1":
                            CurrentOptionOrderModel.BuyInDirectionTypeIsEnabled = true;
                            CurrentOptionOrderModel.SaleOutDirectionTypeIsEnabled = false;
                            CurrentOptionOrderModel.BuyInDirectionTypeIsChecked = true;
                            CurrentOptionOrderModel.SaleOutDirectionTypeIsChecked = false;
                            CurrentOptionOrderModel.BuyInButtonIsEnabled = true;
                            CurrentOptionOrderModel.SaleOutButtonIsEnabled = false;
                            break;
                        case "2":
                            CurrentOptionOrderModel.BuyInDirectionTypeIsEnabled = false;
                            CurrentOptionOrderModel.SaleOutDirectionTypeIsEnabled = true;
                            CurrentOptionOrderModel.BuyInDirectionTypeIsChecked = false;
                            CurrentOptionOrderModel.SaleOutDirectionTypeIsChecked = true;
                            CurrentOptionOrderModel.BuyInButtonIsEnabled = false;
                            CurrentOptionOrderModel.SaleOutButtonIsEnabled = true;
                            break;
                    }
                }
                else//单腿下单窗口
                {
                    // Single-leg ticket: one OptionInfo without a RecordId, and the user may
                    // switch direction.
                    WindowTitle = OPTION_PLACE_ORDER_TITLE;
                    CurrentOptionOrderModel.OptionInfos.Add(new OptionInfo
                    {
                        OptionCode = singleEnturstTableModel.OptionCodes[0],
                        PrimaryCode=singleEnturstTableModel.OptionCodes[0],
                        DirectionType = singleEnturstTableModel.DirectionTypes[0]
                    });
                    // Both direction radios stay enabled so the user can switch. Only the button
                    // of the side currently checked is enabled, and DirectionTypeUpdate keeps that
                    // pairing after a switch.
                    switch (singleEnturstTableModel.DirectionTypes[0])
                    {
                        case "1":
                            CurrentOptionOrderModel.BuyInDirectionTypeIsEnabled = true;
                            CurrentOptionOrderModel.SaleOutDirectionTypeIsEnabled = true;
                            CurrentOptionOrderModel.BuyInDirectionTypeIsChecked = true;
                            CurrentOptionOrderModel.SaleOutDirectionTypeIsChecked = false;
                            CurrentOptionOrderModel.BuyInButtonIsEnabled = true;
                            CurrentOptionOrderModel.SaleOutButtonIsEnabled = false;
                            break;
                        case "2":
                            CurrentOptionOrderModel.BuyInDirectionTypeIsEnabled = true;
                            CurrentOptionOrderModel.SaleOutDirectionTypeIsEnabled = true;
                            CurrentOptionOrderModel.BuyInDirectionTypeIsChecked = false;
                            CurrentOptionOrderModel.SaleOutDirectionTypeIsChecked = true;
                            CurrentOptionOrderModel.BuyInButtonIsEnabled = false;
                            CurrentOptionOrderModel.SaleOutButtonIsEnabled = true;
                            break;
                    }
                }
                // These selections must come before StaticUpdateData below, which reads
                // SelectedOptionInfo and SelectedEntrustType. Index 0 of EntrustTypes is the
                // opponent-price entry, so the ticket starts on opponent pricing.
                CurrentOptionOrderModel.SelectedOptionInfo = CurrentOptionOrderModel.OptionInfos[0];//默认选中第一个option                
                CurrentOptionOrderModel.DirectionType = CurrentOptionOrderModel.SelectedOptionInfo.DirectionType;
                CurrentOptionOrderModel.SelectedEntrustType = CurrentOptionOrderModel.EntrustTypes[0];
                // For maximums of 3 and 7 the label reads "买≤3； 卖≤7"; QueryMaxEntrustAmount
                // rebuilds it in the same format.
                CurrentOptionOrderModel.MaxEntrustAmountStr = "买≤" + CurrentOptionOrderModel.MaxBuyEntrustAmount + "； 卖≤" + CurrentOptionOrderModel.MaxSaleEntrustAmount;
                //订制期权页面设置默认下单数值
                if (IsLogin())
                {
                    // Sends the selected leg to PlaceOrderLightlyComponentViewModel only when an
                    // operator is logged in.
                    HSUCF.WPF.Core.UcfContext.EventAggregator.Publish<OptionInfo>(CurrentOptionOrderModel.SelectedOptionInfo, true, "OptionOrderViewModel", new string[] { "PlaceOrderLightlyComponentViewModel" });
                }

                // The quote subscription covers only the primary code; other legs get quotes only
                // once OptionCodeSelectionChanged subscribes them.
                List<string> OPtionList = new List<string>();
                OPtionList.Add(OptionCode);
                Dictionary<string, CommonMarketInfo> marketDataDic = TradeUtility.getInstance().GetMarketData();
                // With no cached entry for the code, the first push supplies the quote. The
                // snapshot is applied before the flag is set, so pushed ticks are ignored until
                // the ticket has its first full quote.
                if (marketDataDic.ContainsKey(OptionCode))
                {
                    // StaticUpdateData writes only when the quote's code matches the selected leg,
                    // which here is the primary code itself.
                    StaticUpdateData(marketDataDic[OptionCode]);
                }
                updateTickDataFlag = true;
                //刷新t型报价快照数据
                CommonOptionMarketFilter com = new CommonOptionMarketFilter
                {
                    Id = "OptionOrder",
                    Optionlist = OPtionList
                };
                // Removing before adding keeps UpdateData attached once to this filter instance.
                com.EventName -= UpdateData;
                com.EventName += UpdateData;
                // Registers the filter under Id "OptionOrder"; OptionCodeSelectionChanged
                // registers a new filter under the same Id for another code.
                TradeUtility.getInstance().GetAllOptionMarketByFilter(com);
                // The config value is upper-cased before comparing, so "false", "False" and
                // "FALSE" all hide the panel and any other value shows it.
                if ("FALSE".Equals(CommonFields.ReadConfig("SurportTrace").ToUpper()))//追踪止盈面板显示隐藏判断
                {
                    // WPF Hidden keeps the panel's layout space, unlike Collapsed.
                    TraceVisibility = Visibility.Hidden;
                }
                else
                {
                    TraceVisibility = Visibility.Visible;
                }
            }
        }
        #endregion
        #region 公有方法
        //下单提交
        public ICommand Submit
        {
            // Each read of the property builds a new RelayCommand. The closure reads
            // CurrentOptionOrderModel when it executes, not when it is created.
            get
            {
                return new RelayCommand(() =>
                {
                    // With no operator logged in, a modal login dialog opens and the command
                    // returns without sending; the user has to submit again after logging in.
                    if (CommonFields.currentTradeLoginOperator() == null)//控制登录
                    {
                        LoginOption l = new LoginOption(1);
                        l.ShowDialog();
                        return;
                    }
                    #region 交易确认
                    // Direction and position text come from the selected leg and the model,
                    // because DirectionTypeUpdate writes the chosen side into SelectedOptionInfo.
                    string directionType = "1".Equals(CurrentOptionOrderModel.SelectedOptionInfo.DirectionType) ? "买" : "卖";//交易方向
                    string positionType = (CurrentOptionOrderModel.PositionType == EnumPositionType.Open) ? "开仓" : "平仓";
                    StringBuilder sbBuilder = new StringBuilder("合约代码: " + CurrentOptionOrderModel.OptionName + "\n");//合约名称
                    sbBuilder.Append("买卖方向: " + directionType + "\n");
                    sbBuilder.Append("操作类别: " + positionType + "\n");
                    sbBuilder.Append("委托价格: " + CurrentOptionOrderModel.EntrustPrice + "\n");
                    sbBuilder.Append("委托数量: " + CurrentOptionOrderModel.EntrustAmount + "\n");
                    // The text always says limit entrust, whichever price type was chosen, because
                    // every type resolves to a concrete EntrustPrice before sending.
                    sbBuilder.Append("委托方式：限价委托\n");
                    // Only direction "1" shows a premium estimate: lot size times price times
                    // lots. AmountPerHand "10000", price 0.0512 and 3 lots give 1536.00.
                    if ("1".Equals(CurrentOptionOrderModel.SelectedOptionInfo.DirectionType.ToString()))//买开卖平才有预估权利金，卖开没有
                    {
                        sbBuilder.Append("预估权利金：" + (ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.AmountPerHand) * CurrentOptionOrderModel.EntrustPrice * CurrentOptionOrderModel.EntrustAmount).ToString("0.00"));
                    }
                    #endregion
                    //生成策略单号
                    string bidNo = (StrategicNo > 0 ? (StrategicNo + "") : "single") + DateTime.Now.ToString("yyMMddHHmmss") + 1001;
                    // The bid number built just above is StrategicNo (or "single"), then a
                    // 12-digit yyMMddHHmmss stamp, then 1001; StrategicNo 7 gives "7" + stamp +
                    // "1001". Only OK goes on to send, and Cancel leaves the ticket open with
                    // nothing sent.
                    if (HsMessageBox.Show(currentWindow, sbBuilder.ToString(), "下单提示", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, MessageBoxResult.OK) == MessageBoxResult.OK)
                    {
                        #region 下单动作和信息提示
                        Dictionary<string, CommonOptionInfo> optionDic = TradeUtility.getInstance().GetOptionData();
                        // The exchange type comes from the option cache, with "1" as the market
                        // when the code is missing.
                        string Market = (optionDic.ContainsKey(CurrentOptionOrderModel.SelectedOptionInfo.OptionCode)) ? optionDic[CurrentOptionOrderModel.SelectedOptionInfo.OptionCode].exchange_type : "1";//若非空则为获取到期权参数
                        List<CommonEntrustInfo> entrustInfos = new List<CommonEntrustInfo>();
                        // The operator number is read again and becomes "" if the session ended
                        // after the check above. char.Parse needs the direction to be exactly one
                        // character, so it sends '1' or '2'. The position becomes 'O' for open and
                        // 'C' for close.
                        CommonEntrustInfo entrustInfo = new CommonEntrustInfo((CommonFields.currentTradeLoginOperator() == null) ? "" : CommonFields.currentTradeLoginOperator().OperatorNo, CurrentOptionOrderModel.SelectedOptionInfo.OptionCode, CurrentOptionOrderModel.EntrustAmount, CurrentOptionOrderModel.EntrustPrice, char.Parse(CurrentOptionOrderModel.SelectedOptionInfo.DirectionType.ToString()), CurrentOptionOrderModel.PositionType == EnumPositionType.Open ? 'O' : 'C', Market, bidNo, false, ' ', "0");//'O'-开仓，'C'-平仓
                        entrustInfos.Add(entrustInfo);
                        //下单返回结果
                        Dictionary<string, CommonEntrustReturn> _EntrustReturnDic = TradeUtility.getInstance().sendEntrust(entrustInfos, null, CurrentOptionOrderModel.IsEnableTrace, "");
                        // Results are keyed by option code. When the dictionary is empty or lacks
                        // this code, no message is shown and the ticket stays open.
                        if (_EntrustReturnDic.Count > 0 && _EntrustReturnDic.ContainsKey(CurrentOptionOrderModel.SelectedOptionInfo.OptionCode))
                        {
                            CommonEntrustReturn _EntrustReturn = _EntrustReturnDic[CurrentOptionOrderModel.SelectedOptionInfo.OptionCode];
                            string optionState = "1".Equals(CurrentOptionOrderModel.SelectedOptionInfo.DirectionType) ? "买入" : "卖出"; //获取买卖方
                            var message = "以价格 " + CurrentOptionOrderModel.EntrustPrice + " " + optionState + CurrentOptionOrderModel.OptionName + " " + CurrentOptionOrderModel.EntrustAmount + "手";
                            // An ErroNo of 0 counts as success; any other value shows the error
                            // path.
                            if (_EntrustReturn.ErroNo == 0)//若下单成功
                            {
                                if (!IsPlaceOrderFlag)//策略补仓单成功，发布给策略管理窗口，进行页面删除处理
                                {
                                    // The payload is three strings: the leg's RecordId, the lot
                                    // count and the bid number, in that order. Only supplement
                                    // tickets send it.
                                    UcfContext.EventAggregator.Publish<string[]>(new string[] { CurrentOptionOrderModel.SelectedOptionInfo.RecordId.ToString(), CurrentOptionOrderModel.EntrustAmount.ToString() , bidNo }, false, null, new string[] { "StrategicManagementView" });
                                }
                                // On success the main trading window is asked to activate; no
                                // success dialog is shown here.
                                UcfContext.EventAggregator.Publish<string>("activeTradeWindow", false, null, new string[] { "MainWndForHorizontalMenus" });//激活交易主窗口
                            }
                            else
                            {
                                // For price 0.0512, three lots and a buy, the text ends up as "以价格
                                // 0.0512 买入" + name + " 3手提交失败！".
                                message += "提交失败！";
                                HsMessage.Show(currentWindow, message, MessageTypes.Error, null, WindowStartupLocation.CenterOwner);
                            }
                            // Runs after success and after failure alike, so any returned result
                            // for this code closes the ticket.
                            UcfContext.EventAggregator.Publish<string>("closeWindow", false, null, new string[] { OptionOrderView.currentHandlerId });//关闭当前订单窗口
                        }
                        #endregion
                    }
                });
            }
        }
        //买卖方向改变
        public ICommand DirectionTypeUpdate
        {
            get
            {
                // Runs after a direction radio changes. If both radios read as checked, both
                // blocks run and the sell block's values win.
                return new RelayCommand(() =>
                {
                    if (CurrentOptionOrderModel.BuyInDirectionTypeIsChecked)
                    {
                        // Buy side: opponent means the ask (sell 1), queueing means the bid (buy
                        // 1), latest reads LastPrice from the market cache, and custom keeps the
                        // typed price. The two display strings mirror what StaticUpdateData shows
                        // for each type.
                        switch (CurrentOptionOrderModel.SelectedEntrustType.EnumEntrustType)
                        {
                            case EnumEntrustType.Opponent://买入，对手价==卖出1价
                                CurrentOptionOrderModel.EntrustPrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.SalePrice1);
                                CurrentOptionOrderModel.BuyInPrice = CurrentOptionOrderModel.EntrustPrice.ToString("0.0000"); ;
                                CurrentOptionOrderModel.SaleOutPrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.BuyPrice1).ToString("0.0000");
                                break;
                            case EnumEntrustType.Present://买入，最新价==最新价
                                Dictionary<string, CommonMarketInfo> marketDataDic = TradeUtility.getInstance().GetMarketData();//买卖两个价都是最新价
                                // Indexes the market cache directly, so the code must already be
                                // in it.
                                CurrentOptionOrderModel.EntrustPrice = marketDataDic[CurrentOptionOrderModel.OptionCode].LastPrice;
                                CurrentOptionOrderModel.BuyInPrice = CurrentOptionOrderModel.EntrustPrice.ToString("0.0000"); ;
                                CurrentOptionOrderModel.SaleOutPrice = CurrentOptionOrderModel.EntrustPrice.ToString("0.0000"); ;
                                break;
                            case EnumEntrustType.Register://买入，挂单价==买入1价
                                CurrentOptionOrderModel.EntrustPrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.BuyPrice1);
                                CurrentOptionOrderModel.BuyInPrice = CurrentOptionOrderModel.EntrustPrice.ToString("0.0000"); ;
                                CurrentOptionOrderModel.SaleOutPrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.SalePrice1).ToString("0.0000");
                                break;
                            case EnumEntrustType.Custom:
                                CurrentOptionOrderModel.SaleOutPrice = CurrentOptionOrderModel.EntrustPrice.ToString("0.0000");
                                CurrentOptionOrderModel.BuyInPrice = CurrentOptionOrderModel.EntrustPrice.ToString("0.0000"); ;
                                break;
                        }
                        // Submit and StaticUpdateData read direction from SelectedOptionInfo, so
                        // the side is stored there as well as in the radios.
                        CurrentOptionOrderModel.SelectedOptionInfo.DirectionType = "1";
                        // While the covered box is ticked, the buy button stays disabled even on
                        // the buy side.
                        CurrentOptionOrderModel.BuyInButtonIsEnabled = !CurrentOptionOrderModel.IsCovered;
                        CurrentOptionOrderModel.SaleOutButtonIsEnabled = false;
                    }
                    if (CurrentOptionOrderModel.SaleOutDirectionTypeIsChecked)//卖
                    {
                        switch (CurrentOptionOrderModel.SelectedEntrustType.EnumEntrustType)
                        {
                            // Sell side: opponent means the bid (buy 1) and queueing means the ask
                            // (sell 1), the reverse of the buy side.
                            case EnumEntrustType.Opponent://卖，对手价==买入1价
                                CurrentOptionOrderModel.EntrustPrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.BuyPrice1);
                                CurrentOptionOrderModel.BuyInPrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.SalePrice1).ToString("0.0000");
                                CurrentOptionOrderModel.SaleOutPrice = CurrentOptionOrderModel.EntrustPrice.ToString("0.0000");
                                break;
                            case EnumEntrustType.Present://卖，最新价==最新价
                                Dictionary<string, CommonMarketInfo> marketDataDic = TradeUtility.getInstance().GetMarketData();
                                CurrentOptionOrderModel.EntrustPrice = marketDataDic[CurrentOptionOrderModel.OptionCode].LastPrice;
                                CurrentOptionOrderModel.BuyInPrice = CurrentOptionOrderModel.EntrustPrice.ToString("0.0000"); ;
                                CurrentOptionOrderModel.SaleOutPrice = CurrentOptionOrderModel.EntrustPrice.ToString("0.0000"); ;
                                break;
                            case EnumEntrustType.Register://卖，挂单价==卖出1价
                                CurrentOptionOrderModel.EntrustPrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.SalePrice1);
                                CurrentOptionOrderModel.BuyInPrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.BuyPrice1).ToString("0.0000");
                                CurrentOptionOrderModel.SaleOutPrice = CurrentOptionOrderModel.EntrustPrice.ToString("0.0000");
                                break;
                            case EnumEntrustType.Custom:
                                CurrentOptionOrderModel.SaleOutPrice = CurrentOptionOrderModel.EntrustPrice.ToString("0.0000");
                                CurrentOptionOrderModel.BuyInPrice = CurrentOptionOrderModel.EntrustPrice.ToString("0.0000"); ;
                                break;
                        }
                        // The sell button is always enabled here; covered only blocks the buy
                        // button.
                        CurrentOptionOrderModel.SelectedOptionInfo.DirectionType = "2";
                        CurrentOptionOrderModel.BuyInButtonIsEnabled = false;
                        CurrentOptionOrderModel.SaleOutButtonIsEnabled = true;
                    }
                    // Reapplies the last quick-close fraction to the new side's maximum.
                    // MaxSaleEntrustAmount 7 with divisor 0.5 gives (int)3.5 = 3 lots.
                    if (divisor > 0)
                    {
                        if (CurrentOptionOrderModel.BuyInDirectionTypeIsChecked)//买
                        {
                            CurrentOptionOrderModel.EntrustAmount = (int)((double)CurrentOptionOrderModel.MaxBuyEntrustAmount * divisor);
                        }
                        if (CurrentOptionOrderModel.SaleOutDirectionTypeIsChecked)//卖
                        {
                            CurrentOptionOrderModel.EntrustAmount = (int)((double)CurrentOptionOrderModel.MaxSaleEntrustAmount * divisor);
                        }
                    }
                });
            }
        }
        //委托价格改变
        public ICommand EntrustPriceUpdated
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Only custom pricing copies the typed price into both display strings; for
                    // the other types the next tick or direction change overwrites them.
                    if (EnumEntrustType.Custom == CurrentOptionOrderModel.SelectedEntrustType.EnumEntrustType)
                    {
                        CurrentOptionOrderModel.BuyInPrice = CurrentOptionOrderModel.EntrustPrice.ToString("0.0000"); ;
                        CurrentOptionOrderModel.SaleOutPrice = CurrentOptionOrderModel.EntrustPrice.ToString("0.0000"); ;
                    }
                });
            }
        }
        //委托价格获取焦点
        public ICommand EntrustPriceGotFocus
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Focusing the price box switches to custom pricing. Because StaticUpdateData
                    // has no custom case, later ticks stop moving EntrustPrice away from what the
                    // user types.
                    CurrentOptionOrderModel.SelectedEntrustType = CurrentOptionOrderModel.EntrustTypes.Find(item => item.EnumEntrustType.Equals(EnumEntrustType.Custom));
                    CurrentOptionOrderModel.BuyInPrice = CurrentOptionOrderModel.EntrustPrice.ToString("0.0000"); ;
                    CurrentOptionOrderModel.SaleOutPrice = CurrentOptionOrderModel.EntrustPrice.ToString("0.0000"); ;
                });
            }
        }
        //期权选择改变
        public ICommand OptionCodeSelectionChanged
        {
            get
            {
                // The parameter is the combo box index, and -1, sent when the selection is
                // cleared, does nothing.
                return new RelayCommand<int>((index) =>
                {
                    if (index > -1)
                    {
                        // Blocks pushed ticks while the leg, direction and snapshot change, so a
                        // late tick cannot write in between.
                        updateTickDataFlag = false;
                        // Locks the direction controls to the new leg's stored side, the same way
                        // the supplement constructor path does.
                        switch (CurrentOptionOrderModel.SelectedOptionInfo.DirectionType)
                        {
                            case "1":
                                CurrentOptionOrderModel.BuyInDirectionTypeIsEnabled = true;
                                CurrentOptionOrderModel.SaleOutDirectionTypeIsEnabled = false;
                                CurrentOptionOrderModel.BuyInDirectionTypeIsChecked = true;
                                CurrentOptionOrderModel.SaleOutDirectionTypeIsChecked = false;
                                CurrentOptionOrderModel.BuyInButtonIsEnabled = true;
                                CurrentOptionOrderModel.SaleOutButtonIsEnabled = false;
                                break;
                            case "2":
                                CurrentOptionOrderModel.BuyInDirectionTypeIsEnabled = false;
                                CurrentOptionOrderModel.SaleOutDirectionTypeIsEnabled = true;
                                CurrentOptionOrderModel.BuyInDirectionTypeIsChecked = false;
                                CurrentOptionOrderModel.SaleOutDirectionTypeIsChecked = true;
                                CurrentOptionOrderModel.BuyInButtonIsEnabled = false;
                                CurrentOptionOrderModel.SaleOutButtonIsEnabled = true;
                                break;
                        }
                        Dictionary<string, CommonOptionInfo> _CommonOptionDic = TradeUtility.getInstance().GetOptionData();
                        // Indexes the option cache directly, so every listed leg's code has to be
                        // in it.
                        CurrentOptionOrderModel.OptionName = _CommonOptionDic[CurrentOptionOrderModel.SelectedOptionInfo.OptionCode].option_name;
                        Dictionary<string, CommonMarketInfo> CMIDataDic = TradeUtility.getInstance().GetMarketData();
                        if (CMIDataDic.Count > 0 && CMIDataDic.ContainsKey(CurrentOptionOrderModel.SelectedOptionInfo.OptionCode))
                        {
                            CommonMarketInfo marketData = CMIDataDic[CurrentOptionOrderModel.SelectedOptionInfo.OptionCode];
                            // Loads the new leg's cached quote before ticks resume; without a
                            // cache entry the quote fields keep the previous leg's values until a
                            // push arrives.
                            StaticUpdateData(marketData);
                        }
                        updateTickDataFlag = true;
                        List<string> OPtionList = new List<string>();
                        OPtionList.Add(CurrentOptionOrderModel.SelectedOptionInfo.OptionCode);
                        // Subscribes the newly selected code under the same "OptionOrder" Id as
                        // the constructor's filter.
                        CommonOptionMarketFilter com = new CommonOptionMarketFilter
                                  {
                                      Id = "OptionOrder",
                                      Optionlist = OPtionList
                                  };
                        com.EventName -= UpdateData;
                        com.EventName += UpdateData;//订阅事件
                        TradeUtility.getInstance().GetAllOptionMarketByFilter(com);//订制事件
                    }
                });
            }
        }

        //指标更新-刷新t型报价
        public void UpdateData(CommonMarketInfo value)
        {
            // Pushed quotes arrive here and are dropped while the flag is false.
            if (updateTickDataFlag)
            {
                StaticUpdateData(value);
            }
        }
        //拆分，StaticUpdateData用于：类构造函数改变和下拉框
        public void StaticUpdateData(CommonMarketInfo value)
        {
            // Quotes for any other code are ignored; after a leg switch, ticks that still arrive
            // for the old code change nothing.
            if (value.OptionCode.Equals(CurrentOptionOrderModel.SelectedOptionInfo.OptionCode))
            {
                double SalePrice1 = value.SalePrice1;
                double BuyPrice1 = value.BuyPrice1;
                double LastPrice = value.LastPrice;

                // The selected leg's stored side picks which level-one price becomes EntrustPrice.
                bool isBull = "1".Equals(CurrentOptionOrderModel.SelectedOptionInfo.DirectionType);
                //限价以外的类型需要每次跳动
                switch (CurrentOptionOrderModel.SelectedEntrustType.EnumEntrustType)
                {
                    // Opponent pricing crosses the spread: with sell 1 at 0.0520 and buy 1 at
                    // 0.0510, a buy gets 0.0520 and a sell gets 0.0510. Custom has no case, so a
                    // typed price is kept.
                    case EnumEntrustType.Opponent:
                        CurrentOptionOrderModel.EntrustPrice = isBull ? SalePrice1 : BuyPrice1;
                        CurrentOptionOrderModel.BuyInPrice = SalePrice1.ToString("0.0000");
                        CurrentOptionOrderModel.SaleOutPrice = BuyPrice1.ToString("0.0000");
                        break;
                    case EnumEntrustType.Present:
                        CurrentOptionOrderModel.EntrustPrice = LastPrice;
                        CurrentOptionOrderModel.BuyInPrice = LastPrice.ToString("0.0000");
                        CurrentOptionOrderModel.SaleOutPrice = LastPrice.ToString("0.0000");
                        break;
                    // Queueing pricing joins one's own side: with the same book, a buy gets 0.0510
                    // and a sell gets 0.0520.
                    case EnumEntrustType.Register:
                        CurrentOptionOrderModel.EntrustPrice = isBull ? BuyPrice1 : SalePrice1;
                        CurrentOptionOrderModel.BuyInPrice = BuyPrice1.ToString("0.0000");
                        CurrentOptionOrderModel.SaleOutPrice = SalePrice1.ToString("0.0000");
                        break;
                }
                // A positive range picks the first path string and a negative range the second,
                // which is also the constructor's starting value; a range of exactly zero leaves
                // the current path.
                if (value.RiseAndFallRange > 0)
                {
                    CurrentOptionOrderModel.ArrowResourceKey = "M511.034511 62.279439 205.769992 491.203348l203.51002 0L409.280012 957.725574l203.511044 0L612.791056 491.203348l203.51002 0L511.034511 62.279439z";
                }
                else if (value.RiseAndFallRange < 0)
                {
                    CurrentOptionOrderModel.ArrowResourceKey = "M511.035534 957.726597l305.264519-428.92391L612.790032 528.802688 612.790032 62.281485 409.278989 62.281485l0 466.522226L205.768969 528.803711 511.035534 957.726597z";
                }
                // Prices are shown with four decimals and the rise/fall range with two.
                CurrentOptionOrderModel.OptionNowPrice = value.LastPrice.ToString("0.0000");
                CurrentOptionOrderModel.RiseAndFallValue = value.RiseAndFallValue.ToString("0.0000");
                CurrentOptionOrderModel.RiseAndFallRange = value.RiseAndFallRange.ToString("0.00");
                CurrentOptionOrderModel.SalePrice5 = value.SalePrice5.ToString("0.0000");
                CurrentOptionOrderModel.SalePrice4 = value.SalePrice4.ToString("0.0000");
                CurrentOptionOrderModel.SalePrice3 = value.SalePrice3.ToString("0.0000");
                CurrentOptionOrderModel.SalePrice2 = value.SalePrice2.ToString("0.0000");
                CurrentOptionOrderModel.SalePrice1 = value.SalePrice1.ToString("0.0000");
                // Order-book amounts become plain integer strings without formatting.
                CurrentOptionOrderModel.SaleAmount5 = value.SaleAmount5.ToString();
                CurrentOptionOrderModel.SaleAmount4 = value.SaleAmount4.ToString();
                CurrentOptionOrderModel.SaleAmount3 = value.SaleAmount3.ToString();
                CurrentOptionOrderModel.SaleAmount2 = value.SaleAmount2.ToString();
                CurrentOptionOrderModel.SaleAmount1 = value.SaleAmount1.ToString();
                CurrentOptionOrderModel.BuyPrice5 = value.BuyPrice5.ToString("0.0000");
                CurrentOptionOrderModel.BuyPrice4 = value.BuyPrice4.ToString("0.0000");
                CurrentOptionOrderModel.BuyPrice3 = value.BuyPrice3.ToString("0.0000");
                CurrentOptionOrderModel.BuyPrice2 = value.BuyPrice2.ToString("0.0000");
                CurrentOptionOrderModel.BuyPrice1 = value.BuyPrice1.ToString("0.0000");
                CurrentOptionOrderModel.BuyAmount5 = value.BuyAmount5.ToString();
                CurrentOptionOrderModel.BuyAmount4 = value.BuyAmount4.ToString();
                CurrentOptionOrderModel.BuyAmount3 = value.BuyAmount3.ToString();
                CurrentOptionOrderModel.BuyAmount2 = value.BuyAmount2.ToString();
                CurrentOptionOrderModel.BuyAmount1 = value.BuyAmount1.ToString();
                // These overwrite the constructor's padded limit prices with values from the
                // quote.
                CurrentOptionOrderModel.SettlementPrice = value.PreSquarePrice.ToString("0.0000");
                CurrentOptionOrderModel.LimitDownPrice = value.DownPrice.ToString("0.0000");
                CurrentOptionOrderModel.LimitUpPrice = value.UpPrice.ToString("0.0000");
                //计算差额
                CurrentOptionOrderModel.LimitUpPriceDiffWithPreSquarePrice = (ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.LimitUpPrice) - value.PreSquarePrice);
                // Each difference parses back the four-decimal string just written, so it works on
                // rounded values. A lower limit of 0.0100 against a previous settlement of 0.0500
                // gives -0.04.
                CurrentOptionOrderModel.LimitDownPriceDiffWithPreSquarePrice = (ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.LimitDownPrice) - value.PreSquarePrice);
                // A positive difference puts a level above the previous settlement and a negative
                // one below.
                CurrentOptionOrderModel.SalePrice5DiffWithPreSquarePrice = (ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.SalePrice5) - value.PreSquarePrice);
                CurrentOptionOrderModel.SalePrice4DiffWithPreSquarePrice = (ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.SalePrice4) - value.PreSquarePrice);
                CurrentOptionOrderModel.SalePrice3DiffWithPreSquarePrice = (ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.SalePrice3) - value.PreSquarePrice);
                CurrentOptionOrderModel.SalePrice2DiffWithPreSquarePrice = (ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.SalePrice2) - value.PreSquarePrice);
                CurrentOptionOrderModel.SalePrice1DiffWithPreSquarePrice = (ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.SalePrice1) - value.PreSquarePrice);
                CurrentOptionOrderModel.BuyPrice1DiffWithPreSquarePrice = (ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.BuyPrice1) - value.PreSquarePrice);
                CurrentOptionOrderModel.BuyPrice2DiffWithPreSquarePrice = (ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.BuyPrice2) - value.PreSquarePrice);
                CurrentOptionOrderModel.BuyPrice3DiffWithPreSquarePrice = (ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.BuyPrice3) - value.PreSquarePrice);
                CurrentOptionOrderModel.BuyPrice4DiffWithPreSquarePrice = (ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.BuyPrice4) - value.PreSquarePrice);
                CurrentOptionOrderModel.BuyPrice5DiffWithPreSquarePrice = (ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.BuyPrice5) - value.PreSquarePrice);
            }
        }
        #endregion
        #region 私有方法
        /// <summary>
        /// The same operator test that Submit uses before sending.
        /// </summary>
        private bool IsLogin()
        {
            return CommonFields.currentTradeLoginOperator() != null;
        }
        //勾选'备兑'，买入按钮禁用
        public ICommand CoveredHsCheckBoxChecked
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Ticking covered disables only the buy button; direction and price stay as
                    // they are.
                    CurrentOptionOrderModel.BuyInButtonIsEnabled = false;
                });
            }
        }
        //取消'备兑'
        public ICommand CoveredHsCheckBoxUnChecked
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Unticking re-enables buy only when the buy radio is checked, keeping the
                    // one-side-enabled pairing.
                    CurrentOptionOrderModel.BuyInButtonIsEnabled = CurrentOptionOrderModel.BuyInDirectionTypeIsChecked;
                });
            }
        }
        //紧急平仓快捷下单框
        public ICommand UpdateEntrustAmount
        {
            get
            {
                // Stores the fraction for DirectionTypeUpdate to reapply, then sizes the order
                // from the current side's maximum. MaxBuyEntrustAmount 10 with divisor 0.25 gives
                // 2 lots. A side other than "1" or "2" stores the fraction without changing the
                // amount.
                return new RelayCommand<double>((double divisor) =>
                {
                    this.divisor = divisor;
                    if ("1".Equals(CurrentOptionOrderModel.SelectedOptionInfo.DirectionType))
                    {
                        CurrentOptionOrderModel.EntrustAmount = (int)((double)CurrentOptionOrderModel.MaxBuyEntrustAmount * this.divisor);
                    }
                    else if ("2".Equals(CurrentOptionOrderModel.SelectedOptionInfo.DirectionType))
                    {
                        CurrentOptionOrderModel.EntrustAmount = (int)((double)CurrentOptionOrderModel.MaxSaleEntrustAmount * this.divisor);
                    }
                });
            }
        }
        //查询最大可委托量
        public ICommand QueryMaxEntrustAmount
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Draws new maximums from 1 to 10 and rebuilds the label; EntrustAmount is not
                    // changed to fit them.
                    Random _random = new Random();
                    CurrentOptionOrderModel.MaxBuyEntrustAmount = _random.Next(1, 11);
                    CurrentOptionOrderModel.MaxSaleEntrustAmount = _random.Next(1, 11);
                    CurrentOptionOrderModel.MaxEntrustAmountStr = "买≤" + CurrentOptionOrderModel.MaxBuyEntrustAmount + "； 卖≤" + CurrentOptionOrderModel.MaxSaleEntrustAmount;
                });
            }
        }
        //委托价格失去焦点
        public ICommand EntrustPriceLostFocus
        {
            get
            {
                // Bound to the price box's lost-focus event; its body runs nothing.
                return new RelayCommand(() =>
                {
                });
            }
        }
        #endregion
    }
}
