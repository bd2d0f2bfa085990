/*
 * Holds the hedging settings for one option class; it is edited in a dialog through the Editor
 * base class and written to JSON by Json.NET. The members marked JsonIgnore (the cancel command,
 * the candidate code list and the selected code) are kept out of the JSON, so the chosen code
 * persists only as the HedgingCode string copied from the selection. Assigning HedgingMode
 * recomputes IsTimeMode.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;

using DevExpress.Xpf.Core;
using HSUCF.WPF.Core;
using HSUCF.WPF.Core.Converters;
using System.Collections.Concurrent;
using Newtonsoft.Json;

namespace SELLAFEN.OptionRiskManager
{
    /// <summary>
    /// 持久化的对冲参数
    /// </summary>
    public class ORHoldHedgingParam : Editor
    {
        /// <summary>
        /// 取消
        /// </summary>
        [JsonIgnore]
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                // A new RelayCommand is built on every read, and running it sets the base class's
                // DialogResult to false.
                return new RelayCommand(() =>
                {
                    base.DialogResult = false;
                });
            }
        }

        /// <summary>
        /// 期权类型
        /// </summary>
        public string OptionClass
        {
            // This is a plain auto-property, unlike the settings below that go through
            // GetValue/SetValue, and it is still written to the JSON.
            get;
            set;
        }
        /// <summary>
        /// 对冲标的代码列表
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<ORSubjectCode> HedgingCodeInfos
        {
            get { return GetValue(() => HedgingCodeInfos); }
            set { SetValue(() => HedgingCodeInfos, value); }
        }

        /// <summary>
        /// 选择的对冲交易代码
        /// </summary>
        [JsonIgnore]
        public ORSubjectCode SelectHedgingCode
        {
            get { return GetValue(() => SelectHedgingCode); }
            set
            {
                // A null selection leaves HedgingCode at its previous value, so clearing the
                // selection does not erase the saved code.
                SetValue(() => SelectHedgingCode, value);
                
                //同步对冲代码
                if (null != SelectHedgingCode)
                {
                    HedgingCode = SelectHedgingCode.SubjectCode;
                }
            }
        }

        /// <summary>
        /// 对冲交易代码
        /// </summary>
        public string HedgingCode
        {
            // This string is the only part of the chosen code that reaches the JSON, filled from
            // SelectHedgingCode.
            get;
            set;
        }

        /// <summary>
        /// 对冲模式
        /// </summary>
        public OptionHedgingMode HedgingMode
        {
            get { return GetValue(() => HedgingMode); }
            set {
                SetValue(() => HedgingMode, value);
                
                // Recomputed on every assignment: TIME gives true and any other mode gives false.
                this.IsTimeMode = OptionHedgingMode.TIME == HedgingMode;
            }
        }

        /// <summary>
        /// 触发对冲的点数
        /// </summary>
        public int BandWidth
        {
            get { return GetValue(() => BandWidth); }
            set { SetValue(() => BandWidth, value); }
        }

        /// <summary>
        /// 触发对冲的点数毫
        /// </summary>
        public double BandWidthMini
        {
            get { return GetValue(() => BandWidthMini); }
            set { SetValue(() => BandWidthMini, value); }
        }

        /// <summary>
        /// 时间模式
        /// </summary>
        public bool IsTimeMode
        {
            get { return GetValue(() => IsTimeMode); }
            set { SetValue(() => IsTimeMode, value); }
        }

        /// <summary>
        /// 触发对冲的秒数
        /// </summary>
        public int TimeInterval
        {
            get { return GetValue(() => TimeInterval); }
            set { SetValue(() => TimeInterval, value); }
        }

        /// <summary>
        /// Abhor系数(百分比)
        /// </summary>
        public double AbhorCoefficient
        {
            get { return GetValue(() => AbhorCoefficient); }
            set { SetValue(() => AbhorCoefficient, value); }
        }

        /// <summary>
        /// 成本比例
        /// </summary>
        public double CostRatio
        {
            get { return GetValue(() => CostRatio); }
            set { SetValue(() => CostRatio, value); }
        }

        /// <summary>
        /// 是否第一次平仓即现在平
        /// </summary>
        public bool IsFirstClose
        {
            get { return GetValue(() => IsFirstClose); }
            set { SetValue(() => IsFirstClose, value); }
        }

        /// <summary>
        /// 单次对冲最大量
        /// </summary>
        public int OneMaxAmount
        {
            get { return GetValue(() => OneMaxAmount); }
            set { SetValue(() => OneMaxAmount, value); }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public ORHoldHedgingParam()
        {
            // Sets the defaults: close immediately on the first close, band-width mode (which
            // makes IsTimeMode false through the HedgingMode setter), a 60-second interval and at
            // most 1 per hedge. BandWidth, BandWidthMini, AbhorCoefficient and CostRatio are not
            // set here.
            this.IsFirstClose = true;
            this.HedgingMode = OptionHedgingMode.BANDWIDTH;
            this.TimeInterval = 60;
            this.OneMaxAmount = 1;
        }
    }
}
