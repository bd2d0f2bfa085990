/*
 * Holds process-wide state for a trading client in static members. It keeps a name/value
 * configuration read from XML, three service objects created by reflection, the current login
 * operators and windows, per-handle strategy lists, and operation logs. The static constructor
 * fixes the start-up order. The default config is loaded first, then the services are built from
 * its url and className entries, then the per-account config is loaded on top using the tool
 * service's account ID. The arbitrage helpers parse an underscore-separated id, fetch quotes
 * through tradeInterface, and compute a per-lot profit or check top-of-book volume. The export
 * methods write the in-memory logs to text files in the desktop folder.
 */
using CommonDataInterfaceCenter.Interface;
using HSUCF.Tools;
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Input;
using System.Xml;

namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Every member is static and shared by all callers. If the static constructor throws
    /// (unreadable config, missing key, unloadable assembly), every later access to this type fails
    /// with TypeInitializationException for the rest of the process.
    /// </summary>
    public static class CommonFields
    {
        /// <summary>
        /// Width and Height are plain wrappers over the backing fields; nothing in this class reads
        /// or sets them.
        /// </summary>
        public static double Width
        {
            get { return width; }
            set { width = value; }
        }

        public static double Height
        {
            get { return height; }
            set { height = value; }
        }

        private static double width;
        private static double height;

        private static string DefaultConfigPath = "Config/DataInterface.xml";
        /// <summary>
        /// {0} is replaced by the account ID, so account 1001 gives
        /// Config/User/1001/DataInterface.xml.
        /// </summary>
        private static string UserConfigPathFmt = "Config/User/{0}/DataInterface.xml";
        private static string CurrentConfigPath = "";
        /// <summary>
        /// Merged configuration: a later LoadConfig overwrites names it also defines, and names
        /// absent from the later file keep their earlier values.
        /// </summary>
        private static Dictionary<string, string> ConfigDict = new Dictionary<string, string>();



        /// <summary>
        /// The order is required: LoadUtility reads url and className entries from the default
        /// file, and the second LoadConfig needs toolInterface to obtain the account ID.
        /// </summary>
        static CommonFields()
        {
            LoadConfig();
            LoadUtility();
            // If GetAccountID returns null or whitespace, LoadConfig falls back to the default
            // path and simply reloads the same file.
            LoadConfig(toolInterface.GetAccountID());
        }


        /// <summary>
        /// Each child of the Configs node that has a Name attribute adds or replaces
        /// ConfigDict[Name] with its Value attribute. The dictionary is never cleared here, so
        /// repeated calls layer files on top of each other.
        /// </summary>
        public static void LoadConfig(string account = "")
        {
            string path = DefaultConfigPath;
            if (!string.IsNullOrWhiteSpace(account))
            {
                path = string.Format(UserConfigPathFmt, account);
            }

            HSXmlReader reader = new HSXmlReader();
            reader.Load(path);

            XmlNode configs = reader.GetXmlNode("Configs", 0);
            for (int i = 0; i < configs.ChildNodes.Count; i++)
            {
                // XmlNode.Attributes is null for non-element children such as comments or
                // whitespace text, which are skipped. A child with Name but no Value attribute
                // throws NullReferenceException on the next line.
                if (configs.ChildNodes[i].Attributes != null && configs.ChildNodes[i].Attributes["Name"] != null)
                {
                    ConfigDict[configs.ChildNodes[i].Attributes["Name"].Value] = configs.ChildNodes[i].Attributes["Value"].Value;
                }
            }
        }

        /// <summary>
        /// All three types come from the same assembly file. A missing url, className, classNameSec
        /// or classNameTool key throws KeyNotFoundException. The as casts leave a field null when
        /// the created object does not implement the interface, and a null toolInterface makes the
        /// next step of the static constructor throw.
        /// </summary>
        private static void LoadUtility()
        {
            string url = ConfigDict["url"];

            string className = ConfigDict["className"];
            tradeInterface = CreateUtility(url, className) as ITradeInterface;

            string classNameSec = ConfigDict["classNameSec"];
            tradeSecInterface = CreateUtility(url, classNameSec) as ITradeSecInterface;

            string classNameTool = ConfigDict["classNameTool"];
            toolInterface = CreateUtility(url, classNameTool) as IToolInterface;
        }

        /// <summary>
        /// Assembly.GetType returns null when the full type name is not found, so
        /// Activator.CreateInstance then throws ArgumentNullException; the type also needs a public
        /// parameterless constructor.
        /// </summary>
        private static object CreateUtility(string url, string classname)
        {
            Assembly assembly = Assembly.LoadFrom(url);
            Type tyep = assembly.GetType(classname);
            return Activator.CreateInstance(tyep);
        }

        /// <summary>
        /// Assigned only by LoadUtility within this class; every quote lookup in the arbitrage
        /// methods goes through this field.
        /// </summary>
        public static ITradeInterface tradeInterface;
        public static ITradeSecInterface tradeSecInterface;

        public static IToolInterface toolInterface;

        /// <summary>
        /// 是否默认样式排版
        /// </summary>
        public static bool IsDefalutSystem => ReadConfig("DefalutSystem") == "0" ? true : false;

        /// <summary>
        /// 当前登录插件数
        /// </summary>
        public static string pluginNum = "";

        /// <summary>
        /// Maps a message handle id to option codes; addCurrentStrategyList keeps each list free of
        /// duplicates.
        /// </summary>
        public static Dictionary<string, List<string>> strategyListDic = new Dictionary<string, List<string>>();

        /// <summary>
        /// 当前交易登录
        /// </summary>
        private static Operator tradeLoginOperator = null;


        // 当前交易日
        private static DateTime currentTradeDay = DateTime.Now.Date;
        /// <summary>
        /// 获取当前登录的操作员
        /// 主要用于服务端，确保跨线程是否安全的
        /// </summary>
        public static Operator currentTradeLoginOperator()
        {
            // With no current user, the cached operator is replaced by one with an empty
            // OperatorNo and the check below is skipped. If the current user is not an option
            // user, the option user is looked up instead. When that lookup returns null, the
            // cached operator is returned unchanged, which may be null if it was never set.
            var user = ClientService.GetInstance().CurUserBase;
            if (user == null)
            {
                tradeLoginOperator = new Operator() { OperatorNo = "" };
            }
            else
            {
                if(user.BusiType != BusiType.Option)
                {
                    user = ClientService.GetInstance().GetUserBaseByBusiType(BusiType.Option);
                }
            }
            // A new Operator is built only when the account differs, so repeated calls return the
            // same instance while the option account stays the same. This also replaces any
            // operator stored by UpdateCurrentTradeLoginOperator whose number differs from the
            // current option account.
            if (user != null && tradeLoginOperator?.OperatorNo != user.AccountID)
            {
                tradeLoginOperator = new Operator() { OperatorNo = user.AccountID };
            }

            return tradeLoginOperator;
        }

        /// <summary>
        /// 比较当前交易日是否已经更新
        /// </summary>
        public static bool CompareWithCurrentTradeDay()
        {
            // currentTradeDay is fixed at type initialization and never reassigned here. A process
            // started shortly before midnight therefore gets false from the next day on.
            return currentTradeDay == DateTime.Now.Date;
        }


        /// <summary>
        /// 当前主界面
        /// </summary>
        public static HsWindow hsWindow;

        /// <summary>
        /// 更新当前的交易主界面
        /// </summary>
        public static void UpdateCurrentMainWindow(HsWindow mainWindow)
        {
            hsWindow = mainWindow;
        }
        /// <summary>
        /// 返回当前的交易主界面
        /// </summary>
        public static HsWindow currentMainWindow()
        {
            return hsWindow;
        }

        /// <summary>
        /// 交易主界面窗口
        /// </summary>
        public static HsWindow tradeWindow;

        /// <summary>
        /// 更新当前的交易主界面
        /// </summary>
        public static void UpdateCurrentTradeWindow(HsWindow tmpWindow)
        {
            // tradeWindow is kept apart from hsWindow; updating one leaves the other unchanged.
            tradeWindow = tmpWindow;
        }

        /// <summary>
        /// 返回当前的交易主界面
        /// </summary>
        public static HsWindow currentTradeWindow()
        {
            return tradeWindow;
        }

        /// <summary>
        /// 更新当前期权交易登录对象
        /// </summary>
        public static void UpdateCurrentTradeLoginOperator(Operator loginOperator)
        {
            tradeLoginOperator = loginOperator;
        }

        /// <summary>
        /// 当前期现交易登录
        /// </summary>
        private static Operator tradeSecLoginOperator = null;

        /// <summary>
        /// 获取当前期现交易的登录操作员
        /// 主要用于服务端，确保跨线程是否安全的
        /// </summary>
        public static Operator currentSecTradeLoginOperator()
        {
            // Unlike the option operator, this is not derived from ClientService. It stays null
            // until UpdateCurrentSecTradeLoginOperator is called.
            return tradeSecLoginOperator;
        }

        /// <summary>
        /// 更新当前期现交易登录对象
        /// </summary>
        public static void UpdateCurrentSecTradeLoginOperator(Operator loginOperator)
        {
            tradeSecLoginOperator = loginOperator;
        }

        /// <summary>
        /// 获取当前插件数
        /// </summary>
        public static string currentPluginStr()
        {
            return pluginNum;
        }



        /// <summary>
        /// 获取当前策略列表
        /// </summary>
        public static List<string> currentStrategyList(string msgHandId)
        {
            // Returns the stored list itself, so caller edits change shared state. For an unknown
            // handle it returns a new empty list that is not stored, so adding to it has no
            // effect.
            if (strategyListDic.ContainsKey(msgHandId))
            {
                return strategyListDic[msgHandId];
            }
            else
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// 添加当前策略列表
        /// </summary>
        public static void addCurrentStrategyList(string optionCode, string msgHandId)
        {
            // The first code for a handle creates its list; a code already present for that handle
            // is not added again.
            if (strategyListDic.ContainsKey(msgHandId))
            {
                if (!strategyListDic[msgHandId].Contains(optionCode))
                {
                    strategyListDic[msgHandId].Add(optionCode);
                }
            }
            else
            {
                List<string> strategyL = new List<string>();
                strategyL.Add(optionCode);
                strategyListDic.Add(msgHandId, strategyL);
            }
        }


        /// <summary>
        /// Handle ids kept free of duplicates by AddDeltaHedge; GetDeltaHedgeList hands out this
        /// live list.
        /// </summary>
        private static List<string> DeltaHedgeList = new List<string>();
        /// <summary>
        /// Desktop folder resolved once at type initialization; both export methods write their
        /// files here.
        /// </summary>
        public static string path = Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);

        public static List<string> GetDeltaHedgeList()
        {
            return DeltaHedgeList;
        }

        public static void AddDeltaHedge(string currentHandleId)
        {
            if (!DeltaHedgeList.Contains(currentHandleId))
            {
                DeltaHedgeList.Add(currentHandleId);
            }
        }

        /// <summary>
        /// 删除当前的策略列表
        /// </summary>
        public static void deleteCurrentStrategyList(string optionCode, string msgHandId)
        {
            // Does nothing if the handle or the code is missing; because adds skip duplicates, a
            // single Remove clears the code.
            if (strategyListDic.ContainsKey(msgHandId) && strategyListDic[msgHandId].Contains(optionCode))
            {
                strategyListDic[msgHandId].Remove(optionCode);
            }
        }

        /// <summary>
        /// 更新当前的策略列表
        /// </summary>
        public static void UpdateCurrentStrategyList(List<string> list, string msgHandId)
        {
            // Only replaces the list of a handle that already exists, and stores the caller's list
            // reference. An unknown handle is ignored rather than added.
            if (strategyListDic.ContainsKey(msgHandId))
            {
                strategyListDic[msgHandId] = list;
            }
        }

        /// <summary>
        /// 更新当前插件数
        /// </summary>
        public static void UpdateCurrentPluginStr(string str)
        {
            pluginNum = str;
        }

        /// <summary>
        /// 设置当前配置文件路径
        /// </summary>
        public static void SetConfigPath(string configPath)
        {
            CurrentConfigPath = configPath;
        }

        /// <summary>
        /// 获取配置
        /// </summary>
        public static string ReadConfig(string NodeName)
        {
            // Returns an empty string for an unknown name. SaveConfig writes only to the file, so
            // this keeps returning the old value until LoadConfig runs again.
            if (ConfigDict.ContainsKey(NodeName))
                return ConfigDict[NodeName];
            return "";
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        public static void SaveConfig(string NodeName, string value)
        {
            // Chooses the file the same way as LoadConfig, from the current account ID. Only an
            // existing node with a matching Name is changed and saved, and the loop stops at the
            // first match. An unknown name writes nothing and adds no node.
            string account = toolInterface.GetAccountID();
            string path = DefaultConfigPath;
            if (!string.IsNullOrWhiteSpace(account))
            {
                path = string.Format(UserConfigPathFmt, account);
            }

            HSXmlReader reader = new HSXmlReader();
            reader.Load(path);

            XmlNode configs = reader.GetXmlNode("Configs", 0);
            for (int i = 0; i < configs.ChildNodes.Count; i++)
            {
                if (configs.ChildNodes[i].Attributes != null && configs.ChildNodes[i].Attributes["Name"] != null && configs.ChildNodes[i].Attributes["Name"].Value == NodeName)
                {
                    configs.ChildNodes[i].Attributes["Value"].Value = value;
                    reader.Save(path);
                    break;
                }
            }
        }

        /// <summary>
        /// 计算每 手利润
        /// </summary>
        public static double calculateArbitrageProfits(string unique_id)
        {
            // unique_id has the form type_expiry_secCode_opt1_opt2 followed by one field when type
            // is 1 (stock position direction), or by opt3_opt4_direction otherwise. Too few parts
            // or a non-numeric type or direction throws. The method returns 0 for an empty id,
            // missing quotes, a zero strike price, or a stock last price under 1e-06.
            double profits = 0.0;
            if (string.IsNullOrEmpty(unique_id))
            {
                return profits;
            }

            double borrowingRate = ObvaVelUtils.StringToDouble(ReadConfig("BorrowingRate")); // 借入费用
            double LendingRate = ObvaVelUtils.StringToDouble(ReadConfig("LendingRate")); // 借出费用

            string[] split = unique_id.Split('_');
            int type = int.Parse(split[0]);
            string time = split[1];
            string secCode = split[2];
            string opt1 = split[3];
            string opt2 = split[4];

            CommonMarketInfo commonMarketInfo1 = tradeInterface.GetSingleMarketInfo(opt1);
            CommonMarketInfo commonMarketInfo2 = tradeInterface.GetSingleMarketInfo(opt2);
            if (commonMarketInfo1 == null || commonMarketInfo2 == null) return profits;
            // 这里添加商品期权的判断，上期所原油期权没有返回行权价，上交所50ETF和下交所300ETF期权返回0，-1特指上期所原油期权
            if (commonMarketInfo1.ExercisePrice == 0 || commonMarketInfo2.ExercisePrice == 0) return profits;
            // GetRemaining counts days inclusively, so an expiry 29 days after today gives 30 and
            // remaining = 30/365 ≈ 0.0822 years; time must be in yyyyMMdd form.
            float remaining = GetRemaining(DateTime.Now.ToString("yyyy-MM-dd"), time) / 365f;
            if (type == 1)
            {
                CommonSecMarketInfo secMarketInfo = tradeInterface.GetSingleSecMarketInfo(secCode);
                if (secMarketInfo == null || ObvaVelUtils.StringToDouble(secMarketInfo.last_price) < 1e-06) return profits;

                int secCodePosiDire = int.Parse(split[5]); // 股票仓 {0：多仓；1：空仓}
                // A short stock position (1) discounts with BorrowingRate; any other value uses
                // LendingRate. With opt1 bid 0.5, strike 3.0, rate 0.03 and remaining 0.0822, the
                // strike term is 3.0·e^-0.002466 ≈ 2.9926. Then opt2 ask 0.3 and stock ask 3.1
                // give (0.5 + 2.9926 − 0.3 − 3.1) × 10000 per hand ≈ 926.
                if (secCodePosiDire == 1)
                {
                    // (买金融期权1+行权价K*e*(-无风险利率β*时间r)-卖期权2-卖股票) *每手份数=结果
                    profits = (commonMarketInfo1.BuyPrice1 + commonMarketInfo1.ExercisePrice * Math.Exp(-(borrowingRate * remaining)) - commonMarketInfo2.SalePrice1 - ObvaVelUtils.StringToDouble(secMarketInfo.sale_price1)) * commonMarketInfo1.AmountPerHand;
                }
                else
                {
                    // (买股票+卖金融期权2-买金融期权1-行权价K*e*(-无风险利率β*时间r))*每手份数=结果
                    profits = (ObvaVelUtils.StringToDouble(secMarketInfo.buy_price1) + commonMarketInfo2.BuyPrice1 - commonMarketInfo1.SalePrice1 - commonMarketInfo1.ExercisePrice * Math.Exp(-(LendingRate * remaining))) * commonMarketInfo1.AmountPerHand;
                }
            }
            else
            {
                string opt3 = split[5];
                string opt4 = split[6];
                int optPosiDire = int.Parse(split[7]); // 期权仓 {0：多仓；1：空仓}

                CommonMarketInfo commonMarketInfo3 = tradeInterface.GetSingleMarketInfo(opt3);
                CommonMarketInfo commonMarketInfo4 = tradeInterface.GetSingleMarketInfo(opt4);
                if (commonMarketInfo3 == null || commonMarketInfo4 == null) return profits;
                // 上期所原油期权没有返回行权价，上交所50ETF和下交所300ETF期权返回0，-1特指上期所原油期权
                if (commonMarketInfo3.ExercisePrice == 0 || commonMarketInfo4.ExercisePrice == 0) return profits;
                // The four-leg case discounts the strike difference opt1 − opt3 and multiplies by
                // a fixed 10000, not by AmountPerHand as the stock case does.
                if (optPosiDire == 1)
                {
                    profits = 10000 * (
                        (commonMarketInfo1.ExercisePrice - commonMarketInfo3.ExercisePrice) * Math.Exp(-(borrowingRate * remaining)) // 行权价1K1-牛市价差中行权价低看涨期权的行权价K2）*e*(-无风险利率β*时间r)
                        - commonMarketInfo3.SalePrice1 + commonMarketInfo1.BuyPrice1 + commonMarketInfo4.BuyPrice1 - commonMarketInfo2.SalePrice1);
                }
                else
                {
                    profits = 10000 * (commonMarketInfo3.BuyPrice1 - commonMarketInfo1.SalePrice1 + commonMarketInfo2.BuyPrice1 - commonMarketInfo4.SalePrice1 - (commonMarketInfo1.ExercisePrice - commonMarketInfo3.ExercisePrice) * Math.Exp(-(LendingRate * remaining)));
                }
            }
            return profits;
        }

        /// <summary>
        /// 套利监控数量是否足够 true 是 false 否
        /// </summary>
        public static bool calculateArbitrageNum(string uniqueId, int singleNum)
        {
            // Uses the same id layout as calculateArbitrageProfits but checks no strike prices or
            // last price. Option volumes are compared with singleNum in lots, and stock volume
            // with singleNum × AmountPerHand in shares. For example, singleNum 5 with 10000 per
            // hand needs at least 50000 shares.
            bool enoughNum = false;
            if (string.IsNullOrEmpty(uniqueId))
            {
                return enoughNum;
            }
            string[] split = uniqueId.Split('_');
            int type = int.Parse(split[0]);
            string time = split[1];
            string secCode = split[2];
            string opt1 = split[3];
            string opt2 = split[4];

            CommonMarketInfo commonMarketInfo1 = tradeInterface.GetSingleMarketInfo(opt1);
            CommonMarketInfo commonMarketInfo2 = tradeInterface.GetSingleMarketInfo(opt2);
            if (commonMarketInfo1 == null || commonMarketInfo2 == null) return enoughNum;

            if (type == 1)
            {
                CommonSecMarketInfo secMarketInfo = tradeInterface.GetSingleSecMarketInfo(secCode);
                if (secMarketInfo == null) return enoughNum;

                int secCodePosiDire = int.Parse(split[5]); // 股票仓 {0：多仓；1：空仓}
                // The stock amount strings are parsed with Int32.Parse, so a non-integer or empty
                // amount throws instead of returning false.
                if (secCodePosiDire == 1)
                {
                    // 金融期权1买一量 >= 设置参数 && 金融期权2 卖一量 >= 设置参数	&& 股票卖一量 >= 设置参数*每手份数
                    enoughNum = (commonMarketInfo1.BuyAmount1 >= singleNum && commonMarketInfo2.SaleAmount1 >= singleNum && Int32.Parse(secMarketInfo.sale_amount1) >= singleNum * commonMarketInfo1.AmountPerHand) ? true : false;
                }
                else
                {
                    // 股票买一量 >= 设置参数*每手份数 && 金融期权2 买一量 >= 设置参数	&& 金融期权1 卖一量 >= 设置参数
                    enoughNum = (Int32.Parse(secMarketInfo.buy_amount1) >= singleNum * commonMarketInfo1.AmountPerHand && commonMarketInfo2.BuyAmount1 >= singleNum && commonMarketInfo1.SaleAmount1 >= singleNum) ? true : false;
                }
            }
            else
            {
                string opt3 = split[5];
                string opt4 = split[6];
                int optPosiDire = int.Parse(split[7]); // 期权仓 {0：多仓；1：空仓}

                CommonMarketInfo commonMarketInfo3 = tradeInterface.GetSingleMarketInfo(opt3);
                CommonMarketInfo commonMarketInfo4 = tradeInterface.GetSingleMarketInfo(opt4);
                if (commonMarketInfo3 == null || commonMarketInfo4 == null) return enoughNum;

                if (optPosiDire == 1)
                {
                    // 金融期权3 卖一量 >= 设置参数 && 金融期权1 买一量 >= 设置参数 && 金融期权4 买一量 >= 设置参数　&& 金融期权2 卖一量 >= 设置参数
                    enoughNum = (commonMarketInfo3.SaleAmount1 >= singleNum && commonMarketInfo1.BuyAmount1 >= singleNum && commonMarketInfo4.BuyAmount1 >= singleNum && commonMarketInfo2.SaleAmount1 >= singleNum) ? true : false;
                }
                else
                {
                    // 金融期权3 买一量 >= 设置参数 && 金融期权1 卖一量 >= 设置参数	&& 金融期权2 买一量 >= 设置参数　&& 金融期权4 卖一量 >= 设置参数 
                    enoughNum = (commonMarketInfo3.BuyAmount1 >= singleNum && commonMarketInfo1.SaleAmount1 >= singleNum && commonMarketInfo2.BuyAmount1 >= singleNum && commonMarketInfo4.SaleAmount1 >= singleNum) ? true : false;
                }
            }
            return enoughNum;
        }


        /// <summary>
        /// Does nothing when the id is absent.
        /// </summary>
        public static void RemoveDeltaHedge(string currentHandleId)
        {
            if (DeltaHedgeList.Contains(currentHandleId))
            {
                DeltaHedgeList.Remove(currentHandleId);
            }
        }

        public static List<string> runDeltaHedgeList = new List<string>();
        /// <summary>
        /// date may be year-month-day with '-' or '/' separators, or compact yyyyMMdd; optionMonth
        /// must be compact yyyyMMdd with at least 8 characters. The result is the whole-day
        /// difference plus one, so expiry equal to date gives 1, the next day gives 2, and the day
        /// before gives 0.
        /// </summary>
        public static int GetRemaining(string date, string optionMonth)
        {
            DateTime d=new DateTime();
            if (date.Contains("-"))
            {
                string[] nian = date.Split('-');
                string n = nian[0].ToString();
                string y = nian[1].ToString();
                string r = nian[2].ToString();
                d = Convert.ToDateTime(n + "-" + y + "-" + r);
            }
            else if (date.Contains("/"))
            {
                string[] nian = date.Split('/');
                string n = nian[0].ToString();
                string y = nian[1].ToString();
                string r = nian[2].ToString();
                d = Convert.ToDateTime(n + "-" + y + "-" + r);
            }
            else
            {
                string n = date.Substring(0, 4);
                string y = date.Substring(4, 2);
                string r = date.Substring(6, 2);
                d = Convert.ToDateTime(n + "-" + y + "-" + r);
            }
            string j=optionMonth.Substring(0, 4);
            string yue=optionMonth.Substring(4, 2);
            string h=optionMonth.Substring(6, 2);
            TimeSpan dt2 = Convert.ToDateTime(j + "-" + yue + "-" + h) - d;
            return dt2.Days + 1;
        }

        /// <summary>
        /// 判断是不是数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsNumberic(string str)
        {
            // NumberStyles.Float accepts surrounding whitespace, a leading sign, a decimal point
            // and an exponent, but no thousands separator. Under invariant culture "1e3" and
            // "-2.5" pass, while "1,000" and null give false.
            double result;
            bool tempBool =
            double.TryParse(str
                          , System.Globalization.NumberStyles.Float
                          , System.Globalization.NumberFormatInfo.InvariantInfo
                          , out result);
            return tempBool;

        }

        /// <summary>
        /// 用于两个相似类型的转换
        /// </summary>
        /// <typeparam name="S"></typeparam>
        /// <typeparam name="D"></typeparam>
        /// <param name="s"></param>
        /// <returns></returns>
        public static D Mapper<D, S>(S s)
        {
            // Copies public fields whose name and exact type match in both types, skipping fields
            // named Error or Item. Properties are not copied, and D needs a public parameterless
            // constructor.
            var d = Activator.CreateInstance<D>();
            try
            {
                var sTypes = typeof(S);
                var dTypes = typeof(D);

                foreach (FieldInfo sinfo in sTypes.GetFields())
                {
                    foreach (FieldInfo dinfo in dTypes.GetFields())
                    {
                        if (dinfo.Name == sinfo.Name && dinfo.FieldType == sinfo.FieldType)
                            if (dinfo.Name == "Error")
                                continue;
                            else if (dinfo.Name == "Item")
                                continue;
                            else
                            {
                                dinfo.SetValue(d, sinfo.GetValue(s));
                            }
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return d;
        }

        /// <summary>
        /// Per-operator log lines keyed by a string and kept sorted by that key, which sets the
        /// order ExportLog writes them in.
        /// </summary>
        public static Dictionary<string, SortedDictionary<string, string>> logListDic = new Dictionary<string, SortedDictionary<string, string>>();


        public static bool ExportLog(string OperatorNo)
        {
            // The file name is the desktop path plus a label plus the local long time with colons
            // removed. A second export within the same second opens the existing file with
            // OpenOrCreate, which overwrites from the start without truncating it.
            FileStream fs = new FileStream(path + "\\执行日志" + DateTime.Now.ToLongTimeString().Replace(":", "") + ".txt", FileMode.OpenOrCreate, FileAccess.ReadWrite);
            StreamWriter sw = new StreamWriter(fs, Encoding.Default);
            // A missing operator and an empty log both produce the single "no records" line.
            if (logListDic.ContainsKey(OperatorNo))
            {
                var dic = logListDic[OperatorNo];
                if (dic.Count > 0)
                {
                    foreach (var item in dic)
                    {
                        sw.WriteLine(item.Key + ":" + item.Value);
                    }
                }
                else
                {
                    sw.WriteLine("暂无记录！");
                }
            }
            else
            {
                sw.WriteLine("暂无记录！");
            }
            // Every export ends with a blank line, the operator number and the current local time,
            // and returns true unless an exception was thrown.
            DateTime dtNow = DateTime.Now;
            sw.WriteLine();
            sw.WriteLine("操作人:" + OperatorNo);
            sw.WriteLine("日期：" + Convert.ToString(dtNow));
            sw.Flush();
            sw.Close();
            return true;
        }


        #region PLUGIN_GREEK

        /// <summary>
        /// Per-operator hedge log entries kept in insertion order; ExportGreekLog writes them as
        /// time:content.
        /// </summary>
        public static Dictionary<string, List<LogModel>> deltaHedgeLogListDic = new Dictionary<string, List<LogModel>>();

        /// <summary>
        /// Indexed by the Type argument of ExportGreekLog; entries 1 and 2 give named files, and
        /// any Type outside 0–4 throws IndexOutOfRangeException.
        /// </summary>
        public static string[] nameArray = new string[] { "", "Delta对冲日志", "Gamma对冲日志", "", "" };


        /// <summary>
        /// Type only chooses the file name; the contents always come from deltaHedgeLogListDic,
        /// whatever Type is passed.
        /// </summary>
        public static bool ExportGreekLog(string OperatorNo, int Type)
        {
            FileStream fs = new FileStream(path + "\\" + nameArray[Type] + DateTime.Now.ToLongTimeString().Replace(":", "") + ".txt", FileMode.OpenOrCreate, FileAccess.ReadWrite);
            StreamWriter sw = new StreamWriter(fs, Encoding.Default);
            if (deltaHedgeLogListDic.ContainsKey(OperatorNo))
            {
                var dic = deltaHedgeLogListDic[OperatorNo];
                if (dic.Count > 0)
                {
                    foreach (var item in dic)
                    {
                        sw.WriteLine(item.LogTime + ":" + item.LogContent);
                    }
                }
                else
                {
                    sw.WriteLine("暂无记录！");
                }
            }
            else
            {
                sw.WriteLine("暂无记录！");
            }
            DateTime dtNow = DateTime.Now;
            sw.WriteLine();
            sw.WriteLine("操作人:" + OperatorNo);
            sw.WriteLine("日期：" + Convert.ToString(dtNow));
            sw.Flush();
            sw.Close();
            return true;
        }


        #endregion

    }
}
