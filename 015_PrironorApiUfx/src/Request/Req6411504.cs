/*
 * Holds the parameters of request 6411504 and writes them into a T2 packer. InitParams first
 * declares fourteen named, typed fields and then appends one value for each field in the same
 * order, so the packer pairs the nth value with the nth field. The password is sent as raw bytes
 * that Pwd produces from Password each time it is read. All properties must be set before
 * InitParams is called.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>  
    /// 产品组合（间接定价）（新单） 
    /// </summary>  
    public class Req6411504: IApiReq
    {
        public int RequestID { get; set; }
        //操作员信息model
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public string PtinvestAccount { get; set; }
        public int BranchNo { get; set; }
        public string TradeUnit { get; set; }
        public string OperatorNo { get; set; }
        /// <summary>
        /// Computed on every read and never cached: Password is turned into bytes by
        /// Tool.PwdString2Byte, then encoded by Crypto.EncodeExCSharp. Changing Password therefore
        /// changes the next value that gets packed.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password)); } }
        public string Password { get; set; }
        public string UserToken { get; set; }
        //发送信息

        public string ExchangeType { get; set; }
        public string FutuCode { get; set; }
        public char EntrustBs { get; set; }
        public int RequestNum { get; set; }
        public string PositionStr { get; set; }
        public string ClientId { get; set; }
        public string FundAccount { get; set; }
        public string FuturesAccount { get; set; }
        public char FutuProductType { get; set; }
        /// <summary>
        /// A getter with no setter, so every instance reports this same function number.
        /// </summary>
        public int FunctionID { get { return  6411504; } }

        /// <summary>
        /// Every AddField call comes before any AddValue call, and the values follow the
        /// declaration order exactly. Swapping two AddValue calls would, for example, put the
        /// request_num integer under position_str.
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
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // entrust_bs is declared last, after position_str, so its value is also appended last,
            // even though the property sits earlier in the class.
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Reading Pwd here encodes Password at this moment, and the resulting bytes fill the
            // TYPE_RAW password field.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
            packer.AddValue(EntrustBs);
        }
    }
}
