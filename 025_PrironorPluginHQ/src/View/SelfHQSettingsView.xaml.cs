/*
 * Code-behind for a dialog that edits the user's own market list through a SelfHQSettingsVM built
 * from the current list and the available exchanges. The caller can preselect an exchange, show
 * the dialog, read the edited list through GetSelfMarket, and then call Dispose to release the
 * view model. OK and Cancel report the outcome through DialogResult. Typing a letter or digit
 * outside the search box moves focus into it, and focusing the search box resets the exchange
 * combo to its first entry.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.HQ.ViewModel;
using HSUCF.WPF.Controls;


namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// 自选行情设置
    /// </summary>
    public partial class SelfHQSettingsView : HsWindow
    {
        private SelfHQSettingsVM _vm;

        public SelfHQSettingsView(ObservableCollection<RspQryHQSnapshot> selfMarkets, List<HqExchangeOpr> exchanges)
        {
            InitializeComponent();
            this._vm = new SelfHQSettingsVM(selfMarkets, exchanges);
            this.DataContext = this._vm;
        }

        public void SetSelectedExChangeIndex(string selectedExchange)
        {
            if (this._vm != null)
            {
                this._vm.SetSelectedExchange(selectedExchange);
            }
        }

        /// <summary>
        /// Meant to be read after the dialog closes to obtain the edited list.
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> GetSelfMarket()
        {
            return this._vm.MarketsAddedList;
        }

        public void Dispose()
        {
            if (this._vm != null)
            {
                this._vm.Dispose();
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // A dialog opened with ShowDialog then returns false to the caller.
            this.DialogResult = new bool?(false);
            this.Close();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = new bool?(true);
            this.Close();
        }

        private void Item_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ListBoxItem listBoxItem = sender as ListBoxItem;
            if (listBoxItem != null && this._vm != null)
            {
                ListBox listBox = TreeHelper.TryFindParent<ListBox>(listBoxItem);
                // The flag is true only when the item sits in the ListBox named "MarketsAdded",
                // which tells the view model which list the double-click came from.
                this._vm.RspQryHQSnapshotDoubleClick(listBoxItem, listBox != null && listBox.Name == "MarketsAdded");
            }
        }
        private void HsWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (!this._isSearching)
            {
                // Accepts A to Z, top-row digits and keypad digits, so the first typed character
                // starts a search.
                if ((e.Key >= Key.A && e.Key <= Key.Z) || (e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))
                {
                    this.SearchWord.Focus();
                }
            }
        }
        #region 是否开始检索
        /// <summary>
        /// True while the search box has focus, so further keystrokes are not redirected to it
        /// again.
        /// </summary>
        private bool _isSearching;
        #endregion

        private void SearchWord_GotFocus(object sender, RoutedEventArgs e)
        {
            this._isSearching = true;
            if (this.comboExChange.Items.Count >= 0)
            {
                // Starting a search resets the exchange selection to its first entry.
                this.comboExChange.SelectedIndex = 0;
            }
        }

        private void SearchWord_OnLostFocus(object sender, RoutedEventArgs e)
        {
            this._isSearching = false;
        }
    }
}
