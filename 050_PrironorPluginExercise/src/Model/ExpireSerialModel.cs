/*
 * Wraps the fields of an RspExpireSerialQry response in an object that WPF bindings can watch. The
 * second constructor copies the response's fields in one pass. After that, each public property
 * setter stores a new value in its private backing field and calls Notify with the property's
 * name, which raises PropertyChanged for any subscribed listener. Setters skip both the store and
 * the event when the new value equals the current one, so assigning the same data again causes no
 * view refresh.
 */
using System.ComponentModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.Exercise.Model
{
    /// <summary>
    /// Each public property follows the same shape: a private field, a getter that returns it, and
    /// a setter that compares, stores and notifies; none of them validates or converts its input.
    /// </summary>
    public class ExpireSerialModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until a listener, such as a WPF binding, subscribes; Notify checks for that
        /// before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with this object as sender; the name passed must equal the public
        /// property's name exactly, otherwise bound views will not pick up the change.
        /// </summary>
        private void Notify(string name)
        {
            // With no subscriber the call is skipped, since invoking a null delegate would throw
            // NullReferenceException.
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Leaves every string null, every char '\0' and every number 0 until the setters are used.
        /// </summary>
        public ExpireSerialModel()
        {
        }

        /// <summary>
        /// rsp must not be null: the first read, rsp.AccountID, would throw NullReferenceException.
        /// Values are copied as they are, with no conversion.
        /// </summary>
        public ExpireSerialModel(RspExpireSerialQry rsp)
        {
            // These assignments run through the setters, but no handler can be attached before the
            // constructor returns, so Notify raises nothing during construction.
            this.AccountID = rsp.AccountID;
            this.ErrorMsg = rsp.ErrorMsg;
            this.ExchangeID = rsp.ExchangeID;
            this.BrokerOrderID = rsp.BrokerOrderID;
            this.ExerciseOrderSysID = rsp.ExerciseOrderSysID;
            this.ExerciseRef = rsp.ExerciseRef;
            this.ExerciseType = rsp.ExerciseType;
            this.FrozenCommission = rsp.FrozenCommission;
            this.FrozenMargin = rsp.FrozenMargin;
            this.HedgeType = rsp.HedgeType;
            this.InsertDate = rsp.InsertDate;
            this.InsertTime = rsp.InsertTime;
            this.InstrumentID = rsp.InstrumentID;
            this.InstrumentName = rsp.InstrumentName;
            this.OrderSource = rsp.OrderSource;
            this.OrderStatus = rsp.OrderStatus;
            this.OrderVolume = rsp.OrderVolume;
            this._positionDirection = rsp.PositionDirection;
            this.SessionID = rsp.SessionID;
            this.UnderlyingInstrID = rsp.UnderlyingInstrID;

        }

        string _accountID;
        public string AccountID
        {
            get
            {
                return _accountID;
            }
            set
            {
                // Strings compare by content here, so assigning an equal string, or null over
                // null, stores nothing and raises no event.
                if (_accountID != value)
                {
                    _accountID = value;
                    Notify("AccountID");
                }
            }
        }

        string _errorMsg;
        public string ErrorMsg
        {
            get
            {
                return _errorMsg;
            }
            set
            {
                if (_errorMsg != value)
                {
                    _errorMsg = value;
                    Notify("ErrorMsg");
                }
            }
        }

        string _exchangeID;
        public string ExchangeID
        {
            get
            {
                return _exchangeID;
            }
            set
            {
                if (_exchangeID != value)
                {
                    _exchangeID = value;
                    Notify("ExchangeID");
                }
            }
        }

        string _brokerOrderID;
        public string BrokerOrderID
        {
            get
            {
                return _brokerOrderID;
            }
            set
            {
                if (_brokerOrderID != value)
                {
                    _brokerOrderID = value;
                    Notify("BrokerOrderID");
                }
            }
        }

        string _exerciseOrderSysID;
        public string ExerciseOrderSysID
        {
            get
            {
                return _exerciseOrderSysID;
            }
            set
            {
                if (_exerciseOrderSysID != value)
                {
                    _exerciseOrderSysID = value;
                    Notify("ExerciseOrderSysID");
                }
            }
        }

        string _exerciseRed;
        public string ExerciseRef
        {
            get
            {
                return _exerciseRed;
            }
            set
            {
                if (_exerciseRed != value)
                {
                    _exerciseRed = value;
                    // The notified name is the property's, ExerciseRef, not the backing field's
                    // name.
                    Notify("ExerciseRef");
                }
            }
        }

        char _exerciseType;
        public char ExerciseType
        {
            get
            {
                return _exerciseType;
            }
            set
            {
                // char values compare by code, so the same code assigned again is ignored.
                if (_exerciseType != value)
                {
                    _exerciseType = value;
                    Notify("ExerciseType");
                }
            }
        }

        char _hedgeType;
        public char HedgeType
        {
            get
            {
                return _hedgeType;
            }
            set
            {
                if (_hedgeType != value)
                {
                    _hedgeType = value;

                    Notify("HedgeType");
                }
            }
        }

        int _insertDate;
        public int InsertDate
        {
            get
            {
                return _insertDate;
            }
            set
            {
                // Same-value guard as the other setters: assigning 0 when the field is already 0,
                // for example right after the parameterless constructor, raises nothing.
                if (_insertDate != value)
                {
                    _insertDate = value;
                    Notify("InsertDate");
                }
            }
        }

        int _insertTime;
        public int InsertTime
        {
            get
            {
                return _insertTime;
            }
            set
            {
                if (_insertTime != value)
                {
                    _insertTime = value;
                    Notify("InsertTime");
                }
            }
        }

        string _instrumentID;
        public string InstrumentID
        {
            get
            {
                return _instrumentID;
            }
            set
            {
                if (_instrumentID != value)
                {
                    _instrumentID = value;
                    Notify("InstrumentID");
                }
            }
        }

        string _instrumentName;
        public string InstrumentName
        {
            get
            {
                return _instrumentName;
            }
            set
            {
                if (_instrumentName != value)
                {
                    _instrumentName = value;
                    Notify("InstrumentName");
                }
            }
        }

        char _orderSource;
        public char OrderSource
        {
            get
            {
                return _orderSource;
            }
            set
            {
                if (_orderSource != value)
                {
                    _orderSource = value;
                    Notify("OrderSource");
                }
            }
        }

        char _orderStatus;
        public char OrderStatus
        {
            get
            {
                return _orderStatus;
            }
            set
            {
                if (_orderStatus != value)
                {
                    _orderStatus = value;
                    Notify("OrderStatus");
                }
            }
        }

        double _orderVolume;
        public double OrderVolume
        {
            get
            {
                return _orderVolume;
            }
            set
            {
                // For double, != is true whenever either side is NaN, so assigning NaN notifies
                // every time, even when the field already holds NaN; other repeats such as 1.0
                // over 1.0 are ignored.
                if (_orderVolume != value)
                {
                    _orderVolume = value;
                    Notify("OrderVolume");
                }
            }
        }

        int _sessionID;
        public int SessionID
        {
            get
            {
                return _sessionID;
            }
            set
            {
                // Setting SessionID from 0 to 5 and then to 5 again raises PropertyChanged once,
                // on the first assignment only.
                if (_sessionID != value)
                {
                    _sessionID = value;
                    Notify("SessionID");
                }
            }
        }

        string _underlyingInstrID;
        public string UnderlyingInstrID
        {
            get
            {
                return _underlyingInstrID;
            }
            set
            {
                if (_underlyingInstrID != value)
                {
                    _underlyingInstrID = value;
                    Notify("UnderlyingInstrID");
                }
            }
        }

        char _positionDirection;

        double _frozenMargin;
        public double FrozenMargin
        {
            get
            {
                return _frozenMargin;
            }
            set
            {
                // A later assignment of a different amount, say 120.5 replacing 100.0, raises one
                // event; the copying constructor fills this field like the others.
                if (_frozenMargin != value)
                {
                    _frozenMargin = value;
                    Notify("FrozenMargin");
                }
            }
        }

        double _frozenCommission;
        public double FrozenCommission
        {
            get
            {
                return _frozenCommission;
            }
            set
            {
                // Exact double comparison: amounts differing only by rounding, such as 0.1+0.2
                // against 0.3, count as a change and raise an event.
                if (_frozenCommission != value)
                {
                    _frozenCommission = value;
                    Notify("FrozenCommission");
                }
            }
        }

    }
}
