/*
 * Observable model of one order or entrust record shown in the trade-command views. The
 * constructor receives two callbacks: one maps a list of business records to a list, and one
 * produces the status name. The class computes neither itself, so GetBusinesses,
 * GetOrderStatusName and StatusName return null when the matching callback is null. Each other
 * property raises PropertyChanged only when its value changes. Several backing fields are public,
 * and writing them directly skips that notification.
 */
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Prironor.Plugin.TradeCmd.Model
{
    public class OrderInfo : ObservableObject
    {
        /// <summary>
        /// Either delegate may be null; the object stays usable, and only the methods that depend
        /// on that delegate return null.
        /// </summary>
        public OrderInfo(OnGetBusinesses getBusinesses, OnGetStatusName getStatusName)
        {
            _getBusinesses=getBusinesses;
            _getStatusName=getStatusName;
        }

        private OnGetBusinesses _getBusinesses;
        private OnGetStatusName _getStatusName;

        /// <summary>
        /// The same enum chooses the dictionary table in FilterOrderStatusConvert when passed as
        /// that converter's parameter.
        /// </summary>
        private OrderKind _orderKind;

        public OrderKind OrderKind
        {
            get
            {
                return _orderKind;
            }
            set
            {
                if (value != _orderKind)
                {
                    _orderKind = value;
                    RaisePropertyChanged("OrderKind");
                }
            }
        }
        private String _OrderNo;

        public String OrderNo
        {
            get
            {
                return _OrderNo;
            }
            set
            {
                if (value != _OrderNo)
                {
                    _OrderNo = value;
                    RaisePropertyChanged("OrderNo");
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
        /// Status is a single char code; FilterOrderStatusConvert turns such a char into display
        /// text through the data dictionary.
        /// </summary>
        private Char _OrderStatus;

        public Char OrderStatus
        {
            get
            {
                return _OrderStatus;
            }
            set
            {
                if (value != _OrderStatus)
                {
                    _OrderStatus = value;
                     RaisePropertyChanged("OrderStatus");
                }
            }
        }
        /// <summary>
        /// The field is named _Bs, but the property and its notification both use BuySell, so
        /// bindings must name BuySell.
        /// </summary>
        private Char _Bs;

        public Char BuySell
        {
            get
            {
                return _Bs;
            }
            set
            {
                if (value != _Bs)
                {
                    _Bs = value;
                    RaisePropertyChanged("BuySell"); 
                }
            }
        }
        /// <summary>
        /// 委托份数
        /// </summary>
        private double _entrustAmount;

        public double EntrustAmount
        {
            get
            {
                return _entrustAmount;
            }
            set
            {
                if (value != _entrustAmount)
                {
                    _entrustAmount = value;
                    RaisePropertyChanged("EntrustAmount"); 
                }
            }
        }
        /// <summary>
        /// 委托价格
        /// </summary>
        public double entrustPrice;

        /// <summary>
        /// Backed by the public field entrustPrice. Writing that field directly changes the value
        /// without raising EntrustPrice.
        /// </summary>
        public double EntrustPrice
        {
            get
            {
                return entrustPrice;
            }
            set
            {
                // Because NaN != NaN is true, assigning NaN again raises EntrustPrice every time.
                if (value != entrustPrice)
                {
                    entrustPrice = value;
                    RaisePropertyChanged("EntrustPrice");
                }
            }
        }
        /// <summary>
        /// 成交数量
        /// </summary>
        public int businessAmount;

        /// <summary>
        /// The filled amount is an int while EntrustAmount is a double, so comparing them involves
        /// a conversion. The public field businessAmount bypasses notification.
        /// </summary>
        public int BusinessAmount
        {
            get
            {
                return businessAmount;
            }
            set
            {
                if (value != businessAmount)
                {
                    businessAmount = value;
                    RaisePropertyChanged("BusinessAmount");
                }
            }
        }
        /// <summary>
        /// 成交价格
        /// </summary>
        public double businessPrice;

        /// <summary>
        /// The public field businessPrice bypasses the change notification raised here.
        /// </summary>
        public double BusinessPrice
        {
            get
            {
                return businessPrice;
            }
            set
            {
                if (value != businessPrice)
                {
                    businessPrice = value;
                    RaisePropertyChanged("BusinessPrice");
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

        private int _entrustDate;
        public int EntrustDate
        {
            get
            {
                return _entrustDate;
            }
            set
            {
                if (value != _entrustDate)
                {
                    _entrustDate = value;
                    RaisePropertyChanged("EntrustDate");
                }
            }
        }
        /// <summary>
        /// 委托时间
        /// </summary>
        public int entrustTime;

        /// <summary>
        /// The public field entrustTime can be written without raising EntrustTime.
        /// </summary>
        public int EntrustTime
        {
            get
            {
                return entrustTime;
            }
            set
            {
                if (value != entrustTime)
                {
                    entrustTime = value;
                    RaisePropertyChanged("EntrustTime");
                }
            }
        }

        /// <summary>
        /// Public backing field for ErrorMessage; direct writes raise no PropertyChanged.
        /// </summary>
        public String errorMssage;

        public string ErrorMessage
        {
            get
            {
                return errorMssage;
            }
            set
            {
                if (value != errorMssage)
                {
                    errorMssage = value;
                    RaisePropertyChanged("ErrorMessage");
                }
            }
        }

        /// <summary>
        /// Recomputed through the status callback on every read. No setter raises StatusName, so a
        /// bound view shows the new text only when it reads the property again.
        /// </summary>
        public string StatusName
        {
            get
            {
                return GetOrderStatusName();
            }
        }

        /// <summary>
        /// Passes the list straight to the callback and returns its result. With no callback, the
        /// argument is ignored and null is returned, so callers must handle null.
        /// </summary>
        public List<RspQryBusiness> GetBusinesses(List<RspQryBusiness> businesses)
        {
            if (_getBusinesses != null)
            {
                return _getBusinesses(businesses);
            }
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty string when no callback was given; OrderStatusConvert
        /// hands that null to its binding.
        /// </summary>
        public string GetOrderStatusName()
        {
            if (_getStatusName != null)
            {
                return _getStatusName();
            }
            return null;
        }
    }
}
