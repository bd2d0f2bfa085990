/*
 * Models one futures position row: contract, side, total and closable amounts split into today's
 * and older positions, open price, margin, holding profit and hedge type. Most numeric fields and
 * AccountID are stored through GetValue and SetValue from ViewModelBase, while ContractCode and
 * EntrustBS are plain auto-properties. Clone produces a separate instance field by field, so later
 * changes to the copy leave the original's values untouched.
 */
using HSUCF.WPF.Core;

namespace SELLAFEN
{
    public class FutureHoldInfoQueryResponse : ViewModelBase
    {
        /// <summary>
        /// 合约代码
        /// </summary>
        public string ContractCode { get; set; }
        /// <summary>
        /// 买卖标志
        /// </summary>
        public EntrustBS EntrustBS { get; set; }
        /// <summary>
        /// 持仓数量
        /// </summary>
        public int HoldAmount { get { return GetValue(() => HoldAmount); } set { SetValue(() => HoldAmount, value); } }
        /// <summary>
        /// 可平数量
        /// </summary>
        public int EnableAmount { get { return GetValue(() => EnableAmount); } set { SetValue(() => EnableAmount, value); } }
        /// <summary>
        /// 开仓均价
        /// </summary>
        public double OpenPrice { get { return GetValue(() => OpenPrice); } set { SetValue(() => OpenPrice, value); } }
        /// <summary>
        /// 保证金
        /// </summary>
        public double Margin { get { return GetValue(() => Margin); } set { SetValue(() => Margin, value); } }
        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public double HoldProfit { get { return GetValue(() => HoldProfit); } set { SetValue(() => HoldProfit, value); } }
        /// <summary>
        /// 今仓持仓量
        /// </summary>
        public int TodayHoldAmount { get { return GetValue(() => TodayHoldAmount); } set { SetValue(() => TodayHoldAmount, value); } }
        /// <summary>
        /// 今仓可平量
        /// </summary>
        public int TodayEnableAmount { get { return GetValue(() => TodayEnableAmount); } set { SetValue(() => TodayEnableAmount, value); } }
        /// <summary>
        /// 老仓持仓量
        /// </summary>
        public int OldHoldAmount { get { return GetValue(() => OldHoldAmount); } set { SetValue(() => OldHoldAmount, value); } }
        /// <summary>
        /// 老仓可平量
        /// </summary>
        public int OldEnableAmount { get { return GetValue(() => OldEnableAmount); } set { SetValue(() => OldEnableAmount, value); } }
        /// <summary>
        /// 投保标志
        /// 1-投机持仓 2-套利持仓 3-套保持仓
        /// </summary>
        public char HedgeType { get { return GetValue(() => HedgeType); } set { SetValue(() => HedgeType, value); } }

        /// <summary>
        /// Copies each property declared in this class, AccountID included, into a new object
        /// through an initialiser, so each value passes through the copy's own setters and, for the
        /// stored ones, its SetValue.
        /// </summary>
        public FutureHoldInfoQueryResponse Clone()
        {
            return new FutureHoldInfoQueryResponse()
            {
                ContractCode = this.ContractCode,
                EnableAmount = this.EnableAmount,
                EntrustBS = this.EntrustBS,
                HedgeType = this.HedgeType,
                HoldAmount = this.HoldAmount,
                HoldProfit = this.HoldProfit,
                Margin = this.Margin,
                OldEnableAmount = this.OldEnableAmount,
                OldHoldAmount = this.OldHoldAmount,
                OpenPrice = this.OpenPrice,
                TodayEnableAmount = this.TodayEnableAmount,
                TodayHoldAmount = this.TodayHoldAmount,
                AccountID = this.AccountID
            };
        }

        /// <summary>
        /// Account the position belongs to; stored through GetValue and SetValue like the numeric
        /// fields, and copied by Clone even though it is declared after it.
        /// </summary>
        public string AccountID { get { return GetValue(() => AccountID); } set { SetValue(() => AccountID, value); } }
    }
}
