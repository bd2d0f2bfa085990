namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Reply row for exercise and assignment on one option.
    /// </summary>
    public class CSHSInsRspQryExerciseAssignField
    {
        /// <summary>
        /// 客户的资金账号
        /// </summary>
        private string accountID;

        /// <summary>
        /// 客户的资金账号
        /// </summary>
        public string AccountID
        {
            get { return accountID; }
            set { accountID = value; }
        }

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
        /// 持仓类型
        /// </summary>
        private sbyte positionType;

        /// <summary>
        /// 持仓类型
        /// </summary>
        public sbyte PositionType
        {
            get { return positionType; }
            set { positionType = value; }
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
            // OptionsType is a raw sbyte code, stored unchecked.
            get { return optionsType; }
            set { optionsType = value; }
        }

	    /// <summary>
        /// 行权价格
        /// </summary>
        private double exercisePrice;

	    /// <summary>
        /// 行权价格
        /// </summary>
        public double ExercisePrice
        {
            get { return exercisePrice; }
            set { exercisePrice = value; }
        }
	
        /// <summary>
        /// 行权占用
        /// </summary>
        private int exerciseVolume;

        /// <summary>
        /// 行权占用
        /// </summary>
        public int ExerciseVolume
        {
            // Exercise volume and delivery volume are separate ints. Neither is computed from the
            // other.
            get { return exerciseVolume; }
            set { exerciseVolume = value; }
        }
	
        /// <summary>
        /// 指派占用仓位
        /// </summary>
        private int deliveryVolume;

        /// <summary>
        /// 指派占用仓位
        /// </summary>
        public int DeliveryVolume
        {
            get { return deliveryVolume; }
            set { deliveryVolume = value; }
        }
	
        /// <summary>
        /// 行权冻结资金
        /// </summary>
        private double exerciseFrozenBalance;

        /// <summary>
        /// 行权冻结资金
        /// </summary>
        public double ExerciseFrozenBalance
        {
            // Frozen and settlement balances are doubles, so totals are subject to floating-point
            // rounding.
            get { return exerciseFrozenBalance; }
            set { exerciseFrozenBalance = value; }
        }
	
        /// <summary>
        /// 行权结算资金
        /// </summary>
        private double settlementBalance;

        /// <summary>
        /// 行权结算资金
        /// </summary>
        public double SettlementBalance
        {
            get { return settlementBalance; }
            set { settlementBalance = value; }
        }
    };
}
