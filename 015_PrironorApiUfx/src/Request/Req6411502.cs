/*
 * Describes a futures trade query for function 6411502 and writes it into a T2 packer. InitParams
 * declares fifteen fields, then appends fifteen values in the same order. These are the operator,
 * account and password fields, RoleType and UserToken, then the filters ExchangeType, FutuCode,
 * SortDirection, RequestNum and PositionStr. Pwd encodes Password as InitParams reads it, so
 * Password must be assigned first.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    //期货成交查询
    public class Req6411502:IApiReq
    {
        /// <summary>
        /// Empty, so properties hold their type defaults until set, and those defaults are what get
        /// packed.
        /// </summary>
        public Req6411502()
		{
        }

        public int FunctionID { get { return 6411502; } }

        /// <summary>
        /// Schema first, then values, in one shared order; a field added or moved in one list has
        /// to be matched in the other at the same position.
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
            // Declared as TYPE_RAW to carry the byte array that Pwd returns.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            // Here the char after password is role_type, not password_type; per the RoleType
            // comment, '1' is investor and '2' is operator.
            packer.AddField("role_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // request_num is an int taken from RequestNum; if left unset it goes out as 0.
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddValue( OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Pwd runs PwdString2Byte and Crypto.EncodeExCSharp over Password on every read.
            packer.AddValue(Pwd);
            packer.AddValue(RoleType);
            packer.AddValue(UserToken);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(SortDirection);
            packer.AddValue(RequestNum);
            // PositionStr is the 15th and last value, matching position_str.
            packer.AddValue(PositionStr);
        }
        /// <summary>
        /// Caller-set; it is not written into the packer.
        /// </summary>
        public int RequestID { get; set; }

        /* 操作营业部代码 */
        public int OpBranchNo{ get;set;}

        /* 委托方式 */
        public char OpEntrustWay{ get;set;}

        /* 站点地址 */
        public string OpStation{ get;set;}

        /* 操作员代码 */
        public string OperatorNo{ get;set;}

        /* 1-投资者 2-操作员 */
        public char RoleType{ get;set;}

        /* 交易密码 */
        public string Password{ get;set;}

        /* 交易密码,满足T2标准要求 */
        public byte[] Pwd{ get{ return Crypto.EncodeExCSharp(Password.PwdString2Byte()); }}

        /* 操作(确认)密码 */
        public char PasswordType{ get;set;}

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

        /* 排序方向 */
        public char SortDirection{ get;set;}

        /* 请求个数 */
        public int RequestNum{ get;set;}

        /* 定位串 */
        public string PositionStr{ get;set;}

        /* 成交编号 */
        public int EntrustNo{ get;set;}

        /* 查询模式 */
        public char QueryMode{ get;set;}

        /* 期货产品类型 */
        public char FutuProductType{ get;set;}
    }
}
