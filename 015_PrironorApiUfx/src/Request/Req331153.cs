/*
 * Packs the request for function 331153 with nine fields, in this order: operator and branch,
 * client and account, the encoded password, password_type and user_token. Its layout is the 331150
 * layout without query_mode.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;

using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    public class Req331153 : IApiReq
    {
        public int RequestID { get; set; }
		public int OpBranchNo { get; set; }	//操作分支机构-分支机构代码
		public char OpEntrustWay { get; set; }	//委托方式-委托方式
		public string OpStation { get; set; }	//站点地址-站点地址
		public int BranchNo { get; set; }	//分支机构-分支机构代码
        public string ClientId { get; set; }	//客户代码-客户代码
        public string FundAccount { get; set; }	//交易账户-交易账户
		public string Password { get; set; }	//交易密码-交易密码
		public char PasswordType	{ get; set; } //密码类型-密码类型
		public string UserToken { get; set; }	//通讯令牌-通讯令牌

		/// <summary>
		/// Built on demand from Password through PwdString2Byte and EncodeExCSharp, with nothing
		/// kept between reads.
		/// </summary>
		public byte[] Pwd
		{
			get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
		}
		public Req331153(){
		}
		///<summary>
		///功能号: 331153
		///</summary>
		public int FunctionID { get { return 331153; } }
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Field declarations precede all values, and the values must follow the same order
			// because they are matched to fields only by position.
			packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("client_id",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("fund_account",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("password",T2PackerFieldType.TYPE_RAW,16000000,4);
			packer.AddField("password_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("user_token",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			// Pwd is evaluated here, at pack time, so the encoded password is whatever Password
			// holds at this call.
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
		}
	}
}
