/*
 * Holds the inputs of request 338205 and writes them into a T2 packer. InitParams declares
 * twenty-one typed fields and then appends one value per field in the same order. Its fields cover
 * an apply flag, an integer apply amount, and reserve and auto-drop flags, together with the
 * account, password, contract and direction fields of the other requests. It packs no op_branch_no
 * and, like Req338203, declares user_token after the password.
 */
namespace Prironor.Api.Ufx.Request
{
	public class Req338205 :T2Conn.IApiReq
	{

		public int RequestID { get; set; }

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
		 *交易单元
		 */
		public string TradeUnit { get; set; }

		/*
		 *交易密码
		 */
		public string Password { get; set; }

		/*
		 *用户令牌
		 */
		public string UserToken { get; set; }

		/*
		 *期货账户
		 */
		public string FuturesAccount { get; set; }

		/*
		 *合约代码
		 */
		public string FutuCode { get; set; }

		/*
		 *委托标志
		 *参考常量表
		 */
		public char ApplyFlag { get; set; }

		/*
		 *行权数量
		 */
		public int ApplyAmount { get; set; }

		/*
		 *委托场合
		 */
		public string EntrustOccasion { get; set; }

		/*
		 *委托参考
		 */
		public string ExerciseReference { get; set; }

		/*
		 *自动平仓标志
		 */
		public char AutoDropFlag { get; set; }

		/*
		 *保留股数行权标志
		 */
		public char ApplyReserveFlag { get; set; }

		/*
		 *保留期权合约仓位标志
		 */
		public char ApplyReserveFoptFlag { get; set; }

		/*
		 *交易品种
		 *参考常量表
		 */
		public string FutuExchType { get; set; }

		/*
		 *投机套保
		 *参考常量表
		 */
		public char HedgeType { get; set; }

		/*
		 *开平方向
		 */
		public char FuturesDirection { get; set; }

		/*
		 *组合持仓
		 */
		public char PositionFlag { get; set; }

		/*
		 *转仓方向
		 */
		public char ExecReportType { get; set; }

		/*
		 *密码
		 */
		public byte[] Pwd { get { return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password)); } }

		/// <summary>
		/// Constant code for this request. It is declared here beside InitParams rather than at the
		/// top, which changes nothing at run time.
		/// </summary>
		public int FunctionID { get { return 338205; } }
		public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
		{
			// op_entrust_way is the first field here because no op_branch_no field is packed; the
			// first AddValue below is OpEntrustWay to match.
			packer.AddField("op_entrust_way", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("client_id", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("fund_account", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Raw field for the byte array from Pwd, which encodes Password through
			// Tool.PwdString2Byte and Crypto.EncodeExCSharp each time it is read.
			packer.AddField("password", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("user_token", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futures_account", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("apply_flag", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("apply_amount", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("entrust_occasion", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// exercise_reference is filled from ExerciseReference, a string.
			packer.AddField("exercise_reference", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The three flags that follow are chars, so any the caller leaves unset are packed as
			// '\0'.
			packer.AddField("auto_drop_flag", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("apply_reserve_flag", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("apply_reserve_fopt_flag", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// futu_exch_type comes after the flags here, rather than next to the contract code as
			// in the other requests; FutuExchType is added at the same position below.
			packer.AddField("futu_exch_type", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("hedge_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("futures_direction", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("position_flag", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("exec_report_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			// Pwd is read here, so encoding happens at pack time and uses whatever Password holds
			// at that moment.
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(FuturesAccount);
			packer.AddValue(FutuCode);
			packer.AddValue(ApplyFlag);
			packer.AddValue(ApplyAmount);
			packer.AddValue(EntrustOccasion);
			packer.AddValue(ExerciseReference);
			packer.AddValue(AutoDropFlag);
			packer.AddValue(ApplyReserveFlag);
			packer.AddValue(ApplyReserveFoptFlag);
			packer.AddValue(FutuExchType);
			packer.AddValue(HedgeType);
			packer.AddValue(FuturesDirection);
			packer.AddValue(PositionFlag);
			packer.AddValue(ExecReportType);
		}
	}
}
