/*
 * Gathers the application's shared fixed values in one class: relative configuration and data file
 * paths, module identifiers, single-character dictionary codes for order directions, statuses and
 * types, floating-point tolerances and year-length day counts. Every member is a const except the
 * decimal tolerance, which is static readonly. Callers read all of them through the type name
 * without creating an instance.
 */
using IUV.Common.Models.Position;
using System;

namespace SELLAFEN
{
    /// <summary>
    ///系统中用到的所有常量
    /// </summary>
    public class SELLAFENConstant
    {
        /// <summary>
        /// Root folder name for the data tree. None of the other paths here starts with this root;
        /// they are all relative.
        /// </summary>
        public const string PATH_ROOT = "SELLAFENData";
        /// <summary>
        /// These verbatim strings hard-code backslash separators, so the Config paths assume
        /// Windows-style path syntax.
        /// </summary>
        public const string PATH_INDEX = @"Config\Index.json";
        public const string PATH_TRADE_TIME = @"Config\TradeTime.json";
        public const string PATH_OPTION_PATH = @"Config\OptionConfig.txt";
        /// <summary>
        /// 期权、ETF期权，最终main方法调用时要选择波动率的路径
        /// </summary>
        public const string PATH_OPTION_SELECTED_VOL_PATH = @"Config\OptionSelectedVolConfig.json";
        public const string PATH_OPTION_CLASS_INFO_PATH = @"Config\OptionClassInfo.json";

        /// <summary>
        /// Module identifiers are strings, each one distinct. Compare them as strings, not as
        /// numbers.
        /// </summary>
        public const string FUTURE_SPOT_MODELID = "80";
        public const string CROSS_FUTURE_MODELID = "81";
        public const string ALPHA_TRADE_MODELID = "82";
        public const string ALGO_MODELID = "83";
        public const string GRIDTRADE_MODELID = "84";
        public const string OPTION_GROUPTRADE_MODELID = "86";
        public const string OPTION_ARBITRAGE_MODELID = "87";
        public const string OPTION_RISK_MANAGER_MODELID = "88";
        public const string MULTIPLE_OPTION_RISK_MANAGER_MODELID = "89";

        /// <summary>
        /// 跨品种     // 保存不同合约之间的跨品种方案---UserData\{戳子} CrossFutureSchemes\{date}.json  
        /// </summary>         // 跨品种的配置文件---Config\{date} CrossFutureSetting.json
        public const string PATH_CROSS_FUTURE_SCHEMES = "CrossFutureSchemes";
        /// <summary>
        /// These are bare stems with no extension and no parent folder, unlike the SpotFuture paths
        /// further down.
        /// </summary>
        public const string PATH_CROSS_FUTURE_SETTING = "CrossFutureSetting";
        public const string PATH_CROSS_ARBITRAGE_INFO = "ArbitrageInfo";

        /// <summary>
        /// Cross Future 套利
        /// </summary>
        public const string PATH_CROSS_FUTURE_Monitor = "CrossFutureMonitor";

        /// <summary>
        ///  跨品种   
        ///  fileName + ".json" save CrossFutureSolution
        /// </summary>
        public const string PATH_CROSS_FUTURE_SOLUTIONS = "CrossFutureSolutions";
        public const string PATH_CROSS_FUTURE_ORDERMANGER = "ORDERMANAGER";

        /// <summary>
        /// 跨市场
        /// </summary>
        public const string PATH_CROSS_MONITOR = "CrossMonitor";

        /// <summary>
        /// Spot Future
        /// </summary>
        //OrderId  现货期货交易对手方编号
        public const string PATH_ORDER_ID = "SpotFuture" + "\\" + @"OrderId.json";
        // 用于持仓导入
        public const string PATH_HOLD_IMPORT_SETTING = "SpotFuture" + "\\" + @"HoldImport.json";
        /// <summary>
        /// 期、现 套利日志设置文件名
        /// </summary>
        public const string PATH_FUTURE_SPOT_SETTING = "SpotFuture" + "\\" + @"FutureSpotSetting.json";

