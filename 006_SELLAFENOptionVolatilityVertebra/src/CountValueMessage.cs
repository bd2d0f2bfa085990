using System;

namespace SELLAFEN.OptionVolatilityVertebral
{
    /// <summary>
    /// 总量数值实体
    /// </summary>
    public class CountValueMessage
    {
        /// <summary>
        /// 总量
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// 数值
        /// </summary>
        public double Value { get; set; }
        /// <summary>
        /// 日期
        /// </summary>
        public DateTime DateTime { get; set; }
        /// <summary>
        /// 日期字符串格式
        /// </summary>
        public string Date { get; set; }
    }
}
