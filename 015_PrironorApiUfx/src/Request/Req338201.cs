/*
 * Holds the inputs of request 338201 and serialises them into a T2 packer through InitParams.
 * InitParams declares thirteen typed fields and then appends one value per field in the same
 * sequence. Beyond the fields Req338200 packs, it adds entrust_bs, futures_direction and a double
 * futu_entrust_price. The password is sent as the raw byte array that the Pwd getter builds from
 * Password.
 */
using System;

namespace Prironor.Api.Ufx.Request
{
	public class Req338201 :T2Conn.IApiReq
	{

		public int RequestID { get; set; }

		/*
		 *操作分支机构
		 */
		public Int32 OpBranchNo { get; set; }

		/// <summary>
		/// Fixed code for this request, returned regardless of the object's state.
		/// </summary>
		public int FunctionID { get { return 338201; } }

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
		 *买卖方向
		 *参考常量表
		 */
		public char EntrustBs { get; set; }

		/*
		 *开平方向
		 *参考常量表
		 */
		public char FuturesDirection { get; set; }

		/*
		 *套保类型
		 */
		public char HedgeType { get; set; }

		/*
		 *委托价格
		 */
		public double FutuEntrustPrice { get; set; }

		/*
		 *交易密码
		 */
		public string Password { get; set; }

		/*
		 *交易密码
		 */
		public byte[] Pwd { get { return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password)); } }

		/// <summary>
		/// Nothing here checks that the properties were filled. An unset char such as EntrustBs
		/// goes in as '\0', and an unset FutuEntrustPrice goes in as 0.0.
		/// </summary>
		public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
		{
			packer.AddField("user_token", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("op_branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("fund_account", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("futu_exch_type", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_bs", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("futures_direction", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("hedge_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// Declared as a double field to match FutuEntrustPrice, which is appended last below;
			// the last AddField and the last AddValue must stay paired.
			packer.AddField("futu_entrust_price", Comm.T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
			packer.AddValue(UserToken);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(FundAccount);
			// The encoded bytes from Pwd fill the raw password field; Password itself is never
			// added.
			packer.AddValue(Pwd);
			packer.AddValue(ExchangeType);
			packer.AddValue(FutuCode);
			packer.AddValue(EntrustBs);
			packer.AddValue(FuturesDirection);
			packer.AddValue(HedgeType);
			packer.AddValue(FutuEntrustPrice);
		}
	}
}
