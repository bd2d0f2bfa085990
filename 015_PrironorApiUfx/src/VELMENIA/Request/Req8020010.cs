/*
 * Packs the parameters of UFX function 8020010 into eleven fields: the common login block, the
 * trading user, a row count and PositionStr. It has no trading account, product account or date
 * range. InitParams declares the fields on the packer, then appends the property values in
 * matching order, using the encoded bytes from Pwd for the password.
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
    public class Req8020010 : IApiReq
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
        /// 交易用户
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; }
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
            // Recomputed on each read from the current Password.
            get
            {
                // Converts the text with Tool.PwdString2Byte, then encodes the bytes with
                // Crypto.EncodeExCSharp for the raw password field.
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
				// Function number returned through IApiReq, kept apart from the packed fields.
				return 8020010;
			}
		}
        /// <summary>
        /// 初始化UFX请求参数
        /// </summary>
        /// <param name="packer"></param>
        public void InitParams(IT2Packer packer,IT2DataHandler t2 =null)
        {
            // The eleven declarations fix the names and types, and all use the same trailing size
            // arguments.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// RequestNum is an int and is packed as given. Zero or negative values are not
			// rejected here.
			packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            

			// One value per declared field, in the same order. TraderId follows UserToken directly
			// because this request has no trader_account field.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			packer.AddValue(PasswordType);
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(TraderId);
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
			
        }
  
    }
}
