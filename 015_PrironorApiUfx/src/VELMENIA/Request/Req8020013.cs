/*
 * Describes request 8020013 and packs it as one record of 18 fields into a T2 packer. It uses the
 * same scheme as the other requests: declare every name and type, then add the values in identical
 * order. Its identity fields match Req8020012's, including operator_kind placed before password.
 * The query part is shorter. It keeps exchange_type, futu_code, sort_direction, request_num,
 * position_str, retrans_type and ptcombi_no, and adds business_serial_no, which Req8020012 lacks.
 * It drops the status, entrust number, entrust type, node, hook, weave and date fields.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
	public class Req8020013 : IApiReq
	{
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 账单－成交查询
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
        /// （成交查询不使用）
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
        /// 为空时查询　
        /// </summary>
        public string ExchangeType { get; set; } 

        /// <summary>
        /// 合约
        /// 为空时查
        /// </summary>
        public string FutuCode { get; set; } 

        /// <summary>
        /// 排序方向
        /// U-正序
        /// D-逆序
        /// </summary>
        public char SortDirection { get; set; } 

        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; } 

        /// <summary>
        /// 请求位置 
        /// </summary>
        public string PositionStr { get; set; } 

        /// <summary>
        /// 数据获取方式－gy
        /// </summary>
        public char RetransType { get; set; } 

        /// <summary>
        /// 开始流水号
        /// </summary>
        public int BusinessSerialNo { get; set; } 

        /// <summary>
        /// 套利代码 
        /// </summary>
        public string PtcombiNo { get; set; } 

        /// <summary>
        /// 交易密码
        /// </summary>
        public byte[] Pwd
        {
            // Built afresh from Password on each access through Tool.PwdString2Byte and
            // Crypto.EncodeExCSharp. Only this encoded form is packed.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }

		public int FunctionID {
			get {
                // Constant function number, and the only thing InitParams does not pack. The
                // packer receives field data alone.
                return 8020013;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // All 18 declarations pass the same two trailing arguments. Only the name and the type
            // change from line to line.
            packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("op_station",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("operator_no",T2PackerFieldType.TYPE_STRING, 16000000,4);
            // operator_kind is declared and packed even though the property's own comment says
            // this query does not use it. An unset value is sent as '\0'.
            packer.AddField("operator_kind",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("password",T2PackerFieldType.TYPE_RAW, 16000000,4);
            packer.AddField("user_token",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("branch_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("trader_account",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("trader_id",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("exchange_type",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("futu_code",T2PackerFieldType.TYPE_STRING, 16000000,4);
            // From here the fields are query parameters: sort_direction (char), request_num (int),
            // position_str (string), retrans_type (char), business_serial_no (int) and ptcombi_no
            // (string). Each type matches its property's type.
            packer.AddField("sort_direction",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("request_num",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("position_str",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("retrans_type",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            // business_serial_no is the one field that appears in this request and in no other
            // request of this folder.
            packer.AddField("business_serial_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("ptcombi_no",T2PackerFieldType.TYPE_STRING, 16000000,4);
            // Values are added in the order of the declarations above. Because the pairing is
            // purely positional, swapping two AddValue lines would send each value under the
            // other's name.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            packer.AddValue(OperatorKind);
            // Sixth value, pairing with password, which is the sixth declared field. The byte
            // array comes from Pwd and is encoded at this moment.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(BranchNo);
            packer.AddValue(TraderAccount);
            packer.AddValue(TraderId);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(SortDirection);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
            packer.AddValue(RetransType);
            packer.AddValue(BusinessSerialNo);
            // ptcombi_no closes both lists.
            packer.AddValue(PtcombiNo);
        }
	}
}
