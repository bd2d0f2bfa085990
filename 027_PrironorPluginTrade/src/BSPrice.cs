/*
 * Holds one quote row for display in bound lists: a price with its code, exchange, amount,
 * timestamp and limit prices. Each property raises PropertyChanged when it is set, so the bound
 * row updates.
 */
using System.ComponentModel;

namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// One row of the five-level quote lists (ask/bid levels, last price, limit prices); clicking a
    /// row hands it to the order entry through QuotePriceEventArgs.
    /// </summary>
    public class BSPrice : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no subscriber the event is null and nothing is raised.
        /// </summary>
        private void OnPropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        private string _label, _code, _exchange;
        private double _price, _upPrice, _downPrice;
        private ulong _amount;
        private int _digit;
        private uint _timestamp;

        /// <summary>
        /// Setters raise PropertyChanged on every assignment, even when the value is unchanged, so
        /// setting the same price again still refreshes bindings.
        /// </summary>
        public string Label { get => _label; set { _label = value; OnPropertyChanged(nameof(Label)); } }
        public string Code { get => _code; set { _code = value; OnPropertyChanged(nameof(Code)); } }
        public string Exchange { get => _exchange; set { _exchange = value; OnPropertyChanged(nameof(Exchange)); } }
        public double Price { get => _price; set { _price = value; OnPropertyChanged(nameof(Price)); } }
        public ulong Amount { get => _amount; set { _amount = value; OnPropertyChanged(nameof(Amount)); } }
        public int Digit { get => _digit; set { _digit = value; OnPropertyChanged(nameof(Digit)); } }
        public uint Timestamp { get => _timestamp; set { _timestamp = value; OnPropertyChanged(nameof(Timestamp)); } }
        public double UpPrice { get => _upPrice; set { _upPrice = value; OnPropertyChanged(nameof(UpPrice)); } }
        public double DownPrice { get => _downPrice; set { _downPrice = value; OnPropertyChanged(nameof(DownPrice)); } }
    }
}
