/*
 * Tracks one account's positions per contract for a WPF view and raises OnPositionChanged after
 * each update. Init loads the current positions from the calc service and subscribes to its
 * position notifications; matching notifications are queued on _tq and merged by UpdatePositions
 * under a lock on _dicPositions. Each update sets long or short volume, recomputes net volume and
 * restarts a 200 ms timer, so a burst of updates ends in one refresh of the filtered Positions
 * view on the UI dispatcher. Filters, flags, AccountID and BrokerID are serialized as XML; User,
 * Fund and Positions are not.
 */
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Business.Calc.Services;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows;
using Prironor.DataModel.TradeCalc;
using Prironor.DataModel.TradeCmd;

namespace Prironor.Plugin.Trade.Model
{
    [Serializable]
    public class Tracer : ObservableObject
    {
        /// <summary>
        /// Created in Init; a Tracer built by the parameterless constructor has no queue until Init
        /// is called.
        /// </summary>
        private TaskQueue _tq;
        public event OnPositionChangedHandler OnPositionChanged;
        /// <summary>
        /// Keyed by the snapshot object GetLastHQ returns for a position's instrument and exchange;
        /// updates lock on this dictionary.
        /// </summary>
        Dictionary<RspQryHQSnapshot, TPosition> _dicPositions = new Dictionary<RspQryHQSnapshot, TPosition>();

        public Tracer(UserBase user)
        {
            User = user;
            ExchangeFilters = new ObservableCollection<ExchangeFilter>();
            ProductFilters = new ObservableCollection<ProductFilter>();
            ContractFilters = new ObservableCollection<ContractFilter>();
            DisableOtherExchanges = false;
            DisableOtherProducts = false;
            DisableOtherContracts = false;
            Init();
        }
        /// <summary>
        /// xml serlization construct
        /// </summary>
        public Tracer()
        {
        }
        /// <summary>
        /// Requires User to be set, since the fund query and the initial position load use it;
        /// after XML deserialization, which sets no User, User must be assigned before Init.
        /// </summary>
        public void Init()
        {
            _tq = new TaskQueue();
            Fund = ClientService.GetInstance().GetFutuFundInfoByUserBase(User,"0");
            Positions = new ObservableCollection<TPosition>();
            _positionsView = CollectionViewSource.GetDefaultView(Positions);
            // Shows only positions with a nonzero net, long or short volume, so closed contracts
            // stay in Positions but are hidden.
            _positionsView.Filter = (obj) =>
            {
                TPosition pos = obj as TPosition;
                if (pos == null)
                {
                    return false;
                }
                return pos.NetVolume != 0 || pos.LongVolume != 0 || pos.ShortVolume != 0;
            };
            // Removing before adding keeps this handler attached once if Init runs again on the
            // same Tracer.
            TradeCalcService.GetInstance().OnRtnCalcInvestorPositionNotify -= Tracer_OnRtnCalcInvestorPositionNotify;
            TradeCalcService.GetInstance().OnRtnCalcInvestorPositionNotify += Tracer_OnRtnCalcInvestorPositionNotify;
            InitPositons();
        }

        private void InitPositons()
        {
            // Applies each current position through UpdatePositions directly on the calling thread
            // rather than through _tq.
            List<CalcInvestorPosition> cis = new List<CalcInvestorPosition>();
            TradeCalcService.GetInstance().GetCalcInvestorPosition(User.OperatorNo, User.AccountID, cis);
            foreach (CalcInvestorPosition item in cis)
            {
                UpdatePositions(item);
            }
        }

        #region 过滤
        private bool _disableOtherExchanges;
        public bool DisableOtherExchanges
        {
            get { return _disableOtherExchanges; }
            set
            {
                _disableOtherExchanges = value;
                this.RaisePropertyChanged(() => DisableOtherExchanges);
            }
        }
        private bool _disableOtherProducts;
        public bool DisableOtherProducts
        {
            get { return _disableOtherProducts; }
            set
            {
                _disableOtherProducts = value;
                this.RaisePropertyChanged(() => DisableOtherProducts);
            }
        }
        private bool _disableOtherContracts;
        public bool DisableOtherContracts
        {
            get { return _disableOtherContracts; }
            set
            {
                _disableOtherContracts = value;
                this.RaisePropertyChanged(() => DisableOtherContracts);
            }
        }
        public ObservableCollection<ExchangeFilter> ExchangeFilters
        {
            get;
            set;
        }
        public ObservableCollection<ProductFilter> ProductFilters
        {
            get;
            set;
        }
        public ObservableCollection<ContractFilter> ContractFilters
        {
            get;
            set;
        }
        #endregion
        private RspFutuQryFund _fund;
        [XmlIgnore]
        public RspFutuQryFund Fund
        {
            get { return _fund; }
            set
            {
                _fund = value;
                this.RaisePropertyChanged(() => Fund);
            }
        }

