/*
 * Describes a futures account funds query for function 6411500 and writes it into a T2 packer.
 * InitParams declares nine fields and then appends nine values in the same order: operator branch,
 * entrust way, station, branch, trade unit, operator, encoded password, user token, and the
 * currency from MoneyType. Pwd encodes Password at the moment InitParams reads it, so Password
 * must be assigned first.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    //期货账户资金查询
    public class Req6411500:IApiReq
    {
        /// <summary>
        /// Empty, so every property keeps its type default until set, and unset ones are packed as
        /// those defaults.
        /// </summary>
        public Req6411500()
		{
        }

        public int FunctionID { get { return 6411500; } }

        public void InitParams(IT2Packer packer,IT2DataHandler t2=null)
        {
            // The field declarations and the AddValue calls share one order, nine of each; keep
            // them in step when editing either list.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW field, filled with the byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // money_type is the last field and the only one after user_token; it is filled from
            // MoneyType.
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddValue( OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(MoneyType);
        }
        /// <summary>
        /// Caller-set; InitParams does not write it into the packer.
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

        /* 操作员密钥 */
        public string UserToken{ get;set;}

        /* 财务账户所属营业部代码 */
        public int BranchNo{ get;set;}

        /* 账户代码 */
        public string PtinvestAccount{ get;set;}

        /* 交易单元 */
        public string TradeUnit{ get;set;}

        /* 币种 */
        public string MoneyType{ get;set;}

        /* 交易所类型 */
        public string ExchangeType{ get;set;}

        /* 交易所代码 */
        public string FutuCode{ get;set;}

        /* 委托方向 */
        public char EntrustBs{ get;set;}

        /* 排序方向 */
        public char SortDirection{ get;set;}

        /* 查询模式 */
        public char QueryMode{ get;set;}

        /* 请求个数 */
        public int RequestNum{ get;set;}

        /* 套期保值标识 */
        public char HedgeFlag{ get;set;}

        /* 期货产品类型 */
        public char FutuProductType{ get;set;}

        /* 定位串 */
        public string PositionStr{ get;set;}

        /* 交易密码 */
        public string Password{ get;set;}

        /* 交易密码,满足T2标准要求 */
        public byte[] Pwd{ get{ return Crypto.EncodeExCSharp(Password.PwdString2Byte()); }}
    }
}
