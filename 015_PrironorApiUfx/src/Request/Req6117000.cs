/*
 * Collects the fields of request 6117000 and packs them into a T2 packer. InitParams declares
 * fourteen fields, each with the same two trailing arguments, then appends the property values in
 * that same order, so the field list and the value list must stay aligned. Password is not packed
 * as text. Pwd encodes it into bytes on each read, and those bytes fill the raw password field.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    ///  融资融券- 普通信用委托
    /// </summary>
    public class Req6117000 : IApiReq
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
        public char PasswordType { get; set; }
        public string Password { get; set; }
        public string UserToken { get; set; }
        public string TradeUnit { get; set; }
        public string ExchangeType { get; set; }
        public string PtEntrustProp { get; set; }
        public string StockCode { get; set; }
        public char OrganProp { get; set; }
        public string TradeUnitStr { get; set; }
        /// <summary>
        /// 实际密码值
        /// </summary>
        public byte[] Pwd
        {
            // The result is rebuilt on every access: Password is converted by Tool.PwdString2Byte
            // and then encoded by Crypto.EncodeExCSharp. A change to Password therefore shows up
            // in the next packed request.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }
        public int FunctionID
        {
            get { return 6117000; }
        }
        /// <summary>
        /// t2 defaults to null, so callers may pass only the packer. Each AddValue position mirrors
        /// an AddField position. For example, exchange_type is declared fourth, so ExchangeType
        /// must be the fourth value added.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("organ_prop", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("trade_unit_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(ExchangeType);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // The encoded Pwd bytes go into the field declared as TYPE_RAW, not the plain Password
            // string.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(StockCode);
            packer.AddValue(UserToken);
            // OrganProp is a char that fills the TYPE_CHAR organ_prop field. TradeUnitStr and
            // PtEntrustProp follow as strings, matching the last two declared fields.
            packer.AddValue(OrganProp);
            packer.AddValue(TradeUnitStr);
            packer.AddValue(PtEntrustProp);
        }
    }
}
