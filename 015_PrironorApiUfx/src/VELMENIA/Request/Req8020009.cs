/*
 * Packs the parameters of UFX function 8020009 in twenty-one fields. It keeps the login block and
 * account filters of the 8020008 request but drops the sort type, arbitrage, order and status
 * filters, and it adds a business serial number. InitParams declares the fields on the packer and
 * appends the property values in the same order, with the password taken as the encoded bytes from
 * Pwd.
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
    public class Req8020009 : IApiReq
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
        /// 排序方向
        /// </summary>
        public char SortDirection { get; set; }
        /// <summary>
        /// 操作员级别
        /// 0－客户1-操作员2-管理员
        /// </summary>
        public char OperatorKind { get; set; }
        /// <summary>
        /// 业务标识号
        /// </summary>
        public int BusinessSerialNo { get; set; }
        /// <summary>
        /// 组合合约号
        /// </summary>
        public string PtcombiNo { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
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
            // Not cached: each read converts Password to bytes and encodes them again, so the
            // packed value follows the property as it is at packing time.
            get
            {
                // Tool.PwdString2Byte turns the text into bytes and Crypto.EncodeExCSharp then
                // encodes them, applied in that order.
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
				// Function number exposed through IApiReq. It is not among the packed fields.
				return 8020009;
			}
		}
        /// <summary>
        /// 初始化UFX请求参数
        /// </summary>
        /// <param name="packer"></param>
        public void InitParams(IT2Packer packer,IT2DataHandler t2 =null)
        {
            // Each declaration names the wire field and a type that matches its property. The two
            // trailing size arguments are the same for all twenty-one fields.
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
			packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("operator_kind", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// BusinessSerialNo is declared TYPE_INT and sits between operator_kind and ptcombi_no.
			// Its value must be appended at the same position below.
			packer.AddField("business_serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("begin_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("end_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            

			// Appended one for one in declaration order. For instance, BusinessSerialNo is
			// fifteenth in both lists.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			packer.AddValue(PasswordType);
			// The TYPE_RAW password slot gets the encoded byte array from Pwd, not the Password
			// string.
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(TraderAccount);
			packer.AddValue(TraderId);
			packer.AddValue(ProdAccount);
			packer.AddValue(RequestNum);
			packer.AddValue(SortDirection);
			packer.AddValue(OperatorKind);
			packer.AddValue(BusinessSerialNo);
			packer.AddValue(PtcombiNo);
			packer.AddValue(FutuCode);
			packer.AddValue(ExchangeType);
			packer.AddValue(BeginDate);
			packer.AddValue(EndDate);
			// PositionStr is last in both lists, so any field added after it must also be appended
			// after it.
			packer.AddValue(PositionStr);
			
        }
  
    }
}
