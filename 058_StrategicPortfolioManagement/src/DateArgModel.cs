using HSUCF.WPF.Core;
#if DEBUG
#endif


namespace StrategicPortfolioManagement
{
    /// <summary>
    /// 阈值
    /// </summary>
    public class DateArgModel : ViewModelBase
    {
        /// <summary>
        /// 持续月份个数
        /// </summary>
        public int DateAmount
        {
            get { return GetValue(() => DateAmount); }
            set { SetValue(() => DateAmount, value); }
        }
            
       /// <summary>
        /// 阈值限制
       /// </summary>
        public int DateAmountLimit
        {
            get { return GetValue(() => DateAmountLimit); }
            set { SetValue(() => DateAmountLimit, value); }
        }
      

    }
}
