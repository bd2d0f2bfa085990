/*
 * Holds a generic key paired with a display name, and raises a property-changed notification each
 * time either one is set, so bound views refresh.
 */
using HSUCF.WPF.Core;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 通用数据定义
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CommonInfo<T> : ObservableObject
    {

        private T key;

        /// <summary>
        /// 键
        /// </summary>
        public T Key
        {
            get { return key; }
            // Notifies even when the new value equals the old one, because no comparison is made.
            set
            { key = value; RaisePropertyChanged(() => Key); }
        }


        private string name;

        /// <summary>
        /// 名字
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {

                name = value; RaisePropertyChanged(() => Name);
            }
        }

    }
}
