/*
 * Supplies the WPF ComponentResourceKey values for this module's control templates. Each key pairs
 * this type with a fixed string id. The class extends SELLAFEN.Themes.ThemeKeys, so inherited keys
 * and these module keys are reached through one type.
 */
using System.Windows;

namespace SELLAFEN.OptionTOfferManger.Themes
{
    /// <summary>
    /// 期权T型报价管理模块主题资源键
    /// </summary>
    public class OptionTOfferMangerThemeKeys : SELLAFEN.Themes.ThemeKeys
    {
        /// <summary>
        /// 期权报价监控区域模版资源键
        /// </summary>
        public static ComponentResourceKey OptionTOfferTMonitorRegionTemplateKey
        {
            // Each read builds a new key. ComponentResourceKey compares by type and resource id,
            // so separate instances still resolve to the same resource.
            get
            {
                // A resource is found only when it was registered under this same type and exact
                // id string, so the two must change together.
                return new ComponentResourceKey(typeof(OptionTOfferMangerThemeKeys), "OptionTOfferTMonitorRegionTemplateKey");
            }
        }

        /// <summary>
        /// 报价监控区域模版资源键
        /// </summary>
        public static ComponentResourceKey OptionTOfferQuoteMonitorRegionTemplateKey
        {
            get
            {
                return new ComponentResourceKey(typeof(OptionTOfferMangerThemeKeys), "OptionTOfferQuoteMonitorRegionTemplateKey");
            }
        }

        /// <summary>
        /// 设置面板区域模版资源键
        /// </summary>
        public static ComponentResourceKey OptionTOfferSettingRegionTemplateKey
        {
            get
            {
                // The id strings are case-sensitive literals; a misspelling here and in the
                // resource that declares it still matches, but a mismatch between the two makes
                // the lookup fail.
                return new ComponentResourceKey(typeof(OptionTOfferMangerThemeKeys), "OptionTOfferSettingRegionTemplateKey");
            }
        }

        /// <summary>
        /// 期权报价监控主窗体模版资源键
        /// </summary>
        public static ComponentResourceKey OptionTOfferOptionQuoteMonitorTemplateKey
        {
            get
            {
                return new ComponentResourceKey(typeof(OptionTOfferMangerThemeKeys), "OptionTOfferOptionQuoteMonitorTemplateKey");
            }
        }

        /// <summary>
        /// 期权编辑投资组合详情窗体模版资源键
        /// </summary>
        public static ComponentResourceKey OptionTOffePortfolioDetailEditorTemplateKey
        {
            get
            {
                // The id text is kept exactly as spelled, including "OptionTOffe", because lookup
                // depends on the literal string and not on any corrected form.
                return new ComponentResourceKey(typeof(OptionTOfferMangerThemeKeys), "OptionTOffePortfolioDetailEditorTemplateKey");
            }
        }

        /// <summary>
        /// 投资组合详情窗体之间移动模版资源键
        /// </summary>
        public static ComponentResourceKey OptionTOffeDetailMoveTemplateKey
        {
            get
            {
                return new ComponentResourceKey(typeof(OptionTOfferMangerThemeKeys), "OptionTOffeDetailMoveTemplateKey");
            }
        }

        /// <summary>
        /// VIX指数面板模版资源键
        /// </summary>
        public static ComponentResourceKey OptionTOfferVIXIndexTemplateKey
        {
            get
            {
                return new ComponentResourceKey(typeof(OptionTOfferMangerThemeKeys), "OptionTOfferVIXIndexTemplateKey");
            }
        }
    }
}
