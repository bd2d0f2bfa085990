/*
 * Collects constants shared across modules: relative file and folder names for saved JSON, text
 * and layout data, module identifier strings, single-character dictionary codes for order side,
 * open/close, entrust status, type and related fields, and numeric tolerances and day counts. All
 * members are const except EPSILON_DECI_VALUE, which is static readonly. Const values are copied
 * into each referencing assembly at compile time, so changing one means rebuilding every assembly
 * that uses it. EPSILON_DECI_VALUE is instead read at run time. The class holds no state and has
 * no methods.
 */
using System;

namespace SELLAFEN.Common.Themes
{
    public class SELLAFENConstant
    {
        /// <summary>
        /// All paths here are relative and use backslash separators, where each "\\" in these
        /// literals is one backslash. They therefore resolve against whatever base a caller
        /// combines them with, or against the process's current directory if used as they stand.
        /// </summary>
        public const string PATH_ROOT = "SELLAFENData";
        public const string PATH_INDEX = "Config\\Index.json";
        public const string PATH_TRADE_TIME = "Config\\TradeTime.json";
        public const string PATH_OPTION_PATH = "Config\\OptionConfig.txt";
        public const string PATH_OPTION_SELECTED_VOL_PATH = "Config\\OptionSelectedVolConfig.json";
        public const string PATH_OPTION_CLASS_INFO_PATH = "Config\\OptionClassInfo.json";
        /// <summary>
        /// Module identifiers are strings, so a numeric id has to be converted or parsed before it
        /// can be compared with them.
        /// </summary>
        public const string FUTURE_SPOT_MODELID = "80";
        public const string CROSS_FUTURE_MODELID = "81";
        public const string ALPHA_TRADE_MODELID = "82";
        public const string ALGO_MODELID = "83";
        public const string GRIDTRADE_MODELID = "84";
        public const string OPTION_GROUPTRADE_MODELID = "86";

        /// <summary>
        /// 期权套利
        /// </summary>
        public const string OPTION_ARBITRAGE_MODELID = "87";

        /// <summary>
        /// 期权风险监控
        /// </summary>
        public const string OPTION_RISK_MANAGER_MODELID = "88";

        /// <summary>
        /// 复合期权风险监控
        /// </summary>
        public const string MULTIPLE_OPTION_RISK_MANAGER_MODELID = "89";

        public const string PATH_CROSS_FUTURE_SCHEMES = "CrossFutureSchemes";
        public const string PATH_CROSS_FUTURE_SETTING = "CrossFutureSetting";
        public const string PATH_CROSS_ARBITRAGE_INFO = "ArbitrageInfo";
        public const string PATH_CROSS_FUTURE_Monitor = "CrossFutureMonitor";
        public const string PATH_CROSS_FUTURE_SOLUTIONS = "CrossFutureSolutions";
        public const string PATH_CROSS_FUTURE_ORDERMANGER = "ORDERMANAGER";

        public const string PATH_CROSS_MONITOR = "CrossMonitor";

        #region IOModuleAction
        //期现套利
        public const string PATH_ORDER_ID = "SpotFuture\\OrderId.json";
        public const string PATH_HOLD_IMPORT_SETTING = "SpotFuture\\HoldImport.json";
        public const string PATH_FUTURE_SPOT_SETTING = "SpotFuture\\FutureSpotSetting.json";
        public const string PATH_BUY_SELL_SUSPENSION = "SpotFuture\\BuySellSuspension.json";
        public const string PATH_BUY_ARBITRAGE_INFO = "SpotFuture\\ArbitrageInfo.json";
        public const string PATH_PORTFOLIO_FILES = "SpotFuture\\PortfolioInfos";
        public const string PATH_ORDERACTION = "SpotFuture\\OrderActions.json";
        public const string PATH_TRADEADAPTER = "SpotFuture\\TradeAdapters.json";
        //最新成交
        public const string PATH_ARBITRAGE_LOGS = "ArbitrageLogs.json";
        //套利方案
        public const string PATH_JSON_ARBITRAGE_SOLUTIONS = "ArbitrageSolutions.json";
        public const string PATH_ARBITRAGE_MONITOR = "ArbitrageMonitor";

