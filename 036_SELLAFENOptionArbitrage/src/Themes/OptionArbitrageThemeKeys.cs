/*
 * Supplies the keys under which the option-arbitrage screen regions' templates are looked up. Each
 * static property builds a WPF ComponentResourceKey from this class's type and a fixed string id.
 * A template is only found when the place that defines it and the place that fetches it use the
 * same type and id, normally by going through the same property. No state is kept: every read
 * creates a new key object. Lookups still match because ComponentResourceKey equality compares the
 * type and the id, not the instance.
 */
using System.Windows;
using System.Windows.Controls;
using SELLAFEN.Themes;

namespace SELLAFEN.OptionArbitrage.Themes
{
    /// <summary>
    /// Derives from ThemeKeys, so the base class's members are reachable through this type
    /// alongside the keys declared here. Passing typeof(OptionArbitrageThemeKeys) ties every key to
    /// this class's assembly, which is where WPF searches for the matching resource among that
    /// assembly's theme dictionaries. The id string in each getter is what actually identifies the
    /// resource, and each one currently repeats its property's name. Editing a string orphans any
    /// resource defined with the old id, and renaming a property breaks references made by property
    /// name. Two properties with the same id would return equal keys and so resolve to one
    /// resource.
    /// </summary>
    public class OptionArbitrageThemeKeys : ThemeKeys
    {
        /// <summary>
        /// 股票套利区域资源模板Key
        /// </summary>
        public static ComponentResourceKey OAArbitrageMonitorRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionArbitrageThemeKeys), "OAArbitrageMonitorRegionTemplateKey"); } }

        /// <summary>
        /// 股票交易区域资源模板Key
        /// </summary>
        public static ComponentResourceKey OAEntrustMonitorRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionArbitrageThemeKeys), "OAEntrustMonitorRegionTemplateKey"); } }

        /// <summary>
        /// 股票持仓监控资源模板Key
        /// </summary>
        public static ComponentResourceKey OAHoldMonitorRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionArbitrageThemeKeys), "OAHoldMonitorRegionTemplateKey"); } }

        /// <summary>
        /// 股票委托监控资源模板Key
        /// </summary>
        public static ComponentResourceKey OAStockEntrustMonitorRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionArbitrageThemeKeys), "OAStockEntrustMonitorRegionTemplateKey"); } }
        /// <summary>
        /// 股票持仓监控资源模板Key
        /// </summary>
        public static ComponentResourceKey OAStockHoldMonitorRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionArbitrageThemeKeys), "OAStockHoldMonitorRegionTemplateKey"); } }

        /// <summary>
        /// 期权委托监控资源模板Key
        /// </summary>
        public static ComponentResourceKey OAOptionEntrustMonitorRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionArbitrageThemeKeys), "OAOptionEntrustMonitorRegionTemplateKey"); } }
        /// <summary>
        /// 期权持仓监控资源模板Key
        /// </summary>
        public static ComponentResourceKey OAOptionHoldMonitorRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionArbitrageThemeKeys), "OAOptionHoldMonitorRegionTemplateKey"); } }

        /// <summary>
        /// 系统参数设置资源模板Key
        /// </summary>
        public static ComponentResourceKey OAParameterSettingRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionArbitrageThemeKeys), "OAParameterSettingRegionTemplateKey"); } }

        /// <summary>
        /// 参数设置区域资源模板Key
        /// </summary>
        public static ComponentResourceKey OAStrategySettingRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionArbitrageThemeKeys), "OAStrategySettingRegionTemplateKey"); } }

        /// <summary>
        /// 组合持仓区域资源模板Key
        /// </summary>
        public static ComponentResourceKey OAGroupHoldSettingRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionArbitrageThemeKeys), "OAGroupHoldSettingRegionTemplateKey"); } }

        /// <summary>
        /// 策略监控区域资源模板Key
        /// </summary>
        public static ComponentResourceKey OAStrategyMonitorRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionArbitrageThemeKeys), "OAStrategyMonitorRegionTemplateKey"); } }

        /// <summary>
        /// 组合监控区域资源模板Key
        /// </summary>
        public static ComponentResourceKey OAGroupMonitorRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionArbitrageThemeKeys), "OAGroupMonitorRegionTemplateKey"); } }


        /// <summary>
        /// 差值汇总区域资源模板Key
        /// </summary>
        public static ComponentResourceKey OADiffSumRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionArbitrageThemeKeys), "OADiffSumRegionTemplateKey"); } }

        /// <summary>
        /// 方案执行时弹窗确认区域资源模板Key
        /// </summary>
        public static ComponentResourceKey OAConfirmRegionTemplateKey { get { return new ComponentResourceKey(typeof(OptionArbitrageThemeKeys), "OAConfirmRegionTemplateKey"); } }
    }
}
