/*
 * Describes a futures position query for function 6411503 and writes it into a T2 packer.
 * InitParams declares seventeen fields, then appends seventeen values in the same order. These are
 * the operator, account and password fields, then HedgeFlag and UserToken, then the filters
 * ExchangeType, FutuCode, SortDirection, RequestNum, PositionStr, QueryMode and EntrustBs. Pwd
 * encodes Password when InitParams reads it, so Password must be set before packing.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    //期货持仓查询
    public class Req6411503:IApiReq
    {
        /// <summary>
        /// Empty, so unset properties are packed as their type defaults, such as '\0' for the char
        /// filters.
        /// </summary>
        public Req6411503()
		{
        }

        public int FunctionID { get { return 6411503; } }

        /// <summary>
        /// Schema first, values second, in one order; the two lists must change together or values
        /// shift onto other field names.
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
            // Declared as TYPE_RAW for the encoded bytes from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            // hedge_flag sits right after password, in the slot where the order request puts
            // password_type, and takes its value from HedgeFlag.
            packer.AddField("hedge_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // query_mode and entrust_bs come last in both lists, after position_str.
            packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddValue( OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Pwd is recomputed from Password on this read, through PwdString2Byte and
            // Crypto.EncodeExCSharp.
            packer.AddValue(Pwd);
            packer.AddValue(HedgeFlag);
            packer.AddValue(UserToken);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(SortDirection);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
            packer.AddValue(QueryMode);
            // The 17th value, matching the 17th field, entrust_bs.
            packer.AddValue(EntrustBs);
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

        /* 账户代码 */
        public string PtinvestAccount{ get;set;}

        /* 财务账户所属营业部代码 */
        public int BranchNo{ get;set;}

        /* 交易单元 */
        public string TradeUnit{ get;set;}

        /* 操作员代码 */
        public string OperatorNo{ get;set;}

        /* 交易密码 */
        public string Password{ get;set;}

        /* 交易密码,满足T2标准要求 */
        public byte[] Pwd{ get{ return Crypto.EncodeExCSharp(Password.PwdString2Byte()); }}

        /* 套期保值类型 */
        public char HedgeFlag{ get;set;}

        /* 操作员密钥 */
        public string UserToken{ get;set;}

        /* 交易所类型 */
        public string ExchangeType{ get;set;}

        /* 合约代码 */
        public string FutuCode{ get;set;}

        /* 排序方向 */
        public char SortDirection{ get;set;}

        /* 请求个数 */
        public int RequestNum{ get;set;}

        /* 定位串 */
        public string PositionStr{ get;set;}

        /* 查询模式 */
        public char QueryMode{ get;set;}

        /* 期货委托方向 */
        public char EntrustBs{ get;set;}
    }
}