        /// <summary>
        /// Const string concatenation is folded at compile time, so each SpotFuture path is still a
        /// single constant, here SpotFuture\BuySellSuspension.json.
        /// </summary>
        public const string PATH_BUY_SELL_SUSPENSION = "SpotFuture" + "\\" + @"BuySellSuspension.json";
        /// <summary>
        /// This has the same ArbitrageInfo stem as PATH_CROSS_ARBITRAGE_INFO, but it sits in the
        /// SpotFuture folder and carries an extension, so the two name different files.
        /// </summary>
        public const string PATH_BUY_ARBITRAGE_INFO = "SpotFuture" + "\\" + @"ArbitrageInfo.json";
        /// <summary>
        /// This names a folder rather than a file, so it has no extension.
        /// </summary>
        public const string PATH_PORTFOLIO_FILES = "SpotFuture" + "\\" + "PortfolioInfos";
        public const string PATH_ORDERACTION = "SpotFuture" + "\\" + "OrderActions.json";
        public const string PATH_TRADEADAPTER = "SpotFuture" + "\\" + "TradeAdapters.json";
        /// <summary>
        /// These two file names carry no folder, so they resolve against whatever directory they
        /// are joined with.
        /// </summary>
        public const string PATH_ARBITRAGE_LOGS = "ArbitrageLogs.json";
        public const string PATH_JSON_ARBITRAGE_SOLUTIONS = "ArbitrageSolutions.json";

        public const string PATH_ARBITRAGE_MONITOR = "ArbitrageMonitor";

        /// <summary>
        /// AT（AlgorithmicTrade） TemplateDirectory "AlphaTrade"
        /// </summary>
        public const string PATH_ALGO_ROOT = "AlgorithmicTrade";

        public const string PATH_FUTURESPREAD_ROOT = "FutureSpreadAnalysis";
        public const string PATH_CORRELATION_ROOT = "CorrelationAnalysis";

        /// <summary>
        /// This has the same PortfolioManager stem as PATH_GT_PORTFOLIO_MANAGER, but only this one
        /// carries the .json extension.
        /// </summary>
        public const string PATH_AT_PORTFOLIO_MANAGER = @"PortfolioManager.json";
        public const string PATH_ALPHAMIND = "AlphaMind";
        public const string PATH_AT_PORTFOLIO_MONITOR = "PortfolioMonitor";
        public const string PATH_AT_DEVIATION = "DeviationCurveChart";
        public const string PATH_TEMPLATE_DIRECTORY = "AlphaTrade";

        /// <summary>
        /// This SeriesNo has no folder or extension, while PATH_GT_SERIES_NO below is the full
        /// GridTrade\SeriesNo.json path.
        /// </summary>
        public const string PATH_SERIES_NO = "SeriesNo";
        public const string PATH_ID_LIST = "IdList.json";
        public const string PATH_CLOSE_STATUS = "CloseStatus";

        public const string PATH_GT_PORTFOLIO_MANAGER = "PortfolioManager";
        /// <summary>
        /// The doubled backslash in a regular string yields the same single separator that the
        /// verbatim @ strings produce.
        /// </summary>
        public const string PATH_GT_SERIES_NO = "GridTrade\\SeriesNo.json";
        public const string PATH_GT_ENTRUST_HOLD_MONITORS = "EntrustHoldMonitors";


        /// <summary>
        /// ETFArbitrage
        /// </summary>
        //ETF停牌管理器保存 ETFArbitrage 
        public const string PATH_ETF_SUSPENSION_MANAGER = "ETFArbitrage" + "\\" + @"ETFSuspensionManger.json";
        /// <summary>
        /// This sits in the same ETFArbitrage folder as the suspension manager file above.
        /// </summary>
        public const string PATH_ETF_GLOBAL_SETTING_MANAGER = "ETFArbitrage" + "\\" + @"ETFGlobalSetting.json";



