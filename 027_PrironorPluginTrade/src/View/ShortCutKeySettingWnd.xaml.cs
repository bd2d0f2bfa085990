/*
 * A window that records keyboard shortcuts into ShortcutKeyTradeItem rows shown in two grids.
 * Focusing a row's text box sets editingShortKeyItem, and losing focus clears it. While it is set,
 * the window's PreviewKeyDown turns each key press into that item's Modifiers and Key. Backspace,
 * a modifier key alone or an already used combination clears the item instead.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Config;
using Prironor.Common.Utilities;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// ShortCutKeySettingWnd.xaml 的交互逻辑
    /// </summary>
    public partial class ShortCutKeySettingWnd : HsWindow
    {
        /// <summary>
        /// Null whenever no shortcut text box has focus, and PreviewKeyDown then ignores keys.
        /// </summary>
        ShortcutKeyTradeItem editingShortKeyItem;

        public ShortCutKeySettingWnd()
        {
            InitializeComponent();
            this.DataContext = new ShortCutKeySettingVM(this);
        }

        private void HsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Rows with Action 100 appear only in the amount grid, and all other rows appear only
            // in the trade grid.
            CollectionViewSource.GetDefaultView(dgTradeShortKey.ItemsSource).Filter = 
                (obj) => ((obj as ShortcutKeyTradeItem) != null) && ((obj as ShortcutKeyTradeItem).Action != 100);
            CollectionViewSource.GetDefaultView(dgAmountShortKey.ItemsSource).Filter = 
                (obj) => (obj as ShortcutKeyTradeItem) != null && (obj as ShortcutKeyTradeItem).Action == 100;
        }

        private void ShortCutKeyTextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var item = sender as TextBox;
            if (item != null)
            {
                editingShortKeyItem = item.DataContext as ShortcutKeyTradeItem;
            }
        }

        private void HsTextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            this.editingShortKeyItem = null;
        }

        readonly Key[] InvalidShortCutKey = {
            Key.LeftAlt, Key.RightAlt, Key.LeftCtrl, Key.RightCtrl, Key.LeftShift, Key.RightShift, Key.LWin, Key.RWin
        };

        private void HsWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (editingShortKeyItem == null)
                return;

            System.Console.WriteLine(e.Key.ToString() + ", " + e.SystemKey.ToString());

            if (e.Key == Key.Back)
            {
                editingShortKeyItem.Modifiers = ModifierKeys.None;
                editingShortKeyItem.Key = Key.None;
                e.Handled = true;
                return;
            }

            // While Alt is held, WPF reports Key.System and puts the real key in SystemKey, so
            // Alt+F is recorded as F with the Alt modifier.
            Key realKey = (e.Key == Key.System) ? e.SystemKey : e.Key;
            if (InvalidShortCutKey.Contains(realKey))
            {
                // a modifier key alone can't be recorded as a shortcut key.
                editingShortKeyItem.Modifiers = ModifierKeys.None;
                editingShortKeyItem.Key = Key.None;
                e.Handled = true;
                return;
            }

            //check whether duplicated
            foreach (var item in dgTradeShortKey.ItemsSource)
            {
                // Reading ItemsSource rather than the filtered view means rows hidden by the grid
                // filter are compared too.
                ShortcutKeyTradeItem shotkey = item as ShortcutKeyTradeItem;
                if (shotkey == null) continue;
                // Modifiers are read at press time. For example, pressing Ctrl+F1 while another
                // row holds Control and F1 clears the edited row and shows a warning.
                if (shotkey.Modifiers == Keyboard.Modifiers && shotkey.Key == realKey){
                    editingShortKeyItem.Modifiers = ModifierKeys.None;
                    editingShortKeyItem.Key = Key.None;
                    e.Handled = true;

                    HsMessage.Show(ResourceUtility.LoadString("strDuplicateShortcutKey"), MessageTypes.Warning);

                    return;
                }
            }

            editingShortKeyItem.Modifiers = Keyboard.Modifiers;
            editingShortKeyItem.Key = realKey;
            // Marking the key handled stops it from also being typed into the text box.
            e.Handled = true;
        }
    }
}
