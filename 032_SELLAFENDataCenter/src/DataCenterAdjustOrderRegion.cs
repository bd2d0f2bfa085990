/*
 * A WPF templated control for placing one order, either stock/ETF or futures, against the account
 * its container supplies. OnApplyTemplate fills Codes with two entries, makes the control its own
 * DataContext and hooks the bid/offer ladder so that a clicked price becomes OrderPrice. Choosing
 * a code runs CodeSelectChangedCommand, which builds SnapCode, sets tick and lot sizes on the
 * chosen item and prefills OrderPrice from the quote snapshot. EntrustCommand then sends
 * SelectedCode, Amount, OrderPrice, IsBuy and IsOpen through SELLAFENContext.EntrustData. It does
 * nothing until SetContainer has given it a QCControl, and it reports success through
 * UpdateOrderResponseHandler.
 */
using SELLAFEN;
using HSUCF.WPF.Core;
using IUV.Common.Models;
using IUV.Component.Quote;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SELLAFEN.DataCenter
{
    public class DataCenterAdjustOrderRegion : Control
    {
        static DataCenterAdjustOrderRegion()
        {
            // Points the default style lookup at this type, so the theme template is used; that
            // template must contain a part named IuvQuoteBidOffer.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataCenterAdjustOrderRegion), new FrameworkPropertyMetadata(typeof(DataCenterAdjustOrderRegion)));
        }

        /// <summary>
        /// IsBuy decides the EntrustBS sent and which snapshot side prefills the price; its default
        /// of false means sell.
        /// </summary>
        public static readonly DependencyProperty IsBuyProperty = DependencyProperty.Register("IsBuy", typeof(bool), typeof(DataCenterAdjustOrderRegion), new PropertyMetadata(false));

        public bool IsBuy
        {
            get { return (bool)GetValue(IsBuyProperty); }
            set { SetValue(IsBuyProperty, value); }
        }

        public static readonly DependencyProperty IsOrderEnabledProperty = DependencyProperty.Register("IsOrderEnabled", typeof(bool), typeof(DataCenterAdjustOrderRegion), new PropertyMetadata(true));

        public bool IsOrderEnabled
        {
            get { return (bool)GetValue(IsOrderEnabledProperty); }
            set { SetValue(IsOrderEnabledProperty, value); }
        }

        /// <summary>
        /// Used only by futures orders: true sends FuturesDirection.Open, false sends Flat. Stock
        /// orders ignore it.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(DataCenterAdjustOrderRegion), new PropertyMetadata(true));

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        /// <summary>
        /// There is no default value, so Codes stays null until OnApplyTemplate creates it.
        /// </summary>
        public static readonly DependencyProperty CodesProperty = DependencyProperty.Register("Codes", typeof(ObservableCollection<OrderCoder>), typeof(DataCenterAdjustOrderRegion));

        public ObservableCollection<OrderCoder> Codes
        {
            get { return (ObservableCollection<OrderCoder>)GetValue(CodesProperty); }
            set { SetValue(CodesProperty, value); }
        }

        public static readonly DependencyProperty SelectedCodeProperty = DependencyProperty.Register("SelectedCode", typeof(OrderCoder), typeof(DataCenterAdjustOrderRegion), new PropertyMetadata(null));

        public OrderCoder SelectedCode
        {
            get { return (OrderCoder)GetValue(SelectedCodeProperty); }
            set { SetValue(SelectedCodeProperty, value); }
        }

        /// <summary>
        /// Each read of the property builds a new RelayCommand around the same logic.
        /// </summary>
        public ICommand EntrustCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Both guards return silently with no message when no code is selected or
                    // SetContainer was never called.
                    if (SelectedCode == null)
                    {
                        return;
                    }

                    if (Container == null)
                    {
                        return;
                    }

                    // HsCode and EtfCode share the stock account and request. FuturesCode uses the
                    // futures account. Any other type does nothing.
                    switch (SelectedCode.CodeType)
                    {
                        case UnderlyingTypeEnum.HsCode:
                        case UnderlyingTypeEnum.EtfCode:
                            // Container must be a QCControl here, since the `as` cast feeds
                            // GetAccount directly.
                            Account account0 = (Container as QCControl).GetAccount(OptionGroupAccountType.Stock);

                            // If there is no stock account, nothing is sent and no message is
                            // shown.
                            if (account0 == null)
                            {
                                return;
                            }
                            StockEntrustRequest request0 = new StockEntrustRequest()
                            {
                                EntrustAmount = Amount,
                                EntrustBS = IsBuy ? EntrustBS.Buy : EntrustBS.Sell,
                                EntrustPrice = OrderPrice,
                                ExchangeType = SelectedCode.Market,
                                StockCode = SelectedCode.OrderCode,
                            };

                            StockEntrustResponse response0 = SELLAFENContext.EntrustData.StockEntrust(request0, new TriggerInfos(account0), true);

                            // On error, a message box shows ErrorInfo. The handler is called only
                            // when the send succeeds.
                            if (response0.HasError)
                            {
                                (Container as QCControl)?.MessageBox.Show(string.Format("订单委托失败,原因:{0}", response0.ErrorInfo), "错误", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                            else
                            {
                                // The handler receives EtfCode for both HsCode and EtfCode orders.
                                UpdateOrderResponseHandler?.Invoke(request0, response0, UnderlyingTypeEnum.EtfCode);
                            }

                            break;
                        case UnderlyingTypeEnum.FuturesCode:
                            // Futures orders use the account registered under
                            // OptionGroupAccountType.Futu. A null account returns silently.
                            Account account1 = (Container as QCControl).GetAccount(OptionGroupAccountType.Futu);

                            if (account1 == null)
                            {
                                return;
                            }
                            FutureEntrustRequest request1 = new FutureEntrustRequest()
                            {
                                ContractCode = SelectedCode.OrderCode,
                                EntrustAmount = Amount,
                                EntrustBS = IsBuy ? EntrustBS.Buy : EntrustBS.Sell,
                                EntrustPrice = OrderPrice,
                                ExchangeType = SelectedCode.Market,
                                FuturesDirection = IsOpen ? FuturesDirection.Open : FuturesDirection.Flat,
                            };

                            FutureEntrustResponse response1 = SELLAFENContext.EntrustData.FutuEntrust(request1, new TriggerInfos(account1), true);

                            if (response1.HasError)
                            {
                                (Container as QCControl)?.MessageBox.Show(string.Format("订单委托失败,原因:{0}", response1.ErrorInfo), "错误", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                            else
                            {
                                UpdateOrderResponseHandler?.Invoke(request1, response1, UnderlyingTypeEnum.FuturesCode);
                            }

                            break;
                        default:
                            break;
                    }
                });
            }
        }

        /// <summary>
        /// Derives SnapCode from the selection, sets the selection's tick and lot sizes, and then
        /// tries to prefill OrderPrice.
        /// </summary>
        public ICommand CodeSelectChangedCommand
        {
            get
            {
                return new RelayCommand(
                    () =>
                    {
                        if (SelectedCode == null)
                        {
                            return;
                        }
                        // ProdCode is upper-cased for the quote lookup, while orders are sent with
                        // OrderCode, which can differ in general.
                        SnapCode = new QuoteCode { ProdCode = SelectedCode.ProdCode.ToUpper(), 
                                MarketCode = SelectedCode.Market };
                        // Shanghai and Shenzhen codes get lots of 100 and a 0.001 tick. For
                        // example, 600030 on SH gets AmountInterval 100 and MinOrderAmount 100.
                        if (SnapCode.MarketCode == MarketCodes.SH || SnapCode.MarketCode == MarketCodes.SZ)
                        {
                            SelectedCode.AmountInterval = 100;
                            SelectedCode.PriceInterval = 0.001;
                            SelectedCode.MinOrderAmount = 100;
                        }
                        else
                        {
                            // Other markets look up the contract by OrderCode in the full contract
                            // list. The `?.` tolerates a null list.
                            var contracts = SELLAFENContext.EntrustData.QueryAllContractCode();
                            var contract = contracts?.FirstOrDefault(a => a.ContractCode == SelectedCode.OrderCode);
                            // An unknown contract falls back to a 0.01 tick and lots of 1.
                            if (contract == null)
                            {
                                SelectedCode.PriceInterval = 0.01;
                                SelectedCode.AmountInterval = 1;
                                SelectedCode.MinOrderAmount = 1;
                            }
                            else
                            {
                                // A known contract takes its own PriceTick, while lot and minimum
                                // stay 1.
                                SelectedCode.PriceInterval = contract.PriceTick;
                                SelectedCode.AmountInterval = 1;
                                SelectedCode.MinOrderAmount = 1;

                            }
                        }

                       
                        // Any exception, like a null snapshot, leaves OrderPrice at its previous
                        // value.
                        try
                        {
                            QuoteSnapshot snap = QuoteHelper.GetSnapshot(SnapCode.ProdCode, SnapCode.MarketCode);
                            if (snap == null)
                            {
                                return;
                            }
                            // A buy is prefilled with the snapshot's SellPrice and a sell with its
                            // BuyPrice. With BuyPrice 10.00 and SellPrice 10.01, a buy gets
                            // OrderPrice 10.01.
                            if (IsBuy)
                            {
                                OrderPrice = (double)snap.SellPrice;
                            }
                            else
                            {
                                OrderPrice = (double)snap.BuyPrice;
                            }
                        }
                        catch
                        {
                        }

                    });
            }
        }

        /// <summary>
        /// Each time the template is applied, Codes is replaced with a fresh collection and the
        /// price-click handler is attached again.
        /// </summary>
        public override void OnApplyTemplate()
        {
            Codes = new ObservableCollection<OrderCoder>();
            // 100_0000 is the literal 1000000; the underscore is only a digit separator.
            Codes.Add(new OrderCoder() { ProdCode = "600030", Market = MarketCodes.SH, AmountInterval = 100, MinOrderAmount = 100, MaxOrderAmount = 100_0000, CodeType = UnderlyingTypeEnum.HsCode, OrderCode = "600030" });
            // Snapshots use ProdCode, while the order and the contract lookup use OrderCode; both
            // name the same contract here.
            Codes.Add(new OrderCoder() { ProdCode = "IF1705", Market = MarketCodes.CFF, AmountInterval = 1, MinOrderAmount = 1, MaxOrderAmount = 20, CodeType = UnderlyingTypeEnum.FuturesCode, OrderCode = "IF1705" });

            // Template bindings resolve against the control itself, which replaces any inherited
            // DataContext.
            DataContext = this;
            // The template part must exist, because iqb is used without a null check.
            IuvQuoteBidOffer iqb = Template.FindName("IuvQuoteBidOffer", this) as IuvQuoteBidOffer;
            iqb.IuvQuotePriceClicked += Iqb_IuvQuotePriceClicked;
        }

        /// <summary>
        /// The ladder gives the price as a string. double.Parse uses the current culture, and text
        /// that fails to parse leaves OrderPrice unchanged.
        /// </summary>
        private void Iqb_IuvQuotePriceClicked(object sender, IuvQuoteBidOfferEventArgs e)
        {
            try
            {
                OrderPrice = double.Parse(e.Price);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The quote code used for the snapshot lookup, holding the upper-cased ProdCode and the
        /// market. It is rebuilt on every selection change.
        /// </summary>
        public static readonly DependencyProperty SnapCodeProperty = DependencyProperty.Register("SnapCode", typeof(QuoteCode), typeof(DataCenterAdjustOrderRegion), new PropertyMetadata(null));

        public QuoteCode SnapCode
        {
            get { return (QuoteCode)GetValue(SnapCodeProperty); }
            set { SetValue(SnapCodeProperty, value); }
        }

        public object OrderObject { get; set; }
        public Func<object, bool> CanOrder { get; set; }
        /// <summary>
        /// Called only after a successful send, with the request, the response and the underlying
        /// type.
        /// </summary>
        public Action<Request, Response, UnderlyingTypeEnum> UpdateOrderResponseHandler { get; set; }

        /// <summary>
        /// Amount is sent as EntrustAmount exactly as it stands. The int default is 0.
        /// </summary>
        public static readonly DependencyProperty AmountProperty = DependencyProperty.Register("Amount", typeof(int), typeof(DataCenterAdjustOrderRegion));

        public int Amount
        {
            get { return (int)GetValue(AmountProperty); }
            set { SetValue(AmountProperty, value); }
        }

        public static readonly DependencyProperty OrderPriceProperty = DependencyProperty.Register("OrderPrice", typeof(double), typeof(DataCenterAdjustOrderRegion));

        public double OrderPrice
        {
            get { return (double)GetValue(OrderPriceProperty); }
            set { SetValue(OrderPriceProperty, value); }
        }

        public static readonly DependencyProperty MinOrderAmountProperty = DependencyProperty.Register("MinOrderAmount", typeof(int), typeof(DataCenterAdjustOrderRegion), new PropertyMetadata(1));

        public int MinOrderAmount
        {
            get { return (int)GetValue(MinOrderAmountProperty); }
            set { SetValue(MinOrderAmountProperty, value); }
        }

        /// <summary>
        /// JsonIgnore keeps the container out of Newtonsoft.Json serialization.
        /// </summary>
        [CloneIgnore]
        [JsonIgnore]
        public IContainer Container { get; private set; }

        /// <summary>
        /// Must be called before EntrustCommand will send anything, because the command reads the
        /// account from this container.
        /// </summary>
        public void SetContainer(IContainer container)
        {
            Container = container;
        }
    }
}
