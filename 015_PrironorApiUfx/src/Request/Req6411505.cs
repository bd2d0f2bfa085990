/*
 * Carries the parameters of request 6411505 and writes eleven of them into a T2 packer. InitParams
 * declares each field's name and type first, then appends the values in that same order. The
 * password is sent as raw bytes derived from Password whenever Pwd is read.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>  
    /// 产品组合（间接定价）（反向平仓） 
    /// </summary>  
    public class Req6411505: IApiReq
    {
        public int RequestID { get; set; }
        public string UserToken { get; set; }
        //操作员信息model
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public int BranchNo { get; set; }
        public string OperatorNo { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Recomputed from Password on each read through Tool.PwdString2Byte and
        /// Crypto.EncodeExCSharp; nothing is stored.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }
        public string PtinvestAccount { get; set; }
        public string TradeUnit { get; set; }
        //发送信息

        public string ExchangeType { get; set; }
        public string FutuCode { get; set; }
        public int RequestNum { get; set; }
        public string PositionStr { get; set; }
        public string ClientId { get; set; }
        public string FundAccount { get; set; }
        /// <summary>
        /// A fixed function number with no setter.
        /// </summary>
        public int FunctionID { get { return  6411505; } }
        public char HedgeType { get; set; }
        public string FutucodeType { get; set; }
        public char EntrustBs { get; set; }
        public char FutuProductType { get; set; }

        /// <summary>
        /// The eleven AddValue calls mirror the eleven AddField calls one to one: operator fields
        /// first, then the encoded password and token, then the contract fields. Adding a field
        /// means adding both calls at matching positions.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // position_str is the last field declared, so its value must also be appended last.
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            // Pwd is evaluated here, so Password must already hold the current value.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
        }
    }
}
