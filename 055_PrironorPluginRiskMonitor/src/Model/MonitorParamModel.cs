/*
 * Holds one monitoring rule (target code, monitor number, compare direction, threshold, alert
 * brush) together with its current alert state, and raises PropertyChanged so bound views refresh.
 * Each notifying setter fires only when the stored value actually changes. CheckAlert compares an
 * incoming value with the threshold and updates AlertState. Updata and the copy constructor copy
 * another model's fields through these same setters, so listeners receive one event per changed
 * property.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace Prironor.Plugin.RiskMonitor.Model
{
    public class MonitorParamModel: INotifyPropertyChanged
    {
        /// <summary>
        /// 属性改变
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 通知属性改变
        /// </summary>
        /// <param name="propertyName"></param>
        private void NotifyPropertyChanged(string propertyName)
        {
            // Nothing is raised when no listener is attached, and the name passed in must match
            // the property name exactly for a binding to pick it up.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 是否允许删除
        /// </summary>
        public bool IsDelete { get; set; }

        /// <summary>
        /// Backing field for ExchangeID, whose setter stores the value without raising
        /// PropertyChanged, unlike the other rule fields.
        /// </summary>
        private string m_exchangeID;
        /// <summary>
        /// 交易所ID
        /// </summary>
        public string ExchangeID
        {
            set
            {
                this.m_exchangeID = value;
            }
            get
            {
                return this.m_exchangeID;
            }
        }

        private string m_targetCode;
        /// <summary>
        /// 标的物代码
        /// </summary>
        public string TargetCode
        {
            set
            {
                // The inequality check means that assigning the current value again, as Updata
                // often does, raises no event.
                if (this.m_targetCode != value)
                {
                    this.m_targetCode = value;
                    NotifyPropertyChanged("TargetCode");
                }
            }
            get
            {
                return this.m_targetCode;
            }
        }

        private int m_monitorNo;
        /// <summary>
        /// 监控序号
        /// </summary>
        public int MonitorNo
        {
            set
            {
                if (this.m_monitorNo != value)
                {
                    this.m_monitorNo = value;
                    NotifyPropertyChanged("MonitorNo");
                }
            }
            get
            {
                return this.m_monitorNo;
            }
        }

        private int m_compareDirection;
        /// <summary>
        /// 比较方式 1 大于 2 小于 3 大于等于 4 小于等于
        /// </summary>
        public int CompareDirection
        {
            set
            {
                if (this.m_compareDirection != value)
                {
                    this.m_compareDirection = value;
                    NotifyPropertyChanged("CompareDirection");
                }
            }
            get
            {
                return this.m_compareDirection;
            }
        }

        private double m_thresholdValue;
        /// <summary>
        /// 阈值
        /// </summary>
        public double ThresholdValue
        {
            set
            {
                // The check is exact double equality, so 1.0 over 1.0 stays silent. NaN never
                // equals itself, so assigning NaN always notifies.
                if (this.m_thresholdValue != value)
                {
                    this.m_thresholdValue = value;
                    NotifyPropertyChanged("ThresholdValue");
                }
            }
            get
            {
                return this.m_thresholdValue;
            }
        }

        private SolidColorBrush m_alertColor;
        /// <summary>
        /// 告警背景颜色
        /// </summary>
        public SolidColorBrush AlertColor
        {
            set
            {
                // SolidColorBrush does not overload the operators, so this compares references. A
                // different brush with the same colour, such as the clone Updata makes, still
                // raises a notification.
                if (this.m_alertColor != value)
                {
                    this.m_alertColor = value;
                    NotifyPropertyChanged("AlertColor");
                }
            }
            get
            {
                return this.m_alertColor;
            }
        }

        /// <summary>
        /// This is the result of the last CheckAlert call, not part of the configured rule.
        /// </summary>
        private bool m_alertState;
        /// <summary>
        /// 是否告警
        /// </summary>
        public bool AlertState
        {
            set
            {
                if (this.m_alertState != value)
                {
                    this.m_alertState = value;
                    NotifyPropertyChanged("AlertState");
                }
            }
            get
            {
                return this.m_alertState;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public MonitorParamModel()
        {
            // False is already the default, so this assignment raises no event.
            this.AlertState = false;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="model"></param>
        public MonitorParamModel(MonitorParamModel model)
        {
            // All fields start at their defaults, so Updata copies every differing value from the
            // source.
            this.Updata(model);
        }

        ///<summary>
        ///数据更新
        ///</summary>
        public void Updata(MonitorParamModel model)
        {
            // ExchangeID, AlertState and the rule fields are copied; IsDelete is not.
            this.ExchangeID = model.ExchangeID;
            this.TargetCode = model.TargetCode;
            this.MonitorNo = model.MonitorNo;
            this.CompareDirection = model.CompareDirection;
            this.ThresholdValue = model.ThresholdValue;
            // CloneCurrentValue gives this model its own brush, so changing the colour on one
            // model's brush leaves the other unchanged. A null brush stays null.
            this.AlertColor = model.AlertColor == null ? null : model.AlertColor.CloneCurrentValue();
            this.AlertState = model.AlertState;
        }

        /// <summary>
        /// 判断是否需要告警
        /// </summary>
        /// <param name="new_data"></param>
        /// <returns></returns>
        public bool CheckAlert(double new_data)
        {
            // Codes 1 to 4 mean >, <, >= and <=. For example, with threshold 0.5 and new_data 0.5,
            // code 3 sets AlertState to true, while code 1 sets it to false.
            switch (this.CompareDirection)
            {
                case 1:
                    if (new_data > this.ThresholdValue)
                    {
                        this.AlertState = true;
                    }
                    else
                    {
                        this.AlertState = false;
                    }
                    break;
                case 2:
                    if (new_data < this.ThresholdValue)
                    {
                        this.AlertState = true;
                    }
                    else
                    {
                        this.AlertState = false;
                    }
                    break;
                case 3:
                    if (new_data >= this.ThresholdValue)
                    {
                        this.AlertState = true;
                    }
                    else
                    {
                        this.AlertState = false;
                    }
                    break;
                case 4:
                    if (new_data <= this.ThresholdValue)
                    {
                        this.AlertState = true;
                    }
                    else
                    {
                        this.AlertState = false;
                    }
                    break;
                // Any other code, including the 0 of a default-constructed model, clears the
                // alert.
                default:
                    this.AlertState = false;
                    break;
            }

            // The result is also kept in AlertState, so a flip from false to true has already
            // notified bound views.
            return this.AlertState;
        }
    }
}
