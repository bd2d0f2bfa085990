/*
 * Holds one option position's figures as a mutable record: codes and names as strings, type flags
 * as chars, and amounts, prices, balances and margins all as doubles. Every property only reads or
 * writes its backing field, with no validation and no derived values. Market value, cost and
 * floating income therefore stay exactly as last assigned and are never recomputed from amount or
 * price. Whoever builds an instance must keep related figures consistent.
 */
namespace Prironor.Plugin.Exercise
{
    public class HoldStruct
    {
        #region 成员变量
        /// <summary>
        /// 交易所
        /// </summary>
        private string exchangeType;
        /// <summary>
        /// Strings start as null until a caller assigns them.
        /// </summary>
        public string ExchangeType
        {
            get{return exchangeType;}
            set{exchangeType = value;}
        }
        /// <summary>
        /// 持合约代码持仓类型
        /// </summary>
        private char contractCodeHoldType = (char)0;
        /// <summary>
        /// Char flags default to (char)0, the NUL character, and accept any char on set, so an
        /// untouched instance reports (char)0 rather than a letter code.
        /// </summary>
        public char ContractCodeHoldType
        {
            get{return contractCodeHoldType;}
            set{contractCodeHoldType = value;}
        }
        /// <summary>
        /// 合约代码
        /// </summary>
        private string contractCode;
        public string ContractCode
        {
            get{return contractCode;}
            set{contractCode = value;}
        }
        /// <summary>
        /// 标的证券
        /// </summary>
        private string underlyingCode;
        public string UnderlyingCode
        {
            get{return underlyingCode;}
            set{underlyingCode = value;}
        }
        /// <summary>
        /// 合约编码
        /// </summary>
        private string contractID;
        public string ContractID
        {
            get{return contractID;}
            set{contractID = value;}
        }
        /// <summary>
        /// 合约简称
        /// </summary>
        private string contractName;
        public string ContractName
        {
            get{return contractName;}
            set{contractName = value;}
        }
        /// <summary>
        /// 期权类型
        /// </summary>
        private char optionType = (char)0;
        public char OptionType
        {
            get{return optionType;}
            set{optionType = value;}
        }
        /// <summary>
        /// 期初持仓数量
        /// </summary>
        private double beginAmount = 0;
        /// <summary>
        /// Quantities are doubles here, while BusStructs counts fill amounts as int, so copying a
        /// fill amount in widens implicitly but copying back needs a cast.
        /// </summary>
        public double BeginAmount
        {
            get{return beginAmount;}
            set{beginAmount = value;}
        }
        /// <summary>
        /// 持仓数量
        /// </summary>
        private double currentAmount = 0;
        /// <summary>
        /// CurrentAmount, EnableAmount and CombinationUsedAmount are set independently, and nothing
        /// checks how they relate to each other.
        /// </summary>
        public double CurrentAmount
        {
            get{return currentAmount;}
            set{currentAmount = value;}
        }
        /// <summary>
        /// 可用数量
        /// </summary>
        private double enableAmount = 0;
        public double EnableAmount
        {
            get{return enableAmount;}
            set{enableAmount = value;}
        }
        /// <summary>
        /// 组合已使用数量
        /// </summary>
        private double combinationUsedAmount = 0;
        public double CombinationUsedAmount
        {
            get{return combinationUsedAmount;}
            set{combinationUsedAmount = value;}
        }
        /// <summary>
        /// 今日开仓总量
        /// </summary>
        private double todayOpenAmount = 0;
        /// <summary>
        /// Today's open and close totals are plain values; assigning them does not change
        /// CurrentAmount or BeginAmount.
        /// </summary>
        public double TodayOpenAmount
        {
            get{return todayOpenAmount;}
            set{todayOpenAmount = value;}
        }
        /// <summary>
        /// 今日平仓总量
        /// </summary>
        private double todayDropAmount = 0;
        public double TodayDropAmount
        {
            get{return todayDropAmount;}
            set{todayDropAmount = value;}
        }
        /// <summary>
        /// 标的证券最新价
        /// </summary>
        private double underlyingLastPrice = 0;
        public double UnderlyingLastPrice
        {
            get{return underlyingLastPrice;}
            set{underlyingLastPrice = value;}
        }
        /// <summary>
        /// 现价
        /// </summary>
        private double lastPrice = 0;
        public double LastPrice
        {
            get{return lastPrice;}
            set{lastPrice = value;}
        }
        /// <summary>
        /// 开仓均价
        /// </summary>
        private double openAveragePrice = 0;
        public double OpenAveragePrice
        {
            get{return openAveragePrice;}
            set{openAveragePrice = value;}
        }
        /// <summary>
        /// 行权价格
        /// </summary>
        private double exercisePrice = 0;
        public double ExercisePrice
        {
            get{return exercisePrice;}
            set{exercisePrice = value;}
        }
        /// <summary>
        /// 市值
        /// </summary>
        private double marketBalance = 0;
        /// <summary>
        /// Stored as given rather than computed, so changing CurrentAmount or LastPrice leaves
        /// MarketBalance stale until a caller sets it again.
        /// </summary>
        public double MarketBalance
        {
            get{return marketBalance;}
            set{marketBalance = value;}
        }
        /// <summary>
        /// 成本
        /// </summary>
        private double costBalace = 0;
        /// <summary>
        /// Cost is also stored, not derived from OpenAveragePrice and an amount.
        /// </summary>
        public double CostBalace
        {
            get{return costBalace;}
            set{costBalace = value;}
        }
        /// <summary>
        /// 持仓浮动盈亏
        /// </summary>
        private double holdFloatIncome = 0;
        /// <summary>
        /// Both floating income fields and the ratio below are filled by callers; no formula here
        /// links them to ExercisePrice or UnderlyingLastPrice.
        /// </summary>
        public double HoldFloatIncome
        {
            get{return holdFloatIncome;}
            set{holdFloatIncome = value;}
        }
        /// <summary>
        /// 行权浮动盈亏
        /// </summary>
        private double exerciseFloatIncome = 0;
        public double ExerciseFloatIncome
        {
            get{return exerciseFloatIncome;}
            set{exerciseFloatIncome = value;}
        }
        /// <summary>
        /// 行权盈亏比例
        /// </summary>
        private double exerciseProfitRatio = 0;
        public double ExerciseProfitRatio
        {
            get{return exerciseProfitRatio;}
            set{exerciseProfitRatio = value;}
        }
        /// <summary>
        /// 合约已用保证金
        /// </summary>
        private double dutyUsedMargin = 0;
        /// <summary>
        /// The three margin figures are separate fields, and HoldMargin is not summed from
        /// DutyUsedMargin and HoldFloatMargin.
        /// </summary>
        public double DutyUsedMargin
        {
            get{return dutyUsedMargin;}
            set{dutyUsedMargin = value;}
        }
        /// <summary>
        /// 合约持仓浮动亏损保证金
        /// </summary>
        private double holdFloatMargin = 0;
        public double HoldFloatMargin
        {
            get{return holdFloatMargin;}
            set{holdFloatMargin = value;}
        }
        /// <summary>
        /// 合约持仓保证金
        /// </summary>
        private double holdMargin = 0;
        public double HoldMargin
        {
            get{return holdMargin;}
            set{holdMargin = value;}
        }
        /// <summary>
        /// 期权行权日
        /// </summary>
        private int exerciseDate = 0;
        /// <summary>
        /// Int date defaulting to 0, so an unset exercise date reads as 0.
        /// </summary>
        public int ExerciseDate
        {
            get{return exerciseDate;}
            set{exerciseDate = value;}
        }
        /// <summary>
        /// 每手申报数量
        /// </summary>
        private double amountPerHand = 0;
        /// <summary>
        /// Defaults to 0, so a caller that converts amounts to lots by dividing by this value must
        /// handle 0 first.
        /// </summary>
        public double AmountPerHand
        {
            get{return amountPerHand;}
            set{amountPerHand = value;}
        }
        #endregion
    } // class HoldStruct
} // namespace Prironor.Plugin.Exercise
