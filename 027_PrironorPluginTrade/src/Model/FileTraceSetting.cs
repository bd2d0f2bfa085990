/*
 * Holds the settings for following orders from a text file as serializable observable properties,
 * with defaults set by the constructor. Each setter stores its value and then raises a change
 * notification, so bound views stay in step with the object.
 */
using HSUCF.WPF.Core;
using System;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 文本文件跟单设置
    /// </summary>
    [Serializable]
    public class FileTraceSetting : ObservableObject
    {
        /// <summary>
        /// Defaults are assigned through the property setters, so each one raises a change
        /// notification during construction. A new instance starts with automatic refresh turned
        /// off.
        /// </summary>
        public FileTraceSetting()
        {
            IsAutoRefresh = false;
            RefreshTime = 1;
            Range = 10;
            OrderPercent = 20;
            OrderAmount = 5;
            OrderInterval = 6;
            RetryInterval = 12;
        }

        private bool _isAutoRefresh;
        public bool IsAutoRefresh
        {
            get { return _isAutoRefresh; }
            set
            {
                // No equality check is made, so assigning the current value again still notifies
                // listeners. The field is written first so listeners read the new value.
                _isAutoRefresh = value;
                RaisePropertyChanged(() => IsAutoRefresh);
            }
        }

        private int _refreshTime;
        public int RefreshTime
        {
            get { return _refreshTime; }
            set
            {
                _refreshTime = value;
                RaisePropertyChanged(() => RefreshTime);
            }
        }

        private int _range;
        public int Range
        {
            get { return _range; }
            set
            {
                _range = value;
                RaisePropertyChanged(() => Range);
            }
        }

        private int _orderPercent;
        public int OrderPercent
        {
            get { return _orderPercent; }
            set
            {
                _orderPercent = value;
                RaisePropertyChanged(() => OrderPercent);
            }
        }

        private int _orderAmount;
        public int OrderAmount
        {
            get { return _orderAmount; }
            set
            {
                _orderAmount = value;
                RaisePropertyChanged(() => OrderAmount);
            }
        }

        private int _orderInterval;
        /// <summary>
        /// 委托间隔
        /// </summary>
        public int OrderInterval
        {
            get { return _orderInterval; }
            set
            {
                _orderInterval = value;
                RaisePropertyChanged(() => OrderInterval);
            }
        }

        /// <summary>
        /// Defaults to 12, twice the OrderInterval default of 6.
        /// </summary>
        private int _retryInterval;
        /// <summary>
        /// 撤单重试时间
        /// </summary>
        public int RetryInterval
        {
            get
            {
                return _retryInterval;
            }
            set
            {
                _retryInterval = value;
                RaisePropertyChanged(() => RetryInterval);
            }
        }
    }
}
