/*
 * Sets up a WPF user control that edits an opening-condition grid, which is bound as its
 * DataContext. The constructor fills two combo boxes with Description texts taken from enum fields
 * and selects the first entry of each. A lost-focus handler snaps a numeric up-down's value to the
 * nearest whole multiple of its Interval.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Controls;
using Prironor.DataModel.Common;
using Prironor.Business.Core;
using Prironor.Common.Config;

namespace Prironor.AlgoOrder.Official.Grid
{
    /// <summary>
    /// OpeningConditionConfig.xaml 的交互逻辑
    /// </summary>
    public partial class OpeningConditionConfig : UserControl
    {
        #region
        public OpeningConditionConfig(OpeningConditionGrid ConditionGrid)
        {
            this.InitializeComponent();
            this.DataContext = ConditionGrid;

            // Items are added in this order, so index 0 selects OrderPrice.
            boxSLType.Items.Add(GetDescriByEnumValue(StopLossType.OrderPrice));
            boxSLType.Items.Add(GetDescriByEnumValue(StopLossType.Spread));
            boxSLType.Items.Add(GetDescriByEnumValue(StopLossType.CutPriceChange));
            boxSLType.Items.Add(GetDescriByEnumValue(StopLossType.TimingQuotation));
            boxSLType.SelectedIndex = 0;

            //组合类型
            SetCombListBoxListItem(this.boxBaseType.Items, typeof(BasePriceStopType));
            this.boxBaseType.SelectedIndex = 0;

        }
        #endregion
        //Desciption属性赋值
        public static string GetDescriByEnumValue(object pt)
        {
            // The value's name is looked up as a public field; a value with no matching field
            // returns null.
            var pi = pt.GetType().GetField(pt.ToString());
            if (pi == null) return null;
            var descriptions = pi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (descriptions != null && descriptions.Length > 0)
            {
                // English mode returns the enum name, but only for fields that carry a
                // Description; fields without one still return null.
                if (ConfigManager.GetInstance().SystemConfig.Language == Prironor.Common.Utilities.MtLanguage.EN)
                {
                    return pt.ToString();
                }
                return ((DescriptionAttribute)descriptions[0]).Description;
            }
            return null;
        }

        private void SetCombListBoxListItem(ItemCollection comb, Type tpye)
        {
            var proTypes = tpye.GetFields();
            if (proTypes == null || proTypes.Length < 1)
                return;
            // Fields without a Description attribute are skipped, and the description text is
            // added whatever the language setting.
            foreach (FieldInfo fi in proTypes)
            {
                System.Attribute att = System.Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
                if (att != null)
                {
                    comb.Add(((System.ComponentModel.DescriptionAttribute)att).Description);
                }
            }
        }

        //使浮动价差为最小价差整数倍
        private void _overtick_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            var sr = sender as HSUCF.WPF.Controls.HsNumericUpDown;
            // The Interval check guards the division below.
            if (sr == null || sr.Value == null || sr.Interval == 0)
                return;
            var rate = (double)sr.Interval;
            var decimalValue = sr.Value / sr.Interval;
            var aa = decimal.ToDouble(decimalValue ?? 0);
            // With Interval 0.2 and Value 0.5 the quotient is 2.5, which Math.Round's default
            // midpoint-to-even rule turns into 2, giving 0.4.
            var bb = Math.Round(aa, 0) * rate;
            sr.Value = (decimal)bb;
        }
    }
}
