/*
 * Holds the inputs of request 338203 and writes them into a T2 packer. InitParams declares fifteen
 * typed fields, then appends one value for each in the same order. It carries two extra contract
 * codes, SecondCode and ArbitCode, alongside the account, password and direction fields, and it
 * packs no hedge type, amount or price. As in Req338205, user_token is declared after password
 * rather than first.
 */
using System;

namespace Prironor.Api.Ufx.Request
{
	public class Req338203 :T2Conn.IApiReq
	{

		public int RequestID { get; set; }

		/*
		 *操作分支机构
		 */
		public Int32 OpBranchNo { get; set; }

		/// <summary>
		/// Constant code for this request.
		/// </summary>
		public int FunctionID { get { return 338203; } }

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
		 *用户令牌
		 */
		public string UserToken { get; set; }

		/*
		 *期货账户
		 */
		public string FuturesAccount { get; set; }

		/*
		 *交易品种
		 */
		public string FutuExchType { get; set; }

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
		 *第二合约
		 */
		public string SecondCode { get; set; }

		/*
		 *套利合约
		 */
		public string ArbitCode { get; set; }

		/*
		 *交易密码
		 */
		public string Password { get; set; }

		/*
		 *交易密码
		 */
		public byte[] Pwd { get { return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password)); } }

		/// <summary>
		/// user_token sits seventh in the declarations, so UserToken must also be the seventh
		/// AddValue. AddValue takes no field name, which means the two lists are matched by
		/// position only.
		/// </summary>
		public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
		{
			packer.AddField("op_branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("client_id", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("fund_account", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Declared raw because Pwd yields a byte array produced by Tool.PwdString2Byte
			// followed by Crypto.EncodeExCSharp.
			packer.AddField("password", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("user_token", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futures_account", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_exch_type", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_bs", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("futures_direction", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// second_code and arbit_code are plain strings, and nothing checks that either is set,
			// so an unset one is passed as null.
			packer.AddField("second_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("arbit_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(FuturesAccount);
			packer.AddValue(FutuExchType);
			packer.AddValue(FutuCode);
			packer.AddValue(EntrustBs);
			packer.AddValue(FuturesDirection);
			packer.AddValue(SecondCode);
			packer.AddValue(ArbitCode);
		}
	}
}
