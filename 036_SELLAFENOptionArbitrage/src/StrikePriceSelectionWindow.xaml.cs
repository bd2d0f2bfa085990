/*
 * Defines two settings holders for option arbitrage. StrikePriceParam adds a selection flag and an
 * option code to Region. MonthSelection stores the per-key settings: the target's market type, a
 * list of strike prices, open and close thresholds and their reverse forms, Box and parity check
 * switches, order timing, an exposure cap and auto-stop. Its Clone gives an independent copy.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SELLAFEN.CalculateModule;
using SELLAFEN.DataCenter;
using HSUCF.WPF.Core;
using HSUCF.WPF.Core.Actions;

namespace SELLAFEN.OptionArbitrage {
    /// <summary>
    /// Adds to Region only a selection flag and an OAOptionTCode.
    /// </summary>
    public class StrikePriceParam : Region {
        public bool IsSelected { get; set; }
        public OAOptionTCode OptionTCode { get; set; }
    }

    public class MonthSelection : ICloneable {
        public string Key { get; set; }

        /// <summary>
        /// 标的类型（ETF:510050)
        /// </summary>
        public string MarketType { get; set; }

        /// <summary>
        /// The constructor sets this to an empty list, so it starts non-null; Clone enumerates it
        /// and needs it to stay non-null.
        /// </summary>
        public List<Double> StrikePrices { get; set; }

        /// <summary>
        /// 开仓阈值
        /// </summary>
        public double OpenThreshold { get; set; }

        /// <summary>
        /// 平仓阈值
        /// </summary>
        public double CloseThreshold { get; set; }

        /// <summary>
        /// 反向开仓阈值
        /// </summary>
        public double RevOpenThreshold { get; set; }

        /// <summary>
        /// 反向平仓阈值
        /// </summary>
        public double RevCloseThreshold { get; set; }

        /// <summary>
        /// 是否检查买卖盘的Box错配
        /// </summary>
        public bool IsBoxChecked { get; set; }
        /// <summary>
        /// 是否检查买卖盘的转换错配
        /// </summary>
        public bool IsParityChecked { get; set; }

        /// <summary>
        /// 开平仓委托报单时间间隔（ms)
        /// </summary>
        public int MinEntrustTime { get; set; }

        /// <summary>
        /// 类Box与Parity套利开平仓委托报单时间间隔（ms)
        /// </summary>
        public int MinReEntrustTime { get; set; }

        /// <summary>
        /// 开平仓最大张数
        /// </summary>
        public int MaxExposureAmount { get; set; }

        /// <summary>
        /// 是否自动停止
        /// </summary>
        public bool IsAutoStop { get; set; }

        /// <summary>
        /// 停止时长（分钟)
        /// </summary>
        public int StopMinutes { get; set; }

        /// <summary>
        /// Defaults are Box and parity checks on and auto-stop off with a 2-minute stop. All
        /// thresholds, times and the exposure cap stay 0, and Key and MarketType stay null.
        /// </summary>
        public MonthSelection() {
            StrikePrices = new List<double>();
            IsBoxChecked = true;
            IsParityChecked = true;
            IsAutoStop = false;
            StopMinutes = 2;
        }

        /// <summary>
        /// Copies every scalar property into a new instance. The result is typed as object, so
        /// callers must cast it back to MonthSelection.
        /// </summary>
        public object Clone() {
            MonthSelection selection = new MonthSelection() {
                Key = Key, MarketType = MarketType, 
                OpenThreshold = OpenThreshold, CloseThreshold = CloseThreshold,
                RevOpenThreshold = RevOpenThreshold, RevCloseThreshold = RevCloseThreshold,
                MinEntrustTime = MinEntrustTime, MinReEntrustTime = MinReEntrustTime, MaxExposureAmount = MaxExposureAmount,
                IsBoxChecked = IsBoxChecked, IsParityChecked = IsParityChecked,
                IsAutoStop = IsAutoStop, StopMinutes = StopMinutes
            };

            // Adds each value to the copy's own list, keeping order and duplicates, so later edits
            // to either list don't affect the other.
            foreach (Double p in StrikePrices) {
                selection.StrikePrices.Add(p);
            }

            return selection;
        }
    }
}
