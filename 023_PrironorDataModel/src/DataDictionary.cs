/*
 * Maps coded trading values to display text. A single instance holds numbered lookup tables, each
 * from a string code to a label, and GetDisp turns a table number plus a key into the label. The
 * private constructor builds every table once, taking some labels from application resources
 * through ResourceHelper.LoadString and writing others as literal text. DataColl is private and
 * only the constructor adds to it, so after construction the instance is only read.
 */
using System;
using System.Collections.Generic;
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 数据字典
    /// </summary>
    public class DataDictionary
    {
        #region 字段与属性
        /// <summary>
        /// 所有字典数据
        /// </summary>
        private Dictionary<int, Dictionary<string, string>> DataColl;
        #endregion

        #region 初始化
        /// <summary>
        /// 禁止外部实例化
        /// </summary>
        private DataDictionary()
        {
            /********************************常用字典加载*************************************/
            DataColl = new Dictionary<int, Dictionary<string, string>>();

            // tmpDict is reused for each table, but a fresh dictionary is assigned before every
            // Add, so the tables stored in DataColl never share an instance.
            Dictionary<string, string> tmpDict = null;

            #region 委托报单状态
            // '0'.ToString() gives the one-character string "0", so these keys equal the string
            // literals used in other tables. GetDisp calls ToString on its key, so a char, string
            // or int key finds them alike. Labels are read from resources now, once; a missing
            // resource stores an empty string, which GetDisp replaces with the strNone text at
            // lookup time.
            tmpDict = new Dictionary<string, string>()
                    {
                        {'0'.ToString(),ResourceHelper.LoadString("strNoReported")},
                        {'1'.ToString(),ResourceHelper.LoadString("strToBeReported")},
                        {'2'.ToString(),ResourceHelper.LoadString("strReported")},
                        {'3'.ToString(),ResourceHelper.LoadString("strReportedToWithdraw")},
                        {'4'.ToString(),ResourceHelper.LoadString("strDepartmentToBeWithdrawn")},
                        {'5'.ToString(),ResourceHelper.LoadString("strDepartmentWithdrawal")},
                        {'6'.ToString(),ResourceHelper.LoadString("strWithdrawn")},
                        {'7'.ToString(),ResourceHelper.LoadString("strDepartmentInto")},
                        {'8'.ToString(),ResourceHelper.LoadString("strHasBecome")},
                        {'9'.ToString(),ResourceHelper.LoadString("strWasteOrders")},
                        {'D'.ToString(),ResourceHelper.LoadString("strRemoveWaste")},
                        {'S'.ToString(),ResourceHelper.LoadString("strChgOrderS")},
                        {'T'.ToString(),ResourceHelper.LoadString("strChgOrderT")}
                    };
            // Dictionary.Add throws ArgumentException if the table number is already present, so
            // every number added in this constructor must be distinct and must already hold its
            // value when this runs.
            DataColl.Add(DictNoEntrustStatus, tmpDict);
            #endregion

            #region 2.26.	序号: 250022,  委托时间条件
            // These labels are literal text rather than resource lookups, so they stay the same
            // whatever resources are loaded. Code "2" has no entry and shows the strNone text.
            tmpDict = new Dictionary<string, string>()
                    {
                        {"1","即时生效"},    
                        {"3","当日有效"},
                        {"4","取消前有效"},
                        {"5","指定日期前有效"},
                        {"6","集合竞价有效"},
                        {"7","本节有效"}
                    };
            DataColl.Add(DictNoTimeCondition, tmpDict);
            #endregion

            #region 委托属性
            // Keys are the EntrustProp strings as they stand when this runs, such as "F0". Those
            // static fields are assignable, and two of them holding the same string would make
            // this initializer throw.
            tmpDict = new Dictionary<string, string>()
                    {
                        {EntrustProp.LimitOrder,ResourceHelper.LoadString("strLimitOrder")},
                        {EntrustProp.MarketOrder,ResourceHelper.LoadString("strMarketOrder")},
                        {EntrustProp.StopLossOrder,ResourceHelper.LoadString("strStopLossOrder")},
                        {EntrustProp.StopProfitOrder,ResourceHelper.LoadString("strStopProfitOrder")},
                        {EntrustProp.LimitLossOrder,ResourceHelper.LoadString("strLimitLossOrder")},
                        {EntrustProp.LimitProfit,ResourceHelper.LoadString("strLimitProfit")},
                        {EntrustProp.StopLoss,ResourceHelper.LoadString("strStopLoss")},
                        {EntrustProp.CombOrder,ResourceHelper.LoadString("strCombOrder")},
                        {EntrustProp.TasOrder,ResourceHelper.LoadString("strTASOrder")},
                        {EntrustProp.InterArbitrageConfirm,ResourceHelper.LoadString("strInterArbitrageConfirm")},
                        {EntrustProp.HoldHedgeConfirm,ResourceHelper.LoadString("strHoldHedgeConfirm")},
                        {EntrustProp.RequestInquiry,ResourceHelper.LoadString("strRequestInquiry")},
                        {EntrustProp.OptionRightExercise,ResourceHelper.LoadString("strOptionRightExercise")},
                        {EntrustProp.OptionRightGiveUp,ResourceHelper.LoadString("strOptionRightGiveUp")},
                        {EntrustProp.BilateralQuota,ResourceHelper.LoadString("strBilateralQuota")},
                        {EntrustProp.FiveQuote,ResourceHelper.LoadString("strFiveQuote")},
                        {EntrustProp.BestPrice,ResourceHelper.LoadString("strBestPrice")}
                    };
            DataColl.Add(DictNoEntrustProp, tmpDict);
            #endregion

            #region 强平原因
            // The reason codes run from "0" to "8" with no gaps, so an int reason from 0 to 8 also
            // finds its label through GetDisp.
            tmpDict = new Dictionary<string, string>()
                    {
                        {"0",ResourceHelper.LoadString("strNoForceDrop")},
                        {"1",ResourceHelper.LoadString("strUnderFinanced")},
                        {"2",ResourceHelper.LoadString("strClientBeyongHold")},
                        {"3",ResourceHelper.LoadString("strMemberBeyongHold")},
                        {"4",ResourceHelper.LoadString("strHoldNotInteger")},
                        {"5",ResourceHelper.LoadString("strBreakRules")},
                        {"6",ResourceHelper.LoadString("strOthers")},
                        {"7",ResourceHelper.LoadString("strExeForceDrop")},
                        {"8",ResourceHelper.LoadString("strClientGroupBeyondMaxPositions")}
                    };
            DataColl.Add(DicNoForceReason, tmpDict);
            #endregion

            #region 成交量条件
            // Only codes 1, 3 and 4 exist; any other volume condition, such as 2, shows the
            // strNone text.
            tmpDict = new Dictionary<string, string>()
                    {
                        {'1'.ToString(),"全部成交"},
                        {'3'.ToString(),"任何数量"},
                        {'4'.ToString(),"最小数量"}
                    };
            DataColl.Add(DictNoVolumeCondition, tmpDict);
            #endregion

            #region 货币类型
            // Keys use the default case-sensitive string comparer, so "w" gives TWD while "W"
            // gives JPY, and "k" gives DKK while "K" gives KRW.
            tmpDict = new Dictionary<string, string>()
                    {
                        {"0","RMB"},
                        {"1","USD"},
                        {"2","HKD"},
                        {"3","SZ_HKD"},
                        {"6","AUD"},
                        {"E","CAD"},
                        {"Q","GBP"},
                        {"k","DKK"},
                        {"o","MOP"},
                        {"r","SEK"},
                        {"t","SGD"},
                        {"v","THB"},
                        {"s","IDR"},
                        {"f","MYR"},
                        {"l","PHP"},
                        {"M","EUR"},
                        {"W","JPY"},
                        {"w","TWD"},
                        {"C","CNH"},
                        {"K","KRW"},
                        {"N","NZD"}
                    };
            DataColl.Add(DictNoMoneyType, tmpDict);
            #endregion

            #region 报单类型
            tmpDict = new Dictionary<string, string>()
                    {
                        {'0'.ToString(),"基本定单"},
                        {'1'.ToString(),"套利定单"},
                        {'6'.ToString(),"互换订单"},
                        {'7'.ToString(),"跨期套利"},
                        {'8'.ToString(),"跨品种套利"},                               
                        {'D'.ToString(),"跨式套利"},            
                        {'E'.ToString(),"宽跨式套利"}
                    };
            DataColl.Add(DictNoWeaveType, tmpDict);
            #endregion

            #region 交易方向
            tmpDict = new Dictionary<string, string>()
                    {
                        {"1","买入"},
                        {"2","卖出"}
                    };
            DataColl.Add(DictNoBS, tmpDict);
            #endregion

            #region 开平方向
            // Code "5" has no entry, so it falls back to the strNone text like any other unknown
            // code.
            tmpDict = new Dictionary<string, string>()
                    {
                        {"1","开仓"},
                        {"2","平仓"},
                        {"3","交割"},
                        {"4","平今仓"},
                        {"6","单边平仓"}
                    };
            DataColl.Add(DictNoDirection, tmpDict);
            #endregion

            #region 投机保值类型
            tmpDict = new Dictionary<string, string>()
                    {
                        {"0",ResourceHelper.LoadString("strSpeculation")},
                        {"1",ResourceHelper.LoadString("strHedging")},
                        {"2",ResourceHelper.LoadString("strArbitrage")},
                        {"3",ResourceHelper.LoadString("strMarketMaker")},
                        {"4",ResourceHelper.LoadString("strCovered")}
                    };
            DataColl.Add(DictNoHedgeType, tmpDict);
            #endregion

            #region 期权类型 行权权限
            // Option types are keyed by the capital letters "P" and "C", so a lowercase letter
            // finds nothing.
            tmpDict = new Dictionary<string, string>()
                    {
                        {"P","认沽"},
                        {"C","认购"}
                    };
            DataColl.Add(DicNoOptionType, tmpDict);
            #endregion

            #region 期权持仓权利类型和头寸方向
            tmpDict = new Dictionary<string, string>()
                    {
                        {"0","权利方"},
                        {"1","义务方"},
                        {"2","备兑方"},
                    };
            DataColl.Add(DicNoHoldType, tmpDict);
            #endregion

            #region 交易所名字
            // Both the one-digit and two-digit codes are present, so GetDisp with int 1 or int 10
            // gives 上海, while 11 gives the strNone text.
            tmpDict = new Dictionary<string, string>()
                    {
                        {"1","上海"},
                        {"2","深圳"},
                        {"10","上海"},
                        {"20","深圳"}
                    };
            DataColl.Add(DicNoExchangeType, tmpDict);
            #endregion


            #region 指令状态
            // Keys come from casting each InstructStatus value to char and then to string, so a
            // lookup must pass that character or its string. Passing the enum value itself fails,
            // because its ToString gives the member name. The six statuses must cast to distinct
            // characters, or this initializer throws.
            tmpDict = new Dictionary<string, string>()
                    {
                        {((char)InstructStatus.PendingApproval).ToString(), "待审核"},
                        {((char)InstructStatus.Canceled).ToString(), "已撤单"},
                        {((char)InstructStatus.Approvaled).ToString(), "已审核"},
                        {((char)InstructStatus.Rejected).ToString(), "废弃"},
                        {((char)InstructStatus.Executing).ToString(), "委托中"},
                        {((char)InstructStatus.Finished).ToString(), "委托完成"},
                    };
            DataColl.Add(DictNoInstructStatus, tmpDict);
            #endregion

            /************************META自定义字典加载 Start*****************************/

            #region META 指令服务状态
            tmpDict = new Dictionary<string, string>()
                    {
                        {'0'.ToString(), "运行中"},
                        {'1'.ToString(), "已暂停"},
                        {'2'.ToString(), "已停止"},
                    };
            // The client-defined tables use negative numbers, which keeps them apart from the
            // positive numbers of the other tables in DataColl.
            DataColl.Add(MtDictNoCmdStatus, tmpDict);
            #endregion

            #region META 策略报单状态，目前是自己处理为LME的1201
            // Several codes, such as "2" and "6", also appear in the DictNoEntrustStatus table.
            // Which label is shown depends only on the table number passed to GetDisp.
            tmpDict = new Dictionary<string, string>()
                    {
                        {'2'.ToString(), "已报"},
                        {'3'.ToString(), "已报待撤"},
                        {'4'.ToString(), "部成待撤"},
                        {'5'.ToString(), "部撤"},
                        {'6'.ToString(), "已撤"},
                        {'7'.ToString(), "部成"},
                        {'8'.ToString(), "已成"},
                        {'9'.ToString(), "废单"},
                        {'A'.ToString(), "未触发"},
                        {'B'.ToString(), "触发"}
                    };
            DataColl.Add(MtDictNoStrategyStatus, tmpDict);
            #endregion
            /************************META自定义字典加载 End*******************************/
        }
        #endregion

        #region 单例模式
        /// <summary>
        /// 获取数据字典的实例
        /// </summary>
        /// <returns></returns>
        public static DataDictionary GetInstance()
        {
            // The static initializer creates the instance before the first access, so every call
            // returns the same fully loaded object. An exception thrown while building the tables
            // surfaces here as a TypeInitializationException.
            return DataDictionary.instance;
        }
        #endregion

        /// <summary>
        /// Returns the label for key in table dictNo. If the table, the key or the label is missing
        /// or empty, it returns the resource text under "strNone" instead. The key is compared
        /// through ToString, so GetDisp(DictNoMoneyType, 'W') and GetDisp(DictNoMoneyType, "W")
        /// both give JPY. A null reference key throws NullReferenceException.
        /// </summary>
        public string GetDisp<T>(int dictNo, T key)
        {
            string strValue = string.Empty;
            Dictionary<string, string> tmpDict;
            if (DataColl.TryGetValue(dictNo, out tmpDict))
            {
                // On a miss, TryGetValue sets strValue to null, which the empty check below treats
                // the same as a missing table.
                tmpDict.TryGetValue(key.ToString(), out strValue);
            }

            if (String.IsNullOrEmpty(strValue))
            {
                // The strNone text is read from resources on each fallback, so it follows the
                // resources at call time, unlike the labels stored at construction. With no such
                // resource it is the empty string.
                strValue = ResourceHelper.LoadString("strNone");
            }

            return strValue;
        }

        #region 字典编号/索引值定义

        /// <summary>
        /// 词典唯一标识（序号）:1101 货币类型字段
        /// </summary>
        public static int DictNoMoneyType = 1101;

        /// <summary>
        /// 词典唯一标识（序号）:1204  交易方向类型
        /// </summary>
        public static int DictNoBS = 1204;

        /// <summary>
        /// 词典唯一标识（序号）:1203  委托报单状态
        /// </summary>
        public static int DictNoEntrustStatus = 1203;

        /// <summary>
        /// 词典唯一标识（序号）: 250022  委托时间条件
        /// </summary>
        public static int DictNoTimeCondition = 250022;

        /// <summary>
        /// 词典唯一标识（序号）:250021  报单类型
        /// </summary>
        public static int DictNoWeaveType = 250021;

        /// <summary>
        /// 词典唯一标识（序号）:250046  投机保值类型
        /// </summary>
        public static int DictNoHedgeType = 250046;

        /// <summary>
        /// 词典唯一标识（序号）:250011  开平方向
        /// </summary>
        public static int DictNoDirection = 250011;

        /// <summary>
        /// 词典唯一标识（序号）:37031   报单属性
        /// </summary>
        public static int DictNoEntrustProp = 37031;

        /// <summary>
        /// 词典唯一标识（序号）:250023   成交量条件
        /// </summary>
        public static int DictNoVolumeCondition = 250023;

        /// <summary>
        /// 词典唯一标识（序号）:250066   强平原因
        /// </summary>
        public static int DicNoForceReason = 250066;

        /// <summary>
        /// 词典唯一标识（序号）:1301  交易所
        /// </summary>
        public static int DicNoExchangeType = 1301;

        /// <summary>
        /// 词典唯一标识（序号）:1206  标
        /// </summary>
        public static int DicNoUnderlyingType = 1206;

        /// <summary>
        /// 词典唯一标识（序号）:36013   期权持仓权利类型和头寸方向
        /// </summary>
        public static int DicNoHoldType = 36013;

        /// <summary>
        /// 词典唯一标识（序号）:36001   期权类型 行权权限
        /// </summary>
        public static int DicNoOptionType = 36001;




        /// <summary>
        /// 上层软件自定义：META指令服务状态
        /// </summary>
        public static int MtDictNoCmdStatus = -20001;
        /// <summary>
        /// 指令状态 (client-defined table)
        /// </summary>
        public static int DictNoInstructStatus = -20003;

        /// <summary>
        /// 上层软件自定义：META策略状态
        /// </summary>
        public static int MtDictNoStrategyStatus = -20002;

        #endregion

        /// <summary>
        /// Static field initializers run in textual order, so the table-number fields above already
        /// hold their values when this runs the constructor. If this line were placed above them,
        /// the constructor would see every number as 0, and the second DataColl.Add would throw on
        /// the duplicate key.
        /// </summary>
        private static DataDictionary instance = new DataDictionary();
    }
}
