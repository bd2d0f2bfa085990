/*
 * WPF control code-behind that takes focus on mouse clicks, closes its OrderInsertFastVm view
 * model on unload, and limits combo box typing to digits, dots and minus signs.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Core;
using IUV.Common.Keys;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.Trade.UC {
	public partial class OrderInsertFast : UserControl {
		public OrderInsertFast() {
			InitializeComponent();
		}

		private void UserControl_MouseDown(object sender, MouseButtonEventArgs e) {
			Focus();
			// Marking the event handled stops it from bubbling further up the visual tree.
			e.Handled = true;
		}

		private void UserControl_MouseUp(object sender, MouseButtonEventArgs e) {
			if (e.OriginalSource is OrderInsertFast) Focus();
		}

		private void UserControl_Unloaded(object sender, RoutedEventArgs e) {
			if (DataContext != null) {
				var vm = DataContext as OrderInsertFastVm;
				if (vm != null) {
					// CurHQ is cleared before Close runs.
					vm.CurHQ = null;
					vm.Close();
				}
			}
		}

		private void HsComboBox_PreviewTextInput(object sender, TextCompositionEventArgs e) {
			var re = new Regex("[^0-9.-]+");
			// Handled blocks input containing any character besides 0-9, '.' or '-', so "a" is
			// rejected while "-1.5" passes.
			e.Handled = re.IsMatch(e.Text);
		}
	}
}
