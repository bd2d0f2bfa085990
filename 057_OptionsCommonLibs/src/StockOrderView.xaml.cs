using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Windows;
using System.Windows.Controls;

namespace OptionsCommonLibs
{
    /// <summary>
    /// StockOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class StockOrderView : HsWindow, IHandle<string>
    {
        public static readonly string currentHandlerId = "OptionsCommonLibs.StockOrderView";
        private readonly StockOrderViewModel StockOrderViewModel;
        public StockOrderView(SingleEnturstTableModel singleEnturstTableModel)
        {
            InitializeComponent();
            // Subscribes under its own id, separate from OptionOrderView, so a close message
            // reaches only the targeted view.
            UcfContext.EventAggregator.Subscribe(this, currentHandlerId);

            // 数据处理
            this.StockOrderViewModel = new StockOrderViewModel
            {
                singleEnturstTableModel = singleEnturstTableModel
            };
            this.StockOrderViewModel.currentWindow = this;
            this.DataContext = this.StockOrderViewModel;

        }

        /// <summary>
        /// The view model builds the ticket from the strategy's securities and subscribes to their quotes.
        /// </summary>
        private void HsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            StockOrderViewModel.LoadedCommand.Execute(null);
        }

        /// <summary>
        /// Another security of the strategy picked (the first selection is the one Loaded made).
        /// </summary>
        private void selectETF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0)
                StockOrderViewModel.ETFSelectionChanged.Execute(selectETF.SelectedIndex);
        }

        /// <summary>
        /// Typing a price makes it a limit price that quotes no longer overwrite.
        /// </summary>
        private void EntrustPrice_GotFocus(object sender, RoutedEventArgs e)
        {
            StockOrderViewModel.EntrustPriceGotFocus.Execute(null);
        }

        /// <summary>
        /// 触发事件，处理需要关闭窗口的动作
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(string value, string srcHandleID = null)
        {
            // Ignores every message except "closeWindow".
            if ("closeWindow".Equals(value))
                this.Close();
        }

    }
}