        //AlgorithmicTrade
        public const string PATH_ALGO_ROOT = "AlgorithmicTrade";
        public const string PATH_FUTURESPREAD_ROOT = "FutureSpreadAnalysis";
        public const string PATH_CORRELATION_ROOT = "CorrelationAnalysis";

        /// <summary>
        /// This name has no folder part, unlike the SpotFuture and GridTrade entries, so where it
        /// lands depends only on the base directory the caller uses. PATH_GT_PORTFOLIO_MANAGER
        /// below is a different, extension-less name.
        /// </summary>
        public const string PATH_AT_PORTFOLIO_MANAGER = "PortfolioManager.json";
        public const string PATH_ALPHAMIND = "AlphaMind";
        public const string PATH_AT_PORTFOLIO_MONITOR = "PortfolioMonitor";
        public const string PATH_AT_DEVIATION = "DeviationCurveChart";


        //AlphaTrade
        public const string PATH_TEMPLATE_DIRECTORY = "AlphaTrade";

        public const string PATH_SERIES_NO = "SeriesNo";
        public const string PATH_ID_LIST = "IdList.json";
        public const string PATH_CLOSE_STATUS = "CloseStatus";


        //GridTrade
        public const string PATH_GT_PORTFOLIO_MANAGER = "PortfolioManager";
        public const string PATH_GT_SERIES_NO = "GridTrade\\SeriesNo.json";
        public const string PATH_GT_ENTRUST_HOLD_MONITORS = "EntrustHoldMonitors";

        public const string PATH_ETF_SUSPENSION_MANAGER = "ETFArbitrage\\ETFSuspensionManger.json";
        public const string PATH_ETF_GLOBAL_SETTING_MANAGER = "ETFArbitrage\\ETFGlobalSetting.json";

        #endregion
        #region 期权组合交易

        /// <summary>
        /// 追踪类型   CommonExtendParamInfo_FOLLOWTYPE  的值
        /// </summary>
        public const char FUTURE_BUY = '0';
        public const char FUTURE_SELL = '1';
        /// <summary>
        /// FUTURE_OPEN equals FUTURE_BUY ('0'), and FUTURE_CLOSE equals FUTURE_SELL ('1'). These
        /// pairs cannot both be case labels in one switch, and a char value alone doesn't show
        /// which pair it came from.
        /// </summary>
        public const char FUTURE_OPEN = '0';
        public const char FUTURE_CLOSE = '1';

        /// <summary>
        /// DICT_ENTRUST_BUY is the char '1', whose numeric value is 49, while STOCK_ENTRUST_BUY is
        /// the int 1. C# lets a char be compared with an int, so '1' == 1 compiles and is false;
        /// the SELL pair behaves the same way.
        /// </summary>
        public const char DICT_ENTRUST_BUY = '1';
        public const int STOCK_ENTRUST_BUY = 1;
        public const char DICT_ENTRUST_SELL = '2';
        public const int STOCK_ENTRUST_SELL = 2;
        /// <summary>
        /// 未报
        /// </summary>
        public const char DICT_ENTRUST_STATUS_0 = '0';
        /// <summary>
        /// 待报
        /// </summary>
        public const char DICT_ENTRUST_STATUS_1 = '1';
        /// <summary>
        /// 已报
        /// </summary>
        public const char DICT_ENTRUST_STATUS_2 = '2';
        /// <summary>
        /// 已报待撤
        /// </summary>
        public const char DICT_ENTRUST_STATUS_3 = '3';
        /// <summary>
        /// 部成待撤
        /// </summary>
        public const char DICT_ENTRUST_STATUS_4 = '4';
        /// <summary>
        /// 部撤
        /// </summary>
        public const char DICT_ENTRUST_STATUS_5 = '5';
        /// <summary>
        /// 已撤
        /// </summary>
        public const char DICT_ENTRUST_STATUS_6 = '6';
        /// <summary>
        /// 非法
        /// </summary>
        public const char DICT_ENTRUST_STATUS_7 = '7';
        /// <summary>
        /// 废单
        /// </summary>
        public const char DICT_ENTRUST_STATUS_8 = '8';
        /// <summary>
        /// 成交
        /// </summary>
        public const char DICT_ENTRUST_STATUS_9 = '9';

