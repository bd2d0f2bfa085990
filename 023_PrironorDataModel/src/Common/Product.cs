/*
 * Holds one product's position amounts and profit-and-loss figures, raising PropertyChanged when
 * some of them are set. Each of the ten notifying properties wraps a private auto-property and
 * raises the event with its own name after storing the new value. ProductAccount, ArbId, ArbName
 * and the three market-value properties are plain auto-properties and raise nothing when set.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    public class Product : INotifyPropertyChanged
    {
        //产品账户->CTP账户


        public string ProductAccount { get; set; }

        /// <summary>
        /// The backing store is itself a private auto-property rather than a field; the public
        /// ProductName wraps it only to add notification.
        /// </summary>
        string _ProductName { get; set; }

        public string ProductName
        {
            get { return _ProductName; }
            set
            {
                _ProductName = value;
                this.OnPropertyChanged(nameof(ProductName));
            }
        }

        //套利组合ID
        public string ArbId { get; set; }
        public string ArbName { get; set; }

        int _LongAmount { get; set; }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment with no equality check, so
        /// assigning the same number twice fires the event twice.
        /// </summary>
        public int LongAmount
        {
            get { return _LongAmount; }
            set
            {
                _LongAmount = value;
                this.OnPropertyChanged(nameof(LongAmount));
            }
        }


        int _ShortAmount { get; set; }

        public int ShortAmount
        {
            get { return _ShortAmount; }
            set
            {
                _ShortAmount = value;
                this.OnPropertyChanged(nameof(ShortAmount));
            }
        }


        double _ClosePL { get; set; }

        /// <summary>
        /// ClosePL, FloatPL and TotlePL are stored on their own; nothing here sums the long and
        /// short parts into them.
        /// </summary>
        public double ClosePL
        {
            get { return _ClosePL; }
            set
            {
                _ClosePL = value;
                this.OnPropertyChanged(nameof(ClosePL));
            }
        }


        double _FloatPL { get; set; }

        public double FloatPL
        {
            get { return _FloatPL; }
            set
            {
                _FloatPL = value;
                this.OnPropertyChanged(nameof(FloatPL));
            }
        }


        double _ShortClosePL { get; set; }

        public double ShortClosePL
        {
            get { return _ShortClosePL; }
            set
            {
                _ShortClosePL = value;
                this.OnPropertyChanged(nameof(ShortClosePL));
            }
        }


        double _LongClosePL { get; set; }

        public double LongClosePL
        {
            get { return _LongClosePL; }
            set
            {
                _LongClosePL = value;
                this.OnPropertyChanged(nameof(LongClosePL));
            }
        }


        double _ShortFloatPL { get; set; }

        public double ShortFloatPL
        {
            get { return _ShortFloatPL; }
            set
            {
                _ShortFloatPL = value;
                this.OnPropertyChanged(nameof(ShortFloatPL));
            }
        }


        double _LongFloatPL { get; set; }

        public double LongFloatPL
        {
            get { return _LongFloatPL; }
            set
            {
                _LongFloatPL = value;
                this.OnPropertyChanged(nameof(LongFloatPL));
            }
        }


        double _TotlePL { get; set; }

        /// <summary>
        /// The name is spelled TotlePL, and nameof keeps the raised name equal to it, so bindings
        /// must use that same spelling.
        /// </summary>
        public double TotlePL
        {
            get { return _TotlePL; }
            set
            {
                _TotlePL = value;
                this.OnPropertyChanged(nameof(TotlePL));
            }
        }

        /// <summary>
        /// These three market values have no backing property and raise no PropertyChanged when
        /// set.
        /// </summary>
        public double TotleMarketValue { get; set; }
        public double LongMarketValue { get; set; }

        public double ShortMarketValue { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-conditional call skips raising when no handler is attached, so properties can
        /// be set before anything subscribes.
        /// </summary>
        private void OnPropertyChanged(string Name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Name));
        }
    }
}
