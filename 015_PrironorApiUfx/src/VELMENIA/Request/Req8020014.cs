/*
 * Describes request 8020014 and packs it into a T2 packer as one record of 18 fields. InitParams
 * lists the names and types, then the values in the same sequence. It differs from Req8020012 and
 * Req8020013 in where operator_kind sits: here it follows trader_id, after the password. The
 * request-specific part adds entrust_bs, query_mode and hedge_flag (all chars) alongside
 * exchange_type, futu_code, sort_direction, request_num and position_str. Several of these carry
 * comments saying the query ignores them, but they are packed anyway, as '\0' when unset.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
	public class Req8020014 : IApiReq
	{
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 查询可申报
        /// </summary>
        public int OpBranchNo { get; set; } 

        /// <summary>
        /// 委托方式 
        /// </summary>
        public char OpEntrustWay { get; set; } 

        /// <summary>
        /// 站点地址 
        /// </summary>
        public string OpStation { get; set; } 

        /// <summary>
        /// 操作员 
        /// </summary>
        public string OperatorNo { get; set; } 

        /// <summary>
        /// 交易密码
        /// </summary>
        public string Password { get; set; } 

        /// <summary>
        /// 会话号 
        /// </summary>
        public string UserToken { get; set; } 

        /// <summary>
        /// 营业部代码 
        /// </summary>
        public int BranchNo { get; set; } 

        /// <summary>
        /// 客户号 
        /// </summary>
        public string TraderAccount { get; set; } 

        /// <summary>
        /// 机构资金账户（交易账户） 
        /// </summary>
        public string TraderId { get; set; } 

        /// <summary>
        /// 操作类型--UF2
        /// 查询可申报不使用
        /// </summary>
        public char OperatorKind { get; set; } 

        /// <summary>
        /// 交易所类型 
        /// </summary>
        public string ExchangeType { get; set; } 

        /// <summary>
        /// 合约代码 
        /// </summary>
        public string FutuCode { get; set; } 

        /// <summary>
        /// 买卖方向
        /// 查询不使用
        /// </summary>
        public char EntrustBs { get; set; } 

        /// <summary>
        /// 排序方向
        /// 查询不使用
        /// </summary>
        public char SortDirection { get; set; } 

        /// <summary>
        /// 查询方式 
        /// </summary>
        public char QueryMode { get; set; } 

        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; } 

        /// <summary>
        /// 期货投机保值标志
        /// 下单使用，查询不使用
        /// </summary>
        public char HedgeFlag { get; set; } 

        /// <summary>
        /// 请求位置 
        /// </summary>
        public string PositionStr { get; set; } 

        /// <summary>
        /// 交易密码
        /// </summary>
        public byte[] Pwd
        {
            // Read once by InitParams. The getter re-runs Tool.PwdString2Byte and
            // Crypto.EncodeExCSharp on Password each time it is read.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }

		public int FunctionID {
			get {
                // Function number for this layout. It must stay paired with the 18-field sequence
                // below.
                return 8020014;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Identity fields come first, in the order operator branch, entrust way, station,
            // operator, password, token, branch, account, trader id, operator kind.
            packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("op_station",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("operator_no",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("password",T2PackerFieldType.TYPE_RAW, 16000000,4);
            packer.AddField("user_token",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("branch_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("trader_account",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("trader_id",T2PackerFieldType.TYPE_STRING, 16000000,4);
            // operator_kind is declared tenth here, unlike Req8020012 and Req8020013 where it
            // comes fifth. The matching AddValue must stay tenth as well.
            packer.AddField("operator_kind",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("exchange_type",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("futu_code",T2PackerFieldType.TYPE_STRING, 16000000,4);
            // entrust_bs, sort_direction, query_mode and hedge_flag are all TYPE_CHAR and take
            // char properties. request_num between them is the only int after branch_no.
            packer.AddField("entrust_bs",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("sort_direction",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("query_mode",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("request_num",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("hedge_flag",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("position_str",T2PackerFieldType.TYPE_STRING, 16000000,4);
            // The value list follows the declaration order one to one, and each AddValue call
            // chooses its overload from the property type. Changing a property's C# type therefore
            // also means changing the matching TYPE_ constant.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(BranchNo);
            packer.AddValue(TraderAccount);
            packer.AddValue(TraderId);
            // Tenth value, matching the tenth declaration, operator_kind.
            packer.AddValue(OperatorKind);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(SortDirection);
            packer.AddValue(QueryMode);
            packer.AddValue(RequestNum);
            // hedge_flag is packed even though its comment says the query does not use it. It is
            // sent as '\0' when the caller leaves it unset.
            packer.AddValue(HedgeFlag);
            // position_str is last in both lists.
            packer.AddValue(PositionStr);
        }
	}
}
