/*
 * Holds one display row of the option statistics table: a row label, buy, sell and total values as
 * ready-made strings, and a WPF Style for the row. Each property is stored through the base
 * class's GetValue/SetValue pair, keyed by the property expression.
 */
using System.Windows;
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionAnalysisControl
{
    /// <summary>
    /// 核心数据区域-行内容数据
    /// </summary>
    public class OptionStatisticsRowData:ViewModelBase
    {
        #region 核心数据区域-行内容数据的数据定义

        /// <summary>
        /// 行名称标识
        /// </summary>
        public string RowName
        {
            get { return GetValue(() => RowName); }
            set { SetValue(() => RowName, value); }
        }

        /// <summary>
        /// 买入的数据
        /// </summary>
        public string BuyData
        {
            get { return GetValue(() => BuyData); }
            set { SetValue(() => BuyData, value); }
        }

        /// <summary>
        /// 卖出的数据
        /// </summary>
        public string SellData
        {
            get { return GetValue(() => SellData); }
            set { SetValue(() => SellData, value); }
        }

        /// <summary>
        /// 总数据
        /// </summary>
        public string TotalData
        {
            // TotalData is set on its own, because nothing here derives it from BuyData and
            // SellData. Any number formatting must happen before assignment.
            get { return GetValue(() => TotalData); }
            set { SetValue(() => TotalData, value); }
        }

        /// <summary>
        /// 行样式
        /// </summary>
        public Style RowStyle
        {
            get { return GetValue(() => RowStyle); }
            set { SetValue(() => RowStyle, value); }
        }

        #endregion
    }
}
