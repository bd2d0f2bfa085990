/*
 * Observable model of one combined command, with its id, contract, side, filled amount, average
 * price, update time, remark and a collection of per-account summaries. Every setter compares the
 * new value with the stored one and raises PropertyChanged under the property's own name only when
 * they differ. Reassigning an equal value therefore notifies nothing.
 */
using HSUCF.WPF.Core;
using System;
using System.Collections.ObjectModel;

namespace Prironor.Plugin.TradeCmd.Model
{
    class CombinedOrder : ObservableObject
    {
        private String _cmdId;

        public String CmdId
        {
            get
            {
                return _cmdId;
            }
            set
            {
                if (value != _cmdId)
                {
                    _cmdId = value;
                    RaisePropertyChanged("CmdId");
                }
            }
        }
        private String _contractCode;

        public String ContractCode
        {
            get
            {
                return _contractCode;
            }
            set
            {
                if (value != _contractCode)
                {
                    _contractCode = value;
                    RaisePropertyChanged("ContractCode");
                }
            }
        }
        /// <summary>
        /// Unlike OrderSummary2, where Bs forwards to BuySell, this Bs has its own field and raises
        /// "Bs".
        /// </summary>
        private Char _bs;

        public Char Bs
        {
            get
            {
                return _bs;
            }
            set
            {
                if (value != _bs)
                {
                    _bs = value;
                    RaisePropertyChanged("Bs");
                }
            }
        }
        /// <summary>
        /// The filled amount is a double while the average price is a decimal, the same types
        /// OrderSummary2 uses.
        /// </summary>
        private double _businessAmount;

        public double BusinessAmount
        {
            get
            {
                return _businessAmount;
            }
            set
            {
                if (value != _businessAmount)
                {
                    _businessAmount = value;
                    RaisePropertyChanged("BusinessAmount");
                }
            }
        }
        private decimal _businessAvePrice;

        public decimal BusinessAvePrice
        {
            get
            {
                return _businessAvePrice;
            }
            set
            {
                if (value != _businessAvePrice)
                {
                    _businessAvePrice = value;
                    RaisePropertyChanged("BusinessAvePrice");
                }
            }
        }
        private int _UpdateTime;

        public int UpdateTime
        {
            get
            {
                return _UpdateTime;
            }
            set
            {
                if (value != _UpdateTime)
                {
                    _UpdateTime = value;
                    RaisePropertyChanged("UpdateTime");
                }
            }
        }
        private String _Remark;

        public String Remark
        {
            get
            {
                return _Remark;
            }
            set
            {
                if (value != _Remark)
                {
                    _Remark = value;
                    RaisePropertyChanged("Remark");
                }
            }
        }
        /// <summary>
        /// Public backing field; assigning it directly swaps the collection without raising
        /// SubInfos, so bound views are not told about the new instance.
        /// </summary>
        public ObservableCollection<AccountSummary> subInfos;

        public ObservableCollection<AccountSummary> SubInfos
        {
            get
            {
                return subInfos;
            }
            set
            {
                // Compares references, so a different collection holding the same items still
                // notifies. Adding or removing items raises only the collection's own change
                // events, not SubInfos.
                if (value != subInfos)
                {
                    subInfos = value;
                    RaisePropertyChanged("SubInfos");
                }
            }
        }
       
        /// <summary>
        /// Starts with an empty collection so callers can add account summaries without a null
        /// check.
        /// </summary>
        public CombinedOrder()
        {
            SubInfos = new ObservableCollection<AccountSummary>();
        }
    }
}
