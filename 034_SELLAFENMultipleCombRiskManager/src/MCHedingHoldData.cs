/*
 * Holds one row of the hedging-position editor for a single underlying: its code and market, the
 * available long and short quantities, a text summary of the holding, the hedge amount the user
 * enters and the shortfall derived from it. Every property except Market is read and written
 * through the base class's GetValue/SetValue, while Market is a plain auto-property.
 */
using HSUCF.WPF.Core;

namespace SELLAFEN.MultipleCombRiskManager
{
    public class MCHedingHoldData : ViewModelBase
    {
        /// <summary>
        /// 标的代码
        /// </summary>
        public string SubjectCode
        {
            get { return  GetValue(()=>SubjectCode); }
            set { SetValue(()=>SubjectCode,value); }
        }

        /// <summary>
        /// 市场
        /// </summary>
        public string Market { get; set; }

        /// <summary>
        /// 可买
        /// </summary>
        public int BuyHold
        {
            get { return  GetValue(()=>BuyHold); }
            set { SetValue(()=>BuyHold,value); }
        }

        /// <summary>
        /// 可卖
        /// </summary>
        public int SellHold
        {
            get { return  GetValue(()=>SellHold); }
            set { SetValue(()=>SellHold,value); }
        }

        /// <summary>
        /// 持有量描述
        /// </summary>
        public string HoldAmount
        {
            get { return  GetValue(()=>HoldAmount); }
            set { SetValue(()=>HoldAmount,value); }
        }

        /// <summary>
        /// 需要增减该量
        /// </summary>
        public int LessAmount
        {
            // Filled by the import region's amount-changed command as how far HedgingAmount
            // exceeds BuyHold or SellHold, or 0 when it does not.
            get { return  GetValue(()=>LessAmount); }
            set { SetValue(()=>LessAmount,value); }
        }

        /// <summary>
        /// 对冲增减量
        /// </summary>
        public int HedgingAmount
        {
            // A positive value means a long (buy) hedge and a negative value means a short (sell)
            // hedge.
            get { return  GetValue(()=>HedgingAmount); }
            set { SetValue(()=>HedgingAmount,value) ;}
        }
    }
}
