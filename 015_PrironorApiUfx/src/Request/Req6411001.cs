/*
 * Packs request 6411001, a futures order, into a T2 packer. Its first twelve fields have the same
 * names and order as request 6411000. Four more fields follow: the buy or sell flag,
 * FuturesDirection, HedgeType and the order price. InitParams declares all sixteen fields first,
 * then adds the values in the same sequence. The password is sent only as the encoded bytes
 * produced by Pwd.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    ///  期货普通交易-期货买
    /// </summary>
    public class Req6411001 : IApiReq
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
        public char EntrustBs { get; set; }
        public char FuturesDirection { get; set; }
        public char HedgeType { get; set; }
        /// <summary>
        /// A double that goes into the TYPE_DOUBLE futu_entrust_price field, the last one declared.
        /// The packer receives it unrounded.
        /// </summary>
        public double FutuEntrustPrice { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// 实际密码值
        /// </summary>
        public byte[] Pwd
        {
            // Rebuilt on every access: Password is converted by Tool.PwdString2Byte and encoded by
            // Crypto.EncodeExCSharp.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }
        public int FunctionID
        {
            get { return 6411001; }
        }
        /// <summary>
        /// t2 defaults to null. Every AddValue must sit at the same position as its AddField. For
        /// example, hedge_type is the fifteenth field, so HedgeType must be the fifteenth value. An
        /// extra or missing call shifts every later value onto the wrong field.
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
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // The encoded bytes from Pwd, not the Password text, fill the TYPE_RAW password field.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(FutuCode);
            packer.AddValue(ExchangeType);
            packer.AddValue(EntrustBs);
            packer.AddValue(FuturesDirection);
            packer.AddValue(HedgeType);
            packer.AddValue(FutuEntrustPrice);
        }
    }
}
