/*
 * Dialog whose OK and Cancel buttons only set DialogResult to true or false, which closes a window
 * shown with ShowDialog.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.View
{
	public partial class AddTracerView : HSUCF.WPF.Controls.HsWindow
	{
		public AddTracerView()
		{
			InitializeComponent();
		}
		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}
		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}
	}
}
