/*
 * Packs the request for function 331150. It sends the identity and account fields, the encoded
 * password with its password_type, the token, and a single-character query_mode that ends the
 * field list. Ten fields are declared and then given values in the same sequence.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;

using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    public class Req331150 : IApiReq
    {
        public int RequestID { get; set; }
		public int OpBranchNo { get; set; }	//操作分支机构-分支机构代码
		public char OpEntrustWay { get; set; }	//委托方式-委托方式
		public string OpStation { get; set; }	//站点地址-站点地址
		public int BranchNo { get; set; }	//分支机构-分支机构代码
        public string ClientId { get; set; }	//客户代码-客户代码
        public string FundAccount { get; set; }	//交易账号
		public char PasswordType	{ get; set; } //密码类型-密码类型
		public string UserToken { get; set; }	//通讯令牌-通讯令牌
		public char QueryMode	{ get; set; } //查询方式
		public string Password { get; set; }	//交易密码-交易密码

		/// <summary>
		/// Each read encodes the current Password through PwdString2Byte and EncodeExCSharp, and
		/// the bytes are packed as TYPE_RAW.
		/// </summary>
		public byte[] Pwd
		{
			get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
		}
		public Req331150(){
		}
		///<summary>
		///功能号: 331150
		///</summary>
		public int FunctionID { get { return 331150; } }
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// The layout is fixed here. The value calls below follow it position by position, so a
			// change to one list must be mirrored in the other.
			packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("client_id",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("fund_account",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("password",T2PackerFieldType.TYPE_RAW,16000000,4);
			packer.AddField("password_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("user_token",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("query_mode",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			// QueryMode is a char sent as TYPE_CHAR. It is the only field here beyond those that
			// 331153 also sends.
			packer.AddValue(QueryMode);
		}
	}
}
