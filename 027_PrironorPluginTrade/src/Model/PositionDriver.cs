/*
 * Tracks one contract under one Tracer, working out a target volume from a base volume and scaling
 * factors and comparing it with the account's current net position. The constructor reads the
 * current position from the tracer and subscribes to its position-change event, and later events
 * for the same snapshot instance refresh the net, long and short volumes and both differences.
 * Sync recomputes the combined multiplier from exchange, product and contract filters, then the
 * target and the difference. It decides from the filters and the tracer's IsSync flag whether
 * trading is allowed and, if so, hands itself to SyncCmdManager, whose result becomes
 * IsAllowTrading. Sync(int) first sets a new base volume.
 */
namespace Prironor.Plugin.Trade.Model {
    using HSUCF.WPF.Core;
    using Prironor.Common;
    using Prironor.Common.Extend;
    using Prironor.DataModel;
    using Prironor.DataModel.Hq.Rsponse;
    using Prironor.Log;
    using Prironor.Business.Core.Services;
    using System;
    using System.Linq;


    public class PositionDriver:ObservableObject {
        private Tracer _tracer;
        private RspQryHQSnapshot _contract;
        private int _volume;
        private int _netVolume;
        private int _longVolume;
        private int _shortVolume;
        private int _baseVolume;
        private int _diff;
        private int _customDiff;
        private double _multiple;
        private double _exchangeMultiple;
        private double _productMultiple;
        private double _contractMultiple;
        private bool _isAllowTrading;
        public PositionDriver(Tracer tracer, RspQryHQSnapshot contract, int baseVolume) {
            this.Tracer = tracer;
            this.Contract = contract;
            this.BaseVolume = baseVolume;
            var position = this.Tracer.GetPosition(this.Contract);
            if (position != null) {
                this.NetVolume = position.NetVolume;
                // Volume is still 0 until Sync runs, so here Diff is just minus the net position;
                // a net of 3 gives Diff -3.
                this.Diff = this.Volume - this.NetVolume;
                this.LongVolume = position.LongVolume;
                this.ShortVolume = position.ShortVolume;
                // CustomDiff follows Diff only when one side is flat; when both long and short are
                // nonzero it is set to int.MaxValue instead.
                if (this.LongVolume == 0 || this.ShortVolume == 0) {
                    this.CustomDiff = this.Diff;
                }
                else {
                    this.CustomDiff = int.MaxValue;
                }
            }
            // Removing before adding keeps this instance from being subscribed twice; removing a
            // handler that was never added does nothing.
            this.Tracer.OnPositionChanged -= Tracer_OnPositionChanged;
            this.Tracer.OnPositionChanged += Tracer_OnPositionChanged;
        }

        void Tracer_OnPositionChanged(RspQryHQSnapshot contract, TPosition tPosition) {
            // The casts force a reference comparison, so only the very same snapshot object
            // matches, even if another snapshot has equal values and the type overloads ==.
            if ((object)this.Contract == (object)contract) {
                this.NetVolume = tPosition.NetVolume;
                // Recomputed against the last target from Sync, so a position change updates Diff
                // without recomputing Volume.
                this.Diff = this.Volume - this.NetVolume;
                this.LongVolume = tPosition.LongVolume;
                this.ShortVolume = tPosition.ShortVolume;
                if (this.LongVolume == 0 || this.ShortVolume == 0) {
                    this.CustomDiff = this.Diff;
                }
                else {
                    this.CustomDiff = int.MaxValue;
                }
            }
        }

        public Tracer Tracer {
            get { return _tracer; }
            set { _tracer = value;RaisePropertyChanged(()=>this.Tracer); }
        }
        public RspQryHQSnapshot Contract {
            get { return _contract; }
            set { _contract = value; RaisePropertyChanged(() => Contract); }
        }
        public int Volume {
            get { return _volume; }
            set { _volume = value; RaisePropertyChanged(() => Volume); }
        }
        public int NetVolume {
            get { return _netVolume; }
            set { 
                // Notifies only on a real change, unlike the other volume setters.
                if (_netVolume != value) {
                    _netVolume = value; 
                    RaisePropertyChanged(() => NetVolume);
                } 
            }
        }

