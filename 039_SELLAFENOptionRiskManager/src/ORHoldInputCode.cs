/*
 * One editable row of the hedging input window for a single underlying. It holds the underlying's
 * identity, its net buy and sell option positions, a display string joining the two, and the
 * hedging and less amounts that ORHoldInputWindow edits and computes.
 */
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionRiskManager
{
    public class ORHoldInputCode : ViewModelBase
    {
        /// <summary>
        /// These three plain fields give no change notification; they are set once when
        /// InitHoldInputWindow builds the row.
        /// </summary>
        private ORSubjectCode _UnderlyingCode;
        private string _SubjectCode;
        private string _SubjectName;
        /// <summary>
        /// 标的合约
        /// </summary>
        public ORSubjectCode UnderlyingCode
        {
            get { return _UnderlyingCode; }
            set { _UnderlyingCode = value; }
        }

        /// <summary>
        /// 标的编码
        /// </summary>
        public string SubjectCode
        {
            get { return _SubjectCode; }
            set { _SubjectCode = value; }
        }

        /// <summary>
        /// 标的名称
        /// </summary>
        public string SubjectName
        {
            get { return _SubjectName; }
            set { _SubjectName = value; }
        }

        /// <summary>
        /// 净买持仓
        /// </summary>
        public long BuyHoldAmount
        {
            get { return this.GetValue(() => this.BuyHoldAmount); }
            set
            {
                this.SetValue(() => this.BuyHoldAmount, value);

                // Rebuilt on every set of either side; with buy 5 and sell 3 it reads "5 : 3".
                // InitHoldInputWindow sets buy and then sell, so the string ends up holding both.
                this.HoldAmount = this.BuyHoldAmount + " : " + this.SellHoldAmount;

            }
        }

        /// <summary>
        /// 净卖持仓
        /// </summary>
        public long SellHoldAmount
        {
            get { return this.GetValue(() => this.SellHoldAmount); }
            set
            {
                this.SetValue(() => this.SellHoldAmount, value);
                this.HoldAmount = this.BuyHoldAmount + " : " + this.SellHoldAmount;

            }
        }
        /// <summary>
        /// 净额持仓  买 ：卖
        /// </summary>
        public string HoldAmount
        {
            get { return this.GetValue(() => this.HoldAmount); }
            set { this.SetValue(() => this.HoldAmount, value); }
        }

        /// <summary>
        /// 保值的依据是期权的净额持仓  买：卖  直接保值数量 卖方向-空的标的期货数量 买方向正的标的期货数量
        /// </summary>
        public int HedgingAmount
        {
            // The sign gives the direction: negative hedges the sell side, positive the buy side,
            // and zero means no hedge, which is how HedgingAmountChangedCommandExc and Validate
            // read it.
            get { return this.GetValue(() => this.HedgingAmount); }
            set { this.SetValue(() => this.HedgingAmount, value); }
        }

        /// <summary>
        /// 平仓数量，为之前不需要实时管理的数量 存通知价格保存
        /// </summary>
        public int LessAmount
        {
            // Computed by HedgingAmountChangedCommandExc, which clamps it so it is never negative.
            get { return this.GetValue(() => this.LessAmount); }
            set { this.SetValue(() => this.LessAmount, value); }
        }

    }
}
