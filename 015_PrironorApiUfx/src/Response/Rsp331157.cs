 /*
  * Holds one bank-account binding reply: the open date as an int, the fund account, money type,
  * bank number and name, the bank account, and a status char. Parser reads them all in one pass
  * after the error pair.
  */
 namespace Prironor.Api.Ufx.Response
{
    using System.Runtime.CompilerServices;
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;

    public class Rsp331157 : IApiRsp
    {
        public string ErrorInfo { get; set; }

        public int ErrorNo { get; set; }

        public int RequestID { get; set; }


        /// <summary>
        /// open_date is read as an int with fallback 0.
        /// </summary>
        public int OpenDate { get; set; }

        public string FundAccount { get; set; }

        public string MoneyType { get; set; }

        public string BankNo { get; set; }

        public string BankName { get; set; }

        public string BankAccount { get; set; }

        public char BkaccountStatus { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            this.OpenDate = unPacker.GetInt("open_date", 0);
            this.FundAccount = unPacker.GetStr("fund_account", "");
            this.MoneyType = unPacker.GetStr("money_type", "");
            this.BankNo = unPacker.GetStr("bank_no", "");
            this.BankName = unPacker.GetStr("bank_name", "");
            this.BankAccount = unPacker.GetStr("bank_account", "");
            // The status is a single char that falls back to a space, while every other text field
            // here falls back to an empty string.
            this.BkaccountStatus = unPacker.GetChar("bkaccount_status", ' ');
        }
    }
}