        /// <summary>
        /// ETF 期权分组交易
        /// </summary>
        public const string PATH_OT_COMMON_PARAM = "OptionGroupTrade" + "\\" + @"CommonParam.json";
        /// <summary>
        /// Each option group trade path is the OptionGroupTrade folder joined to its own .json
        /// file, so every monitor is kept in a separate file.
        /// </summary>
        public const string PATH_OT_GROUP_MONITOR = "OptionGroupTrade" + "\\" + @"GroupMonitor.json";
        public const string PATH_OT_GROUPTRADE_MONITOR = "OptionGroupTrade" + "\\" + @"GroupTradeMonitor.json";
        public const string PATH_OT_SUBJECT_MONITOR = "OptionGroupTrade" + "\\" + @"SubjectMonitor.json";
        public const string PATH_OT_OPTIONT_MONITOR = "OptionGroupTrade" + "\\" + @"OptionTMonitor.json";
        public const string PATH_OT_GROUPHEDGINGTRADE_MONITOR = "OptionGroupTrade" + "\\" + @"GroupHedgingTradeMonitor.json";

        /// <summary>
        /// 期权组合风控
        /// </summary>
        public const string PATH_OR_COMMON_PARAM = "OptionRiskManager" + "\\" + @"CommonParam.json";
        public const string PATH_OR_PRESSTEST_PARAM = "OptionRiskManager" + "\\" + @"PressureTestParaSetting.json";
        public const string PATH_OR_HEDGINGTRADE_PARAM = "OptionRiskManager" + "\\" + @"HedgingTradeParam.json";
        /// <summary>
        /// The extendible, warning and extendible-monitor entries carry no extension, unlike the
        /// other OptionRiskManager paths.
        /// </summary>
        public const string PATH_OR_EXTENDIBLE_PARAM = "OptionRiskManager" + "\\" + @"ExtendibleParam";
        public const string PATH_OR_WARNING_PARAM = "OptionRiskManager" + "\\" + @"WarningParam";
        public const string PATH_OR_EXTENDIBLEMONITOR_PARAM = "OptionRiskManager" + "\\" + @"ExtendibleMonitor";

        /// <summary>
        /// 期权转区套利
        /// </summary>
        public const string PATH_OA_PARAM_SETTING = "OptionArbitrage" +"\\" +"ParamSetting.json";
        /// <summary>
        /// These share the OptionArbitrage folder with PATH_OA_PARAM_SETTING and differ only by
        /// file name.
        /// </summary>
        public const string PATH_OA_STRATEGY_MONITOR = "OptionArbitrage" +"\\" + "StrategyMonitor.json";
        public const string PATH_OA_STRATEGY_SETTING = "OptionArbitrage" +"\\" + "StrategySetting.json";

        /// <summary>
        /// 多组合风控
        /// </summary>
        public const string PATH_MULTIPLECOMBRISKMANAGER_TRADEPREPAERSETTING = "TradePrepareSetting.json";
        /// <summary>
        /// The multi-portfolio risk files carry no folder; among this group, only the template
        /// directory constant gives one.
        /// </summary>
        public const string PATH_MULTIPLECOMBRISKMANAGER_CLASSIFICATIONSETTING = "MCombClassificationSetting.json";
        public const string PATH_MULTIPLECOMBRISKMANAGER_PORTFOLIOMONITOR = "MCombPortfolioMonitor.json";
        public const string PATH_MULTIPLECOMBRISKMANAGER_HEDGINGMONITOR = "MCombHedgingInfoMonitor.json";
        public const string PATH_MULTIPLECOMBRISKMANAGER_TEMPLATE_DIRECTORY = "MultipleCombRiskManager";


        /// <summary>
        /// 字典
        /// </summary>
        public const char FUTURE_BUY = '0';//'1'
        /// <summary>
        /// Futures direction and open/close codes reuse the same '0' and '1' characters, so a value
        /// means buy or open only through the field it comes from.
        /// </summary>
        public const char FUTURE_SELL = '1';//'2'

        public const char FUTURE_OPEN = '0';//'0'开仓
        public const char FUTURE_CLOSE = '1';//'3'平仓

