/*
 * Builds the request for function 333000 as a bag of settable properties whose InitParams writes a
 * twelve-column record into an IT2Packer. It declares every column first and then adds one value
 * per column in the same order. The password column is filled from Pwd, which derives raw bytes
 * from Password when InitParams reads it, not from the Password string itself.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Nothing is validated. A property left unset is packed as its default: '\0' for a char, 0 for
    /// an int and null for a string.
    /// </summary>
    public class Req333000 : IApiReq
    {
        /// <summary>
        /// 密码
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Evaluated afresh on every read: Password passes through Tool.PwdString2Byte and
                // then Crypto.EncodeExCSharp. The bytes packed therefore reflect Password as it
                // stands at the moment InitParams runs.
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

        public string EntrustProp { get; set; }

        public string ExchangeType { get; set; }

        public char EntrustType { get; set; }

        public string StockCode { get; set; }

        public char EntrustBs { get; set; }

        public int FunctionID
        {
            // A constant, so the function this request targets never depends on the property
            // values.
            get { return 333000; }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The order of these declarations sets the column positions, and the AddValue calls
            // below must follow that order one for one.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as TYPE_RAW, which is why the value packed for it is the byte[] from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values fill columns by position. Adding or removing one call without the matching
            // AddField shifts every later value into the wrong column.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            // TradeUnit is the fifth value, so it fills the fund_account column.
            packer.AddValue(this.TradeUnit);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.EntrustProp);
            packer.AddValue(this.ExchangeType);
            // The eleventh column, stock_account, is filled from PtinvestAccount.
            packer.AddValue(this.PtinvestAccount);
            packer.AddValue(this.StockCode);
        }

        #endregion
    }
}
