/*
 * Holds one row of a two-leg combination preview. It stores a checkbox state and the exchange. For
 * each of legs 1 and 2 it keeps an instrument ID, a name, an InValue char, and hold, enable and
 * net amounts, plus one combined enable amount. Every property except ExchangeID raises
 * PropertyChanged through RaisePropertyChanged, but only when its setter receives a different
 * value, so a bound view refreshes only on real changes. Nothing here links the two legs or
 * derives CombEnableAmount from the per-leg amounts, so callers must set each value themselves.
 */
#region Using
using System.ComponentModel;


#endregion

namespace Prironor.Plugin.Exercise.Model
{
    public class ComboPreviewItem : INotifyPropertyChanged
    {
        #region ======= propety Changed =======
        /// <summary>
        /// 属性改变事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name, and does nothing when no handler is
        /// attached. The name must match the property exactly, since listeners look it up by that
        /// string; a typo silently stops their updates.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
        /// <summary>
        /// Plain auto-property: assigning it never raises PropertyChanged, so a view bound to it
        /// will not see later changes.
        /// </summary>
        public string ExchangeID { get; set; }

        public bool IsChecked
        {
            get
            {
                return mIsChecked;
            }
            set
            {
                // The equality guard suppresses the event when the same value is set again, so
                // setting true twice raises it only once.
                if (mIsChecked != value)
                {
                    mIsChecked = value;
                    RaisePropertyChanged("IsChecked");
                }
            }
        }
        private bool mIsChecked;
        public string InstrumentID1
        {
            get
            {
                return mInstrumentID1;
            }
            set
            {
                // String != compares contents, so assigning an equal string built elsewhere does
                // not raise the event, and neither does null to null.
                if (mInstrumentID1 != value)
                {
                    mInstrumentID1 = value;
                    RaisePropertyChanged("InstrumentID1");
                }
            }
        }
        private string mInstrumentID1;
        public string InstrumentName1
        {
            get
            {
                return mInstrumentName1;
            }
            set
            {
                if (mInstrumentName1 != value)
                {
                    mInstrumentName1 = value;
                    RaisePropertyChanged("InstrumentName1");
                }
            }
        }
        private string mInstrumentName1;

        /// <summary>
        /// Stores a single char whose meaning is set by callers; its value before any set is '\0'.
        /// </summary>
        public char InValue1
        {
            get
            {
                return mInValue1;
            }
            set
            {
                if (mInValue1 != value)
                {
                    mInValue1 = value;
                    RaisePropertyChanged("InValue1");
                }
            }
        }
        private char mInValue1;

        public int HoldAmount1
        {
            get
            {
                return mHoldAmount1;
            }
            set
            {
                if (mHoldAmount1 != value)
                {
                    mHoldAmount1 = value;
                    RaisePropertyChanged("HoldAmount1");
                }
            }
        }
        private int mHoldAmount1;
        public int EnableAmount1
        {
            get
            {
                return mEnableAmount1;
            }
            set
            {
                if (mEnableAmount1 != value)
                {
                    mEnableAmount1 = value;
                    RaisePropertyChanged("EnableAmount1");
                }
            }
        }
        private int mEnableAmount1;
        public int NetAmount1
        {
            get
            {
                return mNetAmount1;
            }
            set
            {
                if (mNetAmount1 != value)
                {
                    mNetAmount1 = value;
                    RaisePropertyChanged("NetAmount1");
                }
            }
        }
        private int mNetAmount1;
        /// <summary>
        /// Leg-2 members mirror leg 1 one for one, each with its own backing field and its own
        /// property name in the event.
        /// </summary>
        public string InstrumentID2
        {
            get
            {
                return mInstrumentID2;
            }
            set
            {
                if (mInstrumentID2 != value)
                {
                    mInstrumentID2 = value;
                    RaisePropertyChanged("InstrumentID2");
                }
            }
        }
        private string mInstrumentID2;

        public string InstrumentName2
        {
            get
            {
                return mInstrumentName2;
            }
            set
            {
                if (mInstrumentName2 != value)
                {
                    mInstrumentName2 = value;
                    RaisePropertyChanged("InstrumentName2");
                }
            }
        }
        private string mInstrumentName2;

        public char InValue2
        {
            get
            {
                return mInValue2;
            }
            set
            {
                if (mInValue2 != value)
                {
                    mInValue2 = value;
                    RaisePropertyChanged("InValue2");
                }
            }
        }
        private char mInValue2;

        public int HoldAmount2
        {
            get
            {
                return mHoldAmount2;
            }
            set
            {
                if (mHoldAmount2 != value)
                {
                    mHoldAmount2 = value;
                    RaisePropertyChanged("HoldAmount2");
                }
            }
        }
        private int mHoldAmount2;
        public int EnableAmount2
        {
            get
            {
                return mEnableAmount2;
            }
            set
            {
                if (mEnableAmount2 != value)
                {
                    mEnableAmount2 = value;
                    RaisePropertyChanged("EnableAmount2");
                }
            }
        }
        private int mEnableAmount2;
        public int NetAmount2
        {
            get
            {
                return mNetAmount2;
            }
            set
            {
                if (mNetAmount2 != value)
                {
                    mNetAmount2 = value;
                    RaisePropertyChanged("NetAmount2");
                }
            }
        }
        private int mNetAmount2;
        /// <summary>
        /// Stored as given: it is not computed from EnableAmount1 or EnableAmount2, and it raises
        /// its own change event.
        /// </summary>
        public int CombEnableAmount
        {
            get { return mCombEnableAmount; }
            set
            {
                if (mCombEnableAmount != value)
                {
                    mCombEnableAmount = value;
                    RaisePropertyChanged("CombEnableAmount");
                }
            }
        }
        private int mCombEnableAmount;

        /// <summary>
        /// Leaves every field at its default: null strings, 0 amounts, false for IsChecked and '\0'
        /// for both InValue chars. Because the fields start at these values, the first assignment
        /// of the same value raises no event.
        /// </summary>
        public ComboPreviewItem()
        {
        }

    }
}
