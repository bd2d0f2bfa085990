/*
 * Backs a five-level order book panel with fixed rows for five ask levels, five bid levels, the
 * last price and the up/down limit prices, and fills them from market snapshots of the current
 * instrument. The current snapshot comes first from the order-entry window's selected code and
 * later from TradeHQCode messages delivered through the event aggregator. Assigning CurCode blanks
 * the rows, fills them from the new snapshot and hooks its PropertyChanged, so that "UpdateHq"
 * refreshes the rows and "Code" blanks them. SetQuote writes into the BSPrice objects created by
 * InitView rather than replacing them, so InitView must run before any quote arrives. Clicking a
 * row or a limit price publishes a BSPrice on the aggregator.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.Trade.Model;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class FiveQuotesVm : INotifyPropertyChanged, IHandle<TradeHQCode>
    {
        #region INotifyPropertyChanged成员
        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// 当前商品
        /// </summary>
        private RspQryHQSnapshot _currentCode;

        public FiveQuotesVm()
        {
            UcfContext.EventAggregator.Subscribe(this);
            AskPrice = new ObservableCollection<BSPrice>();
            BidPrice = new ObservableCollection<BSPrice>();
            LastPx = new ObservableCollection<BSPrice>();
            UDPx = new ObservableCollection<BSPrice>();
            // Must come after the four collections are created and before CurCode is set, because
            // SetQuote indexes fixed slots such as BidPrice[0] and AskPrice[4].
            InitView();
            // Going through the setter, not the field, clears the rows, fills them from this
            // snapshot and attaches the change handler.
            CurCode = OrderInsertWinVm.GetInstance().SelectedCode;
        }

        private void CurCode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender is the snapshot itself, and SetQuote still drops it if its code no longer
            // matches CurCode.
            if (e.PropertyName == "UpdateHq")
            {
                RspQryHQSnapshot quote = sender as RspQryHQSnapshot;
                SetQuote(quote);
            }
            else if (e.PropertyName == "Code")
            {
                // The snapshot now refers to another instrument, so the old levels are blanked and
                // stay empty until the next "UpdateHq".
                ClearPriceData(AskPrice);
                ClearPriceData(BidPrice);
                ClearPriceData(LastPx);
                ClearPriceData(UDPx);
            }
        }

        ~FiveQuotesVm()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        public RspQryHQSnapshot CurCode
        {
            get
            {
                return _currentCode;
            }
            set
            {
                // Assigning the same snapshot again does nothing, so its handler is never attached
                // twice.
                if (_currentCode != value)
                {
                    if (_currentCode != null)
                    {
                        // Detaches from the old snapshot first, so its later updates stop writing
                        // into this view.
                        _currentCode.PropertyChanged -= new PropertyChangedEventHandler(CurCode_PropertyChanged);
                    }
                    _currentCode = value;
                    // Blanks every row before filling, so levels from the previous instrument do
                    // not linger; with a null value the rows stay blank.
                    ClearPriceData(AskPrice);
                    ClearPriceData(BidPrice);
                    ClearPriceData(LastPx);
                    ClearPriceData(UDPx);
                    if (_currentCode != null)
                    {
                        SetQuote(CurCode);
                        _currentCode.PropertyChanged += new PropertyChangedEventHandler(CurCode_PropertyChanged);
                    }
                }
            }
        }

        /// <summary>
        /// 卖价
        /// </summary>
        public ObservableCollection<BSPrice> _AskPrice;
        public ObservableCollection<BSPrice> AskPrice
        {
            get
            {
                return _AskPrice;
            }
            set
            {
                _AskPrice = value;
                RaisePropertyChanged("AskPrice");
            }
        }

        /// <summary>
        /// 买价
        /// </summary>
        private ObservableCollection<BSPrice> _BidPrice;
        public ObservableCollection<BSPrice> BidPrice
        {
            get
            {
                return _BidPrice;
            }
            set
            {
                _BidPrice = value;
                RaisePropertyChanged("BidPrice");
            }
        }

        /// <summary>
        /// 最新价
        /// </summary>
        private ObservableCollection<BSPrice> _LastPx;
        public ObservableCollection<BSPrice> LastPx
        {
            get
            {
                return _LastPx;
            }
            set
            {
                _LastPx = value;
                RaisePropertyChanged("LastPx");
            }
        }

        /// <summary>
        /// 涨跌停价
        /// </summary>
        private ObservableCollection<BSPrice> _UDPx;
        public ObservableCollection<BSPrice> UDPx
        {
            get
            {
                return _UDPx;
            }
            set
            {
                _UDPx = value;
                RaisePropertyChanged("UDPx");
            }
        }

        /// <summary>
        /// 根据行情刷新五档视图
        /// </summary>
        /// <param name="quote">行情数据</param>
        public void SetQuote(RspQryHQSnapshot quote)
        {
            // Drops the snapshot when there is nothing to show or when it belongs to a different
            // instrument than CurCode.
            if (quote == null || CurCode == null) return;
            if (CurCode.Code != quote.Code) return;

            // Combination codes carry only one best bid and one best ask (BuyPx/SalePx), which go
            // to bid 1 at BidPrice[0] and ask 1 at AskPrice[4]; the other rows are left as they
            // were.
            if (PublicDataService.GetInstance().IsExchCombCode(quote.Code, ""))
            {
                BidPrice[0].Code = quote.Code;
                BidPrice[0].Timestamp = quote.DataTimestamp;
                BidPrice[0].Price = quote.BuyPx;
                BidPrice[0].Digit = quote.Digits;
                BidPrice[0].Amount = (uint)quote.BuyAmount;
                BidPrice[0].Exchange = quote.ExchangeType;

                AskPrice[4].Code = quote.Code;
                AskPrice[4].Timestamp = quote.DataTimestamp;
                AskPrice[4].Price = quote.SalePx;
                AskPrice[4].Digit = quote.Digits;
                AskPrice[4].Amount = (uint)quote.SaleAmount;
                AskPrice[4].Exchange = quote.ExchangeType;
            }
            else
            {
                // Bid rows are stored bid1..bid5 from index 0, so each BidGrd entry fills the next
                // row going down.
                int i = 0;
                if (quote.BidGrd != null)
                {
                    foreach(var g in quote.BidGrd)
                    {
                        BidPrice[i].Code = quote.Code;
                        BidPrice[i].Timestamp = quote.DataTimestamp;
                        BidPrice[i].Price = g.EntrustPx;
                        BidPrice[i].Digit = quote.Digits;
                        BidPrice[i].Amount = g.EntrustCount;
                        BidPrice[i].Exchange = quote.ExchangeType;
                        i++;
                    }
                }

                // Ask rows are stored ask5..ask1 from index 0, so the first OfferGrp entry goes to
                // index 4 (ask 1) and i counts down; three offers fill indices 4, 3 and 2.
                i = 4;
                if (quote.OfferGrp != null)
                {
                    foreach (var g in quote.OfferGrp)
                    {
                        AskPrice[i].Code = quote.Code;
                        AskPrice[i].Timestamp = quote.DataTimestamp;
                        AskPrice[i].Price = g.EntrustPx;
                        AskPrice[i].Digit = quote.Digits;
                        AskPrice[i].Amount = g.EntrustCount;
                        AskPrice[i].Exchange = quote.ExchangeType;
                        i--;
                    }
                }

                // Blanks the bid rows the snapshot did not fill. For example, 3 bids give
                // ClearPriceData(BidPrice, 3), which clears indices 3 and 4.
                if (quote.BidGrd != null && quote.BidGrd.Count < BidPrice.Count)
                {
                    ClearPriceData(BidPrice, quote.BidGrd.Count);
                }

                // Direction -1 clears from the top instead. For example, 3 offers clear indices 0
                // and 1 (5 - 3 = 2), leaving the filled rows 2 to 4 intact.
                if (quote.OfferGrp != null && quote.OfferGrp.Count < AskPrice.Count)
                {
                    ClearPriceData(AskPrice, quote.OfferGrp.Count, -1);
                }
            }

            // The last-price row shows the snapshot's last price with the last traded amount.
            LastPx[0].Code = quote.Code;
            LastPx[0].Timestamp = quote.DataTimestamp;
            LastPx[0].Price = quote.LastPx;
            LastPx[0].Digit = quote.Digits;
            LastPx[0].Amount = (ulong)quote.LastAmount;
            LastPx[0].Exchange = quote.ExchangeType;

            // The limit row repeats the last price, always shows amount 0, and adds the up and
            // down limit prices.
            UDPx[0].Code = quote.Code;
            UDPx[0].Timestamp = quote.DataTimestamp;
            UDPx[0].Price = quote.LastPx;
            UDPx[0].Digit = quote.Digits;
            UDPx[0].Amount = 0;
            UDPx[0].Exchange = quote.ExchangeType;
            UDPx[0].UpPrice = quote.UpPx;//涨停价
            UDPx[0].DownPrice = quote.DownPx;//跌停价
        }

        /// <summary>
        /// With the default direction, this resets code, price, amount and both limits from index
        /// count to the end, so count 0 blanks the whole list. With direction -1 it resets only
        /// price and amount of the first Count - count rows.
        /// </summary>
        private void ClearPriceData(ObservableCollection<BSPrice> lst, int count = 0, int direction = 0)
        {
            if (lst == null) return;
            if (direction == -1)
            {
                for (int i = 0; i < lst.Count - count; i++)
                {
                    lst[i].Price = 0;
                    lst[i].Amount = 0;
                }
                return;
            }

            for (int i = count; i < lst.Count; i++)
            {
                lst[i].Code = string.Empty;
                lst[i].Price = 0;
                lst[i].Amount = 0;
                lst[i].UpPrice = 0;
                lst[i].DownPrice = 0;
            }
        }

        /// <summary>
        /// Creates each row once with a label from resources. Later updates only change these
        /// objects, so the index layout set here is the one SetQuote relies on.
        /// </summary>
        private void InitView()
        {
            var ask5 = new BSPrice { Label = ResourceUtility.LoadString("strTradeSell5"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty };
            var ask4 = new BSPrice { Label = ResourceUtility.LoadString("strTradeSell4"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty };
            var ask3 = new BSPrice { Label = ResourceUtility.LoadString("strTradeSell3"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty };
            var ask2 = new BSPrice { Label = ResourceUtility.LoadString("strTradeSell2"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty };
            var ask1 = new BSPrice { Label = ResourceUtility.LoadString("strTradeSell1"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty };

            // Ask 5 is at index 0 and ask 1 at index 4, the reverse of the bid list.
            AskPrice.Add(ask5);
            AskPrice.Add(ask4);
            AskPrice.Add(ask3);
            AskPrice.Add(ask2);
            AskPrice.Add(ask1);

            var bid1 = new BSPrice { Label = ResourceUtility.LoadString("strTradeBid1"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty };
            var bid2 = new BSPrice { Label = ResourceUtility.LoadString("strTradeBid2"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty };
            var bid3 = new BSPrice { Label = ResourceUtility.LoadString("strTradeBid3"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty };
            var bid4 = new BSPrice { Label = ResourceUtility.LoadString("strTradeBid4"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty };
            var bid5 = new BSPrice { Label = ResourceUtility.LoadString("strTradeBid5"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty };

            BidPrice.Add(bid1);
            BidPrice.Add(bid2);
            BidPrice.Add(bid3);
            BidPrice.Add(bid4);
            BidPrice.Add(bid5);

            var last = new BSPrice { Label = ResourceUtility.LoadString("strTradeLast"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty };
            LastPx.Add(last);

            var upDown = new BSPrice { Label = ResourceUtility.LoadString("strTradeUpDownLimit"), Price = 0, Amount = 0,
                Code = string.Empty, Exchange = string.Empty, UpPrice = 0, DownPrice = 0
            };
            UDPx.Add(upDown);
        }

        /// <summary>
        /// A new command is built on every get. A non-null parameter is cast to BSPrice and
        /// published on the aggregator as the chosen row.
        /// </summary>
        public ICommand BPCLickCommand
        {
            get
            {
                return new RelayCommand<object>(delegate (object obj)
                {
                    if (obj == null) return;
                    var curBsPrice = obj as BSPrice;
                    UcfContext.EventAggregator.Publish(curBsPrice);
                });
            }
        }

        public ICommand UDPriceCommand
        {
            get
            {
                return new RelayCommand<string>(delegate (string obj)
                {
                    if (string.IsNullOrEmpty(obj)) return;
                    var curBsPrice = new BSPrice
                    {
                        Label = ResourceUtility.LoadString("strTradeUpDownLimit"),
                        Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty, UpPrice = 0, DownPrice = 0
                    };
                    curBsPrice.Price = System.Convert.ToDouble(obj);
                    UcfContext.EventAggregator.Publish(curBsPrice);
                });
            }
        }

        /// <summary>
        /// 当接收到行情快照的触发函数
        /// </summary>
        /// <param name="value">行情信息</param>
        public void HQSnapshotRecv(RspQryHQSnapshot value)
        {
            // Forwards straight to SetQuote, which ignores snapshots for any instrument other than
            // CurCode.
            SetQuote(value);
        }

        public void MsgHandle(TradeHQCode value, string srcHandleID = null)
        {
            // Acts only when the message carries a different snapshot object. The CurCode setter
            // already fills the rows, and SetQuote then writes the same values again.
            if (CurCode != value.HQ)
            {
                CurCode = value.HQ;
                SetQuote(value.HQ);
            }
        }
    }
}
