/*
 * Central table of code values shared by the trading and quote modules. Most are single-char codes
 * for directions, offset flags, order kinds and statuses; the rest are string codes for exchanges,
 * product types, topics and strategy keys, plus a few numeric limits. Many groups reuse the same
 * characters: '1' is BUY, OPEN, CALL, Lock and USER. A value is therefore only meaningful together
 * with the field it came from. Three static helpers turn a direction, an offset flag or a trigger
 * code into display text or a yes/no answer, and the nested SystemEffect enum names system
 * functions by character code.
 */
using Prironor.DataModel.BusinessFrame;
using System;

namespace Prironor.DataModel.Common
{
    public class ConstDefine
    {
        //系统常量定义-(mt定义的与wh对应的类型-在constdefine里面)
        public const string H5 = "h5";
        /// <summary>
        /// Futu, Secu and Sopt hold the same strings as FutuType, SecuType and SoptType below, so
        /// either name compares equal; H5 has no counterpart there.
        /// </summary>
        public const string Futu = "futu";
        public const string Secu = "secu";
        public const string Sopt = "sopt";


        //（1-资金调入）（2-资金调出） public enum MoneyDirection
        public const char INFUND = '1';
        public const char OUTFUND = '2';

        //（0-处理中）（1-成功）（2-失败） public enum RspCode
        public const char START = '0';
        /// <summary>
        /// STOP here is '1', the same character as Stop in the Condition/Stop pair below; C# names
        /// are case-sensitive, so both names exist and compare equal.
        /// </summary>
        public const char STOP = '1';
        public const char END = '2';

        //系统常量定义-(mt定义)
        public const string PressureLine = "PressureLine";
        /// <summary>
        /// Plain string keys for chart line kinds; == on strings is ordinal, so a stored key must
        /// match exactly, including case.
        /// </summary>
        public const string SupportingLine = "SupportingLine";
        public const string TopThroughLine = "TopThroughLine";
        public const string DownThroughLine = "DownThroughLine";
        public const string ProfitLine = "ProfitLine";
        public const string StopLine = "StopLine";

        public const char Condition = '0';
        public const char Stop = '1';

        public const string GreaterOrEqual = ">=";
        public const string LessOrEqual = "<=";

        public const char INSERT = '1';
        public const char DRAW = '2';

        //（1-用户权限查询）（2-单元权限查询）（3-未成单委托查询）
        //   （4-成交查询）（5-保留）    public enum QueryFlag {
        public const char USER = '1';
        public const char UNIT = '2';
        public const char UNORDER = '3';
        public const char TRADE = '4';
        public const char ALL = '5';

        //（1-买）（2-卖）  public enum EntrustBS {
        public const char BUY = '1';
        public const char SALE = '2';
        public const char UnKnowKp = '3';

        /// <summary>
        /// The two-leg pairs 'a' to 'd' use the same letters as Open_Open to Close_Close below, so
        /// a stored 'b' means Buy_Sell or Open_Close depending on the field it was read from.
        /// </summary>
        public const char Buy_Buy = 'a';
        public const char Buy_Sell =  'b';
        public const char Sell_Buy = 'c';
        public const char Sell_Sell = 'd';

        //（1-跨期套利-大边同为买）（2-跨期套利-大边买小边卖）（3-跨期套利-大边卖小边买）（4-跨期套利-大边同为卖）
        //（1-跨品种套利-同为买方向）（2-跨品种套利-大边买小边卖）（3-跨品种套利-大边卖小边买）   （4-跨品种套利-同为卖）
        //（1-期转现-大边同为买）（2-期转现-大边买小边卖）（3-期转现-大边卖小边买）（4-期转现-大边同为卖）
        //（1-期权转换CNV-转换）（2-期权转换CNV-逆转换）  public enum CrossDirection {
        public const char CrossPeriod = '1';
        /// <summary>
        /// Exchange here is the char '3' and is unrelated to the string exchange codes in the 交易所
        /// region.
        /// </summary>
        public const char CrossBreed = '2';
        public const char Exchange = '3';
        public const char UnType = '4';

