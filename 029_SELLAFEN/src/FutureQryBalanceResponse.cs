/*
 * Holds a futures balance query result, meaning maximum available funds, current equity and margin
 * held. Each value is a double read and written through the inherited GetValue and SetValue
 * helpers, keyed by the property lambda.
 */
namespace SELLAFEN
{
    public class FutureQryBalanceResponse : Region
    {

        /// <summary>
        /// 最大可用资金
        /// </summary>
        public double EnableBalance
        {
            get { return GetValue(() => EnableBalance); }
            set { SetValue(() => EnableBalance, value); }
        }

        /// <summary>
        /// 当前权益
        /// </summary>
        public double TotalBalance
        {
            get { return GetValue(() => TotalBalance); }
            set { SetValue(() => TotalBalance, value); }
        }

        /// <summary>
        /// 占用保证金
        /// </summary>
        public double HoldBanlance 
        {
            get { return GetValue(() => HoldBanlance); }
            set { SetValue(() => HoldBanlance, value); }
        }
    }
}
