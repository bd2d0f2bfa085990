/*
 * Packs the parameters of UFX function 8020007, a shorter form of the same layout. Its nine fields
 * cover the operator, branch, password, user token and trading account, with no date range,
 * currency or language fields. InitParams declares the fields on the packer, then appends the
 * matching values in the same order, taking the encoded password from Pwd.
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
    public class Req8020007 : IApiReq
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
        #endregion
        /// <summary>
        /// 加密后密码
        /// </summary>
        public byte[] Pwd
        {
            // Re-encodes Password on every read: Tool.PwdString2Byte converts it to bytes, then
            // Crypto.EncodeExCSharp encodes them.
            get
            {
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
				// Constant function number returned through IApiReq. It is not written into the
				// packed fields.
				return 8020007;
			}
		}
        /// <summary>
        /// 初始化UFX请求参数
        /// </summary>
        /// <param name="packer"></param>
        public void InitParams(IT2Packer packer,IT2DataHandler t2 =null)
        {
            // All nine declarations share the same two trailing size arguments. Only the name and
            // type differ.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// Raw type because Pwd supplies a byte array for this slot.
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            

			// The nine values follow the declaration order one for one. TraderAccount is last, so
			// any new field goes after it in both lists to keep the pairing intact.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			packer.AddValue(PasswordType);
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(TraderAccount);
			
        }
  
    }
}
