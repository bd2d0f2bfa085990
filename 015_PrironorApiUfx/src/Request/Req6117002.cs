/*
 * Packs request 6117002, which identifies an existing order by EntrustNo, along with ExchangeType,
 * BatchFlag and the operator and account fields. InitParams declares thirteen fields, then appends
 * one value for each in the same order. The password reaches the packer only as the encoded bytes
 * from Pwd.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    ///  融资融券- 信用委托撤单
    /// </summary>
    public class Req6117002 : IApiReq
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
        public int EntrustNo { get; set; }
        public char OrganProp { get; set; }
        public char BatchFlag { get; set; }
        /// <summary>
        /// 实际密码值
        /// </summary>
        public byte[] Pwd
        {
            // Rebuilt on every access from Password, first through Tool.PwdString2Byte and then
            // through Crypto.EncodeExCSharp.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }
        public int FunctionID
        {
            get { return 6117002; }
        }
        /// <summary>
        /// t2 defaults to null, so a call with only the packer is valid. batch_flag is declared
        /// before exchange_type and entrust_no, so BatchFlag must be added before those two values.
        /// Any new field needs a matching AddValue at the same position.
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
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("batch_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("organ_prop", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // The encoded bytes from Pwd fill the field declared as TYPE_RAW.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(BatchFlag);
            packer.AddValue(ExchangeType);
            packer.AddValue(EntrustNo);
            packer.AddValue(OrganProp);
        }
    }
}
