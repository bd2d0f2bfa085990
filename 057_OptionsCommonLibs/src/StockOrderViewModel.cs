/*
 * A WPF view model for a single stock order window that is seeded from a SingleEnturstTableModel.
 * LoadedCommand subscribes to the market feed and builds CurrentOptionOrderModel from cached
 * market data. After that, UpdateData and StaticUpdateData rewrite the five-level quote and the
 * entrust prices on every tick for the selected code. The selection commands change the code or
 * the quoting mode and refresh the model straight away. Submit asks the user to confirm, sends the
 * order through the stock trade instance, and either publishes the result to the strategy view or
 * shows a warning.
 */
namespace OptionsCommonLibs
{
    using CommonDataInterfaceCenter;
    using HSUCF.WPF.Controls;
    using HSUCF.WPF.Core;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq.Expressions;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Holds the state of one order window: the order model bound by the view, the owning window
    /// and the table row it was opened from. LoadedCommand must run before any other command,
    /// because the rest dereference CurrentOptionOrderModel without a null check.
    /// </summary>
    public class StockOrderViewModel : ViewModelBase
    {
        /// <summary>
        /// Assigned to WindowTitle once LoadedCommand has built the model; the title stays unset if
        /// the code has no cached market data.
        /// </summary>
        private static readonly string OPTION_SUPPLEMENT_ORDER_TITLE = "股票补仓";
        /// <summary>
        /// Serves as both the event aggregator subscription key and the prefix of the market filter
        /// Id ("StockOrderViewModel_Sec").
        /// </summary>
        public static readonly string currentHandleId = "StockOrderViewModel";
        /// <summary>
        /// Used as the owner of the confirmation box and the failure message in Submit, so it must
        /// be assigned before an order is submitted.
        /// </summary>
        public HsWindow currentWindow;
        /// <summary>
        /// The property-expression GetValue/SetValue pair lets ViewModelBase raise change
        /// notification, so replacing the whole model in LoadedCommand rebinds the view.
        /// </summary>
        public OptionOrderModel CurrentOptionOrderModel
        {
            get
            {
                return base.GetValue<OptionOrderModel>(() => this.CurrentOptionOrderModel);
            }
            set
            {
                base.SetValue<OptionOrderModel>(() => this.CurrentOptionOrderModel, value);
            }
        }
        /// <summary>
        /// On entering the price box, the quoting mode switches to Custom. StaticUpdateData has no
        /// case for Custom, so live ticks stop overwriting a price the user is typing.
        /// </summary>
        public ICommand EntrustPriceGotFocus
        {
            get
            {
                return new RelayCommand(delegate
                {
                    CurrentOptionOrderModel.SelectedEntrustType = CurrentOptionOrderModel.EntrustTypes.Find(item => item.EnumEntrustType == EnumEntrustType.Custom);
                    // Both display prices mirror the current entrust price in four-decimal form,
                    // for example 10.5 becomes "10.5000".
                    CurrentOptionOrderModel.BuyInPrice = this.CurrentOptionOrderModel.EntrustPrice.ToString("0.0000");
                    CurrentOptionOrderModel.SaleOutPrice = this.CurrentOptionOrderModel.EntrustPrice.ToString("0.0000");
                });
            }
        }
        /// <summary>
        /// Keeps the buy and sell display prices in step with a hand-typed entrust price, but only
        /// in Custom mode; in the other modes the tick handler owns those fields.
        /// </summary>
        public ICommand EntrustPriceUpdated
        {
            get
            {
                return new RelayCommand(delegate
                {
                    if (EnumEntrustType.Custom == this.CurrentOptionOrderModel.SelectedEntrustType.EnumEntrustType)
                    {
                        CurrentOptionOrderModel.BuyInPrice = this.CurrentOptionOrderModel.EntrustPrice.ToString("0.0000");
                        CurrentOptionOrderModel.SaleOutPrice = this.CurrentOptionOrderModel.EntrustPrice.ToString("0.0000");
                    }
                });
            }
        }
        /// <summary>
        /// Switches the order to another code in OptionInfos by combo box index and refreshes every
        /// displayed field for it at once.
        /// </summary>
        public ICommand ETFSelectionChanged
        {
            get
            {
                return new RelayCommand<int>(delegate (int selectedIndex)
                {
                    // An index of -1 means nothing is selected, which a combo box reports while
                    // its items are being replaced, so the command does nothing then.
                    if (selectedIndex > -1)
                    {
                        // Blocks feed-driven UpdateData while the selection is half changed, so
                        // that a tick for the old code is not applied against the new
                        // SelectedOptionInfo. The finally block restores the flag even when a
                        // lookup throws.
                        this.updateTickDataFlag = false;
                        try
                        {
                            this.CurrentOptionOrderModel.SelectedOptionInfo = this.CurrentOptionOrderModel.OptionInfos[selectedIndex];
                            this.CurrentOptionOrderModel.OptionCode = this.CurrentOptionOrderModel.SelectedOptionInfo.OptionCode;
                            // The dictionary indexer throws KeyNotFoundException if the market
                            // cache holds no entry for the new code.
                            CommonSecMarketInfo commonSecMarketInfo = TradeUtility.getInstance().GetMarketSecData()[this.CurrentOptionOrderModel.SelectedOptionInfo.OptionCode];
                            this.CurrentOptionOrderModel.OptionName = commonSecMarketInfo.stock_name;
                            // A new code always starts in Opponent mode, whatever mode was in use
                            // before.
                            this.CurrentOptionOrderModel.SelectedEntrustType = CurrentOptionOrderModel.EntrustTypes.Find(item => item.EnumEntrustType == EnumEntrustType.Opponent);
                            // Must come after SelectedOptionInfo is assigned, because
                            // StaticUpdateData ignores data whose stock_code differs from the
                            // selected code.
                            this.StaticUpdateData(commonSecMarketInfo);
                        }
                        finally
                        {
                            this.updateTickDataFlag = true;
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Applies the quoting mode chosen by the user and recomputes the prices from the latest
        /// cached quote, without waiting for the next tick.
        /// </summary>
        public ICommand TypeSelectionChanged
        {
            get
            {
                return new RelayCommand<int>(delegate (int selectedIndex)
                {
                    if (selectedIndex > -1)
                    {
                        this.CurrentOptionOrderModel.SelectedEntrustType = this.CurrentOptionOrderModel.EntrustTypes[selectedIndex];
                        CommonSecMarketInfo commonSecMarketInfo = TradeUtility.getInstance().GetMarketSecData()[this.CurrentOptionOrderModel.OptionCode];
                        // Pads each price string to at least five characters, adding a trailing
                        // decimal point first if none exists: "3.5" becomes "3.500", "12" becomes
                        // "12.00", and "12.345" is left as it is.
                        string stock_price2 = commonSecMarketInfo.sale_price1.Contains(".") ? commonSecMarketInfo.sale_price1.PadRight(5, '0') : (commonSecMarketInfo.sale_price1 + ".").PadRight(5, '0');
                        string stock_price3 = commonSecMarketInfo.buy_price1.Contains(".") ? commonSecMarketInfo.buy_price1.PadRight(5, '0') : (commonSecMarketInfo.buy_price1 + ".").PadRight(5, '0');
                        string last_price = commonSecMarketInfo.last_price.Contains(".") ? commonSecMarketInfo.last_price.PadRight(5, '0') : (commonSecMarketInfo.last_price + ".").PadRight(5, '0');
                        // Opponent prices the order at the best sell price and Register at the
                        // best buy price, with the two display fields swapped between those modes;
                        // Present uses the last price for all three. Custom matches no case, so it
                        // leaves every price untouched.
                        switch (this.CurrentOptionOrderModel.SelectedEntrustType.EnumEntrustType)
                        {
                            case EnumEntrustType.Opponent:
                                this.CurrentOptionOrderModel.EntrustPrice = ObvaVelUtils.StringToDouble(stock_price2);
                                this.CurrentOptionOrderModel.BuyInPrice = ObvaVelUtils.StringToDouble(stock_price2).ToString("0.0000");
                                this.CurrentOptionOrderModel.SaleOutPrice = ObvaVelUtils.StringToDouble(stock_price3).ToString("0.0000");
                                break;
                            case EnumEntrustType.Present:
                                this.CurrentOptionOrderModel.EntrustPrice = ObvaVelUtils.StringToDouble(last_price);
                                this.CurrentOptionOrderModel.BuyInPrice = ObvaVelUtils.StringToDouble(last_price).ToString("0.0000");
                                this.CurrentOptionOrderModel.SaleOutPrice = ObvaVelUtils.StringToDouble(last_price).ToString("0.0000");
                                break;
                            case EnumEntrustType.Register:
                                this.CurrentOptionOrderModel.EntrustPrice = ObvaVelUtils.StringToDouble(stock_price3);
                                this.CurrentOptionOrderModel.BuyInPrice = ObvaVelUtils.StringToDouble(stock_price3).ToString("0.0000");
                                this.CurrentOptionOrderModel.SaleOutPrice = ObvaVelUtils.StringToDouble(stock_price2).ToString("0.0000");
                                break;
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Runs when the view loads: it subscribes to aggregator messages, registers UpdateData for
        /// market pushes, and builds the order model from the first code in
        /// singleEnturstTableModel.
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    UcfContext.EventAggregator.Subscribe(this, StockOrderViewModel.currentHandleId);
                    CommonSecOptionMarketFilter commonOptionMarketFilter = new CommonSecOptionMarketFilter
                    {
                        Id = StockOrderViewModel.currentHandleId + "_Sec"
                    };
                    commonOptionMarketFilter.EventName = (CommonSecMarketInfoReceivedHander)Delegate.Remove(commonOptionMarketFilter.EventName, new CommonSecMarketInfoReceivedHander(UpdateData));
                    // The filter's delegate is what the market service calls with each
                    // CommonSecMarketInfo; in this class that path reaches UpdateData.
                    commonOptionMarketFilter.EventName = (CommonSecMarketInfoReceivedHander)Delegate.Combine(commonOptionMarketFilter.EventName, new CommonSecMarketInfoReceivedHander(UpdateData));
                    TradeUtility.getInstance().GetAllSecMarket(commonOptionMarketFilter);
                    // The first code in the table row is the primary one. It must also be present
                    // in the market cache, otherwise CurrentOptionOrderModel stays null and
                    // UpdateData ignores every tick.
                    string stockCode = this.singleEnturstTableModel.OptionCodes[0];
                    Dictionary<String, CommonSecMarketInfo> marketSecInfo = TradeUtility.getInstance().GetMarketSecData();
                    if (marketSecInfo.Count > 0 && marketSecInfo.ContainsKey(stockCode))
                    {
                        CommonSecMarketInfo commonSecMarketInfo = marketSecInfo[stockCode];
                        // The arrow path, price strings and amount set here are starting values
                        // that StaticUpdateData overwrites at the end of this command. The initial
                        // arrow path is the same string used later for a negative change.
                        CurrentOptionOrderModel = new OptionOrderModel()
                        {
                            OptionNowPrice = commonSecMarketInfo.last_price,
                            RiseAndFallValue = commonSecMarketInfo.riseAndFallValue,
                            RiseAndFallRange = commonSecMarketInfo.riseAndFallRange,
                            OptionCode = stockCode,
                            OptionName = commonSecMarketInfo.stock_name,
                            LimitUpPrice = commonSecMarketInfo.opt_up_price.Contains(".") ? commonSecMarketInfo.opt_up_price.PadRight(5, '0') : (commonSecMarketInfo.opt_up_price + ".").PadRight(5, '0'),
                            LimitDownPrice = commonSecMarketInfo.opt_down_price.Contains(".") ? commonSecMarketInfo.opt_down_price.PadRight(5, '0') : (commonSecMarketInfo.opt_down_price + ".").PadRight(5, '0'),
                            EntrustTypes = new List<EntrustType>()
                            {

                                new EntrustType()
                                {
                                    // The list order matters: EntrustTypes[0], Opponent, becomes
                                    // the default mode further down, and TypeSelectionChanged
                                    // indexes this list by combo box position.
                                    EnumEntrustType = EnumEntrustType.Opponent,
                                    EntrustTypeName = "对手价"
                                },
                                new EntrustType()
                                {
                                    EnumEntrustType = EnumEntrustType.Present,
                                    EntrustTypeName = "最新价"
                                },
                                new EntrustType()
                                {
                                    EnumEntrustType = EnumEntrustType.Register,
                                    EntrustTypeName = "挂单价"
                                },
                                new EntrustType()
                                {
                                    EnumEntrustType = EnumEntrustType.Custom,
                                    EntrustTypeName = "限价"
                                }
                            },
                            ArrowResourceKey = "M511.035534 957.726597l305.264519-428.92391L612.790032 528.802688 612.790032 62.281485 409.278989 62.281485l0 466.522226L205.768969 528.803711 511.035534 957.726597z",
                            OptionInfos = new ObservableCollection<OptionInfo>(),
                            EntrustAmount = 100,
                            BuyInPrice = ObvaVelUtils.StringToDouble(commonSecMarketInfo.buy_price1).ToString("0.0000"),
                            SaleOutPrice = ObvaVelUtils.StringToDouble(commonSecMarketInfo.sale_price1).ToString("0.0000"),
            };
                        this.WindowTitle = StockOrderViewModel.OPTION_SUPPLEMENT_ORDER_TITLE;
                        // DirectionTypes and RecordIds are read in parallel with OptionCodes, so
                        // both must be at least as long as OptionCodes. Every entry records the
                        // first code as its PrimaryCode.
                        for (int i = 0; i < singleEnturstTableModel.OptionCodes.Length; i++)
                        {
                            CurrentOptionOrderModel.OptionInfos.Add(new OptionInfo()
                            {
                                OptionCode = this.singleEnturstTableModel.OptionCodes[i],
                                DirectionType = singleEnturstTableModel.DirectionTypes[i],
                                PrimaryCode = singleEnturstTableModel.OptionCodes[0],
                                RecordId = singleEnturstTableModel.RecordIds[i]
                            });
                        }
                        // Direction "1" enables only the buy button and prices the order at the
                        // best sell price; "2" enables only the sell button and prices it at the
                        // best buy price. Any other value leaves the buttons and the price at
                        // their model defaults.
                        switch (singleEnturstTableModel.DirectionTypes[0])
                        {
                            case "1":
                                this.CurrentOptionOrderModel.BuyInButtonIsEnabled = true;
                                this.CurrentOptionOrderModel.SaleOutButtonIsEnabled = false;
                                this.CurrentOptionOrderModel.EntrustPrice = ObvaVelUtils.StringToDouble(commonSecMarketInfo.sale_price1);
                                break;
                            case "2":
                                this.CurrentOptionOrderModel.BuyInButtonIsEnabled = false;
                                this.CurrentOptionOrderModel.SaleOutButtonIsEnabled = true;
                                this.CurrentOptionOrderModel.EntrustPrice = ObvaVelUtils.StringToDouble(commonSecMarketInfo.buy_price1);
                                break;
                            default:
                                break;
                        }
                        this.CurrentOptionOrderModel.SelectedOptionInfo = CurrentOptionOrderModel.OptionInfos[0];
                        this.CurrentOptionOrderModel.SelectedEntrustType = this.CurrentOptionOrderModel.EntrustTypes[0];
                        this.CurrentOptionOrderModel.DirectionType = this.CurrentOptionOrderModel.SelectedOptionInfo.DirectionType;
                        // The code selector is enabled only when the row carries more than one
                        // code.
                        this.CurrentOptionOrderModel.OptionComboBoxIsEnabled = (singleEnturstTableModel.OptionCodes.Length > 1);
                        // Fills the five-level quote and recomputes the price for Opponent mode,
                        // which was selected just above; this is why the selection must come
                        // first.
                        StaticUpdateData(commonSecMarketInfo);
                    }
                });
            }
        }
        /// <summary>
        /// Shows a summary of the order, and if the user presses OK, sends it as one stock entrust.
        /// Cancel is the default button of the dialog, so dismissing the box sends nothing.
        /// </summary>
        public ICommand Submit
        {
            get
            {
                return new RelayCommand(delegate
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    // The direction comes from the first table row entry, not from
                    // SelectedOptionInfo, so it stays the same after the code is switched.
                    string strDirection = this.singleEnturstTableModel.DirectionTypes[0] == "1" ? "买入" : "卖出";
                    stringBuilder.Append("买卖方向: " + strDirection + "\n");
                    stringBuilder.Append("证券代码: " + this.CurrentOptionOrderModel.OptionCode + "\n");
                    stringBuilder.Append("报价方式: " + this.CurrentOptionOrderModel.SelectedEntrustType.EntrustTypeName + "\n");
                    stringBuilder.Append(strDirection + "价格: " + this.CurrentOptionOrderModel.EntrustPrice + "\n");
                    stringBuilder.Append(strDirection + "数量: " + this.CurrentOptionOrderModel.EntrustAmount + "\n");
                    if (HsMessageBox.Show(currentWindow, stringBuilder.ToString(), strDirection + "提示", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, MessageBoxResult.Cancel) == MessageBoxResult.OK)
                    {
                        // The reference is StrategicNo, then a 12-digit yyMMddHHmmss timestamp
                        // from local time, then "1000". Two submits within the same second from
                        // the same strategy therefore produce the same reference.
                        string entrustReference = singleEnturstTableModel.StrategicNo + DateTime.Now.ToString("yyMMddHHmmss") + "1000";
                        CommonEntrustInfo commonSecEntrustInfo = new CommonEntrustInfo()
                        {
                            AccountID = CommonFields.currentSecTradeLoginOperator() == null ? "" : CommonFields.currentSecTradeLoginOperator().OperatorNo,
                            OptionCode = this.CurrentOptionOrderModel.OptionCode,
                            EntrustAmount = this.CurrentOptionOrderModel.EntrustAmount,
                            EntrustPrice = this.CurrentOptionOrderModel.EntrustPrice,
                            EntrustBs = singleEnturstTableModel.DirectionTypes[0] == "1" ? '1' : '2',
                            ExchangeType = "1",
                            EntrustReference = entrustReference
                        };
                        // The returned dictionary is keyed by code. If it has no entry for the
                        // submitted code, neither success handling nor a failure message follows.
                        Dictionary<string, CommonEntrustReturn> commonEntrustReturns = TradeUtility.getStockInstance().SendEntrust(commonSecEntrustInfo);
                        if (commonEntrustReturns.Count > 0 && commonEntrustReturns.ContainsKey(CurrentOptionOrderModel.OptionCode))
                        {
                            CommonEntrustReturn commonEntrustReturn = commonEntrustReturns[CurrentOptionOrderModel.OptionCode];
                            string message = "以价格 " + this.CurrentOptionOrderModel.EntrustPrice + " " + strDirection + CurrentOptionOrderModel.OptionName + " " + this.CurrentOptionOrderModel.EntrustAmount;
                            // ErroNo 0 counts as success. The record id, amount and reference are
                            // published as a string array addressed to "StrategicManagementView"
                            // only. On success, message is built but never shown.
                            if (commonEntrustReturn.ErroNo == 0)
                            {
                                UcfContext.EventAggregator.Publish(new string[]
                                {
                                    CurrentOptionOrderModel.SelectedOptionInfo.RecordId.ToString(),
                                    this.CurrentOptionOrderModel.EntrustAmount.ToString(),
                                    entrustReference
                                }, false, null, new string[]
                                {
                                    "StrategicManagementView"
                                });
                                
                            }
                            else
                            {
                                message += "提交失败！";
                                HsMessage.Show(currentWindow, message, MessageTypes.Warning, null, WindowStartupLocation.CenterOwner);
                            }
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Set to false only for the duration of ETFSelectionChanged, so feed pushes are dropped
        /// while the selected code changes.
        /// </summary>
        private bool updateTickDataFlag = true;
        public string WindowTitle { get; set; }
        /// <summary>
        /// The market feed callback. It applies a tick only when updates are not paused and the
        /// model exists; the model exists only if LoadedCommand found the code in the cache.
        /// </summary>
        public void UpdateData(CommonSecMarketInfo value)
        {
            if (this.updateTickDataFlag && this.CurrentOptionOrderModel != null)
            {
                StaticUpdateData(value);
            }
        }
        /// <summary>
        /// Refreshes the order model from one quote. It is called directly during load and
        /// selection changes, and through UpdateData for feed pushes. Data for any code other than
        /// the selected one is ignored.
        /// </summary>
        public void StaticUpdateData(CommonSecMarketInfo value)
        {
            if (!value.stock_code.Equals(this.CurrentOptionOrderModel.SelectedOptionInfo.OptionCode))
            {
                return;
            }

            // Named from the order's point of view: stock_price1 is the best sell price and
            // stock_price2 the best buy price.
            double stock_price1 = ObvaVelUtils.StringToDouble(value.sale_price1);
            double stock_price2 = ObvaVelUtils.StringToDouble(value.buy_price1);
            double close_price = ObvaVelUtils.StringToDouble(value.close_price);
            double last_price = ObvaVelUtils.StringToDouble(value.last_price);
            switch (this.CurrentOptionOrderModel.SelectedEntrustType.EnumEntrustType)
            {
                case EnumEntrustType.Opponent:
                    this.CurrentOptionOrderModel.EntrustPrice = stock_price1;
                    this.CurrentOptionOrderModel.BuyInPrice = stock_price1.ToString("0.0000");
                    this.CurrentOptionOrderModel.SaleOutPrice = stock_price2.ToString("0.0000");
                    break;
                case EnumEntrustType.Present:
                    this.CurrentOptionOrderModel.EntrustPrice = last_price;
                    this.CurrentOptionOrderModel.BuyInPrice = last_price.ToString("0.0000");
                    this.CurrentOptionOrderModel.SaleOutPrice = last_price.ToString("0.0000");
                    break;
                case EnumEntrustType.Register:
                    this.CurrentOptionOrderModel.EntrustPrice = stock_price2;
                    this.CurrentOptionOrderModel.BuyInPrice = stock_price2.ToString("0.0000");
                    this.CurrentOptionOrderModel.SaleOutPrice = stock_price1.ToString("0.0000");
                    break;
                default:
                    break;
            }
            // A positive change picks one arrow path and a negative change picks the other. A
            // change of exactly zero, or text that parses to zero, keeps whichever arrow was shown
            // before.
            if (ObvaVelUtils.StringToDouble(value.riseAndFallRange) > 0)
            {
                CurrentOptionOrderModel.ArrowResourceKey = "M511.034511 62.279439 205.769992 491.203348l203.51002 0L409.280012 957.725574l203.511044 0L612.791056 491.203348l203.51002 0L511.034511 62.279439z";
            }
            else if (ObvaVelUtils.StringToDouble(value.riseAndFallRange) < 0)
            {
                CurrentOptionOrderModel.ArrowResourceKey = "M511.035534 957.726597l305.264519-428.92391L612.790032 528.802688 612.790032 62.281485 409.278989 62.281485l0 466.522226L205.768969 528.803711 511.035534 957.726597z";
            }
            CurrentOptionOrderModel.OptionNowPrice = value.last_price.Contains(".") ? value.last_price.PadRight(5, '0') : (value.last_price + ".").PadRight(5, '0');
            CurrentOptionOrderModel.RiseAndFallValue = value.riseAndFallValue.Contains(".") ? value.riseAndFallValue.PadRight(5, '0') : (value.riseAndFallValue + ".").PadRight(5, '0');
            // The change range pads to three characters instead of five: "1" becomes "1.0" and
            // "1.25" stays as it is.
            CurrentOptionOrderModel.RiseAndFallRange = value.riseAndFallRange.Contains(".") ? value.riseAndFallRange.PadRight(3, '0') : (value.riseAndFallRange + ".").PadRight(3, '0');
            CurrentOptionOrderModel.LimitUpPrice = value.opt_up_price.Contains(".") ? value.opt_up_price.PadRight(5, '0') : (value.opt_up_price + ".").PadRight(5, '0');
            CurrentOptionOrderModel.LimitDownPrice = value.opt_down_price.Contains(".") ? value.opt_down_price.PadRight(5, '0') : (value.opt_down_price + ".").PadRight(5, '0');
            CurrentOptionOrderModel.SalePrice5 = value.sale_price5.Contains(".") ? value.sale_price5.PadRight(5, '0') : (value.sale_price5 + ".").PadRight(5, '0');
            CurrentOptionOrderModel.SalePrice4 = value.sale_price4.Contains(".") ? value.sale_price4.PadRight(5, '0') : (value.sale_price4 + ".").PadRight(5, '0');
            CurrentOptionOrderModel.SalePrice3 = value.sale_price3.Contains(".") ? value.sale_price3.PadRight(5, '0') : (value.sale_price3 + ".").PadRight(5, '0');
            CurrentOptionOrderModel.SalePrice2 = value.sale_price2.Contains(".") ? value.sale_price2.PadRight(5, '0') : (value.sale_price2 + ".").PadRight(5, '0');
            CurrentOptionOrderModel.SalePrice1 = value.sale_price1.Contains(".") ? value.sale_price1.PadRight(5, '0') : (value.sale_price1 + ".").PadRight(5, '0');
            // Quote sizes are copied with ToString and no padding.
            CurrentOptionOrderModel.SaleAmount5 = value.sale_amount5.ToString();
            CurrentOptionOrderModel.SaleAmount4 = value.sale_amount4.ToString();
            CurrentOptionOrderModel.SaleAmount3 = value.sale_amount3.ToString();
            CurrentOptionOrderModel.SaleAmount2 = value.sale_amount2.ToString();
            CurrentOptionOrderModel.SaleAmount1 = value.sale_amount1.ToString();
            CurrentOptionOrderModel.BuyPrice5 = value.buy_price5.Contains(".") ? value.buy_price5.PadRight(5, '0') : (value.buy_price5 + ".").PadRight(5, '0');
            CurrentOptionOrderModel.BuyPrice4 = value.buy_price4.Contains(".") ? value.buy_price4.PadRight(5, '0') : (value.buy_price4 + ".").PadRight(5, '0');
            CurrentOptionOrderModel.BuyPrice3 = value.buy_price3.Contains(".") ? value.buy_price3.PadRight(5, '0') : (value.buy_price3 + ".").PadRight(5, '0');
            CurrentOptionOrderModel.BuyPrice2 = value.buy_price2.Contains(".") ? value.buy_price2.PadRight(5, '0') : (value.buy_price2 + ".").PadRight(5, '0');
            CurrentOptionOrderModel.BuyPrice1 = value.buy_price1.Contains(".") ? value.buy_price1.PadRight(5, '0') : (value.buy_price1 + ".").PadRight(5, '0');
            CurrentOptionOrderModel.BuyAmount5 = value.buy_amount5.ToString();
            CurrentOptionOrderModel.BuyAmount4 = value.buy_amount4.ToString();
            CurrentOptionOrderModel.BuyAmount3 = value.buy_amount3.ToString();
            CurrentOptionOrderModel.BuyAmount2 = value.buy_amount2.ToString();
            CurrentOptionOrderModel.BuyAmount1 = value.buy_amount1.ToString();
            CurrentOptionOrderModel.SettlementPrice = value.close_price.Contains(".") ? value.close_price.PadRight(5, '0') : (value.close_price + ".").PadRight(5, '0');
            // Each difference is the padded display price, parsed back to a number, minus the
            // close price. For example, SalePrice1 "10.50" with close_price "10.00" gives 0.5. The
            // limit-up line parses close_price again instead of using close_price, but the result
            // is the same.
            CurrentOptionOrderModel.LimitUpPriceDiffWithPreSquarePrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.LimitUpPrice) - ObvaVelUtils.StringToDouble(value.close_price);
            CurrentOptionOrderModel.LimitDownPriceDiffWithPreSquarePrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.LimitDownPrice) - close_price;
            CurrentOptionOrderModel.SalePrice5DiffWithPreSquarePrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.SalePrice5) - close_price;
            CurrentOptionOrderModel.SalePrice4DiffWithPreSquarePrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.SalePrice4) - close_price;
            CurrentOptionOrderModel.SalePrice3DiffWithPreSquarePrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.SalePrice3) - close_price;
            CurrentOptionOrderModel.SalePrice2DiffWithPreSquarePrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.SalePrice2) - close_price;
            CurrentOptionOrderModel.SalePrice1DiffWithPreSquarePrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.SalePrice1) - close_price;
            CurrentOptionOrderModel.BuyPrice1DiffWithPreSquarePrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.BuyPrice1) - close_price;
            CurrentOptionOrderModel.BuyPrice2DiffWithPreSquarePrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.BuyPrice2) - close_price;
            CurrentOptionOrderModel.BuyPrice3DiffWithPreSquarePrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.BuyPrice3) - close_price;
            CurrentOptionOrderModel.BuyPrice4DiffWithPreSquarePrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.BuyPrice4) - close_price;
            CurrentOptionOrderModel.BuyPrice5DiffWithPreSquarePrice = ObvaVelUtils.StringToDouble(CurrentOptionOrderModel.BuyPrice5) - close_price;

        }

        /// <summary>
        /// Must be assigned before LoadedCommand runs. It supplies the codes, directions, record
        /// ids and StrategicNo that the load and submit steps index from position 0.
        /// </summary>
        public SingleEnturstTableModel singleEnturstTableModel;
    }
}
