/*
 * Plain data holders with auto-properties and no logic or validation: an option contract record, a
 * count and value pair stamped with a time, and a named, checkable WPF color entry.
 */
using IUV.Common.Models;
using System;

namespace SELLAFEN.OptionVolatilityVertebral
{
    /// <summary>
    /// Trade dates are plain ints and CallPut is a free string, so any format or allowed values are
    /// left to callers.
    /// </summary>
    public class OptionMessage
    {
        /// <summary>
        /// 期权代码
        /// </summary>
        public string OptionCode
        {
            get;
            set;
        }

        /// <summary>
        /// 市场代码
        /// </summary>
        public string MarketCode
        {
            get;
            set;
        }

        /// <summary>
        /// 购沽
        /// </summary>
        public string CallPut
        {
            get;
            set;
        }

        /// <summary>
        /// 个数
        /// </summary>
        public int Count
        {
            get;
            set;
        }

        /// <summary>
        /// 行权价格
        /// </summary>
        public double ExercisePrice
        {
            get;
            set;
        }

        /// <summary>
        /// 期权启动交易日
        /// </summary>
        public int StartTradeDate
        {
            get;
            set;
        }

        /// <summary>
        /// 期权终止交易日
        /// </summary>
        public int EndTradeDate
        {
            get;
            set;
        }

        public DateTime DateTime
        {
            get;
            set;
        }

    }

    /// <summary>
    /// Date and DateTime are set independently, and nothing keeps the string in step with the
    /// timestamp.
    /// </summary>
    public class CountValueMessage
    {
        public int Count { get; set; }
        public double Value { get; set; }
        public DateTime DateTime { get; set; }

        public string Date { get; set; }

    }

    public class ColorValue
    {
        public int Perior { get; set; }

        public bool IsChecked { get; set; }

        /// <summary>
        /// Fully qualified because System.Windows.Media is not imported in this file.
        /// </summary>
        public System.Windows.Media.Color Color { get; set; }

        public string Name { get; set; }

    }
}
