/*
 * Holds one position summary row for a command, identified by strategy, exchange, instrument and
 * direction, with the business volume, price, date and time. It follows the same pattern as the
 * other command models: each setter writes its private field and raises PropertyChanged with the
 * property's name only when the value actually changes. Every field is private, so every change
 * made from outside goes through a setter and is reported to listeners.
 */
using System.ComponentModel;

namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 指令持仓汇总
    /// </summary>
    public class CmdPositionDetail : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Sends the change notification for one property name, and sends nothing while no handler
        /// is subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private string _StrategyID;
        public string StrategyID
        {
            get { return _StrategyID; }
            set
            {
                if (value != _StrategyID)
                {
                    _StrategyID = value;
                    this.OnPropertyChanged("StrategyID");
                }
            }
        }

        private string _ExchangeID;
        public string ExchangeID
        {
            get { return _ExchangeID; }
            set
            {
                if (value != _ExchangeID)
                {
                    _ExchangeID = value;
                    this.OnPropertyChanged("ExchangeID");
                }
            }
        }

        private string _InstrumentID;
        public string InstrumentID
        {
            get { return _InstrumentID; }
            set
            {
                if (value != _InstrumentID)
                {
                    _InstrumentID = value;
                    this.OnPropertyChanged("InstrumentID");
                }
            }
        }

        /// <summary>
        /// Direction is a single char that defaults to '\0' until assigned, and this class enforces
        /// no set of allowed codes.
        /// </summary>
        private char _Direction;
        public char Direction
        {
            get { return _Direction; }
            set
            {
                if (value != _Direction)
                {
                    _Direction = value;
                    this.OnPropertyChanged("Direction");
                }
            }
        }

        private int _CmdBusinVolume;
        public int CmdBusinVolume
        {
            get { return _CmdBusinVolume; }
            set
            {
                if (value != _CmdBusinVolume)
                {
                    _CmdBusinVolume = value;
                    this.OnPropertyChanged("CmdBusinVolume");
                }
            }
        }

        /// <summary>
        /// The guard compares doubles exactly, so any difference in the last bit counts as a change
        /// and raises the event.
        /// </summary>
        private double _CmdBusinPrice;
        public double CmdBusinPrice
        {
            get { return _CmdBusinPrice; }
            set
            {
                if (value != _CmdBusinPrice)
                {
                    _CmdBusinPrice = value;
                    this.OnPropertyChanged("CmdBusinPrice");
                }
            }
        }

        /// <summary>
        /// CmdBusinDate and CmdBusinTime are plain ints that default to 0, and nothing here checks
        /// their format.
        /// </summary>
        private int _CmdBusinDate;
        public int CmdBusinDate
        {
            get { return _CmdBusinDate; }
            set
            {
                if (value != _CmdBusinDate)
                {
                    _CmdBusinDate = value;
                    this.OnPropertyChanged("CmdBusinDate");
                }
            }
        }

        private int _CmdBusinTime;
        public int CmdBusinTime
        {
            get { return _CmdBusinTime; }
            set
            {
                if (value != _CmdBusinTime)
                {
                    _CmdBusinTime = value;
                    this.OnPropertyChanged("CmdBusinTime");
                }
            }
        }

    }
}
