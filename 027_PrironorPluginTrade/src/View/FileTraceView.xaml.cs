/*
 * Window bound to the shared FileTraceVM instance, which it loads on construction. Closing stops
 * syncing, saves and hides the window instead of destroying it, so it can be shown again.
 * ShowSetting toggles the settings panel and swaps the button glyph.
 */
using Prironor.Plugin.Trade.ViewModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Animation;

namespace Prironor.Plugin.Trade.View
{
	public partial class FileTraceView : HSUCF.WPF.Controls.HsWindow
	{
		public FileTraceView()
		{
			InitializeComponent();
			// 绑定
			this.DataContext = FileTraceVM.GetInstance();
			FileTraceVM.GetInstance().Load();
		}

		private void ShowSetting(object sender, RoutedEventArgs e)
		{
			if(this.tSetting.Visibility == Visibility.Collapsed)
			{
				// The glyph switches with the panel's visibility.
				this.bp.Content = "\ue6fd";
				this.tSetting.Visibility = Visibility.Visible;
			}
			else
			{
				this.bp.Content = "\ue6f9";
				this.tSetting.Visibility = Visibility.Collapsed;
			}
		}

		private void HsWindow_Loaded(object sender, RoutedEventArgs e)
		{
		}

		private void HsWindow_Closing(object sender, CancelEventArgs e)
		{
			this.Owner?.Focus();

			FileTraceVM.GetInstance().StopSync();
			FileTraceVM.GetInstance().Save();
			this.Hide();
			// Cancelling the close keeps the window alive and hidden; every close attempt saves
			// again.
			e.Cancel = true;
		}

		private void cbCode_SelectionChanged()
		{
			FileTraceVM.GetInstance().CurHQChangedCmd.Execute(null);
		}
	}
}