        //（1-开启）（2-平仓）（3-交割平仓）（4-平今仓）           public enum OffsetFlag {
        public const char OPEN = '1';
        public const char CLOSE = '2';
        /// <summary>
        /// Offset flags are not declared in character order: '6' sits between CLOSE '2' and Deliver
        /// '3', and '5' is CLOSETODAYAOld.
        /// </summary>
        public const char CLOSE_POSITIONCOMB = '6';
        public const char Deliver = '3';
        public const char CLOSETODAY = '4';
        public const char CLOSETODAYAOld = '5';
        /// <summary>
        /// None is '\0', which is default(char), so a char offset field that was never assigned
        /// already reads as None.
        /// </summary>
        public const char None = '\0';

        //自动开平类型 优先 > 不平今 > 不平
        public const char Auto = 'A';
        /// <summary>
        /// The letters 'A' to 'D' used for automatic offsets are reused as WeaveTypeA to
        /// WeaveTypeD, and 'C' and 'D' also as Reporting and WithDrawBlank, so check the field
        /// before treating one of these letters as an offset.
        /// </summary>
        public const char Auto_Before_Close = 'B'; //收盘前自动开平(下收盘单)
        public const char Auto_Forbid_CloseToday = 'C';
        public const char Auto_Forbid_Close = 'D';

        //（1-平两条单子）（2-先开平另开）（3-平两条强制单子） public enum CalcAutoOffType {
        public const char CalcAutoType_Single = '1';
        public const char CalcAutoType_BothClose = '2';
        public const char CalcAutoType_All = '3';

        public const char Open_Open = 'a';
        public const char Open_Close = 'b';
        public const char Close_Open = 'c';
        public const char Close_Close = 'd';

        //// public enum Call_Put_Type {
        public const char CALL = '1';    // '1'
        public const char PUT = '2';      // '2'

        /// <summary>
        /// CallOptions 'C' and PutOptions 'P' are the letter form of CALL '1' and PUT '2';
        /// GetOptionType in HQExtend uses the digit form for product type '2' and the letter form
        /// for product type '7'.
        /// </summary>
        public const char CallOptions = 'C';
        public const char PutOptions = 'P';

        //// public enum Options_Post_Type {
        public const char Execute = '1';    // '1'
        public const char Abandon = '0';    // '0'

        public const char FollowType_GDJ = '0',
                          FollowType_DSJ = '1',
                          FollowType_SBJ = '2',
                          FollowType_SCJ = '3';

        //// public enum Speculation_Hedge_Arbitrage {
        public const char Speculation = '0',
                          Hedge = '1',
                          Arbitrage = '2',
                          Covered = '4';

        /// <summary>
        /// These three order-command strings differ from the HS_CT_ codes in OrderCommandStr: "FOK"
        /// here versus "LFOK" or "MFOK" there.
        /// </summary>
        public const string OrderCommandGFDStr = "GFD";    //普通限价
        public const string OrderCommandFOKStr = "FOK";
        public const string OrderCommandFAKStr = "FAK";

        //// public enum WeaveType {
        public const char WeaveType0 = '0';
        /// <summary>
        /// WeaveType codes run '0' to '9' and then the letters 'A' to 'L', with J, K and L declared
        /// in the order L, K, J; each has a display string with the same suffix, e.g. WeaveType9
        /// '9' and WeaveType9Str.
        /// </summary>
        public const char WeaveType1 = '1';
        public const char WeaveType2 = '2';
        public const char WeaveType3 = '3';
        public const char WeaveType4 = '4';
        public const char WeaveType5 = '5';
        public const char WeaveType6 = '6';
        public const char WeaveType7 = '7';
        public const char WeaveType8 = '8';
        public const char WeaveType9 = '9';
        public const char WeaveTypeA = 'A';
        public const char WeaveTypeB = 'B';
        public const char WeaveTypeC = 'C';
        public const char WeaveTypeD = 'D';
        public const char WeaveTypeE = 'E';
        public const char WeaveTypeF = 'F';
        public const char WeaveTypeG = 'G';
        public const char WeaveTypeH = 'H';
        public const char WeaveTypeI = 'I';
        public const char WeaveTypeL = 'L';
        public const char WeaveTypeK = 'K';
        public const char WeaveTypeJ = 'J';

