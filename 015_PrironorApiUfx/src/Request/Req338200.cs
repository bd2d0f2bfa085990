/*
 * Holds the inputs of request 338200 and writes them into a T2 packer. The caller sets the
 * properties, then InitParams declares ten typed fields and appends one value for each, in the
 * same order. The password goes out as raw bytes taken from Pwd, which runs Password through
 * Tool.PwdString2Byte and Crypto.EncodeExCSharp each time it is read.
 */
using System;

namespace Prironor.Api.Ufx.Request
{
	public class Req338200 :T2Conn.IApiReq
	{

		public int RequestID { get; set; }

		/*
		 *操作分支机构
		 */
		public Int32 OpBranchNo { get; set; }

		/// <summary>
		/// Constant code for this request; no property changes it.
		/// </summary>
		public int FunctionID { get { return 338200; } }

		/*
		 *委托方式
		 *0=现场委托
		 *1=电话委托
		 *2=邮寄委托
		 *3=传真委托
		 *4=网上委托
		 *5=非交易委托
		 *8=HTTP
		 *9=其他
		 */
		public char OpEntrustWay { get; set; }

		/*
		 *委托站点
		 */
		public string OpStation { get; set; }

		/*
		 *产品账户
		 */
		public string PtinvestAccount { get; set; }

		/*
		 *分支机构
		 */
		public int BranchNo { get; set; }

		/*
		 *交易卡号
		 */
		public string FundAccount { get; set; }

		/*
		 *操作员
		 */
		public string OperatorNo { get; set; }

		/*
		 *密码类别
		 */
		public char PasswordType { get; set; }

		/*
		 *用户令牌
		 */
		public string UserToken { get; set; }

		/*
		 *交易品种
		 */
		public string ExchangeType { get; set; }

		/*
		 *商品代码
		 */
		public string FutuCode { get; set; }

		/*
		 *套保类型
		 */
		public char HedgeType { get; set; }

		/*
		 *交易密码
		 */
		public string Password { get; set; }

		/*
		 *交易密码
		 */
		public byte[] Pwd { get { return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password)); } }

		public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
		{
			// All fields are declared before any value is added, and the AddValue calls below
			// follow this order one for one. A new field therefore needs both calls, at matching
			// positions.
			packer.AddField("user_token", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("op_branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("fund_account", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			// Filled from ExchangeType, not from a property of the same name.
			packer.AddField("futu_exch_type", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("hedge_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddValue(UserToken);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(FundAccount);
			// Pwd, not Password, so the encoded bytes fill the raw password field.
			packer.AddValue(Pwd);
			packer.AddValue(ExchangeType);
			packer.AddValue(FutuCode);
			packer.AddValue(HedgeType);
		}
	}
}
