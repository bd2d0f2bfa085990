/*
 * Carries a fund query result with the current, available and withdrawable balances. Each balance
 * is read and written through the base Region's GetValue/SetValue, keyed by a lambda that names
 * the property, with no backing fields here.
 */
namespace SELLAFEN
{
    /// <summary>
    /// 资金查询响应
    /// </summary>
    public class StockQryBalanceResponse : Region
    {
        /// <summary>
        /// 当前余额
        /// </summary>
        public double CurrentBalance
        {
            get { return GetValue(() => CurrentBalance); }
            set { SetValue(() => CurrentBalance, value); }
        }


        /// <summary>
        /// 可用余额
        /// </summary>
        public double EnableBalance
        {
            get { return GetValue(() => EnableBalance); }
            set { SetValue(() => EnableBalance, value); }
        }

        /// <summary>
        /// 可取资金
        /// </summary>
        public double FundBalance
        {
            get { return GetValue(() => FundBalance); }
            set { SetValue(() => FundBalance, value); }
        }

    }
}