        private void Tracer_OnRtnCalcInvestorPositionNotify(CalcInvestorPosition position)
        {
            // Only notifications for this tracer's account and operator are queued; all others are
            // dropped.
            if (position.FundAccount == User.AccountID && position.OperatorNo == User.OperatorNo)
            {
                _tq.Call(UpdatePositions, position);
            }
        }
        private void UpdatePositions(object p)
        {
            CalcInvestorPosition position = p as CalcInvestorPosition;
            // A position whose contract has no last quote is dropped without creating an entry or
            // raising OnPositionChanged.
            RspQryHQSnapshot contract = PublicDataService.GetInstance().GetLastHQ(position.InstrumentID, position.ExchangeID);
            lock (_dicPositions)
            {
                if (contract != null)
                {
                    if (!_dicPositions.ContainsKey(contract))
                    {
                        TPosition dataPos = new TPosition(contract);
                        _dicPositions.Add(contract, dataPos);
                        // The entry enters the dictionary at once but enters Positions only
                        // through the UI dispatcher, because the bound collection is changed on
                        // the UI thread.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Positions.Add(dataPos);
                        }));
                    }
                    // Direction '1' sets LongVolume and any other value sets ShortVolume, so the
                    // other side keeps its last value; example: long 5, then short 3, gives
                    // NetVolume 2.
                    if (position.Direction == '1')
                    {
                        _dicPositions[contract].LongVolume = position.Position;
                    }
                    else
                    {
                        _dicPositions[contract].ShortVolume = position.Position;
                    }
                    _dicPositions[contract].NetVolume = _dicPositions[contract].LongVolume - _dicPositions[contract].ShortVolume;
                    PrepareRefresh();
                    // Raised inside the lock, on whichever thread ran UpdatePositions.
                    OnPositionChanged?.Invoke(contract, _dicPositions[contract]);
                }
            }
        }

        private ITaskTimer _refreshViewTimer;
        private ITaskTimer _refreshFundTimer;
        private void PrepareRefresh()
        {
            // The first update creates a one-shot 200 ms timer and later ones push it back 200 ms,
            // so updates at 0, 100 and 150 ms give one refresh near 350 ms.
            if (_refreshViewTimer == null)
            {
                _refreshViewTimer = _tq.CreateTimer(RefreshView, null, 200, System.Threading.Timeout.Infinite);
            }
            else
            {
                _refreshViewTimer.Change(200, System.Threading.Timeout.Infinite);
            }
        }
        private ICollectionView _positionsView;
        /// <summary>
        /// Refresh re-runs the view's filter, which volume changes on existing items do not do by
        /// themselves.
        /// </summary>
        private void RefreshView(object obj)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
           {
               _positionsView.Refresh();
           }));
        }

        /// <summary>
        /// Returns null for a null contract or one without a recorded position, looking up by the
        /// same snapshot key UpdatePositions uses.
        /// </summary>
        internal TPosition GetPosition(RspQryHQSnapshot contract)
        {
            if (contract == null)
            {
                return null;
            }
            if (_dicPositions.ContainsKey(contract))
            {
                return _dicPositions[contract];
            }
            return null;
        }
        [XmlIgnore]
        public ObservableCollection<TPosition> Positions
        {
            get;
            set;
        }
        private bool _isSync;
        public bool IsSync
        {
            get { return _isSync; }
            set
            {
                // Without a User the flag is forced false; a deserialized Tracer therefore starts
                // with IsSync false, since User is not serialized.
                if (User == null)
                {
                    _isSync = false;
                }
               else
                {
                    _isSync = value;
                }

                this.RaisePropertyChanged(() => IsSync);
            }
        }
        private UserBase _user;
        [XmlIgnore]
        public UserBase User
        {
            get { return _user; }
            set
            {
                // AccountID and BrokerID follow the user, or become null when User is null, and
                // are the serialized copies of the account identity.
                _user = value;
                AccountID = _user?.AccountID;
                BrokerID = _user?.BrokerID;
                
                this.RaisePropertyChanged(() => User);
            }
        }

        private string _accountID;
        public string AccountID
        {
            get
            {
                return _accountID;
            }
            set
            {
                _accountID = value;

                this.RaisePropertyChanged(() => AccountID);
            }
        }
        public string _brokerID;
        public string BrokerID
        {
            get
            {
                return _brokerID;
            }
            set
            {
                _brokerID = value;

                this.RaisePropertyChanged(() => BrokerID);
            }
        }


        
        private double _multiple;
        /// <summary>
        /// 倍数
        /// </summary>
        public double Multiple
        {
            get { return _multiple; }
            set
            {
                _multiple = value;
                this.RaisePropertyChanged(() => Multiple);
            }
        }

        public delegate void OnPositionChangedHandler(RspQryHQSnapshot contract, TPosition tPosition);
    }
}
