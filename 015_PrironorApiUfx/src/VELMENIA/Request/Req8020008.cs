/*
 * Packs the parameters of UFX function 8020008, the widest request in this set with twenty-seven
 * fields. After the common login block (operator, branch, password type, encoded password, user
 * token) it adds account filters, a row count, sorting, operator level, arbitrage and order
 * identifiers, the contract code, a multi-valued order-status filter, the exchange, a date range
 * and PositionStr. InitParams declares all of them on the packer, then appends their values in the
 * same order. The password goes in as the byte array from Pwd.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
	/// <summary>
	/// Ufx MTRM服务 请求
	/// </summary>
    public class Req8020008 : IApiReq
    {
		#region IApiReq 成员
		/// <summary>
		/// 请求ID
		/// </summary>
		public int RequestID { get; set; }
		#endregion

        #region Request字段
        /// <summary>
        /// 操作机构代码
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 机构代码
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 密码类别
        /// 01-交易密码
        /// 02-快捷密钥
        /// 03-查询密码
        /// 215-全息交易密码
        /// 216-全息查询密码
        /// </summary>
        public char PasswordType { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 资金账户
        /// </summary>
        public string TraderAccount { get; set; }
        /// <summary>
        /// 交易用户
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; }
        /// <summary>
        /// 排序方式
        /// </summary>
        public char WeaveType { get; set; }
        /// <summary>
        /// 排序方向
        /// </summary>
        public char SortDirection { get; set; }
        /// <summary>
        /// 操作员级别
        /// 0－客户1-操作员2-管理员
        /// </summary>
        public char OperatorKind { get; set; }
        /// <summary>
        /// 套利代码
        /// </summary>
        public string ArbitCode { get; set; }
        /// <summary>
        /// 委托号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 支持多方向
        /// </summary>
        public int DirectNo { get; set; }
        /// <summary>
        /// 成交序号
        /// </summary>
        public int EntrustSerialNo { get; set; }
        /// <summary>
        /// 组合合约号
        /// </summary>
        public string PtcombiNo { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 委托状态多值
        /// </summary>
        public string EnEntrustStatus { get; set; }
        /// <summary>
        /// 委托类别
        /// </summary>
        public char EntrustType { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public int BeginDate { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public int EndDate { get; set; }
        /// <summary>
        /// 查询可用持仓情况标志
        /// </summary>
        public string PositionStr { get; set; }
        #endregion
        /// <summary>
        /// 加密后密码
        /// </summary>
        public byte[] Pwd
        {
            // Evaluated each time it is read, so the encoded bytes follow the current Password.
            // InitParams reads it once, at the password slot.
            get
            {
                // Turns the text password into bytes via Tool.PwdString2Byte, then runs
                // Crypto.EncodeExCSharp on those bytes. The result is what the raw password field
                // carries.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }
        /// <summary>
        /// 功能号
        /// </summary>
		public int FunctionID
		{
			get
			{
				// Function number for this request, reported through IApiReq rather than packed as
				// a field.
				return 8020008;
			}
		}
        /// <summary>
        /// 初始化UFX请求参数
        /// </summary>
        /// <param name="packer"></param>
        public void InitParams(IT2Packer packer,IT2DataHandler t2 =null)
        {
            // There are twenty-seven declarations, all with the same trailing size arguments. Each
            // declared type follows the C# type of its property, for example TYPE_CHAR for
            // WeaveType and SortDirection and TYPE_INT for the numeric identifiers.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("weave_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// OperatorKind is a char, so the levels listed in its summary are set as the
			// characters '0', '1' and '2', not as integers.
			packer.AddField("operator_kind", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("direct_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("entrust_serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// EnEntrustStatus is a single string field. Whatever several statuses it holds are
			// passed through as one value, with no splitting or checking here.
			packer.AddField("en_entrust_status", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("begin_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("end_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            

			// Values are appended in declaration order, one per field, and the positions must stay
			// aligned. For example, RequestNum is the twelfth field and also the twelfth value, so
			// inserting a field means inserting its value at the same index.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			packer.AddValue(PasswordType);
			// The encoded byte array from Pwd fills the TYPE_RAW password slot. Password itself is
			// not appended.
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(TraderAccount);
			packer.AddValue(TraderId);
			packer.AddValue(ProdAccount);
			packer.AddValue(RequestNum);
			packer.AddValue(WeaveType);
			packer.AddValue(SortDirection);
			packer.AddValue(OperatorKind);
			packer.AddValue(ArbitCode);
			packer.AddValue(EntrustNo);
			packer.AddValue(DirectNo);
			packer.AddValue(EntrustSerialNo);
			packer.AddValue(PtcombiNo);
			packer.AddValue(FutuCode);
			packer.AddValue(EnEntrustStatus);
			packer.AddValue(EntrustType);
			packer.AddValue(ExchangeType);
			// BeginDate and EndDate are plain ints. No range or ordering check is made before they
			// are packed.
			packer.AddValue(BeginDate);
			packer.AddValue(EndDate);
			packer.AddValue(PositionStr);
			
        }
  
    }
}
