using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Windows;
using System.Windows.Controls;

namespace OptionsCommonLibs
{
    /// <summary>
    /// OptionOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionOrderView : HsWindow, IHandle<string>
    {
        public static readonly string currentHandlerId = "OptionsCommonLibs.OptionOrderView";
        private readonly OptionOrderViewModel optionOrderViewModel;

        public OptionOrderView(SingleEnturstTableModel singleEnturstTableModel)
        {
            InitializeComponent();
            // Registers under currentHandlerId so messages sent to this id reach MsgHandle.
            UcfContext.EventAggregator.Subscribe(this, currentHandlerId);

            this.optionOrderViewModel = new OptionOrderViewModel(singleEnturstTableModel);
            // The view model holds the window so it can act on it, for example to close it.
            this.optionOrderViewModel.currentWindow = this;
            this.DataContext = optionOrderViewModel;
        }

        /// <summary>
        /// 触发事件，处理需要关闭窗口的动作
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(string value, string srcHandleID = null)
        {
            // Only the exact string "closeWindow" closes the window; any other message is ignored.
            if ("closeWindow".Equals(value)) this.Close();
        }

        /// <summary>
        /// 判断是否选择了默认、遇价下单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HsCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the box always disables the buy button, whatever side is selected.
            BuyInButton.IsEnabled = false;
        }

        /// <summary>
        /// 是否选择买计划单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HsCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable; a null or false radio state both leave the button disabled.
            BuyInButton.IsEnabled = BuyInHsRadioButton.IsChecked.HasValue && BuyInHsRadioButton.IsChecked.Value;
        }

        /// <summary>
        /// Another leg of a supplement picked: the view model switches the ticket to it (the first
        /// selection, made when the ticket is bound, leaves the ticket as the view model built it).
        /// </summary>
        private void OptionCodes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0)
                optionOrderViewModel.OptionCodeSelectionChanged.Execute(OptionCodes.SelectedIndex);
        }

        /// <summary>
        /// Typing a price makes it a limit price that quotes no longer overwrite.
        /// </summary>
        private void EntrustPrice_GotFocus(object sender, RoutedEventArgs e)
        {
            optionOrderViewModel.EntrustPriceGotFocus.Execute(null);
        }

        private void EntrustPrice_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            optionOrderViewModel.EntrustPriceUpdated.Execute(null);
        }

        /// <summary>
        /// 打开配置窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void configSet_Click(object sender, RoutedEventArgs e)
        {
            var hedgeSetting = new HedgeSetting();
            // CenterOwner takes effect only because Owner is set before ShowDialog.
            hedgeSetting.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            hedgeSetting.Owner = this;
            // ShowDialog blocks until the settings dialog closes, so this window cannot be used
            // meanwhile.
            hedgeSetting.ShowDialog();
        }
    }
}
