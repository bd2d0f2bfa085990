using System.Windows;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Per-contract trading flags for one option account.
    /// </summary>
    public class CardInfo
    {

        /// <summary>
        /// 期权账户
        /// </summary>

        public string AccountID
        {
            get;
            set;
        }
        /// <summary>
        /// 代码
        /// </summary>
        public string Code
        {
            get;
            set;
        }
        /// <summary>
        ///交易所
        /// </summary>
        public string Exchange
        {
            get;
            set;
        }
        /// <summary>
        /// 套保
        /// </summary>
        public bool IsHedge
        {
            get;
            set;
        }
        /// <summary>
        /// 套利
        /// </summary>
        public bool IsArbitrage
        {
            get;
            set;
        }
        /// <summary>
        /// 备兑
        /// </summary>
        public bool IsCovered
        {
            get;
            set;
        }
        /// <summary>
        /// 组合移仓
        /// </summary>
        public bool IsComboShift
        {
            get;
            set;
        }
        /// <summary>
        /// 开平标志
        /// </summary>
        public string OffsetFlag
        {
            // Offset flag and price type are held as text, not as the character codes in
            // ConstDefine.
            get;
            set;
        }
        /// <summary>
        /// 价格类型
        /// </summary>
        public string PriceType
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Strategy number and display name pair.
    /// </summary>
    public class StrategyNameInfo
    {
        /// <summary>
        /// 策略号
        /// </summary>
        public string CombNo
        {
            get;
            set;
        }
        /// <summary>
        /// 策略名称
        /// </summary>
        public string CombName
        {
            get;
            set;
        }
    }


}