        /// <summary>
        /// Display texts pair with the WeaveType chars by name suffix only; nothing links them at
        /// run time, so adding a code means adding both constants.
        /// </summary>
        public const string WeaveType0Str = "基本定单";
        public const string WeaveType1Str = "套利定单";
        public const string WeaveType2Str = "组合定单";
        public const string WeaveType3Str = "批量定单";
        public const string WeaveType4Str = "期权执行申请定单";
        public const string WeaveType5Str = "双边报价定单";
        public const string WeaveType6Str = "移仓订单";
        public const string WeaveType7Str = "跨期套利";
        public const string WeaveType8Str = "跨品种套利";
        public const string WeaveType9Str = "期权垂直买权套利";
        public const string WeaveTypeAStr = "期权垂直卖权套利";
        public const string WeaveTypeBStr = "期权水平买权套利";
        public const string WeaveTypeCStr = "期权水平卖权套利";
        public const string WeaveTypeDStr = "期权跨式套利";
        public const string WeaveTypeEStr = "期权宽跨式套利";
        public const string WeaveTypeFStr = "期权转换CNV";
        public const string WeaveTypeGStr = "期权三期跨期套利SPZ";
        public const string WeaveTypeHStr = "期权期货保护PRT";
        public const string WeaveTypeIStr = "同合约对锁";
        public const string WeaveTypeLStr = "卖出期货期权";
        public const string WeaveTypeKStr = "买入期货期权";
        public const string WeaveTypeJStr = "期权日历价差";

        //申报状态统一分类代码：
        public const char NoReport = '0'; //0未申报
        /// <summary>
        /// Declaration status codes are '0' to '9' plus 'C' and 'D'; 'C' reads as Reporting only in
        /// a status field, since the same letter is CallOptions and Auto_Forbid_CloseToday
        /// elsewhere.
        /// </summary>
        public const char WaitReport = '1'; //1待报入
        public const char Report = '2'; //2已报入
        public const char ReportWaitWithDraw = '3'; //3正报撤
        public const char PartBusinWithDraw = '4'; //4部成待撤
        public const char PartWithDraw = '5'; //5部撤
        public const char WithDraw = '6'; //6已撤
        public const char PartBusin = '7';//7部成
        public const char Business = '8'; //8已经成交
        public const char Blank = '9'; //9废单
        public const char Reporting = 'C'; //C正报入
        public const char WithDrawBlank = 'D'; //D待撤废

        //统一的分类的申请类型代码：
        public const string FoptType = "fopt";
        public const string SoptType = "sopt";
        public const string FutuType = "futu";
        public const string SecuType = "secu";

        public const string SoptBuy = "认购";

        public const string SoptSale = "认沽";

        //（1-锁定）（2-解锁）  public enum LockFlag {
        public const char Lock = '1';
        public const char UnLock = '2';

        //（0-不用分离价格）（1-内在价值）（2-时间价值）（3-均分）  public enum InValue {
        public const char OutValue = '0';
        public const char InValue = '1';
        public const char UnKnow = '2';
        public const char Average = '3';

        //（1-组合）（2-拆分）    public enum CombOrSplit {
        public const char Comb = '1';
        public const char Split = '2';
        public const string SELF = "Self";//自选标识用

        #region 交易所


        /// <summary>
        /// Exchange codes are strings, not chars: SH "1" never equals the char '1' used elsewhere,
        /// and HQExtend compares ExchangeType with these codes through string Equals.
        /// </summary>
        public const string SH = "1";

        public const string SZ = "2";

        /// <summary>
        /// 郑州商品交易所
        /// </summary>
        public const string CZCE = "F1";

        /// <summary>
        /// 大连商品期货交易所
        /// </summary>
        public const string DCE = "F2";

        /// <summary>
        /// 上海商品期货交易所
        /// </summary>
        public const string SHFE = "F3";

        /// <summary>
        /// 中国金融期货交易所
        /// </summary>
        public const string CFFEX = "F4";

        /// <summary>
        /// 上海期货交易所 - 能源中心
        /// </summary>
        public const string INE = "F5";
        /// <summary>
        /// 广州期货交易所
        /// </summary>
        public const string GFEX = "F6";

        /// <summary>
        /// 芝加哥商业交易所 (CHICAGO MERCANTILE EXCHANGE)
        /// </summary>
        public const string CME = "FA";

        /// <summary>
        /// 芝加哥谷物交易所 (Chicago board of trade)
        /// </summary>
        public const string CBOT = "FB";

