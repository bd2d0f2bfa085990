/*
 * Holds the inputs of request 6111504 and writes them into a T2 packer. FunctionID always returns
 * the fixed number 6111504. InitParams first declares fifteen named fields with their wire types,
 * then appends one value per field in the same order. Password itself is never packed. The Pwd
 * property turns it into bytes and encodes them on each read, and InitParams sends that result as
 * the raw password field.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 普通交易-合约跨期
    /// </summary>
    public class Req6111504 : IApiReq
    {
        /// <summary>
        /// InitParams does not pack this value. Every other property is packed, with Password going
        /// in through Pwd.
        /// </summary>
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public int BranchNo { get; set; }
        public char PasswordType { get; set; }
        public string Password { get; set; }
        public string UserToken { get; set; }
        public string PtinvestAccount { get; set; }
        public string TradeUnit { get; set; }
        public string StockCode { get; set; }
        public char SortDirection { get; set; }
        public int EntrustNo { get; set; }
        public string PositionStr { get; set; }
        public int RequestNum { get; set; }
        public string OperatorNo { get; set; }

        public int FunctionID
        {
            get { return 6111504; }
        }
        /// <summary>
        /// All fields are declared before any value is added, and the value calls match the field
        /// order one for one, from op_branch_no first to position_str last. Adding or moving a
        /// field means changing both lists at the same position. Unlike the other request classes
        /// shown, t2 has no default here, so callers must pass it.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Sends the encoded bytes from Pwd rather than the Password string, which matches the
            // TYPE_RAW type declared for the password field.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(StockCode);
            packer.AddValue(UserToken);
            packer.AddValue(EntrustNo);
            packer.AddValue(SortDirection);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
        }
        /// <summary>
        /// This is recomputed on every read. Password goes through Tool.PwdString2Byte, and that
        /// result goes through Crypto.EncodeExCSharp. So InitParams encodes whatever Password holds
        /// at the moment it runs.
        /// </summary>
        public byte[] Pwd
        {
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }
    }
}
