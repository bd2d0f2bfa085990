/*
 * Holds one combination order record, read from a T2 unpacker by Parser. All declared properties,
 * including the error pair, sit inside the IT2DataParser region, while Parser sits below it;
 * regions have no effect on compilation. Parser reads each field in declaration order with a
 * default of 0, an empty string or a space, and it does not stop on a non-zero ErrorNo.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
 /// <summary>
 /// 返回结果集定义
 /// </summary>
public class Rsp338324 : IApiRsp
	{
        #region IT2DataParser 成员

        /// <summary>
        /// RequestID is declared first, but Parser never assigns it.
        /// </summary>
        public int RequestID { get; set; }

		// 错误码 F
		public int ErrorNo { get; set; }
		// 返回信息 C
		public string ErrorInfo { get; set; }
		// 起息日期 I9
		public int InitDate { get; set; }
		// 委托序号 I
		public int EntrustNo { get; set; }
		// 委托时间 I
		public int EntrustTime { get; set; }
		// 资金账户 C12
		public string FundAccount { get; set; }
		// 交易市场 C2
		public string FutuExchType { get; set; }
		// 币种 C3
		public string MoneyType { get; set; }
		// 股东代码 C10
		public string FuturesAccount { get; set; }
		// 期货代码 C12
		public string FutuCode { get; set; }
		// 组合部分其中之一 C12
		public string SecondCode { get; set; }
		// 组合方式 C12
		public string ArbitCode { get; set; }
		// 组合类型 C1
		public char WeaveType { get; set; }
		// 买卖方向 C1
		public char EntrustBs { get; set; }
		// 委托手数(组合数量) I
		public int EntrustAmount { get; set; }
		// 委托类型 C1
		public char EntrustType { get; set; }
		// 委托状态 C1
		public char EntrustStatus { get; set; }
		// 套保类型 C1
		public char HedgeType { get; set; }
		// 套保类型 C
		public char SecondHedgeType { get; set; }
		// 冻结保证金 N20.4
		public double HoldMargin { get; set; }
		// 返回信息 C128
		public string ErrorMessage { get; set; }
		// 动态组合方向 C
		public char Combdirection { get; set; }
		// 委托场合 C
		public string EntrustOccasion { get; set; }
		// 委托合同序号 C
		public string EntrustReference { get; set; }
		// 返回字符串 C128
		public string PositionStr { get; set; }
		// 资金审核时日期
		public int CurrDate { get; set; }

		#endregion

        /// <summary>
        /// 解析返回结果
        /// </summary>
        /// <param name="unPacker">unPacker</param>
        /// <param name="t2">回调参数</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            // InitDate, EntrustNo and EntrustTime are all read as ints, and EntrustTime is not
            // converted to a time type.
            InitDate = unPacker.GetInt("init_date", 0);
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            EntrustTime = unPacker.GetInt("entrust_time", 0);
            FundAccount = unPacker.GetStr("fund_account", "");
            FutuExchType = unPacker.GetStr("futu_exch_type", "");
            MoneyType = unPacker.GetStr("money_type", "");
            FuturesAccount = unPacker.GetStr("futures_account", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            // SecondCode and ArbitCode are strings, while WeaveType and EntrustBs, which follow,
            // are single chars with a space default.
            SecondCode = unPacker.GetStr("second_code", "");
            ArbitCode = unPacker.GetStr("arbit_code", "");
            WeaveType = unPacker.GetChar("weave_type", ' ');
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            EntrustType = unPacker.GetChar("entrust_type", ' ');
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            // SecondHedgeType mirrors HedgeType as a char read from its own second_hedge_type
            // field.
            SecondHedgeType = unPacker.GetChar("second_hedge_type", ' ');
            // HoldMargin, noted N20.4, is read into a double, so its four decimal places are held
            // in binary floating point.
            HoldMargin = unPacker.GetDouble("hold_margin", 0);
            // ErrorMessage is read from error_message and is separate from ErrorInfo, which is
            // read at the top.
            ErrorMessage = unPacker.GetStr("error_message", "");
            Combdirection = unPacker.GetChar("combdirection", ' ');
            EntrustOccasion = unPacker.GetStr("entrust_occasion", "");
            EntrustReference = unPacker.GetStr("entrust_reference", "");
            PositionStr = unPacker.GetStr("position_str", "");
            // CurrDate is the last field read and, like InitDate, is a plain int.
            CurrDate = unPacker.GetInt("curr_date", 0);
        }
	}
}