        public int LongVolume {
            get { return _longVolume; }
            set { _longVolume = value; RaisePropertyChanged(() => LongVolume); }
        }
        public int ShortVolume {
            get { return _shortVolume; }
            set { _shortVolume = value; RaisePropertyChanged(() => ShortVolume); }
        }
        public int BaseVolume {
            get { 
                return _baseVolume; 
            }
            set { _baseVolume = value; RaisePropertyChanged(() => BaseVolume); }
        }
        public int Diff {
            get { return _diff; }
            set { _diff = value; RaisePropertyChanged(() => Diff); }
        }
        public int CustomDiff {
            get { return _customDiff; }
            set { _customDiff = value; RaisePropertyChanged(() => CustomDiff); }
        }
        /// <summary>
        /// Sets the new base volume and then runs the full recomputation below.
        /// </summary>
        internal void Sync(int baseVolume) {
            this.BaseVolume = baseVolume;
            this.Sync();
        }
        public double Multiple {
            get { return _multiple; }
            set { _multiple = value; RaisePropertyChanged(() => Multiple); }
        }
        public double ExchangeMultiple {
            get { return _exchangeMultiple; }
            set { _exchangeMultiple = value;RaisePropertyChanged(()=>ExchangeMultiple);}
        }
        public double ProductMultiple {
            get { return _productMultiple; }
            set { _productMultiple = value;RaisePropertyChanged(()=>ProductMultiple);}
        }
        public double ContractMultiple {
            get { return _contractMultiple; }
            set { _contractMultiple = value; RaisePropertyChanged(() => ContractMultiple); }
        }
        internal void Sync() {
            // The first exchange filter that matches sets the factor, and with no match the factor
            // is 1, so a missing filter does not scale the target.
            var exchange = this.Tracer.ExchangeFilters.FirstOrDefault(f => f.Exchange == this.Contract.ExchangeType);
            if (exchange != null) {
                this.ExchangeMultiple = exchange.Multiple;
            }
            else {
                this.ExchangeMultiple = 1;
            }
            // Product filters are matched against the snapshot's HqTypeCode.
            var product = this.Tracer.ProductFilters.FirstOrDefault(f => f.Product == this.Contract.HqTypeCode);
            if (product != null) {
                this.ProductMultiple = product.Multiple;
            }
            else {
                this.ProductMultiple = 1;
            }
            // A contract filter must match both code and exchange.
            var contract = this.Tracer.ContractFilters.FirstOrDefault(f => f.Code == this.Contract.Code && f.Exchange == this.Contract.ExchangeType);
            if (contract != null) {
                this.ContractMultiple = contract.Multiple;
            }
            else {
                this.ContractMultiple = 1;
            }
            // The four factors multiply; for example Tracer 2, exchange 1.5, product 1 and
            // contract 1 give 3, and with BaseVolume 5 the target is 15.
            this.Multiple = this.Tracer.Multiple * this.ExchangeMultiple * this.ProductMultiple * this.ContractMultiple;
            // Math.Round with no mode rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
            this.Volume = (int)Math.Round(this.BaseVolume * this.Multiple);
            this.Diff = this.Volume - this.NetVolume;
            if (this.LongVolume == 0 || this.ShortVolume == 0) {
                this.CustomDiff = this.Diff;
            }
            else {
                this.CustomDiff = int.MaxValue;
            }
            // The && evaluates CheckFilter first, so IsSync is read only when the filters allow
            // the contract.
            this.IsAllowTrading = this.CheckFilter() && this.Tracer.IsSync;
            if (this.IsAllowTrading) {
                NLogger.LogSysInfo(this.Tracer.User.AccountID + "同步持仓，合约【" + this.Contract.Code + "】，当前净持仓【" + this.NetVolume.ToString() + "】，目标持仓【" + this.Volume.ToString() + "】","");
                // The sync manager's return value replaces the flag, so IsAllowTrading ends true
                // only if that call also reports true.
                this.IsAllowTrading = SyncCmdManager.GetInstance().Sync(this.Tracer, this.Contract, this);
            }
        }
        public bool IsAllowTrading {
            get { return _isAllowTrading; }
            set {  _isAllowTrading = value; RaisePropertyChanged(() => IsAllowTrading); }
        }

        /// <summary>
        /// Checks exchange, then product, then contract. An empty list at a level imposes no rule.
        /// A matching filter with AllowTrade false rejects at once, and when nothing matches the
        /// contract is rejected only if that level's DisableOther flag is set. For example, with a
        /// non-empty exchange list, no match and DisableOtherExchanges false, the check goes on to
        /// products.
        /// </summary>
        private bool CheckFilter() {
            if (this.Tracer.ExchangeFilters.Count > 0) {
                var exFilter = this.Tracer.ExchangeFilters.FirstOrDefault(f => f.Exchange == this.Contract.ExchangeType);
                if (exFilter != null) {
                    if (!exFilter.AllowTrade) {
                        return false;
                    }
                }
                else {
                    if(this.Tracer.DisableOtherExchanges)
                        return false;
                }
            }
            if (this.Tracer.ProductFilters.Count > 0) {
                var pFilter = this.Tracer.ProductFilters.FirstOrDefault(f => f.Product == this.Contract.HqTypeCode);
                if (pFilter != null) {
                    if (!pFilter.AllowTrade) {
                        return false;
                    }
                }
                else {
                    if(this.Tracer.DisableOtherProducts)
                        return false;
                }
            }
            if (this.Tracer.ContractFilters.Count > 0) {
                var cFilter = this.Tracer.ContractFilters.FirstOrDefault(f => f.Code == this.Contract.Code && f.Exchange == this.Contract.ExchangeType);
                if (cFilter != null) {
                    if (!cFilter.AllowTrade) {
                        return false;
                    }
                }
                else {
                    if(this.Tracer.DisableOtherContracts)
                        return false;
                }
            }
            // Reached only when no level rejected, which includes the case where all three lists
            // are empty.
            return true;
        }
    }
}
