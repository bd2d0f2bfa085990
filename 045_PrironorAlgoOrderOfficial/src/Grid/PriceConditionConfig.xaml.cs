/*
 * Builds a WPF settings panel that edits a PriceConditionGrid supplied by the caller, which
 * becomes the panel's data context. The constructor fills two combo boxes with enum description
 * texts via reflection, then selects the first entry in each. Two focus-loss handlers snap a
 * numeric up-down's value to the nearest multiple of its Interval.
 */
using HSUCF.WPF.Controls;
using Prironor.Api;
using Prironor.Business.Cmd;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Utilities;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;


namespace Prironor.AlgoOrder.Official.Grid
{
    /// <summary>
    /// PriceConditionConfig.xaml 的交互逻辑
    /// </summary>
    public partial class PriceConditionConfig : UserControl
    {
        public PriceConditionConfig(PriceConditionGrid ConditionGrid)
        {
            InitializeComponent();
            // XAML bindings resolve against the passed grid, so the controls edit that instance
            // directly.
            this.DataContext = ConditionGrid;
            #region 初始化
            // Only these four stop-loss types are offered, in this order; a null from
            // GetDescriByEnumValue would be added as an item too.
            this.boxSLType.Items.Add(GetDescriByEnumValue(StopLossType.SystemLoss));
            this.boxSLType.Items.Add(GetDescriByEnumValue(StopLossType.FloatDown));
            this.boxSLType.Items.Add(GetDescriByEnumValue(StopLossType.TrailingUp));
            this.boxSLType.Items.Add(GetDescriByEnumValue(StopLossType.TrailingDown));
            this.boxSLType.SelectedIndex = 0;
            // Unlike the stop-loss list, these texts always come from Description attributes,
            // whatever the language setting.
            AddEnumToComboBox(this.boxBaseType.Items, typeof(BasePriceStopType));
            this.boxBaseType.SelectedIndex = 0;
            #endregion
        }

        public static string GetDescriByEnumValue(object pt)
        {
            // Enum values map to a public static field of the same name; an undefined numeric
            // value finds no field and yields null.
            var field = pt.GetType().GetField(pt.ToString());
            if (field == null)
            {
                return null;
            }
            var da = field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (da != null && da.Length > 0)
            {
                // In English mode the enum member name is shown instead, but only for members that
                // carry a Description.
                if (ConfigManager.GetInstance().SystemConfig.Language == MtLanguage.EN)
                    return pt.ToString();
                return ((DescriptionAttribute)da[0]).Description;
            }
            return null;
        }

        private void AddEnumToComboBox(ItemCollection items, Type type)
        {
            FieldInfo[] fieldInfo = type.GetFields();
            if (fieldInfo == null || fieldInfo.Length < 1)
                return;
            foreach (FieldInfo item in fieldInfo)
            {
                // Enum GetFields also returns the instance backing field, which has no Description
                // and is skipped here.
                Attribute attribute = Attribute.GetCustomAttribute(item, typeof(DescriptionAttribute));
                if (attribute != null) items.Add(((DescriptionAttribute)attribute).Description);
            }
        }
        private void IsTextValue_LostFocus(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown currTextValue = sender as HsNumericUpDown;
            // A null value or zero Interval leaves the text untouched, avoiding division by zero.
            if (currTextValue != null && currTextValue.Value != null && currTextValue.Interval != 0)
            {
                double Multiple = (double)currTextValue.Interval;
                // Math.Round uses banker's rounding: 0.37 with Interval 0.05 gives 7.4 → 7 → 0.35,
                // while 0.125 gives 2.5 → 2 → 0.1.
                double d = (double)Math.Round((double)(currTextValue.Value / currTextValue.Interval), 0) * Multiple;
                currTextValue.Value = (decimal)d;
            }
        }
        private void IsTextValueOne_LostFocus(object sender, RoutedEventArgs e)
        {
            // Applies the same snapping as IsTextValue_LostFocus.
            HsNumericUpDown currTextValue = sender as HsNumericUpDown;
            if (currTextValue != null && currTextValue.Value != null && currTextValue.Interval != 0)
            {
                double Multiple = (double)currTextValue.Interval;
                double d = (double)Math.Round((double)(currTextValue.Value / currTextValue.Interval), 0) * Multiple;
                currTextValue.Value = (decimal)d;
            }
        }
    }
}
