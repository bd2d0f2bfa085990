using System;
using System.Collections.Generic;


namespace Prironor.Plugin.RiskMonitor.Model
{
    /// <summary>
    /// Serialized form of one rule; the colour is kept as text because the brush itself is not
    /// stored.
    /// </summary>
    [Serializable]
    public class MonitorInfo
    {
        /// <summary>
        /// 标的物监控序号
        /// </summary>
        public int MonitorNo { set; get; }

        /// <summary>
        /// 交易所标识，交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 标的物代码
        /// </summary>
        public string TargetCode { get; set; }

        /// <summary>
        /// 比较方向 1 大于 2 小于 3 大于等于 4 小于等于 
        /// </summary>
        public int CompareDirection { get; set; }

        /// <summary>
        /// 阈值
        /// </summary>
        public double ThresholdValue { get; set; }

        /// <summary>
        /// 告警显示背景色
        /// </summary>
        public string AlertColor { get; set; }
    }

    [Serializable]
    public class MonitorConfigInfo
    {
        /// <summary>
        /// Initialised inline so the save path can add to it without a null check.
        /// </summary>
        public List<MonitorInfo> MonitorInfos=new List<MonitorInfo>();

        /// <summary>
        /// 是否声音告警
        /// </summary>
        public bool IsAlertSound { get; set; }
    }
}
