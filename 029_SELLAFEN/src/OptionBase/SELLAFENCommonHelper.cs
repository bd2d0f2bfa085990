using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using IUV.Common.Models;
using IUV.Core;

namespace SELLAFEN.OptionBase
{
    /// <summary>Shared lookups of the volatility screens.</summary>
    public static class SELLAFENCommonHelper
    {
        private static readonly Dictionary<string, QuoteSnapshot> mainCodeSnapshot = new Dictionary<string, QuoteSnapshot>();

        /// <summary>
        /// Per option class name, the snapshot of the class's underlying (UnderlyingCode in
        /// UnderlyingMarketCode); its MarketInfo carries the class's trade sections.
        /// </summary>
        public static Dictionary<string, QuoteSnapshot> MainCodeSnapshot
        {
            get { return mainCodeSnapshot; }
        }

        /// <summary>Fills MainCodeSnapshot for every option class the adapter has a snapshot for.</summary>
        public static void GetMainCodeSnapshot()
        {
            foreach (var info in SELLAFENOptionHelper.Instance.GetOptionInfos())
            {
                if (string.IsNullOrEmpty(info.Name) || string.IsNullOrEmpty(info.UnderlyingCode))
                {
                    continue;
                }

                var snapshot = IuvContext.QuoteAdapter.GetSnapshot(info.UnderlyingCode, info.UnderlyingMarketCode);
                if (snapshot != null)
                {
                    lock (mainCodeSnapshot)
                    {
                        mainCodeSnapshot[info.Name] = snapshot;
                    }
                }
            }
        }

        /// <summary>The chart series colours, in the order series take them.</summary>
        public static List<Color> InitAllColors()
        {
            return new List<Color>()
            {
                Colors.Red, Colors.DodgerBlue, Colors.Orange, Colors.LimeGreen, Colors.MediumPurple,
                Colors.Gold, Colors.DeepPink, Colors.Cyan, Colors.Chocolate, Colors.SlateGray,
                Colors.Olive, Colors.Teal, Colors.Magenta, Colors.Navy, Colors.Maroon,
            };
        }
    }

    /// <summary>Texts and flags of the volatility cone screen.</summary>
    public static class CommonText
    {
        public const string CALCULATED_TRUE = "True";
        public const string CALCULATED_FALSE = "False";
        public const string EXCEL_TEMPLATE_1 = "文件：{0}";
        public const string GENERATE_REPORT = "生成报告失败";
        public const string GENERATE_REPORT_RESULT = "生成报告";
        public const string MAXVALUENAME = "最大值";
        public const string MINVALUENAME = "最小值";
        public const string AVGVALUENAME = "平均值";
        public const string MEDIANNAME = "中位数";
        public const string FIRSTQUARTILENAME = "25%分位数";
        public const string THIRDQUARTILENAME = "75%分位数";
    }
}
