/*
 * Packs the request for function 331101, which carries both the current password and a new one.
 * Each is encoded separately and sent as a raw field. The operator, branch, client and account
 * fields come first, then the current password and its type, then the token, with the new password
 * last. Both encoded values are derived at the moment InitParams reads them.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;

using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    public class Req331101 : IApiReq
    {
        public int RequestID { get; set; }
		public int OpBranchNo { get; set; }	//操作分支机构-分支机构代码
		public char OpEntrustWay { get; set; }	//委托方式-委托方式
		public string OpStation { get; set; }	//站点地址-站点地址
		public int BranchNo { get; set; }	//分支机构-分支机构代码
        public string ClientID { get; set; }	//客户代码-客户代码
        public string FundAccount { get; set; }	//交易账户-交易账户
		public string Password { get; set; }	//交易密码-交易密码
		public char PasswordType { get; set; }	//密码类型-密码类型
		public string UserToken { get; set; }	//通讯令牌-通讯令牌
		public string NewPassword { get; set; }	//新密码-新密码

		/// <summary>
		/// Encodes the current Password through PwdString2Byte and EncodeExCSharp on every read.
		/// </summary>
		public byte[] Pwd
		{
			get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
		}

		/// <summary>
		/// Derived from NewPassword exactly as Pwd is derived from Password, through PwdString2Byte
		/// and then EncodeExCSharp, and recomputed on every read.
		/// </summary>
		public byte[] NewPwd
		{
			get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(NewPassword));
            }
		}
		public Req331101(){
		}
		///<summary>
		///功能号: 331101
		///</summary>
		public int FunctionID { get { return 331101; } }
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Ten fields are declared and then valued in the same sequence. A value's position
			// alone decides which field it fills.
			packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("client_id",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("fund_account",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("password",T2PackerFieldType.TYPE_RAW,16000000,4);
			packer.AddField("password_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("user_token",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("new_password",T2PackerFieldType.TYPE_RAW,16000000,4);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientID);
			packer.AddValue(FundAccount);
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			// NewPwd fills new_password, the tenth and last field.
			packer.AddValue(NewPwd);
		}
	}
}
