using HSUCF.WPF.Core;

namespace SELLAFEN.OptionRiskManager
{
    /// <summary>
    /// 持仓更新标的
    /// </summary>
    public class HoldUpdateCode
    {
        /// <summary>
        /// 代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 委托买卖方向
        /// </summary>
        public EntrustBS EntrustBS { get; set; }

        /// <summary>
        /// 持仓量
        /// </summary>
        public int HoldAmount { get; set; }

        /// <summary>
        /// 可用持仓量
        /// </summary>
        public int EnableAmount { get; set; }
    }
}
