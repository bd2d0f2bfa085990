/*
 * Hosts the command query screen, with its own CmdManagementViewModel per view instance rather
 * than a shared singleton. Plugin open and close are forwarded to that view model's commands.
 * Before a cell edit starts, the edited row's new amount or price is seeded from its current
 * value. Each numeric editor's step size is taken from market data when it loads.
 */
namespace Prironor.Plugin.TradeCmd.View
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    using HSUCF.WPF.Controls;
    using HSUCF.WPF.Core;

    using Prironor.Business.Core.Services;
    using Prironor.Common.Utilities;
    using Prironor.CustomControls;
    using Prironor.DataModel.TradeCmd;
    using Prironor.Plugin.TradeCmd.ViewModel;

    using TradeCommandViewModels;

    public partial class QryCmdView : PluginBase
    {
        public QryCmdView()
        {
            this.InitializeComponent();

            var vm = new CmdManagementViewModel();
            this.DataContext = vm;
            // The view model subscribes to CMDService and queries the commands when the screen opens.
            PluginOpened += (s, e) => vm.PluginOpenedCommand.Execute(null);
            PluginClosed += (s, e) => vm.PluginClosedCommand.Execute(null);
            // Hooked up in code, so the seeding handler runs for every cell edit that starts on
            // this grid.
            this.dgCombCmd.BeginningEdit += new EventHandler<DataGridBeginningEditEventArgs>(OnUpdateCell_BeginEdit);
        }

        private void OnUpdateCell_BeginEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (e.Column != null)
            {
                string colHeader = e.Column.Header.ToString();
                CmdInfo item = e.Row.DataContext as CmdInfo;
                if (item != null)
                {
                    // Column headers are matched against localized resource strings, so edits to
                    // other columns seed nothing.
                    if (colHeader == ResourceUtility.LoadString("GTJAA"))
                    {
                        // Copying the current value first makes the editor start from the existing
                        // amount rather than an empty or stale one.
                        item.NewEntrustAmount = item.EntrustAmount;
                    }
                    else if (colHeader == ResourceUtility.LoadString("IUF"))
                    {
                        item.NewEntrustPrice = item.EntrustPrice;
                    }
                }
                else
                {
                    // Rows that are not CmdInfo cannot be edited, since there is no command to
                    // seed.
                    e.Cancel = true;
                }
            }
        }

        private void NumericUpDown_Loaded(object sender, RoutedEventArgs e)
        {
            var NumericUpDown = sender as HsNumericUpDown;
            if (NumericUpDown == null)
            {
                return;
            }
            var combCmd = NumericUpDown.DataContext as CmdInfo;

            // For these two ExecuteID values the step comes from the last quote for code and
            // exchangeType; all other commands use the user combination contract looked up by
            // Code.
            if (combCmd.ExecuteID == "1" || combCmd.ExecuteID == "3")
            {
                var lastedPrice = PublicDataService.GetInstance().GetLastHQ(combCmd.code, combCmd.exchangeType);
                // Without a cached quote the step falls back to 0.01, so each click then changes
                // the price by 0.01.
                NumericUpDown.Interval = lastedPrice != null ? (decimal)lastedPrice.PriceStep : 0.01m;
            }
            else
            {
                var minPrice = PublicDataService.GetInstance().GetUserCombContract(combCmd.Code);
                NumericUpDown.Interval = minPrice != null ? (decimal)minPrice.MinPriceStep : 0.01m;
            }
        }
    }
}
