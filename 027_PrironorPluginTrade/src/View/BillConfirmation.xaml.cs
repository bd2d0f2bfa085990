/*
 * Window hosting a BillFlowVM with filtering off, handing it CloseWnd so it can close the window.
 */
using Prironor.Plugin.Trade.ViewModel;
using System.Windows;
using System.Windows.Interop;

namespace Prironor.Plugin.Trade.View
{
	/// <summary>
	/// 账单确认
	/// </summary>
	public partial class BillConfirmation : HSUCF.WPF.Controls.HsWindow
	{
		public BillConfirmation()
		{
			this.InitializeComponent();
			this.DataContext = new BillFlowVM(CloseWnd, false);
			// Runs the view model's close command however the window was closed.
			Closed += (s, e) => ((BillFlowVM)DataContext).WindowClosedCommand.Execute(null);
		}
		private void CloseWnd(bool dialogRet)
		{
			// DialogResult can be set only on a window shown modally.
			if (ComponentDispatcher.IsThreadModal)
			{
				DialogResult = dialogRet;
			}
			this.Close();
		}
	}
}
