/*
 * Keeps lookup tables of comparison symbols and monitor indicator names, plus the set of
 * monitoring rules keyed by "TargetCode_MonitorNo". LoadMonitorParamsFromXml reads a
 * MonitorConfigInfo through ConfigManager and turns each MonitorInfo into a MonitorParamModel,
 * parsing the colour text into a brush. SaveMonitorParams2Xml does the reverse, writing the brush
 * as text together with the sound flag. SetGlobalMonitorParams replaces the whole rule set,
 * GetGlobalMonitorParams hands out the live dictionary, and GetMonitorParam falls back to a
 * default model when a key is missing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Prironor.Common.Config;

namespace Prironor.Plugin.RiskMonitor.Model
{
    public class StaticModel
    {
        /// <summary>
        /// 比较方向：大于、小于、大于等于、小于等于 
        /// </summary>
        public Dictionary<string, string> CompareDirectionDict = new Dictionary<string, string> { { "1", ">" }, { "2", "<" }, { "3", ">=" }, { "4", "<=" } };

        /// <summary>
        /// 监控指标：键为 OptionRiskMonitorModel.UpdataAlter 读取的监控序号
        /// </summary>
        public Dictionary<string, string> MonitorDict = new Dictionary<string, string>
        { { "1", "Delta" }
          , { "2", "CashDelta" }
          , { "3", "Gamma" }
          , { "4", "P1Gamma" }
          , { "5", "CashGamma" }
          , { "6", "P1CashGamma" }
          , { "7", "Rho" }
          , { "8", "Theta" }
          , { "9", "TdTheta" }
          , { "10", "PositionTheta" }
          , { "11", "Vega" }
          , { "12", "PositionVega" }
        };

        /// <summary>
        /// Load and save both pass this same relative path, so they read and write one file.
        /// </summary>
        private readonly string MonitorConfigFileName = @"ConfigFile\RiskMonitor.xml";

        #region 声音告警
        private bool isAlertSound = false;
        /// <summary>
        /// 是否声音告警
        /// </summary>
        public bool IsAlertSound
        {
            get { return isAlertSound; }
            set
            {
                isAlertSound = value;
            }
        }
        #endregion

        /// <summary>
        /// 监控参数集合 Key：品种合约id_监控序号 (如：IO1611_1)
        /// </summary>
        private Dictionary<string, MonitorParamModel> globalMonitorParamDict = new Dictionary<string, MonitorParamModel>();

        /// <summary>
        /// 从XML文件中加载监控参数
        /// </summary>
        public void LoadMonitorParamsFromXml()
        {
            // Clearing first ensures that rules loaded earlier but no longer in the file do not
            // remain.
            this.globalMonitorParamDict.Clear();
            MonitorConfigInfo configInfo = ConfigManager.GetInstance().LoadUserConfig<MonitorConfigInfo>(MonitorConfigFileName);
            var monitorInfoList = configInfo == null ? null : configInfo.MonitorInfos;
            // When no configuration comes back, sound alerts are off and the rule set stays empty.
            this.IsAlertSound = configInfo == null ? false : configInfo.IsAlertSound;
            if (monitorInfoList != null && monitorInfoList.Count > 0)
            {
                monitorInfoList.ForEach(it =>
                {
                    MonitorParamModel model = new MonitorParamModel();
                    model.ExchangeID = it.ExchangeID;
                    model.TargetCode = it.TargetCode;
                    model.MonitorNo = it.MonitorNo;
                    model.CompareDirection = it.CompareDirection;
                    model.ThresholdValue = it.ThresholdValue;
                    // The stored text, in the form brush.ToString() writes such as "#FFFF0000", is
                    // parsed back into a Color and wrapped in a new brush.
                    model.AlertColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(it.AlertColor));
                    // Two entries with the same target code and monitor number share a key, so the
                    // later one replaces the earlier.
                    this.AddOrUpdateGlobalMonitorParam(model);
                });
            }
        }

        /// <summary>
        /// 保存监控参数至XML文件
        /// </summary>
        public void SaveMonitorParams2Xml()
        {
            // The field initializer gives MonitorInfos an empty list, so entries can be added
            // directly.
            MonitorConfigInfo configInfo=new MonitorConfigInfo();
            configInfo.IsAlertSound=IsAlertSound;

            // ToList takes a snapshot of the values, and the written order follows the
            // dictionary's enumeration order.
            this.globalMonitorParamDict.Values.ToList().ForEach(it =>
            {
                MonitorInfo info = new MonitorInfo();
                info.ExchangeID = it.ExchangeID;
                info.TargetCode = it.TargetCode;
                info.MonitorNo = it.MonitorNo;
                info.CompareDirection = it.CompareDirection;
                info.ThresholdValue = it.ThresholdValue;
                // ToString yields the colour as "#AARRGGBB" text, which LoadMonitorParamsFromXml
                // converts back.
                info.AlertColor = it.AlertColor.ToString();
                configInfo.MonitorInfos.Add(info);
            });

            ConfigManager.GetInstance().SaveUserConfig<MonitorConfigInfo>(MonitorConfigFileName, configInfo);
        }

        /// <summary>
        /// 添加或更新监控参数
        /// </summary>
        /// <param name="model"></param>
        private void AddOrUpdateGlobalMonitorParam(MonitorParamModel model)
        {
            // For example, TargetCode "IO1611" with MonitorNo 1 gives the key "IO1611_1".
            // ExchangeID is not part of the key.
            string key = string.Format("{0}_{1}", model.TargetCode, model.MonitorNo);
            this.globalMonitorParamDict[key] = model;
        }

        /// <summary>
        /// 设置全局监控参数
        /// </summary>
        /// <param name="monitorParams"></param>
        public void SetGlobalMonitorParams(List<MonitorParamModel> monitorParams)
        {
            // The previous rules are dropped. The models are stored as the same instances from the
            // list, so later edits to them show up here, and duplicate keys keep the last entry.
            this.globalMonitorParamDict.Clear();
            foreach (var model in monitorParams)
            {
                string key = string.Format("{0}_{1}", model.TargetCode, model.MonitorNo);
                this.globalMonitorParamDict[key] = model;
            }
        }

        /// <summary>
        /// 获取全局监控参数
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, MonitorParamModel> GetGlobalMonitorParams()
        {
            // This is the internal dictionary itself, so changes a caller makes to it alter the
            // stored rules.
            return this.globalMonitorParamDict;
        }

        /// <summary>
        /// 根据品种代码和监控序号获取监控参数
        /// </summary>
        /// <param name="targetCode"></param>
        /// <param name="monitorNo"></param>
        /// <returns></returns>
        public MonitorParamModel GetMonitorParam(string targetCode, int monitorNo)
        {
            MonitorParamModel param = null;
            // The key uses the same format as AddOrUpdateGlobalMonitorParam and
            // SetGlobalMonitorParams.
            string key = string.Format("{0}_{1}", targetCode, monitorNo);
            this.globalMonitorParamDict.TryGetValue(key, out param);

            // A missing key yields a new model with CompareDirection 0, for which CheckAlert
            // always returns false. That model is not added to the dictionary.
            return param == null ? new MonitorParamModel() : param;
        }
    }
}
