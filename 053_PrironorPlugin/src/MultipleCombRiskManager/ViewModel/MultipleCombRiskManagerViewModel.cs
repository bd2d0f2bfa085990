namespace Prironor.Plugin.MultipleCombRiskManager.ViewModel
{
    /// <summary>
    /// MT2.0程序VIewModel基类
    /// </summary>
    public class MultipleCombRiskManagerViewModel: HSUCF.WPF.Core.ViewModelBase
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public MultipleCombRiskManagerViewModel() : base()
        { }
    }
}
