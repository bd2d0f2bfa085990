/*
 * Empty bindable class: it holds no data and only implements INotifyPropertyChanged, with a public
 * OnPropertyChanged that raises the event for a given name.
 */
namespace Prironor.Plugin.HQ.Model
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// 期权月份
    /// </summary>
    public class TOptionMonth : INotifyPropertyChanged
    {
        #region 构造和析构函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public TOptionMonth()
        {

        }

        #endregion
        #region 方法

        /// <summary>
        /// 属性变化响应
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(String Name)
        {
            // With no handler attached the call does nothing instead of throwing.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }

        #endregion
    }
}