        /// <summary>
        /// 委托状态 FuturesStatus
        /// </summary>
        public const char FUTURE_ENTRUST_STATUS_0 = '0';
        /// <summary>
        /// These future status chars reuse '0' to '5', the same characters as DICT_ENTRUST_STATUS_0
        /// to _5, so the table a status char belongs to must be known from context.
        /// </summary>
        public const char FUTURE_ENTRUST_STATUS_1 = '1';
        public const char FUTURE_ENTRUST_STATUS_2 = '2';
        public const char FUTURE_ERUST_STATUS_3 = '3';
        public const char FUTURE_ENTRUST_STATUS_4 = '4';
        public const char FUTURE_ENTRUST_STATUS_5 = '5';

        public const char DICT_ENTRUST_TYPE_0 = '0';
        public const char DICT_ENTRUST_TYPE_2 = '2';
        public const char DICT_ENTRUST_TYPE_6 = '6';
        public const char DICT_ENTRUST_TYPE_7 = '7';
        public const char DICT_ENTRUST_TYPE_9 = '9';
        public const char DICT_REAL_STATUS_0 = '0';
        public const char DICT_REAL_STATUS_2 = '2';
        /// <summary>
        /// Entrust property codes are strings, unlike the char codes around them, and
        /// DICT_ENTRUST_PROP_R1 holds two characters. Compare them with string equality, not
        /// against a char.
        /// </summary>
        public const string DEAL_ENTRUST_PROP = "0";
        public const string REDEMPTION_ENTRUST_PROP = "N";
        public const string PURCHASE_ENTRUST_PROP = "3";
        public const string BUYBACK_ENTRUST_PROP = "4";
        public const string CONVERESION_ENTRUST_PROP = "7";
        public const string RESALE_ENTRUST_PROP = "8";
        public const string IMPAWN_ENTRUST_PROP = "f";
        public const string DICT_ENTRUST_PROP_R1 = "R1";
        public const char DICT_BANK_SECU = '1';
        public const char DICT_SECU_BANK = '2';
        public const char DICT_PASSWORD_TYPE_2 = '2';
        public const char DICT_BKTRANS_STATUS_2 = '2';
        public const string DICT_MONEY_TYPE_0 = "0";
        public const char DICT_COMPACT_TYPE_0 = '0';
        public const char DICT_COMPACT_TYPE_1 = '1';
        public const char DICT_COMPACT_STATUS_0 = '0';
        public const char DICT_COMPACT_STATUS_1 = '1';
        public const char DICT_COMPACT_STATUS_2 = '2';
        public const char DICT_COMPACT_STATUS_3 = '3';
        public const char DICT_COMPACT_STATUS_4 = '4';
        public const char DICT_COMPACT_STATUS_5 = '5';
        public const char DICT_WITHDRAW_FLAG_0 = '0';
        public const char DICT_WITHDRAW_FLAG_1 = '1';
        public const char DICT_ASSET_PROP_0 = '0';
        public const char DICT_ASSET_PROP_7 = '7';
        public const int ASSURE_DIRECTION_1 = 1;
        public const int ASSURE_DIRECTION_2 = 2;
        public const char DICT_FIN_SLO_STATUS_0 = '0';
        /// <summary>
        /// Read by SELLAFENLayoutSaveRestoreBehavior, which creates this folder relative to the
        /// current directory and writes one XML layout file per grid into it.
        /// </summary>
        public const string GRID_LAYOUT_DIR = "Config\\GridLayout";
        #endregion
        public const string PATH_SELLAFEN_CONFIG = "Config\\SELLAFENConfig.json";

