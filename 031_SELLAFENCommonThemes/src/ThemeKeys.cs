/*
 * Supplies ComponentResourceKey values that name theme resources, mostly region templates plus a
 * window style, so resource dictionaries and the code that uses them can refer to the same
 * entries. Each fixed key is built anew on every get from typeof(ThemeKeys) and a string id.
 * ComponentResourceKey compares by type and id, so a fresh instance still matches the resource
 * declared with the same pair. The data grid key is the exception: it is shared static state that
 * a caller must set before it is read.
 */
namespace SELLAFEN.Common.Themes
{
    using System.Runtime.CompilerServices;

    public class ThemeKeys
    {
        /// <summary>
        /// Backs DatagridTemplateKey. It starts null and holds the value last assigned, shared by
        /// all callers.
        /// </summary>
        private static System.Windows.ComponentResourceKey datagridTemplateKey = null;

        public static System.Windows.ComponentResourceKey WindowStyleKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The id string must match the ResourceId used in the resource dictionary, and the
                // type must be ThemeKeys, or the resource lookup finds nothing.
                return new System.Windows.ComponentResourceKey(typeof(ThemeKeys), "WindowStyleKey");
            }
        }

        public static System.Windows.ComponentResourceKey BusyIndicatorTemplateKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new System.Windows.ComponentResourceKey(typeof(ThemeKeys), "BusyIndicatorTemplateKey");
            }
        }

        public static System.Windows.ComponentResourceKey LogRegionTemplateKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new System.Windows.ComponentResourceKey(typeof(ThemeKeys), "LogRegionTemplateKey");
            }
        }

        public static System.Windows.ComponentResourceKey SecuEntrustMonitorRegionTemplateKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new System.Windows.ComponentResourceKey(typeof(ThemeKeys), "SecuEntrustMonitorRegionTemplateKey");
            }
        }

        public static System.Windows.ComponentResourceKey SecuHoldMonitorRegionTemplateKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new System.Windows.ComponentResourceKey(typeof(ThemeKeys), "SecuHoldMonitorRegionTemplateKey");
            }
        }

        public static System.Windows.ComponentResourceKey FutuEntrustMonitorRegionTemplateKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new System.Windows.ComponentResourceKey(typeof(ThemeKeys), "FutuEntrustMonitorRegionTemplateKey");
            }
        }

        /// <summary>
        /// This id differs from FutuEntrustMonitorRegionTemplateKey's id, so the two keys never
        /// compare equal and resolve to separate resources.
        /// </summary>
        public static System.Windows.ComponentResourceKey FutuEntrustMonitorRegion2TemplateKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new System.Windows.ComponentResourceKey(typeof(ThemeKeys), "FutuEntrustMonitorRegion2TemplateKey");
            }
        }

        public static System.Windows.ComponentResourceKey FutuHoldMonitorRegionTemplateKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new System.Windows.ComponentResourceKey(typeof(ThemeKeys), "FutuHoldMonitorRegionTemplateKey");
            }
        }

        public static System.Windows.ComponentResourceKey StockOptionEntrustMonitorRegionTemplateKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new System.Windows.ComponentResourceKey(typeof(ThemeKeys), "StockOptionEntrustMonitorRegionTemplateKey");
            }
        }

        public static System.Windows.ComponentResourceKey StockOptionHoldMonitorRegionTemplateKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new System.Windows.ComponentResourceKey(typeof(ThemeKeys), "StockOptionHoldMonitorRegionTemplateKey");
            }
        }

        public static System.Windows.ComponentResourceKey SummaryRegionTemplateKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new System.Windows.ComponentResourceKey(typeof(ThemeKeys), "SummaryRegionTemplateKey");
            }
        }

        /// <summary>
        /// Unlike the other keys, this one is not built from ThemeKeys. It returns null until it is
        /// set, and any assigned key, whatever its type and id, is handed back unchanged.
        /// </summary>
        public static System.Windows.ComponentResourceKey DatagridTemplateKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return datagridTemplateKey;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // No check is made on the value, so assigning null puts the property back in its
                // initial state.
                datagridTemplateKey = value;
            }
        }
    }
}