        /// <summary>
        /// Stock entrust direction exists as both a char and an int with the same digit. Use the
        /// one matching the field's type, because char '1' converts to 49 and does not equal int 1.
        /// </summary>
        public const char DICT_ENTRUST_BUY = '1';
        public const int STOCK_ENTRUST_BUY = 1;
        public const char DICT_ENTRUST_SELL = '2';
        public const int STOCK_ENTRUST_SELL = 2;

        /// <summary>
        /// Stock and futures status codes both use the digits '0' to '9' with different meanings.
        /// Per the trailing notes, '0' is reported for stock but not yet reported for futures, so
        /// the two sets must not be mixed.
        /// </summary>
        public const char DICT_ENTRUST_STATUS_0 = '0';//'0', -- 已报
        public const char DICT_ENTRUST_STATUS_1 = '1';//'1', -- 已报待撤
        public const char DICT_ENTRUST_STATUS_2 = '2';//'2', -- 部分待撤
        public const char DICT_ENTRUST_STATUS_3 = '3';//'3', -- 部分已撤
        public const char DICT_ENTRUST_STATUS_4 = '4';//'4', -- 已撤
        public const char DICT_ENTRUST_STATUS_5 = '5';//'5', -- 部成
        public const char DICT_ENTRUST_STATUS_6 = '6';//'6', -- 已成
        public const char DICT_ENTRUST_STATUS_7 = '7';//'7', -- 废单
        public const char DICT_ENTRUST_STATUS_8 = '8';//'8', -- 待报
        public const char DICT_ENTRUST_STATUS_9 = '9';//'9', -- 未知
        public const char FUTURE_ENTRUST_STATUS_0 = '0';// '0' '未报',
        public const char FUTURE_ENTRUST_STATUS_1 = '1';// '1' '待报',
        public const char FUTURE_ENTRUST_STATUS_2 = '2';// '2' '已报',
        public const char FUTURE_ERUST_STATUS_3 = '3';// '3' '已报待撤',
        public const char FUTURE_ENTRUST_STATUS_4 = '4';// '4' '部分待撤',
        public const char FUTURE_ENTRUST_STATUS_5 = '5';// '5' '部分撤单',
        //.....'6' '已撤',
        //.....'7' '部分成交待撤',
        //.....'8' '部分成交',
        //.....'9' '已成交',
        //.....'a' '已申报`撤废`',
        //.....'b' '已申报`撤补`',
        //.....'c' '已申报撤废`',
        //.....'d' '已申报撤补`',

        public const char DICT_ENTRUST_TYPE_0 = '0';//'限价委托
        //.....'1'//'最优5档即时成交剩余撤销委托'
        //.....'2'//'最优5档即时成交剩余转限价委托'
        //.....'3'//'对手方最优价格委托'                  
        //.....'4'//'本方最优价格委托'                    
        //.....'5'//'即时成交剩余撤销委托'  
        public const char DICT_ENTRUST_TYPE_2 = '2';// '2'//'全额成交或撤销委托'
        //.....'D'//'即时成交剩余转限价委托'                               
        public const char DICT_ENTRUST_TYPE_6 = '6';//'做市商报价'  
        public const char DICT_ENTRUST_TYPE_7 = '7';//'协商成交'  
        public const char DICT_ENTRUST_TYPE_9 = '9';//'撤单委托'  
        //.....'s'//'盘中报价'  
        //.....'A'//'T+0协议回购'   

        public const char DICT_REAL_STATUS_0 = '0';//-- 已成交
        public const char DICT_REAL_STATUS_2 = '2';//-- 废单

