/*
 * Describes one cancel request for OptionWithdraw. The constructor sets only AccountID, so
 * ExchangeType, EntrustCode and EntrustNo must be assigned afterwards, or they stay null or 0.
 */
namespace CommonDataInterfaceCenter
{
    public class CommonOptionWithdrawParameter
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType;

        /// <summary>
        /// 合约编码
        /// </summary>
        public string EntrustCode;

        /// <summary>
        /// 委托合同序号
        /// </summary>
        public int EntrustNo;

        public string AccountID;

        public CommonOptionWithdrawParameter(string accountID)
        {
            this.AccountID = accountID;
        }
    }
}
