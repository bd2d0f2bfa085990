/*
 * Turns a set of order properties into the packed parameters for function 333001. InitParams
 * declares the columns on an IT2Packer and then fills them in a single pass. Operator, branch,
 * account and password columns come first, followed by exchange, stock, price, property and
 * buy/sell columns. The password travels as raw bytes from Pwd, which are derived from Password at
 * the moment InitParams reads them.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Request for function 333001. Fourteen fields are declared and fourteen values are added in
    /// the same positions.
    /// </summary>
    public class Req333001 : IApiReq
    {
        /// <summary>
        /// 密码
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Nothing is cached. Each read runs Password through Tool.PwdString2Byte and
                // Crypto.EncodeExCSharp, so the packed bytes come from Password as it is when
                // InitParams runs.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region IApiReq 成员

        public int RequestID { get; set; }

        public int OpBranchNo { get; set; }

        public char OpEntrustWay { get; set; }

        public string OpStation { get; set; }

        public string PtinvestAccount { get; set; }

        public int BranchNo { get; set; }

        public string TradeUnit { get; set; }

        public string OperatorNo { get; set; }

        public string Password { get; set; }

        public char PasswordType { get; set; }

        public string UserToken { get; set; }

        public string PtEntrustProp { get; set; }

        public string ExchangeType { get; set; }

        public string StockCode { get; set; }

        /// <summary>
        /// A double, matching the TYPE_DOUBLE entrust_price column. If it is never set, 0 is added.
        /// </summary>
        public double EntrustPrice { get; set; }

        public string EntrustProp { get; set; }

        public char EntrustBs { get; set; }

        public string TradeUnitStr { get; set; }

        public char OrganProp { get; set; }

        public char EntrustType { get; set; }

        public char CashgroupProp { get; set; }

        public int FunctionID
        {
            // Fixed to 333001. Changing it would send these same columns to a different function.
            get { return 333001; }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The first eight columns match Req333000 in the same order. Here entrust_prop moves
            // after entrust_price, so a value list copied between the two classes would misalign.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // Filled from TradeUnit, which is the fifth value added below.
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The TYPE_RAW column, which receives the byte[] from Pwd rather than the Password
            // string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The field is named stock_account, and the value added in this position is
            // PtinvestAccount.
            packer.AddField("stock_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The last column. It takes EntrustBs, a char, to match TYPE_CHAR.
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

            // Values match the field list by position. TradeUnitStr, OrganProp, EntrustType,
            // CashgroupProp and PtEntrustProp are never packed here.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TradeUnit);
            // The sixth value lands in the raw password column.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.PtinvestAccount);
            packer.AddValue(this.StockCode);
            // The twelfth value, a double, fills entrust_price. EntrustProp and EntrustBs follow
            // it, in the same order as their declarations above.
            packer.AddValue(this.EntrustPrice);
            packer.AddValue(this.EntrustProp);
            packer.AddValue(this.EntrustBs);
        }
        #endregion
    }
}
