/*
 * Supplies the resource keys for the theme's brushes, window style, busy indicator and region
 * templates. Each getter builds a new ComponentResourceKey from the ThemeKeys type and a string
 * id. Such keys compare equal by type and id, so a fresh instance still finds the resource stored
 * under the same key in a theme dictionary. DatagridTemplateKey alone is a settable property
 * instead of a built key.
 */
using System.Windows;
using System.Windows.Controls;

namespace SELLAFEN.Themes
{
    public class ThemeKeys
    {
      
        /// <summary>
        /// The id string must match the one the dictionary entry is keyed with; renaming the
        /// property leaves the lookup unchanged, but changing the string breaks it.
        /// </summary>
        public static ComponentResourceKey SplitterBrushKey
        {
            get { return new ComponentResourceKey(typeof(ThemeKeys), "SplitterBrushKey"); }
        }
        public static ComponentResourceKey SplitterActiveBrushKey
        {
            get { return new ComponentResourceKey(typeof(ThemeKeys), "SplitterActiveBrushKey"); }
        }
      
        public static ComponentResourceKey WindowStyleKey
        {
            get { return new ComponentResourceKey(typeof(ThemeKeys), "WindowStyleKey"); }
        }

        public static ComponentResourceKey BusyIndicatorTemplateKey
        {
            get
            {
                return new ComponentResourceKey(typeof(ThemeKeys), "BusyIndicatorTemplateKey");
            }
        }
        public static ComponentResourceKey LogRegionTemplateKey
        {
            get
            {
                return new ComponentResourceKey(typeof(ThemeKeys), "LogRegionTemplateKey");
            }
        }
        /// <summary>
        /// The securities, futures and stock option region keys differ only by their ids, one entry
        /// per monitor template.
        /// </summary>
        public static ComponentResourceKey SecuEntrustMonitorRegionTemplateKey
        {
            get
            {
                return new ComponentResourceKey(typeof(ThemeKeys), "SecuEntrustMonitorRegionTemplateKey");
            }
        }
        public static ComponentResourceKey SecuHoldMonitorRegionTemplateKey
        {
            get
            {
                return new ComponentResourceKey(typeof(ThemeKeys), "SecuHoldMonitorRegionTemplateKey");
            }
        }
        public static ComponentResourceKey FutuEntrustMonitorRegionTemplateKey
        {
            get
            {
                return new ComponentResourceKey(typeof(ThemeKeys), "FutuEntrustMonitorRegionTemplateKey");
            }
        }
        /// <summary>
        /// This id is separate from FutuEntrustMonitorRegionTemplateKey's, so it resolves to its
        /// own template entry.
        /// </summary>
        public static ComponentResourceKey FutuEntrustMonitorRegion2TemplateKey
        {
            get
            {
                return new ComponentResourceKey(typeof(ThemeKeys), "FutuEntrustMonitorRegion2TemplateKey");
            }
        }
        public static ComponentResourceKey FutuHoldMonitorRegionTemplateKey
        {
            get
            {
                return new ComponentResourceKey(typeof(ThemeKeys), "FutuHoldMonitorRegionTemplateKey");
            }
        }
        public static ComponentResourceKey StockOptionEntrustMonitorRegionTemplateKey
        {
            get
            {
                return new ComponentResourceKey(typeof(ThemeKeys), "StockOptionEntrustMonitorRegionTemplateKey");
            }
        }
        public static ComponentResourceKey StockOptionHoldMonitorRegionTemplateKey
        {
            get
            {
                return new ComponentResourceKey(typeof(ThemeKeys), "StockOptionHoldMonitorRegionTemplateKey");
            }
        }
        public static ComponentResourceKey SummaryRegionTemplateKey
        {
            get
            {
                return new ComponentResourceKey(typeof(ThemeKeys), "SummaryRegionTemplateKey");
            }
        }

        /// <summary>
        /// Unlike the keys above, it holds whatever was assigned, is null until set, and any class
        /// can replace it.
        /// </summary>
        public static ComponentResourceKey DatagridTemplateKey { get; set; }
    }
}
