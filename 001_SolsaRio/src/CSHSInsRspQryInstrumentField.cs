namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Static instrument description. The fields are stored as given, with no range checks.
    /// </summary>
    public class CSHSInsRspQryInstrumentField
    {
        /// <summary>
        /// 交易所的Id
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 交易所的Id
        /// </summary>
        public string ExchangeID
        {
            get { return exchangeID; }
            set { exchangeID = value; }
        }
	
        /// <summary>
        /// 合约的Id
        /// </summary>
        private string instrumentID;

        /// <summary>
        /// 合约的Id
        /// </summary>
        public string InstrumentID
        {
            get { return instrumentID; }
            set { instrumentID = value; }
        }
	
        /// <summary>
        /// 合约名称
        /// </summary>
        private string instrumentName;

        /// <summary>
        /// 合约名称
        /// </summary>
        public string InstrumentName
        {
            get { return instrumentName; }
            set { instrumentName = value; }
        }
	
        /// <summary>
        /// 合约英文名称
        /// </summary>
        private string instrumentEngName;

        /// <summary>
        /// 合约英文名称
        /// </summary>
        public string InstrumentEngName
        {
            get { return instrumentEngName; }
            set { instrumentEngName = value; }
        }
	
        /// <summary>
        /// 产品Id
        /// </summary>
        private string productID;

        /// <summary>
        /// 产品Id
        /// </summary>
        public string ProductID
        {
            get { return productID; }
            set { productID = value; }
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
            get { return productType; }
            set { productType = value; }
        }
	
        /// <summary>
        /// 市价最大下单量
        /// </summary>
        private int maxMarketOrderVolume;

        /// <summary>
        /// 市价最大下单量
        /// </summary>
        public int MaxMarketOrderVolume
        {
            // Market and limit order size limits are independent ints. Nothing keeps the minimum
            // at or below the maximum.
            get { return maxMarketOrderVolume; }
            set { maxMarketOrderVolume = value; }
        }
	
        /// <summary>
        /// 市价最小下单量
        /// </summary>
        private int minMarketOrderVolume;

        /// <summary>
        /// 市价最小下单量
        /// </summary>
        public int MinMarketOrderVolume
        {
            get { return minMarketOrderVolume; }
            set { minMarketOrderVolume = value; }
        }
	
        /// <summary>
        /// 限价最大下单量
        /// </summary>
        private int maxLimitOrderVolume;

        /// <summary>
        /// 限价最大下单量
        /// </summary>
        public int MaxLimitOrderVolume
        {
            get { return maxLimitOrderVolume; }
            set { maxLimitOrderVolume = value; }
        }
	
        /// <summary>
        /// 限价最小下单量
        /// </summary>
        private int minLimitOrderVolume;

        /// <summary>
        /// 限价最小下单量
        /// </summary>
        public int MinLimitOrderVolume
        {
            get { return minLimitOrderVolume; }
            set { minLimitOrderVolume = value; }
        }
	
        /// <summary>
        /// 合约数量乘数
        /// </summary>
        private int volumeMultiple;

        /// <summary>
        /// 合约数量乘数
        /// </summary>
        public int VolumeMultiple
        {
            // VolumeMultiple scales price into value per contract. For example, a price of 10.5
            // with a multiple of 100 gives 1050 per contract.
            get { return volumeMultiple; }
            set { volumeMultiple = value; }
        }
	 
        /// <summary>
        /// 最小变动价位
        /// </summary>
        private double priceTick;

        /// <summary>
        /// 最小变动价位
        /// </summary>
        public double PriceTick
        {
            // PriceTick is a double. Checking that a price is a multiple of it needs a tolerance,
            // because for example 0.1 is not exact in binary.
            get { return priceTick; }
            set { priceTick = value; }
        }

        /// <summary>
        /// 标的Id
        /// </summary>
        private string underlyingInstrID;

        /// <summary>
        /// 标的Id
        /// </summary>
        public string UnderlyingInstrID
        {
            get { return underlyingInstrID; }
            set { underlyingInstrID = value; }
        }
	
        /// <summary>
        /// 行权价
        /// </summary>
        private double exercisePrice;

        /// <summary>
        /// 行权价
        /// </summary>
        public double ExercisePrice
        {
            get { return exercisePrice; }
            set { exercisePrice = value; }
        }
	
        /// <summary>
        /// 期权类型
        /// </summary>
        private sbyte optionsType;

        /// <summary>
        /// 期权类型
        /// </summary>
        public sbyte OptionsType
        {
            get { return optionsType; }
            set { optionsType = value; }
        }
	
        /// <summary>
        /// 交易状态
        /// </summary>
        private sbyte tradingFlag;

        /// <summary>
        /// 交易状态
        /// </summary>
        public sbyte TradingFlag
        {
            get { return tradingFlag; }
            set { tradingFlag = value; }
        }
	
        /// <summary>
        /// 1801合约上市日
        /// </summary>
        private int marketDate;

        /// <summary>
        /// 1801合约上市日
        /// </summary>
        public int MarketDate
        {
            // All dates in this class are ints, and their order, such as expiry after listing, is
            // not enforced.
            get { return marketDate; }
            set { marketDate = value; }
        }
	
        /// <summary>
        /// 合约到期日
        /// </summary>
        private int expireDate;

        /// <summary>
        /// 合约到期日
        /// </summary>
        public int ExpireDate
        {
            get { return expireDate; }
            set { expireDate = value; }
        }
	
        /// <summary>
        /// 行权起始日期
        /// </summary>
        private int beginExerciseDate;

        /// <summary>
        /// 行权起始日期
        /// </summary>
        public int BeginExerciseDate
        {
            get { return beginExerciseDate; }
            set { beginExerciseDate = value; }
        }
	
        /// <summary>
        /// 行权截至日期
        /// </summary>
        private int endExerciseDate;

        /// <summary>
        /// 行权截至日期
        /// </summary>
        public int EndExerciseDate
        {
            get { return endExerciseDate; }
            set { endExerciseDate = value; }
        }
	
        /// <summary>
        /// 交割起始日期
        /// </summary>
        private int beginDeliveryDate;

        /// <summary>
        /// 交割起始日期
        /// </summary>
        public int BeginDeliveryDate
        {
            get { return beginDeliveryDate; }
            set { beginDeliveryDate = value; }
        }
	
        /// <summary>
        /// 交割截至日期
        /// </summary>
        private int endDeliveryDate;

        /// <summary>
        /// 交割截至日期
        /// </summary>
        public int EndDeliveryDate
        {
            get { return endDeliveryDate; }
            set { endDeliveryDate = value; }
        }
	
        /// <summary>
        /// 合约交易币种
        /// </summary>
        private sbyte currencyID;

        /// <summary>
        /// 合约交易币种
        /// </summary>
        public sbyte CurrencyID
        {
            // CurrencyID is a raw sbyte code, not a string.
            get { return currencyID; }
            set { currencyID = value; }
        }
	
        /// <summary>
        /// 合约类型
        /// </summary>
        private sbyte combType;

        /// <summary>
        /// 合约类型
        /// </summary>
        public sbyte CombType
        {
            get { return combType; }
            set { combType = value; }
        }
    };
}
