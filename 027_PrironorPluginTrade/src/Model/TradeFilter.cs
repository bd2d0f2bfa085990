/*
 * Holds per-level trade settings for exchanges, products and contracts, each with a volume
 * multiplier, a trading permission and a display name, all raising change notifications.
 * PositionDriver finds them by Exchange, by Product against the snapshot's HqTypeCode, and by Code
 * together with Exchange. It multiplies the matched multipliers into its target and uses
 * AllowTrade to decide whether it may sync. The constructors that take arguments start with
 * Multiple 1 and AllowTrade false, while the parameterless ones leave Multiple at 0 and the key
 * strings null.
 */
namespace Prironor.Plugin.Trade.Model {
    using HSUCF.WPF.Core;
    using Prironor.Common;
    using Prironor.Common.Extend;
    using Prironor.DataModel;
    using Prironor.DataModel.Hq.Rsponse;

    /// <summary>
    /// Abstract, so only the three concrete filter kinds below can be created.
    /// </summary>
    public abstract class TradeFilter : ObservableObject {
        private double _multiple;
        private bool _allowTrade;
        private string _displayName;
        public double Multiple {
            get { return _multiple; }
            set { _multiple = value; RaisePropertyChanged(() => Multiple); }
        }
        public bool AllowTrade {
            get { return _allowTrade; }
            set { _allowTrade = value; RaisePropertyChanged(() => AllowTrade); }
        }
        public string DisplayName {
            get { return _displayName; }
            set { _displayName = value; RaisePropertyChanged(() => DisplayName); }
        }
    }

    public class ExchangeFilter : TradeFilter {
        private string _exchange;
        public string Exchange {
            get { return _exchange; }
            set { _exchange = value; RaisePropertyChanged(() => Exchange); }
        }

        public ExchangeFilter(string exchange,string name) {
            this.DisplayName = name;
            this.Exchange = exchange;
            // A multiple of 1 leaves the product in PositionDriver.Sync unchanged, and with
            // AllowTrade false CheckFilter rejects the exchange until trading is switched on.
            this.Multiple = 1;
            this.AllowTrade = false;
        }

        /// <summary>
        /// Leaves Multiple at 0, so if such a filter matched, PositionDriver.Sync would compute a
        /// target of 0.
        /// </summary>
        public ExchangeFilter() {
            
        }
    }

    public class ProductFilter : TradeFilter {
        private string _product;
        public ProductFilter() {
            
        }
        /// <summary>
        /// Product is matched against the snapshot's HqTypeCode; the starting values are the same
        /// as for exchange filters.
        /// </summary>
        public ProductFilter(string product,string name) {
            this.DisplayName = name;
            this.Product = product;
            this.Multiple = 1;
            this.AllowTrade = false;
        }
        public string Product {
            get { return _product; }
            set { _product = value; RaisePropertyChanged(() => Product); }
        }
    }

    public class ContractFilter : TradeFilter {
        private string _code;
        private string _exchange;
        public ContractFilter() {
            
        }
        /// <summary>
        /// Both code and exchange must equal the snapshot's values for PositionDriver to pick this
        /// filter, so the same code on two exchanges needs two filters.
        /// </summary>
        public ContractFilter(string code, string exchange,string displayName) {
            this.DisplayName = displayName;
            this.Code = code;
            this.Exchange = exchange;
            this.Multiple = 1;
            this.AllowTrade = false;
        }
        public string Code {
            get { return _code; }
            set { _code = value; RaisePropertyChanged(() => Code); }
        }
        public string Exchange {
            get { return _exchange; }
            set { _exchange = value; RaisePropertyChanged(() => Exchange); }
        }
    }

}
