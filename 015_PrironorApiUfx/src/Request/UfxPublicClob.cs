/*
 * Plain property holders for order, basket, withdrawal and entrust parameters, with no behavior of
 * their own. None of them implements IApiReq or writes to a packer in this code, so any mapping to
 * wire fields happens elsewhere. Unset properties keep their C# defaults: null for strings, 0 for
 * numbers and '\0' for chars.
 */
namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// Its properties use lower snake_case names spelled like packer field names such as trade_unit
	/// and exchange_type, unlike the PascalCase classes below.
	/// </summary>
	public class UfxComboWithdrawClob
    {
		public string trade_unit { get; set; }
		public string exchange_type { get; set; }
		public int entrust_no { get; set; }
		/// <summary>
		/// Both pt_entrust_reference_old and pt_entrust_reference are plain strings, and nothing
		/// here links them or checks either one.
		/// </summary>
		public string pt_entrust_reference_old { get; set; }
		public string pt_entrust_reference { get; set; }
	}

	/// <summary>
	/// Holds one order row with BranchNo, TradeUnit and code fields; EntrustAmount is an int and
	/// EntrustPrice a double.
	/// </summary>
	public class UfxSecuEntrustClob
    {
        public int BranchNo { get; set; }
        public  string TradeUnit { get; set; }
        public  string ExchangeType { get; set; }
        public  string Code { get; set; }
        public  char EntrustBs { get; set; }
        public  int EntrustAmount { get; set; }
        public  double EntrustPrice { get; set; }
        public  char EntrustType { get; set; }
        public  string EntrustProp { get; set; }
        public  char  CashgroupProp { get; set; }
        public  string EntrustReference { get; set; }
	}

    /// <summary>
    /// Extends the fields of UfxSecuEntrustClob with futures settings such as direction, hedge
    /// type, time and volume conditions, a second code and an arbitrage code; ValidDate is kept as
    /// an int.
    /// </summary>
    public class UfxFutuEntrustClob
    {
        public int BranchNo { get; set; }
        public  string TradeUnit { get; set; }
        public  string ExchangeType { get; set; }
        public  string Code { get; set; }
        public  char EntrustBs { get; set; }
        public int EntrustAmount { get; set; }
        public  char FuturesDirection { get; set; }
        public  char HedgeType { get; set; }
        public  double EntrustPrice { get; set; }
        public  string EntrustProp { get; set; }
        public  char TimeCondition { get; set; }
        public  char VolumeCondition { get; set; }
        /// <summary>
        /// A double, unlike the int EntrustAmount, and no relation between the two is enforced
        /// here.
        /// </summary>
        public  double FexMinVolume { get; set; }
        public  string ArbitCode { get; set; }
        public  string SecondCode { get; set; }
        public  char WeaveType { get; set; }
        public  double SpringPrice { get; set; }
        public int ValidDate { get; set; }
        public  string EntrustReference { get; set; }
	}

    /// <summary>
    /// One basket entry: exchange, stock code, amount, price, direction, property and reference.
    /// </summary>
    public  class UfxBasketParam
    {
        public  string ExchangeType { get; set; }
        public  string StockCode { get; set; }
        public int EntrustAmount { get; set; }
        public  double EntrustPrice { get; set; }
        public  char EntrustBs { get; set; }
        public  string EntrustProp { get; set; }
        public  string EntrustReference { get; set; }
    };

    /// <summary>
    /// Names an existing entrust by TradeUnit, ExchangeType and EntrustNo, and also carries the
    /// audit operator number and station strings.
    /// </summary>
    public class UfxEntrustParam
    {
        public string TradeUnit { get; set; }
        public string ExchangeType { get; set; }
        public int EntrustNo { get; set; }
        public string EntrustReference { get; set; }
        public string PropAuditOperatorNo { get; set; }
        public string PropAuditOpStation { get; set; }
    };
}
