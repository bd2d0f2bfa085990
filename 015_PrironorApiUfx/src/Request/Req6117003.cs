/*
 * Packs request 6117003 from a short set of properties: the operator and station fields, branch
 * and trade unit, the password, the user token, ExchangeType and StockCode. InitParams declares
 * ten fields and then adds ten values in the same order. Unlike the other requests shown, it has
 * no PasswordType property and no password_type field.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    ///  融资融券- 信用托管解冻
    /// </summary>
    public class Req6117003 : IApiReq
    {
        /// <summary>
        /// InitParams does not pack this value.
        /// </summary>
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public string OperatorNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public int BranchNo { get; set; }
        public string Password { get; set; }
        public string UserToken { get; set; }
        public string TradeUnit { get; set; }
        public string ExchangeType { get; set; }
        public string StockCode { get; set; }
        /// <summary>
        /// 实际密码值
        /// </summary>
        public byte[] Pwd
        {
            // Encoded again on every read: Password goes through Tool.PwdString2Byte, then
            // Crypto.EncodeExCSharp.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }
        public int FunctionID
        {
            get { return 6117003; }
        }
        /// <summary>
        /// t2 defaults to null. Each value is added at the position of its declared field, with
        /// op_branch_no first and stock_code last.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // In the other request classes a password_type value follows the password bytes. Here
            // user_token comes directly after them.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(ExchangeType);
            packer.AddValue(StockCode);
        }
    }
}
