/*
 * Code-behind for a WPF panel that edits a TimeConditionGrid bound as its DataContext. The
 * constructor fills the stop-loss and base-price combo boxes with enum description texts, selects
 * the first entry in each, and defaults an unset trigger time to the current time. Numeric up-down
 * boxes snap their value to a multiple of their interval when they lose focus.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using Prironor.Common.Config;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;

namespace Prironor.AlgoOrder.Official.Grid
{
    /// <summary>
    /// TimeConditionConfig.xaml 的交互逻辑
    /// </summary>
    public partial class TimeConditionConfig : UserControl
    {
        public TimeConditionConfig(TimeConditionGrid ConditionGrid)
        {
            InitializeComponent();
            DataContext = ConditionGrid;
            // Items are added in this fixed order, so SelectedIndex 0 picks the Disable entry.
            boxSLType.Items.Add(GetDescriByEnumValue(StopLossType.Disable));
            boxSLType.Items.Add(GetDescriByEnumValue(StopLossType.Point));
            boxSLType.Items.Add(GetDescriByEnumValue(StopLossType.Percent));
            boxSLType.Items.Add(GetDescriByEnumValue(StopLossType.Auto));
            boxSLType.SelectedIndex = 0;
            AddDescri2Combox(boxBaseType.Items, typeof(BasePriceStopType));
            boxBaseType.SelectedIndex = 0;
            // DateTime.MinValue marks a trigger time that was never set.
            if (ConditionGrid.TriggerTime==DateTime.MinValue)
            {
                ConditionGrid.TriggerTime=DateTime.Now;
            }
        }
        public static string GetDescriByEnumValue(object pt)
        {
            // The enum value's name selects its field, so a value that matches no named member
            // yields null.
            var fi = pt.GetType().GetField(pt.ToString());
            if (fi == null) return null;
            var objs = fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            if (objs != null && objs.Length > 0)
            {
                // In English the member name is returned, but only when a description attribute
                // exists.
                if (ConfigManager.GetInstance().SystemConfig.Language == MtLanguage.EN)
                {
                    return pt.ToString();
                }
                else
                {
                    return ((System.ComponentModel.DescriptionAttribute)objs[0]).Description;
                }
            }

            return null;
        }

        private void AddDescri2Combox(ItemCollection comboxItem, Type type)
        {
            // Fields without a DescriptionAttribute are skipped, and the description text is added
            // whatever the language setting.
            FieldInfo[] fields = type.GetFields();
            if (fields == null || fields.Length < 1)
            {
                return;
            }
            for (int i = 0; i < fields.Length; i++)
            {
                var attribute = (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(fields[i], typeof(System.ComponentModel.DescriptionAttribute));
                if (attribute != null)
                {
                    comboxItem.Add(attribute.Description);
                }
            }
        }

        private void nud_LostFocus(object sender, RoutedEventArgs e)
        {
            var nud = sender as HsNumericUpDown;
            if (nud != null
                && nud.Value.HasValue
                && nud.Interval != 0)
            {
                var dInterval = (double)nud.Interval;
                // Rounds to the nearest multiple of Interval, e.g. Value 7.3 with Interval 0.5
                // gives 14.6, then 15, then 7.5; exact halves round to even.
                var result = Math.Round((double)(nud.Value / nud.Interval), 0);
                var r = result * dInterval;
                nud.Value = (decimal)r;
            }
        }
    }
}