        /// <summary>
        /// 纽约商品交易所 (Newyork mercantile exchange)
        /// </summary>
        public const string NYMEX = "FC";

        /// <summary>
        /// 香港交易所 （hong kong exchange）
        /// </summary>
        public const string HKEX = "FD";

        /// <summary>
        /// 伦敦金属交易所 (London Metal Exchange)
        /// </summary>
        public const string LME = "FE";

        /// <summary>
        /// 新加坡交易所
        /// </summary>
        public const string SGX = "FG";

        /// <summary>
        /// 上海黄金交易所
        /// </summary>
        public const string SGE = "C1";

        //期权商品对应的市场代码

        /// <summary>
        /// 期权-上海证券交易所
        /// </summary>
        public const string SHOP = "10";

        /// <summary>
        /// 期权-深圳证券交易所
        /// </summary>
        public const string SZOP = "20";

        /// <summary>
        /// 组合代码，行情
        /// </summary>
        public const string CombCode = "combcode";

        /// <summary>
        /// 用户组合，包含模型组合和策略组合,行情
        /// </summary>
        public const string UserComb = "UserComb";

        #endregion

        #region 业务类型
        /// <summary>
        /// Constants of the BusiType enum; FUNDBUSi and SECUBUSi both hold BusiType.BusiSecu, so a
        /// comparison cannot tell those two apart.
        /// </summary>
        public const BusiType
            PBOXBUSi = BusiType.BusiPBox,
            SECUBUSi = BusiType.BusiSecu,
            FUTUBUSi = BusiType.BusiFutu,
            FUNDBUSi = BusiType.BusiSecu,
            SOPTBUSi = BusiType.BusiSopt;

        #endregion

        #region 撤单
        /// <summary>
        /// Cancel state is kept as the strings "0" and "1", not as chars like the other flags.
        /// </summary>
        public const string CmdOrdeUnDraw = "0";   //未撤单

        public const string CmdOrdeDrawing = "1";  //撤单中
        #endregion

        #region  发布订阅类型Topic常量

        /// <summary>
        /// Topics are matched by their string values, and several values differ from their field
        /// names. For example, SubKLineInfo is "KLineInfo", SubCSBussiness is "CSBussiness" and
        /// SubPublicDataService is "PublicDataService", so publisher and subscriber must use the
        /// same constant.
        /// </summary>
        public const string
            SubReqQueryKLine = "SubReqQueryKLine",//K线数据请求
            SubKLineService = "SubKLineService",//K线数据服务
            SubKLineInfo = "KLineInfo", //订阅k线预处理类型
            SubHQServerKline = "SubHQServerKline"; //服务端主推K线
        public const string
            SubHQSnapshot = "SubHQSnapshot",/*最新行情*/
            SubCSFutuQryMarInfo = "SubCSFutuQryMarInfo";/*查询期货小数位数发布类型*/

        public const string
            SubCSBussiness = "CSBussiness",//成交回报信息
            SubCSOrder = "SubCSOrder",//委托信息
            SubCSTradeUnitOrder = "SubCSTradeUnitOrder",//自选组合(单元)委托信息
            SubCSAccountHold = "SubCSAccountHold",/*账户持仓*/
            SubCSTradeUnitHold = "SubCSTradeUnitHold";/*自选组合(单元)持仓*/

        public const string
            SubProtfSTradeUnit = "SubProtfSTradeUnit",/*单元红利回转*/
            SubProtfSProductTradeUnit = "SubProtfSProductTradeUnit",/*产品单元红利回转*/
            SubProtfSAccountProd = "SubProtfSAccountProd",/*账户红利回转*/
            SubProtfAllProdComb = "SubProtfAllProdComb",/*获取所有产品的组合数据*/
            SubProtfProdComb = "SubProtfProdComb",/*获取产品组合数据*/
            SubProtfMonitor = "SubProtfMonitor",/*获取产品、组合数据，及其单腿、资源数据，资金数据*/
            SubProtfAccountMonitor = "SubProtfAccountMonitor",/*获取账户数据，及其资金数据*/
            SubProtfAllDictArbIns = "SubProtfAllDictArbIns",/*获取所有产品的组合合约数据*/
            SubProtfDictArbIns = "SubProtfDictArbIns",/*获取产品组合合约数据*/
            SubProtfTradeDataService = "SubProtfTradeDataService";

