/*
 * Holds the inputs of request 338202 and writes them into a T2 packer. InitParams declares
 * nineteen typed fields and then adds one value per field in the same order, so each value pairs
 * with the field at its position. Compared with Req338201 it adds a client id, a futures account,
 * an integer entrust amount, and three string fields for entrust property, occasion and reference.
 * Its market type property is named FutuExchType rather than ExchangeType, but it feeds the same
 * futu_exch_type field name.
 */
using System;

namespace Prironor.Api.Ufx.Request
{
	public class Req338202 :T2Conn.IApiReq
	{

		public int RequestID { get; set; }

		/*
		 *用户令牌
		 */
		public string UserToken { get; set; }

		/*
		 *操作分支机构
		 */
		public Int32 OpBranchNo { get; set; }

		/// <summary>
		/// Returns the constant 338202 whatever the property values are.
		/// </summary>
		public int FunctionID { get { return 338202; } }

		/*
		 *委托方式
		 *参考常量表
		 */
		public char OpEntrustWay { get; set; }

		/*
		 *委托站点
		 */
		public string OpStation { get; set; }

		/*
		 *分支机构
		 */
		public int BranchNo { get; set; }

		/*
		 *客户代码
		 */
		public string ClientId { get; set; }

		/*
		 *资金账户
		 */
		public string FundAccount { get; set; }

		/*
		 *交易密码
		 */
		public string Password { get; set; }

		/*
		 *交易品种
		 */
		public string FutuExchType { get; set; }

		/*
		 *期货账户
		 */
		public string FuturesAccount { get; set; }

		/*
		 *期货代码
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
		 *委托数量
		 */
		public int EntrustAmount { get; set; }

		/*
		 *委托价格
		 */
		public double FutuEntrustPrice { get; set; }

		/*
		 *委托属性
		 *参考常量表
		 */
		public string EntrustProp { get; set; }

		/*
		 *委托场合
		 */
		public string EntrustOccasion { get; set; }

		/*
		 *委托参考
		 */
		public string EntrustReference { get; set; }

		/*
		 *交易密码
		 */
		public byte[] Pwd { get { return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password)); } }

		/// <summary>
		/// Nothing is validated before packing: a null string, a zero EntrustAmount or a '\0'
		/// direction is handed to the packer as is.
		/// </summary>
		public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
		{
			packer.AddField("user_token", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("op_branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("client_id", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("fund_account", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Raw field, filled below by Pwd with the output of Crypto.EncodeExCSharp rather than
			// the Password text.
			packer.AddField("password", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("futu_exch_type", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futures_account", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_bs", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("futures_direction", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("hedge_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// Amount is an int field and price, on the next line, is a double; their AddValue
			// calls below keep this amount-then-price order.
			packer.AddField("entrust_amount", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("futu_entrust_price", Comm.T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
			// EntrustProp is packed as a string here, unlike the char-typed direction fields
			// before it.
			packer.AddField("entrust_prop", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_occasion", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_reference", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddValue(UserToken);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			packer.AddValue(Pwd);
			packer.AddValue(FutuExchType);
			packer.AddValue(FuturesAccount);
			packer.AddValue(FutuCode);
			packer.AddValue(EntrustBs);
			packer.AddValue(FuturesDirection);
			packer.AddValue(HedgeType);
			// EntrustAmount comes before FutuEntrustPrice, matching the declarations.
			packer.AddValue(EntrustAmount);
			packer.AddValue(FutuEntrustPrice);
			packer.AddValue(EntrustProp);
			packer.AddValue(EntrustOccasion);
			packer.AddValue(EntrustReference);
		}
	}
}
