/*
 * Outcome of one cancel request, returned in the int-keyed dictionary from OptionWithdraw.
 * ErroInfo and T2ErroInfo start as empty strings, so they read as empty rather than null unless
 * set. The numeric fields default to 0.
 */
namespace CommonDataInterfaceCenter
{
    public class CommonWithdrawReturn
    {
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErroNo;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErroInfo = "";

        public int InitDate;

        public int EntrustNo;

        public int EntrustNoOld;


        public int ReportNoOld;

        public string ExchangeType;

        public string OptionAccount;

        public string StockCode;

        public string OptionCode;

        public char EntrustStatusOld;

        /// <summary>
        /// T2错误信息
        /// </summary>
        public string T2ErroInfo = "";
    }
}
