using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.Plugin.Trade.Model;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 点价 (click-price) window: the price ladder (ClickPriceModel) of one account and one contract
    /// with the market depth and the account's pending orders at each price. Clicking a row's buy or
    /// sell cell sends an order at that price moved by Offset ticks; clicking an own-order cell
    /// withdraws the orders resting there.
    /// </summary>
    internal class ClickPriceVm : ViewModelBase
    {
        private static readonly Lazy<ClickPriceVm> instance = new Lazy<ClickPriceVm>(() => new ClickPriceVm());
        private readonly QuoteSubscriber subscriber = new QuoteSubscriber { Subscriber = "ClickPriceVm" };
        private int requestId = 20050;
        /// <summary>The contract's quote once it has arrived (null until then); the ladder is built from it.</summary>
        private RspQryHQSnapshot quoted;

        public static ClickPriceVm Instance
        {
            get { return instance.Value; }
        }

        private ClickPriceVm()
        {
            Users = new ObservableCollection<UserBase>();
            Offsets = new List<int> { 0, 1, 2, 3, 5, 10 };
            Amount = 1;
            subscriber.QuoteReceived = OnQuote;
        }

        public ObservableCollection<UserBase> Users { get; private set; }

        /// <summary>The codes the contract box offers.</summary>
        public ObservableCollection<RspQryHQSnapshot> Codes
        {
            get { return GetValue(() => Codes); }
            set { SetValue(() => Codes, value); }
        }

        public UserBase CurUser
        {
            get { return GetValue(() => CurUser); }
            set
            {
                SetValue(() => CurUser, value);
                BuildLadder();
            }
        }

        public RspQryHQSnapshot CurHQ
        {
            get { return GetValue(() => CurHQ); }
            set
            {
                UnSubscribe();
                quoted = null;
                SetValue(() => CurHQ, value);
                BuildLadder();
                Subscribe();
            }
        }

        /// <summary>The ladder shown (null until an account and a contract are chosen).</summary>
        public ClickPriceModel Model
        {
            get { return GetValue(() => Model); }
            private set { SetValue(() => Model, value); }
        }

        /// <summary>Ticks added to a buy price and taken from a sell price.</summary>
        public List<int> Offsets { get; private set; }

        public int Offset
        {
            get { return GetValue(() => Offset); }
            set { SetValue(() => Offset, value); }
        }

        public int Amount
        {
            get { return GetValue(() => Amount); }
            set { SetValue(() => Amount, value); }
        }

        /// <summary>Orders close ('2') instead of open ('1'); a stock account's orders take no offset.</summary>
        public bool IsClose
        {
            get { return GetValue(() => IsClose); }
            set { SetValue(() => IsClose, value); }
        }

        public double LastPx
        {
            get { return GetValue(() => LastPx); }
            private set { SetValue(() => LastPx, value); }
        }

        public double AskPx
        {
            get { return GetValue(() => AskPx); }
            private set { SetValue(() => AskPx, value); }
        }

        public double BidPx
        {
            get { return GetValue(() => BidPx); }
            private set { SetValue(() => BidPx, value); }
        }

        /// <summary>The ladder row of the last price (the middle row when it is not on the ladder).</summary>
        public int CurPos
        {
            get { return Model == null ? 0 : Model.GetPricePos(LastPx); }
        }

        public ICommand BuyCmd
        {
            get { return new RelayCommand<object>(o => Send(o as PriceUnit, '1')); }
        }

        public ICommand SellCmd
        {
            get { return new RelayCommand<object>(o => Send(o as PriceUnit, '2')); }
        }

        public ICommand CancelBuyCmd
        {
            get { return new RelayCommand<object>(o => Withdraw((o as PriceUnit)?.GetBuyOrdersList())); }
        }

        public ICommand CancelSellCmd
        {
            get { return new RelayCommand<object>(o => Withdraw((o as PriceUnit)?.GetSaleOrdersList())); }
        }

        /// <summary>The accounts and codes of the session; the account in use when none is chosen yet.</summary>
        public void SetCurrUser()
        {
            Users.Clear();
            foreach (UserBase user in ClientService.GetInstance().GetAllUsers())
            {
                Users.Add(user);
            }
            Codes = PublicDataService.GetInstance().GetAllMarketCode();
            if (CurUser == null)
            {
                CurUser = ClientService.GetInstance().CurUserBase ?? Users.FirstOrDefault();
            }
        }

        /// <summary>Follows the contract's quotes (the window shown); the subscription's first quote builds the ladder.</summary>
        public void Subscribe()
        {
            if (CurHQ != null)
            {
                ClientService.GetInstance().ReqSubHq(subscriber, CurHQ);
            }
        }

        /// <summary>Stops following the contract's quotes (the window hidden).</summary>
        public void UnSubscribe()
        {
            if (CurHQ != null)
            {
                ClientService.GetInstance().ReqCancelSubHq(subscriber, CurHQ);
            }
        }

        private void BuildLadder()
        {
            Model?.StopMonitor();
            Model = null;
            if (CurUser != null && quoted != null)
            {
                var model = new ClickPriceModel(CurUser, quoted);
                model.StartMonitor();
                Model = model;
            }
        }

        private void OnQuote(RspQryHQSnapshot hq)
        {
            ClickPriceModel model = Model;
            if (hq == null || CurHQ == null || hq.Code != CurHQ.Code || hq.ExchangeType != CurHQ.ExchangeType)
            {
                return;
            }
            quoted = hq;
            if (model == null)
            {
                BuildLadder();
                model = Model;
            }
            if (model != null)
            {
                var rows = model.PriceList;
                model.SetVolume(hq);
                // A ladder built from this quote is a new list: the view is told to take it.
                if (!ReferenceEquals(rows, model.PriceList))
                {
                    OnPropertyChanged("Model");
                }
            }
            LastPx = hq.LastPx;
            AskPx = hq.SalePx;
            BidPx = hq.BuyPx;
            OnPropertyChanged("CurPos");
        }

        /// <summary>An order at the row's price, moved Offset ticks towards the other side.</summary>
        private void Send(PriceUnit row, char bs)
        {
            if (row == null || CurHQ == null)
            {
                return;
            }
            decimal tick = (decimal)PublicDataService.GetInstance().GetStepPrice(CurHQ.Code, CurHQ.ExchangeType);
            double price = (double)(row.Price + (bs == '1' ? 1 : -1) * Offset * tick);
            OrderEntry.Send(new ReqEntrustField
            {
                RequestID = requestId++,
                ExchangeType = CurHQ.ExchangeType,
                EntrustCode = CurHQ.Code,
                EntrustBs = bs,
                // A stock order goes without an offset, as the stock panel (OrderInsertSecuVm) sends it.
                EntrustKp = CurUser?.BusiType == BusiType.BusiSecu ? '\0' : IsClose ? '2' : '1',
                Hedge = '0',
                EntrustPrice = price,
                EntrustAmount = Amount,
            }, CurUser);
        }

        private void Withdraw(List<Prironor.DataModel.Rsponse.RspQryOrder> orders)
        {
            foreach (var order in orders ?? new List<Prironor.DataModel.Rsponse.RspQryOrder>())
            {
                OrderEntry.Withdraw(order, CurUser, requestId++);
            }
        }
    }
}
