/*
 * Packs request 6411000 for a futures contract given by FutuCode and ExchangeType. InitParams
 * declares twelve fields, then appends the matching property values in the same order. The
 * password is sent only as the encoded bytes that Pwd computes from Password.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 期货普通交易-期货买卖平仓
    /// </summary>
    public class Req6411000 : IApiReq
    {
        /// <summary>
        /// InitParams does not pack this value.
        /// </summary>
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public string PtinvestAccount { get; set; }
        public int BranchNo { get; set; }
        public string TradeUnit { get; set; }
        public string OperatorNo { get; set; }
        public char PasswordType { get; set; }
        public string UserToken { get; set; }
        public string ExchangeType { get; set; }
        public string FutuCode { get; set; }
        public char HedgeType { get; set; }
        public string Password { get; set; }

        public int FunctionID
        {
            get { return 6411000; }
        }
        /// <summary>
        /// t2 defaults to null. futu_code is declared before exchange_type, so FutuCode must be
        /// added before ExchangeType. Swapping only one of the two lists would send the contract
        /// code under the exchange field name.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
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
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Pwd is declared further down. Member order in a C# class does not affect this call,
            // and the encoded bytes fill the TYPE_RAW password field.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(FutuCode);
            packer.AddValue(ExchangeType);
        }
        public byte[] Pwd
        {
            // Recomputed on each read from Password, through Tool.PwdString2Byte and then
            // Crypto.EncodeExCSharp.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }
    }
}
