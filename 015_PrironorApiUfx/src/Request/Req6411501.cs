/*
 * Describes a query for futures orders that can still be cancelled, function 6411501, and writes
 * it into a T2 packer. InitParams declares twenty-three fields and then appends twenty-three
 * values in the same order. Besides the operator, account and password fields, it carries filters
 * such as EntrustNo, ExchangeType, FutuCode, EnEntrustStatus, BatchNo and EntrustType, plus
 * RequestNum and PositionStr. RoleType takes the slot that the order requests give to
 * password_type. Pwd encodes Password when InitParams reads it, so Password has to be assigned
 * before packing.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    //期货可撤委托查询
    public class Req6411501:IApiReq
    {
        /// <summary>
        /// No initialisation is done here, so unset ints pack as 0, chars as '\0' and strings as
        /// null.
        /// </summary>
        public Req6411501()
		{
        }

        public int FunctionID { get { return 6411501; } }

        /// <summary>
        /// Works in two passes with one order: AddField builds the schema and AddValue fills it by
        /// position. Adding a filter means one AddField and one AddValue at matching positions; for
        /// example, a field inserted after futu_code needs its value inserted after FutuCode.
        /// </summary>
        public void InitParams(IT2Packer packer,IT2DataHandler t2=null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as TYPE_RAW so it can carry the encoded bytes that Pwd returns.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            // role_type is a char; per its property comment, '1' means investor and '2' means
            // operator.
            packer.AddField("role_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as TYPE_STRING, unlike the single-char fields around it, and filled from
            // EnEntrustStatus exactly as given.
            packer.AddField("en_entrust_status", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("batch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // request_num and position_str take RequestNum and PositionStr unchanged; if left
            // unset, their defaults of 0 and null are sent.
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("direct_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("retrans_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("entrust_serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // ptcombi_no is filled from CombiNo.
            packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddValue( OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Each read of Pwd reruns PwdString2Byte and Crypto.EncodeExCSharp on Password.
            packer.AddValue(Pwd);
            packer.AddValue(RoleType);
            packer.AddValue(UserToken);
            packer.AddValue(EntrustNo);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(EnEntrustStatus);
            packer.AddValue(SortDirection);
            packer.AddValue(BatchNo);
            packer.AddValue(EntrustType);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
            packer.AddValue(DirectNo);
            packer.AddValue(RetransType);
            packer.AddValue(EntrustSerialNo);
            // Last value, matching ptcombi_no as the last declared field, which gives 23 values
            // for 23 fields.
            packer.AddValue(CombiNo);
        }
        /// <summary>
        /// Caller-set; it is not packed into the body.
        /// </summary>
        public int RequestID { get; set; }

        /* 操作营业部代码 */
        public int OpBranchNo{ get;set;}

        /* 委托方式 */
        public char OpEntrustWay{ get;set;}

        /* 操作站点 */
        public string OpStation{ get;set;}

        /* 操作员代码 */
        public string OperatorNo{ get;set;}

        /* 1-投资者 2-操作员 */
        public char RoleType{ get;set;}

        /* 交易密码 */
        public string Password{ get;set;}

        /* 交易密码,满足T2标准要求 */
        public byte[] Pwd{ get{ return Crypto.EncodeExCSharp(Password.PwdString2Byte()); }}

        /* 操作员密钥 */
        public string UserToken{ get;set;}

        /* 账户代码 */
        public string PtinvestAccount{ get;set;}

        /* 财务账户所属营业部代码 */
        public int BranchNo{ get;set;}

        /* 交易单元 */
        public string TradeUnit{ get;set;}

        /* 交易所类型 */
        public string ExchangeType{ get;set;}

        /* 交易所代码 */
        public string FutuCode{ get;set;}

        /* 0 或者空格表示未成交, 5 已成交, 3 部分成交, 7 已报未成交，9 已报部分成交 */
        public string EnEntrustStatus{ get;set;}

        /* 排序方向 */
        public char SortDirection{ get;set;}

        /* 批次号 */
        public int BatchNo{ get;set;}

        /* 委托序号 */
        public int EntrustNo{ get;set;}

        /* 委托类型 */
        public char EntrustType{ get;set;}

        /* 请求个数 */
        public int RequestNum{ get;set;}

        /* 定位串 */
        public string PositionStr{ get;set;}

        /* 定向编号 */
        public int DirectNo{ get;set;}

        /* 重传标识 */
        public char RetransType{ get;set;}

        /* 报盘序号 */
        public int EntrustSerialNo{ get;set;}

        /* 组合合约编号 */
        public string CombiNo{ get;set;}

        /* 期货产品类型 */
        public char FutuProductType{ get;set;}
    }
}
