/*
 * Edits stored hedge settings in a dialog: the constructor and Reset copy saved config values into
 * the controls, and Submit writes them back, shows a success message and closes the window. The
 * three numeric handlers clamp negative entries to zero, while an emptied box keeps its old saved
 * value. OrderType is saved one-based but shown through a zero-based index, and its selection
 * toggles a hint text.
 */
using CommonDataInterfaceCenter;
using System;
using System.Windows;
using System.Windows.Controls;

namespace OptionsCommonLibs
{
    /// <summary>
    /// HedgeSetting.xaml 的交互逻辑
    /// </summary>
    public partial class HedgeSetting
    {
        public HedgeSetting()
        {
            InitializeComponent();
            // This has to run after InitializeComponent, because the controls it fills only exist
            // once the XAML is loaded.
            this.BackDefalutData();
        }

        /// <summary>
        /// 还原默认数据
        /// </summary>
        private void BackDefalutData()
        {
            // Int32.Parse throws if the stored text is not a whole number, so a bad config entry
            // stops the dialog from opening.
            Tolerability.Value = Int32.Parse(CommonFields.ReadConfig("Tolerability"));
            PriceIndex.Value = Int32.Parse(CommonFields.ReadConfig("PriceIndex"));
            TimeIndex.Value = Int32.Parse(CommonFields.ReadConfig("TimeIndex"));
            TraceTimes.Value = Int32.Parse(CommonFields.ReadConfig("TraceTimes"));
            // Only the text "1" checks the box; any other text, including the "-1" that FlushData
            // writes, leaves it unchecked.
            IsEnablePriceIndex.IsChecked = CommonFields.ReadConfig("IsEnablePriceIndex")=="1";
            IsEnableTimeIndex.IsChecked = CommonFields.ReadConfig("IsEnableTimeIndex")=="1";
            // The stored value is one-based; a stored "2" selects index 1.
            OrderType.SelectedIndex = Int32.Parse(CommonFields.ReadConfig("OrderType"))-1;
        }

        private void FlushData()
        {
            CommonFields.SaveConfig("Tolerability", WholeOrStored(Tolerability.Value, "Tolerability"));
            CommonFields.SaveConfig("PriceIndex", WholeOrStored(PriceIndex.Value, "PriceIndex"));
            CommonFields.SaveConfig("TimeIndex", WholeOrStored(TimeIndex.Value, "TimeIndex"));
            CommonFields.SaveConfig("IsEnablePriceIndex", IsEnablePriceIndex.IsChecked == true ? "1" : "-1");
            CommonFields.SaveConfig("IsEnableTimeIndex", IsEnableTimeIndex.IsChecked == true ? "1" : "-1");
            CommonFields.SaveConfig("TraceTimes", WholeOrStored(TraceTimes.Value, "TraceTimes"));
            // Shifts the index back to one-based, so index 1 saves "2"; with nothing selected, -1
            // saves "0".
            CommonFields.SaveConfig("OrderType", (OrderType.SelectedIndex + 1).ToString());
            HSUCF.WPF.Controls.HsMessage.Show(CommonFields.currentMainWindow(), "保存成功！", HSUCF.WPF.Controls.MessageTypes.Success);
            this.Close();
        }

        /// <summary>
        /// An empty box (null) keeps the saved text; otherwise Decimal.ToInt32 truncates toward
        /// zero, so 3.7 saves "3".
        /// </summary>
        private static string WholeOrStored(decimal? value, string key)
        {
            return value.HasValue ? Decimal.ToInt32(value.Value).ToString() : CommonFields.ReadConfig(key);
        }

        /// <summary>
        /// 处理脏数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Tolerability_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            var hsNumericUpDown = sender as HSUCF.WPF.Controls.HsNumericUpDown;
            // An emptied box is left empty here, and on submit its previous saved value is kept.
            if (hsNumericUpDown.Value == null) return;
            // Zero or negative input is reset to 0, for example -5 becomes 0.
            if (hsNumericUpDown.Value <= 0) hsNumericUpDown.Value = 0;
        }
        private void PriceIndex_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            var hsNumericUpDown = sender as HSUCF.WPF.Controls.HsNumericUpDown;
            if (hsNumericUpDown.Value == null) return;
            if (hsNumericUpDown.Value <= 0) hsNumericUpDown.Value = 0;
        }
        private void TimeIndex_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            var hsNumericUpDown = sender as HSUCF.WPF.Controls.HsNumericUpDown;
            if (hsNumericUpDown.Value == null) return;
            if (hsNumericUpDown.Value <= 0) hsNumericUpDown.Value = 0;
        }
        /// <summary>
        /// 恢复默认值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            // Re-reads the last saved values, which discards edits that were not submitted.
            this.BackDefalutData();
        }

        private void Submit_Click(object sender, RoutedEventArgs e)
        {
            FlushData();
        }

        /// <summary>
        /// 更改跟踪类型，提示相应信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OrderType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selection event can fire while the XAML is still loading, before these controls
            // are assigned.
            if (this.OrderType == null || this.OrderTypeText == null) return;

            // The hint is hidden only for the second item, index 1, which is saved as "2".
            if (this.OrderType.SelectedIndex == 1)
            {
                this.OrderTypeText.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.OrderTypeText.Visibility = Visibility.Visible;
            }
        }
    }
}