        //交易属性('0', '13', '3', '4','7', '8','k','p')（protype的字典值）
        public const string DEAL_ENTRUST_PROP = "0";//("0", "买卖", "1")
        /// <summary>
        /// Unlike the char dictionaries, entrust properties are strings, because codes such as R1
        /// take two characters.
        /// </summary>
        public const string REDEMPTION_ENTRUST_PROP = "N";//("N", "清仓申购", "1")
        public const string PURCHASE_ENTRUST_PROP = "3";//("3", "申购", "0")(现金替代)
        public const string BUYBACK_ENTRUST_PROP = "4";//("4", "回购", "1")
        public const string CONVERESION_ENTRUST_PROP = "7";//("7", "转股", "0")
        public const string RESALE_ENTRUST_PROP = "8";//("8", "回售", "1")
        public const string IMPAWN_ENTRUST_PROP = "f";//("f", "质押入库", "0")
        public const string DICT_ENTRUST_PROP_R1 = "R1";

        public const char DICT_BANK_SECU = '1';//'1'//"银行转证券" 
        public const char DICT_SECU_BANK = '2';//'2'//"证券转银行" 

        public const char DICT_PASSWORD_TYPE_2 = '2';//资金密码

        public const char DICT_BKTRANS_STATUS_2 = '2';// 2已成功（中证通下已回报）

        public const string DICT_MONEY_TYPE_0 = "0";

        public const char DICT_COMPACT_TYPE_0 = '0';// 1 融资买入 0 普通买入  2卖出 3 直接还款 4 融资偿还证券
        public const char DICT_COMPACT_TYPE_1 = '1';// 对于融资买入，则表示融资成交；

        /// <summary>
        /// Compact statuses reuse '0' to '5' with meanings of their own, independent of the entrust
        /// status sets above.
        /// </summary>
        public const char DICT_COMPACT_STATUS_0 = '0'; //已报
        public const char DICT_COMPACT_STATUS_1 = '1'; //待报
        public const char DICT_COMPACT_STATUS_2 = '2'; //已成             
        public const char DICT_COMPACT_STATUS_3 = '3'; //部成
        public const char DICT_COMPACT_STATUS_4 = '4'; //部撤
        public const char DICT_COMPACT_STATUS_5 = '5';// 已撤 废单

        public const char DICT_WITHDRAW_FLAG_0 = '0';// 融资库存 
        public const char DICT_WITHDRAW_FLAG_1 = '1';// 融券库存

        public const char DICT_ASSET_PROP_0 = '0'; //  股票
        public const char DICT_ASSET_PROP_7 = '7'; // 证券

        /// <summary>
        /// Margin direction codes are ints rather than chars, so compare them with numeric fields.
        /// </summary>
        public const int ASSURE_DIRECTION_1 = 1;//保证金方向： 做空
        public const int ASSURE_DIRECTION_2 = 2;//保证金方向： 做多

        public const char DICT_FIN_SLO_STATUS_0 = '0';

        /// <summary>
        /// 表格
        /// </summary>
        public const string GRID_LAYOUT_DIR = @"Config\GridLayout";

        /// <summary>
        /// SELLAFEN 
        /// </summary>
        public const string PATH_SELLAFEN_CONFIG = @"Config\SELLAFENConfig.json";

        /// <summary>
        /// 精确到小数点后8位的精度 double 数精度判断
        /// </summary>
        public const double EPSILON_VALUE = 0.00000001;
        /// <summary>
        /// Static readonly instead of const means the value is read from this type at run time
        /// rather than copied into each caller at compile time. 0.00000001M is exact in decimal.
        /// </summary>
        public static readonly decimal EPSILON_DECI_VALUE = 0.00000001M;
        /// <summary>
        /// This is looser than the double tolerance because a float keeps only about seven
        /// significant digits, so 1e-8 would fall below its resolution for most values.
        /// </summary>
        public const float EPSILON_FLOAT_VALUE = 0.000001f;


        /// <summary>
        /// Calendar days per year, kept apart from the trading-day count. Swapping one for the
        /// other changes an annualization factor by sqrt(365/245), about 1.22.
        /// </summary>
        public const int YEAR_NATURA_DAY = 365;
        /// <summary>
        /// CCHVEstimatorValue takes this as its default day count and scales by its square root,
        /// about 15.65.
        /// </summary>
        public const int YEAR_TRADEING_DAY = 245;

        /// <summary>
        /// 波动率字段名
        /// </summary>
        public const string IV_Field = "IV";
    }
}