        public const string
            SubPBoxContext = "SubPBoxContext",//登陆、注册、验证信息
            SubCoreDataService = "SubCoreDataService",//变量管理
            SubPublicDataService = "PublicDataService",//公共订阅(产品ID)
            SubClientService = "SubClientService",//错误管理
            SubBusinessContext = "SubBusinessContext",//程序特殊控制
            SubQryOrderVM = "SubQryOrderVM",//委托查询
            SubQryGuaDanVM = "SubQryGuaDanVM",//挂单查询
            SubOrderInsertVM = "SubOrderInsertVM",//下单
            SubOrderQryBusinessVM = "SubOrderQryBusinessVM",//推送给成交查询
            SubQryHoldVM = "SubQryHoldVM",//持仓查询 
            SubConditionVM = "SubConditionVM",//条件单
            SubArbMonitorVM = "SubArbMonitorVM",//期权套利监控
            SubCommandService = "SubCommandService",//指令服务
            SubManualWithdraw = "SubManualWithdraw",//订阅人工撤单
            SubConbineTradeVM = "SubConbineTradeVM";//推送组合下单
        #endregion

        /// <summary>
        /// K线/Tick点位请求时最大的交易日数
        /// </summary>
        public const uint MaxKDataCount = 5;
        /// <summary>
        /// 快捷交易jsonRpc保留字段
        /// </summary>
        public const int KTradeId = -10004;
        /// <summary>
        /// The f suffix makes this the single-precision value nearest 0.000001, widened to double.
        /// </summary>
        public const double PRECISION = 0.000001f;//最小精度非0值
        /// <summary>
        /// Two int mode values, 1 and 2; 0 or any other number matches neither.
        /// </summary>
        public const int ModeAggressive = 1, ModePassive = 2; //主动 / 被动

        #region 市价条件类型

        /// <summary>
        /// Price condition kinds '1' to '5'; each Tolerance variant directly follows its base kind,
        /// e.g. Market '2' and MarketTolerance '3'.
        /// </summary>
        public const char SPTypeLimit = '1';
        public const char SPTypeMarket = '2';
        public const char SPTypeMarketTolerance = '3';
        public const char SPTypeQueue = '4';
        public const char SPTypeQueueTolerance = '5';

        #endregion

        #region 条件触发操作类型

        /// <summary>
        /// Trigger codes and display texts come in pairs that GetTriggerTypeStr links;
        /// TriggerNoneStr is "无", which that method also returns for codes it doesn't know.
        /// </summary>
        public const string TriggerNone = "None",
                            TriggerCondition = "Condition",//条件触发
                            TriggerLoopOrder = "LoopOrder",//循环单
                            TriggerGrid = "Grid",//网格策略
                            TriggerLossOrder = "LossOrder",
                            TriggerNoneStr = "无",
                            TriggerConditionStr = "条件单",
                            TriggerLoopOrderStr = "循环单",
                            TriggerGridStr = "网格策略",
                            TriggerLossOrderStr = "止损盈单";

        #endregion

        #region 策略Guid

        /// <summary>
        /// Strategy keys are plain strings whose values need not match their names, e.g.
        /// StrategyKeyGroup is "GroupExecuter" and StrategyStopLoss is "COMMON".
        /// </summary>
        public const string CombNameStr = "组合策略";
        public const string StrategyKeyComb = "Strategy_Comb"; //组合单
        public const string StrategyKeyBatch = "Strategy_Batch"; //批量下单
        public const string StrategyKeyIceberg = "Strategy_Iceberg"; //冰山（大单拆分）
        public const string StrategyKeyGroup = "GroupExecuter"; //组合抽象类
        public const string StrategyStopLoss = "COMMON"; //止损止盈
        public const string StrategyCondition = "CONDITION"; //条件单
        public const string StrategySTOP = "STOP"; //递进止损
        public const string CommCondition = "CommConditionTrigger"; //通用条件单

        #endregion

        public const char TabConfirmFlag = '1';

        /// <summary>
        /// 返回成功
        /// </summary>
        public const int RET_OK = 0;

        public const char PassWordTypeFund = '1';
        public const char PassWordTypeTrade = '2';

