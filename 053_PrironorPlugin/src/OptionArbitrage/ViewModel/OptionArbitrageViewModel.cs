namespace Prironor.Plugin.OptionArbitrage.ViewModel
{
    /// <summary>
    /// MT2.0程序VIewModel基类
    /// </summary>
    public class OptionArbitrageViewModel: HSUCF.WPF.Core.ViewModelBase
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public OptionArbitrageViewModel() : base()
        { }
    }
}
