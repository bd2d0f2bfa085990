/*
 * Carries the inputs of request 6117001 and writes them into a T2 packer. At twenty-two packed
 * fields, it is the largest request among these classes. InitParams declares every field name and
 * wire type first, then adds the property values in exactly the same sequence, so the packer
 * receives names and values in matching order. Numeric order data travels in typed fields: the
 * amount as an int and the price as a double. The password travels only as the encoded bytes
 * produced by Pwd.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    ///  融资融券- 融资融券担保品买入交易委托
    /// </summary>
    public class Req6117001 : IApiReq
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
        public string StockCode { get; set; }
        public char EntrustBs { get; set; }
        /// <summary>
        /// EntrustAmount is a whole number sent in a TYPE_INT field, while EntrustPrice is a double
        /// sent in a TYPE_DOUBLE field. The char properties, such as EntrustBs, EntrustType,
        /// EtfStageKind and ChannelType, each fill a TYPE_CHAR field.
        /// </summary>
        public int EntrustAmount { get; set; }
        public double EntrustPrice { get; set; }
        public string PtEntrustProp { get; set; }
        public char EntrustType { get; set; }
        public int BatchNo { get; set; }
        public char OrganProp { get; set; }
        public int DirectNo { get; set; }
        public string ComponentCode { get; set; }
        public char EtfStageKind { get; set; }
        public char ChannelType { get; set; }
        /// <summary>
        /// 实际密码值
        /// </summary>
        public byte[] Pwd
        {
            // Evaluated again on each read. Password is turned into bytes by Tool.PwdString2Byte
            // and then encoded by Crypto.EncodeExCSharp, so the packed value reflects Password at
            // the moment InitParams runs.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }
        public int FunctionID
        {
            get { return 6117001; }
        }
        /// <summary>
        /// Field order here is not grouped by meaning. entrust_bs is declared fourth, and
        /// stock_code and batch_no come last, after the channel fields, so StockCode and BatchNo
        /// must be the final two values. An AddValue placed out of step would put its value under a
        /// different field name.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("organ_prop", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("direct_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("component_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("etf_stage_kind", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("channel_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("batch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(EntrustBs);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Sends the encoded bytes from Pwd into the TYPE_RAW password field.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(EntrustAmount);
            packer.AddValue(ExchangeType);
            // The price is handed to the packer as the double held in EntrustPrice. This class
            // does no rounding or scaling.
            packer.AddValue(EntrustPrice);
            packer.AddValue(PtEntrustProp);
            packer.AddValue(EntrustType);
            packer.AddValue(OrganProp);
            packer.AddValue(DirectNo);
            packer.AddValue(ComponentCode);
            packer.AddValue(EtfStageKind);
            packer.AddValue(ChannelType);
            packer.AddValue(StockCode);
            packer.AddValue(BatchNo);
        }
    }
}