        //OptionGroupTrade
        public const string PATH_OT_COMMON_PARAM = "OptionGroupTrade\\CommonParam.json";
        public const string PATH_OT_GROUP_MONITOR = "OptionGroupTrade\\GroupMonitor.json";
        public const string PATH_OT_GROUPTRADE_MONITOR = "OptionGroupTrade\\GroupTradeMonitor.json";
        public const string PATH_OT_SUBJECT_MONITOR = "OptionGroupTrade\\SubjectMonitor.json";
        public const string PATH_OT_OPTIONT_MONITOR = "OptionGroupTrade\\OptionTMonitor.json";
        public const string PATH_OT_GROUPHEDGINGTRADE_MONITOR = "OptionGroupTrade\\GroupHedgingTradeMonitor.json";

        //OptionRiskManager
        public const string PATH_OR_COMMON_PARAM = "OptionRiskManager\\CommonParam.json";
        public const string PATH_OR_PRESSTEST_PARAM = "OptionRiskManager\\PressureTestParaSetting.json";
        public const string PATH_OR_HEDGINGTRADE_PARAM = "OptionRiskManager\\HedgingTradeParam.json";
        public const string PATH_OR_EXTENDIBLE_PARAM = "OptionRiskManager\\ExtendibleParam";
        public const string PATH_OR_WARNING_PARAM = "OptionRiskManager\\WarningParam";
        public const string PATH_OR_EXTENDIBLEMONITOR_PARAM = "OptionRiskManager\\ExtendibleMonitor";
        

        //OptionArbitrage
        public const string PATH_OA_PARAM_SETTING = "OptionArbitrage\\ParamSetting.json";
        public const string PATH_OA_STRATEGY_MONITOR = "OptionArbitrage\\StrategyMonitor.json";
        public const string PATH_OA_STRATEGY_SETTING = "OptionArbitrage\\StrategySetting.json";

        //MultipleCombRiskManager
        public const string PATH_MULTIPLECOMBRISKMANAGER_TRADEPREPAERSETTING = "TradePrepareSetting.json";
        public const string PATH_MULTIPLECOMBRISKMANAGER_CLASSIFICATIONSETTING = "MCombClassificationSetting.json";
        public const string PATH_MULTIPLECOMBRISKMANAGER_PORTFOLIOMONITOR = "MCombPortfolioMonitor.json";
        public const string PATH_MULTIPLECOMBRISKMANAGER_HEDGINGMONITOR = "MCombHedgingInfoMonitor.json";
        public const string PATH_MULTIPLECOMBRISKMANAGER_TEMPLATE_DIRECTORY = "MultipleCombRiskManager";
        //Constant
        public static readonly decimal EPSILON_DECI_VALUE = 0.00000001M;
        /// <summary>
        /// As a comparison tolerance: |0.1 + 0.2 - 0.3| in double is about 5.6e-17, far below 1e-8,
        /// so the two values count as equal wherever differences are checked against this value.
        /// </summary>
        public const double EPSILON_VALUE = 0.00000001;
        /// <summary>
        /// This tolerance is 100 times the double and decimal one. Float keeps about 7 significant
        /// digits, with a spacing of roughly 1.2e-7 near 1.0, so 1e-8 would sit below float
        /// resolution there.
        /// </summary>
        public const float EPSILON_FLOAT_VALUE = 0.000001F;
        public const int YEAR_NATURA_DAY = 365;
        /// <summary>
        /// Both day counts are int, so a year fraction needs a floating or decimal operand. For
        /// example, 30 / 250 is 0 in int arithmetic, while 30.0 / 250 gives 0.12 and 30.0 / 365
        /// gives about 0.082.
        /// </summary>
        public const int YEAR_TRADEING_DAY = 250;
        public const string IV_Field = "IV";
    }
}
