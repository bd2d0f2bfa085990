/*
 * Three trade input modes; two carry Description strings, Normal none.
 */
using System.Windows;

namespace Prironor.Plugin.Trade.Model
{
    public enum TradeIndex
    {
        Normal = 0,
        [System.ComponentModel.Description("m_Key_03")] ThreeKeys = 1,
        [System.ComponentModel.Description("m_Key_02")] CombiOrder = 2
    }
}
