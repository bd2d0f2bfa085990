/*
 * Keeps a five-level order book display in step with one market snapshot. InitView builds fixed
 * rows once. The CurrentCode setter or SetCurrentCode binds a snapshot, and UpdateQuote copies its
 * bid, offer, last-price and limit fields into those rows in place. After binding, the snapshot's
 * own PropertyChanged notifications drive refreshes through CurCode_PropertyChanged: "UpdateHq"
 * re-reads the quote and "Code" blanks every row. Rows are never added or removed after
 * construction, so UpdateQuote and ClearPriceData index straight into them and need InitView to
 * have run first.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.Trade.Model;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Row counts are fixed by InitView at five asks, five bids, one last-price row and one limit
    /// row. Updates change fields of the existing BSPrice objects rather than replacing items.
    /// </summary>
    public class NewFiveQuotesVm : INotifyPropertyChanged
    {


        #region 构造函数
        public NewFiveQuotesVm()
        {
            // These three starting values match the expanded branch of CloseOpenCmd, so the first
            // toggle collapses the panel.
            QuoteVisibility = Visibility.Visible;
            QuoteWidth = 230;
            CloseOpenTxt = @"<";
            UcfContext.EventAggregator.Subscribe(this);
            AskPrice = new ObservableCollection<BSPrice>();
            BidPrice = new ObservableCollection<BSPrice>();
            LastPx = new ObservableCollection<BSPrice>();
            UDPx = new ObservableCollection<BSPrice>();
            // Must follow the collection creation above, because InitView adds its rows into these
            // collections.
            InitView();
        }
        #endregion

public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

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
        /// Only this object's PropertyChanged is hooked, and UpdateQuote ignores any quote whose
        /// Code differs from it.
        /// </summary>
        private RspQryHQSnapshot _CurrentCode;
        public RspQryHQSnapshot CurrentCode
        {
            get
            {
                return _CurrentCode;
            }
            set
            {
                if (_CurrentCode != value)
                {
                    if (_CurrentCode != null)
                    {
                        _CurrentCode.PropertyChanged -= CurCode_PropertyChanged;
                    }
                    _CurrentCode = value;

                   
                }
                // Runs even when the same snapshot is assigned again. Re-setting it therefore
                // blanks every row and refills them from the snapshot's current values. A count of
                // 0 clears each list from its first row.
                ClearPriceData(AskPrice, 0);
                ClearPriceData(BidPrice, 0);
                ClearPriceData(LastPx, 0);
                ClearPriceData(UDPx, 0);
                if (_CurrentCode != null)
                {
                    UpdateQuote(_CurrentCode);
                    // Removing before adding keeps exactly one handler attached when the same
                    // snapshot is assigned repeatedly. Without the removal, each re-assignment
                    // would add another subscription and cause duplicate refreshes.
                    _CurrentCode.PropertyChanged -= CurCode_PropertyChanged;
                    _CurrentCode.PropertyChanged += CurCode_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// 向五档行情绑定数据源
        /// </summary>
        /// <param name="code"></param>
        public void SetCurrentCode(RspQryHQSnapshot code)
        {
            // On a change, the setter already clears and fills the rows. The clears here blank
            // them again and the call below refills them, so the end state is the new snapshot's
            // data. An unchanged snapshot skips clearing and only refreshes. Switching to null
            // leaves the rows blank.
            if (CurrentCode != code)
            {
                CurrentCode = code;
                ClearPriceData(AskPrice, 0);
                ClearPriceData(BidPrice, 0);
                ClearPriceData(LastPx, 0);
                ClearPriceData(UDPx, 0);
            }
            if (CurrentCode != null)
            {
                UpdateQuote(CurrentCode);
            }
        }

        public void UpdateQuote(RspQryHQSnapshot quote)
        {
            #region 参数检查
            // Drops the quote when nothing is bound or when it belongs to another code. For
            // example, with CurrentCode.Code "A", a quote for "B" returns here and changes no
            // rows.
            if (quote == null || CurrentCode == null )
            {
                return;
            }

            if (CurrentCode.Code != quote.Code)
            {
                return;
            }
            #endregion

            // Codes the public data service reports as exchange combination codes are filled from
            // the snapshot's single BuyPx/SalePx pair, not from the depth lists. Only the best
            // rows are written: BidPrice[0] is bid 1 and AskPrice[4] is sell 1. The other rows
            // keep what they held, since this branch runs no stale clearing.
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
                //买委托
                int i = 0;
                // Bid levels fill from index 0 (bid 1) in list order. The list must hold at most
                // five levels, because BidPrice has five rows.
                if (quote.BidGrd != null)
                {
                    foreach (FiveRangeHQ entrust in quote.BidGrd)
                    {
                        BidPrice[i].Code = quote.Code;
                        BidPrice[i].Timestamp = quote.DataTimestamp;
                        BidPrice[i].Price = (double)entrust.EntrustPx;
                        BidPrice[i].Digit = quote.Digits;
                        BidPrice[i].Amount = entrust.EntrustCount;
                        BidPrice[i].Exchange = quote.ExchangeType;
                        i++;
                    }
                }

                //卖委托
                i = 4;
                // Offer levels fill from index 4 downward, because InitView orders AskPrice from
                // sell 5 at index 0 to sell 1 at index 4. The first offer entry lands in the
                // sell-1 row and the fifth in the sell-5 row. The same five-level limit applies.
                if (quote.OfferGrp != null)
                {
                    foreach (FiveRangeHQ entrust in quote.OfferGrp)
                    {
                        AskPrice[i].Code = quote.Code;
                        AskPrice[i].Timestamp = quote.DataTimestamp;
                        AskPrice[i].Price = (double)entrust.EntrustPx;
                        AskPrice[i].Digit = quote.Digits;
                        AskPrice[i].Amount = entrust.EntrustCount;
                        AskPrice[i].Exchange = quote.ExchangeType;
                        i--;
                    }
                }
                // Blanks bid rows the new depth did not reach, including their Code and limits.
                // With 3 bid levels, rows 3 and 4 (bid 4 and bid 5) are reset. A null list skips
                // both filling and clearing, so old values stay.
                if (quote.BidGrd != null && quote.BidGrd.Count < BidPrice.Count)
                {
                    ClearPriceData(BidPrice, quote.BidGrd.Count);
                }
                // Direction -1 clears from the front because asks were filled from the back. With
                // 3 offer levels, indices 4, 3 and 2 were written, and indices 0 and 1 (sell 5 and
                // sell 4) get Price and Amount zeroed while keeping their Code.
                if (quote.OfferGrp != null && quote.OfferGrp.Count < AskPrice.Count)
                {
                    ClearPriceData(AskPrice, quote.OfferGrp.Count, -1);
                }
            }

            // Both branches write the last-trade and limit rows. The limit row reuses the last
            // price as its Price, keeps Amount at 0, and carries the limits in UpPrice and
            // DownPrice.
            LastPx[0].Code = quote.Code;
            LastPx[0].Timestamp = quote.DataTimestamp;
            LastPx[0].Price = (double)quote.LastPx;
            LastPx[0].Digit = quote.Digits;
            LastPx[0].Amount = (ulong)quote.LastAmount;
            LastPx[0].Exchange = quote.ExchangeType;
            UDPx[0].Code = quote.Code;
            UDPx[0].Timestamp = quote.DataTimestamp;
            UDPx[0].Price = quote.LastPx;
            UDPx[0].Digit = quote.Digits;
            UDPx[0].Amount = 0;
            UDPx[0].Exchange = quote.ExchangeType;
            UDPx[0].UpPrice = quote.UpPx;
            UDPx[0].DownPrice = quote.DownPx;
        }
        /// <summary>
        /// Resets rows in place, keeping the fixed row count. The default mode resets from index
        /// count to the end, clearing Code, Price, Amount, UpPrice and DownPrice. Direction -1
        /// resets the first lst.Count - count rows and clears only Price and Amount. In either
        /// mode, a count at or above lst.Count leaves every row as it is, and a null list is
        /// ignored.
        /// </summary>
        private void ClearPriceData(ObservableCollection<BSPrice> lst, int count, int direction = 0)
        {
            if (lst == null)
            {
                return;
            }

            if (direction == -1)
            {
                for (int i = 0; i < lst.Count - count; i++)
                {
                    lst[i].Price = 0;
                    lst[i].Amount = 0;
                }
            }
            else
            {
                while (count < lst.Count)
                {
                    lst[count].Code = string.Empty;
                    lst[count].Price = 0;
                    lst[count].Amount = 0;
                    lst[count].UpPrice = 0;
                    lst[count].DownPrice = 0;
                    count++;
                }
            }
        }
        /// <summary>
        /// Builds the fixed rows once, with labels from resource strings. Ask rows are added from
        /// sell 5 to sell 1, so the best ask is AskPrice[4] and the best bid is BidPrice[0].
        /// UpdateQuote's index 4 and index 0 writes depend on this order.
        /// </summary>
        private void InitView()
        {
             //卖委托
            BSPrice l1 = new BSPrice { Label = ResourceUtility.LoadString("strTradeSell5"), Price = 0, Amount = 0, Code = string.Empty, Exchange = String.Empty };
            BSPrice l2 = new BSPrice { Label = ResourceUtility.LoadString("strTradeSell4"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty };
            BSPrice l3 = new BSPrice { Label = ResourceUtility.LoadString("strTradeSell3"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty  };
            BSPrice l4 = new BSPrice { Label = ResourceUtility.LoadString("strTradeSell2"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty };
            BSPrice l5 = new BSPrice { Label = ResourceUtility.LoadString("strTradeSell1"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty};
            AskPrice.Add(l1);
            AskPrice.Add(l2);
            AskPrice.Add(l3);
            AskPrice.Add(l4);
            AskPrice.Add(l5);

            //买委托
            BSPrice b1 = new BSPrice { Label = ResourceUtility.LoadString("strTradeBid1"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty  };
            BSPrice b2 = new BSPrice { Label = ResourceUtility.LoadString("strTradeBid2"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty  };
            BSPrice b3 = new BSPrice { Label = ResourceUtility.LoadString("strTradeBid3"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty  };
            BSPrice b4 = new BSPrice { Label = ResourceUtility.LoadString("strTradeBid4"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty  };
            BSPrice b5 = new BSPrice { Label = ResourceUtility.LoadString("strTradeBid5"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty  };
            BidPrice.Add(b1);
            BidPrice.Add(b2);
            BidPrice.Add(b3);
            BidPrice.Add(b4);
            BidPrice.Add(b5);

            //最新成交价
            BSPrice newPx = new BSPrice { Label = ResourceUtility.LoadString("strTradeLast"), Price = 0, Amount = 0, Code = string.Empty, Exchange = string.Empty  };
            LastPx.Add(newPx);

            //设置默认值
            BSPrice upAndDown = new BSPrice { Label = ResourceUtility.LoadString("strTradeUpDownLimit"), Price = 0, Amount = 0, Code = string.Empty, UpPrice = 0, DownPrice = 0, Exchange = String.Empty };
            UDPx.Add(upAndDown);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region 显示策略

        private Visibility _QuoteVisibility;
        public Visibility QuoteVisibility
        {
            get { return _QuoteVisibility; }
            set
            {
                if (_QuoteVisibility != value)
                {
                    _QuoteVisibility = value;
                    RaisePropertyChanged("QuoteVisibility");
                }
            }
        }
        /// <summary>
        /// 230 when expanded and 16 when collapsed by CloseOpenCmd. Assigning the same value raises
        /// no notification.
        /// </summary>
        private double _QuoteWidth = 230;
        public double QuoteWidth
        {
            get { return _QuoteWidth; }
            set
            {
                if (_QuoteWidth != value)
                {
                    _QuoteWidth = value;
                    RaisePropertyChanged("QuoteWidth");
                }
            }
        }
        private double _QuoteHeight = 260;
        public double QuoteHeight
        {
            get { return _QuoteHeight; }
            set
            {
                if (_QuoteHeight != value)
                {
                    _QuoteHeight = value;
                    RaisePropertyChanged("QuoteHeight");
                }
            }
        }

        /// <summary>
        /// Unlike the other display properties, this setter raises PropertyChanged even when the
        /// text is unchanged.
        /// </summary>
        string _CloseOpenTxt;
        public string CloseOpenTxt
        {
            set
            {
                _CloseOpenTxt = value;
                RaisePropertyChanged("CloseOpenTxt");
            }
            get { return _CloseOpenTxt; }
        }
        #endregion

        #region 命令-展开或隐藏下单界面
        /// <summary>
        /// 展开或隐藏下单界面
        /// </summary>
        public ICommand CloseOpenCmd
        {
            get
            {
                // A new RelayCommand is built on each read. It holds no state of its own, because
                // the toggle reads QuoteVisibility every time it runs.
                return new RelayCommand(() =>
                {
                    if (QuoteVisibility == Visibility.Visible)
                    {
                        QuoteVisibility = Visibility.Collapsed;
                        QuoteWidth = 16;
                        CloseOpenTxt = @">";
                    }
                    else
                    {
                        QuoteVisibility = Visibility.Visible;
                        QuoteWidth = 230;
                        CloseOpenTxt = @"<";
                    }
                });
            }
        }
        #endregion

        /// <summary>
        /// 当前行情品种变化事件
        /// </summary>
        private void CurCode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // If the sender is not an RspQryHQSnapshot, the as-cast yields null and UpdateQuote
            // returns without changing anything.
            if (e.PropertyName == "UpdateHq")
            {
                RspQryHQSnapshot ht = sender as RspQryHQSnapshot;
                UpdateQuote(ht);
            }
            else if (e.PropertyName == "Code")
            {
                // A Code change on the bound snapshot blanks every row without refilling them. The
                // next "UpdateHq" notification repopulates them.
                ClearPriceData(AskPrice, 0);
                ClearPriceData(BidPrice, 0);
                ClearPriceData(LastPx, 0);
                ClearPriceData(UDPx, 0);
            }
        }
    }
}
