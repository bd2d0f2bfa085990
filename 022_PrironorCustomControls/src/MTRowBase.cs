/*
 * Base view model for list rows that adds a change-notifying RowNo stored through ViewModelBase's
 * GetValue and SetValue.
 */
using HSUCF.WPF.Core;

namespace Prironor.CustomControls
{
    /// <summary>
    /// 声明列表基类
    /// </summary>
    public class MTRowBase : ViewModelBase
    {
        public int RowNo
        {
            get { return GetValue(() => RowNo); }
            set { SetValue(() => RowNo, value); }
        }

    }
}
