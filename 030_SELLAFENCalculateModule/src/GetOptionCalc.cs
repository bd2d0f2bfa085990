/*
 * Chooses which types compute option Greeks and American or European prices. The static
 * constructor first sets the built-in defaults. It then reads Calc.txt, whose four lines are an
 * assembly path and three type names, and swaps in any of those types it can instantiate from that
 * assembly. The factory methods create a fresh instance of the chosen type on each call. The
 * type-listing methods return the built-in types followed by matching types from an external
 * assembly. Save writes the current choice back in the order the loader reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.IO;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// （重写使用类无GetMethod）：获取期权希腊值计算方法
    /// </summary>
    public class GetOptionCalc
    {
        #region Static Fields
        /// <summary>
        /// 期权希腊值计算方法
        /// </summary>
        public static Type OptionCalcType;

        ////因为不同种类不可变，所以使用静态计算实例
        /// <summary>
        /// 美式定价实例
        /// </summary>
        public static Type AmericanPriceType;

        ////因为不同种类不可变，所以使用静态计算实例
        /// <summary>
        /// 欧式定价实例
        /// </summary>
        public static Type EuropeanPriceType;

        /// <summary>
        /// Path of the external assembly as read from the first line of Calc.txt; empty or null
        /// means no assembly is used and GetAssTypes falls back to returning null.
        /// </summary>
        public static string DllPath;
        #endregion
        /// <summary>
        /// 构造方法
        /// </summary>
        static GetOptionCalc()
        {
            OptionCalcType = typeof(OptionItemCalc);
            AmericanPriceType = typeof(BAWPricingModel);
            EuropeanPriceType = typeof(BSPricingModel);
            DllPath = "";
            // Runs after the defaults are set, so a missing or unreadable Calc.txt leaves the
            // built-in types in place.
            GetCalcMethodAndPricing();
        }

        /// <summary>
        /// 获得定价已计算容器
        /// </summary>
        private static void GetCalcMethodAndPricing()
        {
            try
            {
                // The file is read from a fixed folder under the application base directory, and
                // null means no file exists, so every default is kept.
                var calcStr = GetPath("Calc.txt");

                if(calcStr == null)
                {
                    return;
                }
                DllPath = calcStr[0];
                // An empty first line skips assembly loading, but DllPath is still set to that
                // value.
                if(!string.IsNullOrEmpty(calcStr[0]))  //如果加载Dll
                {
                    Assembly ab = Assembly.LoadFrom(calcStr[0]);

                    try
                    {
                        // CreateInstance returns null when the name is not found, so calling
                        // GetType throws. A missing ReadLine result passes null and also throws.
                        // Each such failure is swallowed, and only that one type keeps its
                        // default.
                        var calType = ab.CreateInstance(calcStr[1]).GetType();
                        if(calType != null)
                        {
                            OptionCalcType = calType;
                        }
                    }
                    catch
                    {

                    }
                    try
                    {
                        var ameriPriceType = ab.CreateInstance(calcStr[2]).GetType();
                        if (ameriPriceType != null)
                        {
                            AmericanPriceType = ameriPriceType;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        var euroPriceType = ab.CreateInstance(calcStr[3]).GetType();

                        if (euroPriceType != null)
                        {
                            EuropeanPriceType = euroPriceType;
                        }
                    }
                    catch
                    {

                    }
                }
            }
            catch(Exception ee)
            {
                // A failure outside the per-type blocks, such as a file read error or a failed
                // LoadFrom, restores all three defaults, including any already replaced.
                OptionCalcType = typeof(OptionItemCalc);
                AmericanPriceType = typeof(BAWPricingModel);
                EuropeanPriceType = typeof(BSPricingModel);

            }
            finally
            {

            }
        }

        /// <summary>
        /// （重写使用类无GetMethod）：获取计算Greeks的实例
        /// </summary>
        /// <returns></returns>
        public static IOptionCalc GetOptionItemCalc()
        {
            // Activator needs a public parameterless constructor, and each call returns a new
            // object rather than a shared one.
            return (IOptionCalc)Activator.CreateInstance(OptionCalcType);
        }

        /// <summary>
        /// （重写使用类无GetMethod）：获取 IOptionPricing 实现的计算方法实例
        /// </summary>
        /// <param name="pricingModel"></param>
        /// <returns></returns>
        public static IOptionPricing GetOptionPricoing(PricingModel pricingModel)
        {
            // Only BAW selects the American type; every other PricingModel value falls through to
            // the European type.
            if (pricingModel == PricingModel.BAW)
            {               
                return (IOptionPricing)Activator.CreateInstance(AmericanPriceType);
            }
            else
            {
                return (IOptionPricing)Activator.CreateInstance(EuropeanPriceType);
            }
        }

        /// <summary>
        /// 获取Greeks计算类型
        /// </summary>
        /// <param name="path">不为空的时候就会从指定路径获取计算Greek方法</param>
        /// <returns></returns>
        public static List<Type> GetGreekTypes(string path = null)
        {
            // The built-in type always comes first, so the list is never empty even if loading the
            // assembly fails.
            List<Type> types = new List<Type>();
            types.Add(typeof(OptionItemCalc));
            try
            {
                // An exception while loading or reading types is caught after the built-in entry
                // was added, so the caller then gets only that entry.
                var dlltypes = GetAssTypes(path);
                if (dlltypes != null && dlltypes.Count > 0)
                {
                    foreach (var t in dlltypes)
                    {
                        if (typeof(IOptionCalc).IsAssignableFrom(t))
                        {
                            types.Add(t);
                        }
                    }
                }
            }
            catch
            {
            }
            return types;
        }
        /// <summary>
        /// 获取定价方法容器
        /// </summary>
        /// <returns></returns>
        public static List<Type> GetOptionPriceings(string path = null)
        {
            // Both built-in pricing types are listed before any external ones, following the same
            // fallback as GetGreekTypes.
            List<Type> types = new List<Type>();
            types.Add(typeof(BAWPricingModel));
            types.Add(typeof(BSPricingModel));
            try
            {
             
                var dlltypes = GetAssTypes(path);
                if (dlltypes != null && dlltypes.Count > 0)
                {
                    foreach (var t in dlltypes)
                    {
                        if (typeof(IOptionPricing).IsAssignableFrom(t))
                        {
                            types.Add(t);
                        }
                    }
                }
            }
            catch
            {
            }
            return types;
        }

        public static string GetDllPath()
        {
            return DllPath;
        }

        /// <summary>
        /// 获取程序集的图类型
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static List<Type> GetAssTypes(string path = null)
        {
            var Path = DllPath;
            // An explicit path takes priority; otherwise the configured DllPath is used, and null
            // is returned when neither is set.
            if (string.IsNullOrEmpty(path))
            {
                path = Path;
            }
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            return Assembly.LoadFile(path).GetTypes().ToList();
        }

        /// <summary>
        /// 程序集文件
        /// </summary>
        /// <param name="calcStr"></param>
        /// <returns></returns>
        private static string[] GetPath(string calcStr)
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + @"IUVFuturesOptionDatas\" + "Calc.txt";
            if(!File.Exists(path))
            {
                return null;
            }
            using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
            {
                // The line order is path, Greeks type, American type, European type; Save writes
                // the lines in the same order.
                var Path = sr.ReadLine();
                var OptionCalcType = sr.ReadLine();
                var AmericanPriceType = sr.ReadLine();
                var EuropeanPriceType = sr.ReadLine();
                return new[]{ Path, OptionCalcType, AmericanPriceType, EuropeanPriceType }; ;
            }
        }
        /// <summary>
        /// 保存计算方式
        /// </summary>
        public static void Save()
        {
            // Overwrites Calc.txt rather than appending, storing full type names so the loader can
            // find them with CreateInstance on the next start.
            StreamWriter sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"IUVFuturesOptionDatas\" + "Calc.txt", false, Encoding.UTF8);
            sw.WriteLine(DllPath);
            sw.WriteLine(OptionCalcType.FullName);
            sw.WriteLine(AmericanPriceType.FullName);
            sw.WriteLine(EuropeanPriceType.FullName);
            sw.Close();
        }
          
    }
}
