/*
 * Plain bindable record holding text for an option type and the exchange it belongs to. Its
 * auto-properties never raise PropertyChanged, so a bound view sees a change only when a caller
 * invokes OnPropertyChanged with that property's name.
 */
namespace Prironor.Plugin.HQ.Model
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// 期权类型
    /// </summary>
    public class TOptionType : INotifyPropertyChanged
    {
        #region 构造和析构函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public TOptionType()
        {
        }

        #endregion

        #region 属性定义

        /// <summary>
        /// 期权类型名称
        /// </summary>
        public String OptionTypeName
        {
            get;set;
        }
        /// <summary>
        /// 期权类型代码
        /// </summary>
        public String OptionTypeCode
        {
            get;set;
        }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public String ExchangeType
        {
            get; set;
        }

        /// <summary>
        /// 交易所名称
        /// </summary>
        public String ExchangeName
        {
            get; set;
        }
        #endregion
        #region 方法

        /// <summary>
        /// 属性变化响应
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached; otherwise each handler receives this object
        /// and Name.
        /// </summary>
        public void OnPropertyChanged(String Name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }
        #endregion
    }
}
