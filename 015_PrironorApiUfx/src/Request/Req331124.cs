/*
 * Packs the request for function 331124 with nine fields: operator and branch, client and account,
 * the encoded password, then user_token and password_type. Callers set the properties and then
 * call InitParams, which declares every field before adding any value.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;

using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    public class Req331124 : IApiReq
    {
        public int RequestID { get; set; }
		public int OpBranchNo { get; set; }	//操作分支机构-分支机构代码
		public char OpEntrustWay { get; set; }	//委托方式-委托方式
		public string OpStation { get; set; }	//站点地址-站点地址
		public int BranchNo { get; set; }	//分支机构-分支机构代码
        public string ClientId { get; set; }	//客户代码-客户代码
        public string FundAccount { get; set; }	//交易账户-交易账户
		public string UserToken { get; set; }	//通讯令牌-通讯令牌
		public char PasswordType	{ get; set; } //密码类型-密码类型
		public string Password { get; set; }	//交易密码-交易密码

		/// <summary>
		/// Returns freshly encoded bytes from Password on each access, using PwdString2Byte
		/// followed by EncodeExCSharp.
		/// </summary>
		public byte[] Pwd
		{
			get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
		}
		public Req331124(){
		}
		///<summary>
		///功能号: 331124
		///</summary>
		public int FunctionID { get { return 331124; } }
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// The AddValue calls below must keep this exact order, since values carry no field
			// name.
			packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("client_id",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("fund_account",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("password",T2PackerFieldType.TYPE_RAW,16000000,4);
			packer.AddField("user_token",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("password_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			packer.AddValue(Pwd);
			// In this request user_token comes before password_type. In 331150 and 331153 the two
			// come in the opposite order, so the layouts are not interchangeable.
			packer.AddValue(UserToken);
			packer.AddValue(PasswordType);
		}
	}
}
