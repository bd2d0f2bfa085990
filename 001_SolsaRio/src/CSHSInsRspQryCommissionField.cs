/*
 * Holds one commission query result for an account, exchange, product type and instrument. For
 * each of the long and short sides it keeps a rate and a fixed fee for opening, closing and
 * closing today, plus an exercise rate and fee and two trade value fields. Every member is a plain
 * field behind a get/set pair, so the class does no arithmetic linking a rate to its fee and keeps
 * no state beyond its own fields. Numeric fields start at 0 and strings at null until set.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsRspQryCommissionField
    {
        /// <summary>
        /// 客户编号
        /// </summary>
        private string accountID;

        /// <summary>
        /// 客户编号
        /// </summary>
        public string AccountID
        {
            get { return accountID; }
            // Strings may be null or empty; no setter here trims them, checks their length or
            // rejects them.
            set { accountID = value; }
        }

        /// <summary>
        /// 交易所编号
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeID
        {
            get { return exchangeID; }
            set { exchangeID = value; }
        }

        /// <summary>
        /// 产品类型
        /// </summary>
        private sbyte productType;

        /// <summary>
        /// 产品类型
        /// </summary>
        public sbyte ProductType
        {
            // The product type is a raw sbyte code, and the setter accepts any value from -128 to
            // 127 with no check against known types.
            get { return productType; }
            set { productType = value; }
        }

        /// <summary>
        /// 合约编码
        /// </summary>
        private string instrumentID;

        /// <summary>
        /// 合约编码
        /// </summary>
        public string InstrumentID
        {
            // Instrument and underlying are independent strings, and nothing here keeps them
            // consistent with each other.
            get { return instrumentID; }
            set { instrumentID = value; }
        }
	
        /// <summary>
        /// 标的 合约编号
        /// </summary>
        private string underlyingInstrID;

        /// <summary>
        /// 标的 合约编号
        /// </summary>
        public string UnderlyingInstrID
        {
            get { return underlyingInstrID; }
            set { underlyingInstrID = value; }
        }
	
        /// <summary>
        /// 买入开仓手续费率
        /// </summary>
        private double longOpenCommissionRatio;

        /// <summary>
        /// 买入开仓手续费率
        /// </summary>
        public double LongOpenCommissionRatio
        {
            // A rate and its fixed fee are separate doubles, so setting one never changes the
            // other, and a caller that needs both must read both.
            get { return longOpenCommissionRatio; }
            set { longOpenCommissionRatio = value; }
        }
	
        /// <summary>
        /// 买入开仓手续费
        /// </summary>
        private double longOpenCommission;

        /// <summary>
        /// 买入开仓手续费
        /// </summary>
        public double LongOpenCommission
        {
            get { return longOpenCommission; }
            set { longOpenCommission = value; }
        }
	
        /// <summary>
        /// 买入平仓手续费率
        /// </summary>
        private double longCloseCommissionRatio;

        /// <summary>
        /// 买入平仓手续费率
        /// </summary>
        public double LongCloseCommissionRatio
        {
            // Close and close-today values are stored apart, and this class holds no flag saying
            // which one applies to a given trade.
            get { return longCloseCommissionRatio; }
            set { longCloseCommissionRatio = value; }
        }

	    /// <summary>
        /// 买入平仓手续费
        /// </summary>
        private double longCloseCommission;

	    /// <summary>
        /// 买入平仓手续费
        /// </summary>
        public double LongCloseCommission
        {
            // A zero in any fee or rate cannot be told apart from an unset one, because 0 is also
            // the field default.
            get { return longCloseCommission; }
            set { longCloseCommission = value; }
        }
	
        /// <summary>
        /// 买入平今手续费率
        /// </summary>
        private double longCloseTodayCommissionRatio;

        /// <summary>
        /// 买入平今手续费率
        /// </summary>
        public double LongCloseTodayCommissionRatio
        {
            get { return longCloseTodayCommissionRatio; }
            set { longCloseTodayCommissionRatio = value; }
        }
	
        /// <summary>
        /// 买入平今手续费
        /// </summary>
        private double longCloseTodayCommission;

        /// <summary>
        /// 买入平今手续费
        /// </summary>
        public double LongCloseTodayCommission
        {
            get { return longCloseTodayCommission; }
            set { longCloseTodayCommission = value; }
        }
	
        /// <summary>
        /// 卖出开仓手续费率
        /// </summary>
        private double shortOpenCommissionRatio;

        /// <summary>
        /// 卖出开仓手续费率
        /// </summary>
        public double ShortOpenCommissionRatio
        {
            // The short-side fields follow the same order as the long side: open, close and close
            // today, each as a rate and then a fee.
            get { return shortOpenCommissionRatio; }
            set { shortOpenCommissionRatio = value; }
        }
	
        /// <summary>
        /// 卖出开仓手续费
        /// </summary>
        private double shortOpenCommission;

        /// <summary>
        /// 卖出开仓手续费
        /// </summary>
        public double ShortOpenCommission
        {
            get { return shortOpenCommission; }
            set { shortOpenCommission = value; }
        }
	
        /// <summary>
        /// 卖出平仓手续费率
        /// </summary>
        private double shortCloseCommissionRatio;

        /// <summary>
        /// 卖出平仓手续费率
        /// </summary>
        public double ShortCloseCommissionRatio
        {
            get { return shortCloseCommissionRatio; }
            set { shortCloseCommissionRatio = value; }
        }
	
        /// <summary>
        /// 卖出平仓手续费
        /// </summary>
        private double shortCloseCommission;

        /// <summary>
        /// 卖出平仓手续费
        /// </summary>
        public double ShortCloseCommission
        {
            get { return shortCloseCommission; }
            set { shortCloseCommission = value; }
        }
	
        /// <summary>
        /// 卖出平今手续费率
        /// </summary>
        private double shortCloseTodayCommissionRatio;

        /// <summary>
        /// 卖出平今手续费率
        /// </summary>
        public double ShortCloseTodayCommissionRatio
        {
            // The short close-today pair likewise stays 0 unless assigned.
            get { return shortCloseTodayCommissionRatio; }
            set { shortCloseTodayCommissionRatio = value; }
        }
	
        /// <summary>
        /// 卖出平今手续费
        /// </summary>
        private double shortCloseTodayCommission;

        /// <summary>
        /// 卖出平今手续费
        /// </summary>
        public double ShortCloseTodayCommission
        {
            get { return shortCloseTodayCommission; }
            set { shortCloseTodayCommission = value; }
        }
	
        /// <summary>
        /// 行权手续费率
        /// </summary>
        private double exerciseCommissionRatio;

        /// <summary>
        /// 行权手续费率
        /// </summary>
        public double ExerciseCommissionRatio
        {
            // The exercise rate and fee follow the same rate-plus-fee pairing as the trading legs.
            get { return exerciseCommissionRatio; }
            set { exerciseCommissionRatio = value; }
        }
	
        /// <summary>
        /// 行权手续费
        /// </summary>
        private double exerciseCommission;

        /// <summary>
        /// 行权手续费
        /// </summary>
        public double ExerciseCommission
        {
            get { return exerciseCommission; }
            set { exerciseCommission = value; }
        }
	
        /// <summary>
        /// 成交金额比例
        /// </summary>
        private double tradeValueRatio;

        /// <summary>
        /// 成交金额比例
        /// </summary>
        public double TradeValueRatio
        {
            // TradeValueRatio and StockValue are plain doubles with no link to the fee fields
            // here, so any product of them is left to callers.
            get { return tradeValueRatio; }
            set { tradeValueRatio = value; }
        }
	
        /// <summary>
        /// 成交标的价格
        /// </summary>
        private double stockValue;

        /// <summary>
        /// 成交标的价格
        /// </summary>
        public double StockValue
        {
            get { return stockValue; }
            // The setter stores any double unchanged, including negatives, NaN and infinities.
            set { stockValue = value; }
        }
    };
}
