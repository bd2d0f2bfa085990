/*
 * Packs the parameters of UFX function 8020006 into a T2 packer. The caller sets the public
 * properties, then InitParams declares fourteen fields on the packer by wire name and type and
 * appends one value per field in the same order. Password itself is not appended. The Pwd property
 * turns it into bytes and encodes them each time it is read, and that byte array fills the raw
 * password field. RequestID belongs to the IApiReq contract and is not written into the packer.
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
    public class Req8020006 : IApiReq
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
        /// 开始日期
        /// </summary>
        public int BeginDate { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public int EndDate { get; set; }
        /// <summary>
        /// 货币类别
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 合计查询标志
        /// </summary>
        public char TotalType { get; set; }
        /// <summary>
        /// 语言类型
        /// </summary>
        public string LanguageType { get; set; }
        #endregion

        /// <summary>
        /// 加密后密码
        /// </summary>
        public byte[] Pwd
        {
            // Computed on every read rather than stored, so the bytes match Password at the moment
            // InitParams reads this property. Changing Password afterwards does not alter a
            // request that is already packed.
            get
            {
                // Two steps in this order: Tool.PwdString2Byte converts the text password into
                // bytes, then Crypto.EncodeExCSharp encodes those bytes for the raw password
                // field.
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
				// Fixed number reported through IApiReq.FunctionID. Each request class in this set
				// returns its own number.
				return 8020006;
			}
		}
        /// <summary>
        /// 初始化UFX请求参数
        /// </summary>
        /// <param name="packer"></param>
        public void InitParams(IT2Packer packer,IT2DataHandler t2 =null)
        {
            // The declarations come first and fix the field layout. Every field gets the same two
            // trailing size arguments, and each declared type agrees with the C# type of the value
            // appended for it later (int, char, string or raw bytes).
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// Declared TYPE_RAW because the value supplied for it is the encoded byte array from
			// Pwd, not the Password string.
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("begin_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("end_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("total_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("language_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            

			// Values are appended in exactly the order of the declarations above, one per field. A
			// field added, removed or moved in one list has to be changed at the same position in
			// the other.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			packer.AddValue(PasswordType);
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(TraderAccount);
			packer.AddValue(BeginDate);
			packer.AddValue(EndDate);
			packer.AddValue(MoneyType);
			packer.AddValue(TotalType);
			packer.AddValue(LanguageType);
			
        }
  
    }
}