        #region 自定义皮肤配置属性
        /// <summary>
        /// 自定义皮肤页面集合
        /// </summary>
        public const string CustomCombPages = "CustomCombPages";
        /// <summary>
        /// 黑色自定义分量资源集合
        /// </summary>
        public const string DarkIUVUri = "DarkIUVUri";
        /// <summary>
        /// 白色自定义分量资源集合
        /// </summary>
        public const string LightIUVUri = "LightIUVUri";
        /// <summary>
        /// 黑色自定义组合资源集合
        /// </summary>
        public const string DarkIUVRes = "DarkIUVRes";
        /// <summary>
        /// 白色自定义组合资源集合
        /// </summary>
        public const string LightIUVRes = "LightIUVRes";
        /// <summary>
        /// 自定义皮肤加载集合
        /// </summary>
        public const string ThemeIUVAction = "ThemeIUVAction";

        #endregion

        /// <summary>
        /// Compares only against BUY '1' and SALE '2'; every other char, including UnKnowKp '3' and
        /// '\0', returns the initial 未知.
        /// </summary>
        public static string GetDirectionStr(char entrustBS)
        {
            string result = "未知";
            if (entrustBS==BUY)
            {
                result = "买";
            }
            else if (entrustBS==SALE)
            {
                result = "卖";
            }

            return result;
        }

        /// <summary>
        /// 判断是否自动开平 自动:A 收盘前自动:B 不平今:C 不平:D
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static bool IsAutoOffset(char offset)
        {
            // Only the four letters 'A' to 'D' return true; any other value, such as OPEN '1' or
            // None '\0', counts as not automatic.
            switch (offset)
            {
                case Auto:
                case Auto_Before_Close:
                case Auto_Forbid_CloseToday:
                case Auto_Forbid_Close:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Maps a trigger code to its display text with ordinal == checks. TriggerNone, null, an
        /// empty string and any unknown code all return "无". For example, "Grid" gives 网格策略, while
        /// "grid" gives 无.
        /// </summary>
        public static string GetTriggerTypeStr(string triggerType)
        {
            string result = "无";

            if (triggerType == TriggerNone)
            {
                result = "无";
            }
            else if (triggerType == TriggerCondition)
            {
                result = TriggerConditionStr;
            }
            else if (triggerType == TriggerLoopOrder)
            {
                result = TriggerLoopOrderStr;
            }
            else if (triggerType == TriggerLossOrder)
            {
                result = TriggerLossOrderStr;
            }
            else if (triggerType == TriggerGrid)
            {
                result = TriggerGridStr;
            }
            return result;
        }

        /// <summary>
        /// 系统功能定义，在连接状态界面中增加一个页签，扩展系统功能，
        /// </summary>
        public enum SystemEffect
        {

            /// <summary>
            ///     字符'0'
            /// </summary>
            Trade = 48,

            /// <summary>
            ///     字符'1'
            /// </summary>
            Quote = 49,

            /// <summary>
            ///     字符'2'
            /// </summary>
            Cmd = 50,
        // Names other callers use; a name that means an existing value shares it.
        Cash = 51,
        F = 52,
        Md = 53,
        O = 54,
        /// <summary>
        /// Trade (48) has six names and Quote (49) two; Enum.ToString on such a value may return
        /// any one of its names, so display or parse by value rather than by name.
        /// </summary>
        OrderCommunication = Trade,
        QuoteDetail = Quote,
        /// <summary>
        /// Values continue the character codes: cast to char, Cash 51 is '3', QuoteSource 57 is
        /// '9', TRADEHQ 63 is '?' and WithUfxQuotePubNum 65 is 'A'; 55, 56 and 60 to 62 have no
        /// name.
        /// </summary>
        QuoteSource = 57,
        Refresh = 58,
        SINGEL = 59,
        SPEED_CONNECT_EFFECT = Trade,
        System_ClientTradeFt = Trade,
        TRADE = Trade,
        TRADEHQ = 63,
        WithOnlineRMQuotePubNum = 64,
        WithUfxQuotePubNum = 65,
        客户端_服务端_智能路由_柜台 = Trade,
    }

        /// <summary>
        /// 全部字段名和Code定义
        /// </summary>
        public static readonly Tuple<string, string> AllField = new Tuple<string, string>("全部", "All");
    }
}
