/*
 * Describes request 8020012 and packs it into a T2 packer as one record of 25 fields, the largest
 * layout among these requests. InitParams declares all 25 names and types, then adds the 25 values
 * in the same sequence, so each value is paired with a name by position alone. The first four
 * fields (operator branch, entrust way, station, operator) open every request in this folder. Here
 * operator_kind comes before password, which the identity fields of the other requests do not do.
 * Properties left unset are still packed, as 0 for ints, '\0' for chars and null for strings.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
	public class Req8020012 : IApiReq
	{
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 账单-委托查询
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
        /// 操作类型--UF2
        /// （委托查询不使用）
        /// </summary>
        public char OperatorKind { get; set; } 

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
        /// 市场
        /// 为空时查　
        /// </summary>
        public string ExchangeType { get; set; } 

        /// <summary>
        /// 合约
        /// 为空时查
        /// </summary>
        public string FutuCode { get; set; } 

        /// <summary>
        /// 委托状态-单字符
        /// </summary>
        public string EnEntrustStatus { get; set; } 

        /// <summary>
        /// 排序方向
        /// U-正序 D-逆序
        /// </summary>
        public char SortDirection { get; set; } 

        /// <summary>
        /// 交易所委托号
        /// 详细查时使用
        /// </summary>
        public int EntrustNo { get; set; } 

        /// <summary>
        /// 委托类型 
        /// </summary>
        public char EntrustType { get; set; } 

        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; } 

        /// <summary>
        /// 请求位置 
        /// </summary>
        public string PositionStr { get; set; } 

        /// <summary>
        /// 服务器节点 
        /// </summary>
        public int DirectNo { get; set; } 

        /// <summary>
        /// 钩子编码－做ＵＬＦ插件时可能会用到 
        /// </summary>
        public string ArbitCode { get; set; } 

        /// <summary>
        /// 套保类型 
        /// </summary>
        public char WeaveType { get; set; } 

        /// <summary>
        /// 数据获取方式-retrans_type.gy
        /// </summary>
        public char RetransType { get; set; } 

        /// <summary>
        /// 正式账户交易所委托编号 
        /// </summary>
        public int EntrustSerialNo { get; set; } 

        /// <summary>
        /// 套利代码 
        /// </summary>
        public string PtcombiNo { get; set; } 

        /// <summary>
        /// 交易日 
        /// </summary>
        public int InitDate { get; set; } 

        /// <summary>
        /// 交易密码
        /// </summary>
        public byte[] Pwd
        {
            // Derived on every read by converting Password with Tool.PwdString2Byte and passing
            // the result through Crypto.EncodeExCSharp. The encoded bytes are what reach the
            // packer.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }

		public int FunctionID {
			get {
                // The function number identifies which service the packed record is meant for; the
                // field layout below belongs to this number.
                return 8020012;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Fields up to trader_id carry operator and account identity. Everything from
            // exchange_type onward carries the query-specific values, ending with init_date.
            packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("op_station",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("operator_no",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("operator_kind",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            // Declared TYPE_RAW because the value added at this position is the byte array from
            // Pwd, not the Password string.
            packer.AddField("password",T2PackerFieldType.TYPE_RAW, 16000000,4);
            packer.AddField("user_token",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("branch_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("trader_account",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("trader_id",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("exchange_type",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("futu_code",T2PackerFieldType.TYPE_STRING, 16000000,4);
            // Declared TYPE_STRING to match EnEntrustStatus, which is a string property even
            // though its neighbours sort_direction and entrust_type are chars.
            packer.AddField("en_entrust_status",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("sort_direction",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            // entrust_no, request_num, direct_no, entrust_serial_no and init_date are the int
            // fields of this record. When the caller does not set them, each is sent as 0.
            packer.AddField("entrust_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("entrust_type",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("request_num",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("position_str",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("direct_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("arbit_code",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("weave_type",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("retrans_type",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("entrust_serial_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("ptcombi_no",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("init_date",T2PackerFieldType.TYPE_INT, 16000000,4);
            // The value list mirrors the 25 AddField calls one for one. A maintainer changing the
            // layout must edit both blocks together and keep the same order.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            packer.AddValue(OperatorKind);
            // Pwd is evaluated here, at packing time, so the encoding uses whatever Password holds
            // at the moment InitParams runs.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(BranchNo);
            packer.AddValue(TraderAccount);
            packer.AddValue(TraderId);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(EnEntrustStatus);
            packer.AddValue(SortDirection);
            packer.AddValue(EntrustNo);
            packer.AddValue(EntrustType);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
            packer.AddValue(DirectNo);
            packer.AddValue(ArbitCode);
            packer.AddValue(WeaveType);
            packer.AddValue(RetransType);
            packer.AddValue(EntrustSerialNo);
            packer.AddValue(PtcombiNo);
            // Last value, pairing with init_date, which is the last declared field. Nothing may
            // follow one list without also following the other.
            packer.AddValue(InitDate);
        }
	}
}
