/*
 * Packs the request for function 331100. Unlike the 3308xx requests it sends no user_token. It
 * identifies the account through account_content, content_type and input_content, sent alongside
 * password_type, the auth_product_type, auth_key and auth_bind_station fields, and the encoded
 * password. InitParams declares thirteen fields and then adds thirteen values in the same order,
 * which differs from the order of the properties in the class.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;

using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    public class Req331100 : IApiReq
    {
        public int RequestID { get; set; }
		public int OpBranchNo { get; set; }	//操作分支机构-分支机构代码
		public char OpEntrustWay { get; set; }	//委托方式-委托方式
		public string OpStation { get; set; }	//站点地址-站点地址
		public int BranchNo { get; set; }	//分支机构-分支机构代码
        public char InputContent { get; set; }	//输入内容-输入内容
		public char PasswordType { get; set; }	//密码类型-密码类型
		public string AuthKey { get; set; }	//认证密钥
		public string AuthBindStation { get; set; }	//认证绑定站点
		public char AuthProductType	{ get; set; } //认证的产品类型 - 认证的产品类型
        public string ContentType { get; set; }	//账户内容类别-账户内容类别
        public string AssetProp { get; set; }	//资产属性
		public string AccountContent { get; set; }	//账户内容
		public string Password { get; set; }	//密码
		public string ServerKey { get; set; }	//密匙串

		/// <summary>
		/// Computed on each access by passing Password through PwdString2Byte and then
		/// EncodeExCSharp; it is packed as the fifth, raw field.
		/// </summary>
		public byte[] Pwd
		{
			get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
		}
		public Req331100(){
		}
		///<summary>
		///功能号: 331100
		///</summary>
		public int FunctionID { get { return 331100; } }
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Here the password is the fifth field, right after branch_no rather than after the
			// account fields. The value list below follows this order, not the property order.
			packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("password",T2PackerFieldType.TYPE_RAW,16000000,4);
			packer.AddField("password_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("input_content",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("account_content",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("content_type",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("auth_product_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("auth_key",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("auth_bind_station",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("asset_prop",T2PackerFieldType.TYPE_CHAR,16000000,4);
			// Each AddValue pairs with the AddField at the same position, so this list must be
			// reordered together with the one above.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(InputContent);
			packer.AddValue(AccountContent);
			packer.AddValue(ContentType);
			packer.AddValue(AuthProductType);
			packer.AddValue(AuthKey);
			packer.AddValue(AuthBindStation);
			packer.AddValue(AssetProp);
		}
	}
}
