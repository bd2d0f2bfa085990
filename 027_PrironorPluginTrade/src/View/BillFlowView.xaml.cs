/*
 * Window hosting a BillFlowVM, with filtering off by default or as passed in, handing it CloseWnd
 * to close the window.
 */
using Prironor.CustomControls.MTControl;
using Prironor.Plugin.Trade.ViewModel;
using System.Windows;
using System.Windows.Interop;

namespace Prironor.Plugin.Trade.View
{
	/// <summary>
	/// 账单流水
	/// </summary>
	public partial class BillFlowView : HSUCF.WPF.Controls.HsWindow
	{
		public BillFlowView()
		{
			this.InitializeComponent();
			this.DataContext = new BillFlowVM(CloseWnd, false);
			// The view model's close command runs on every close path, including the title bar.
			Closed += (s, e) => ((BillFlowVM)DataContext).WindowClosedCommand.Execute(null);
		}

		public BillFlowView(bool filter)
		{
			this.InitializeComponent();
			this.DataContext = new BillFlowVM(CloseWnd, filter);
			Closed += (s, e) => ((BillFlowVM)DataContext).WindowClosedCommand.Execute(null);
		}

		private void CloseWnd(bool dialogRet)
		{
			// Setting DialogResult outside a modal window would throw, so it is skipped there.
			if(ComponentDispatcher.IsThreadModal)
			{
				DialogResult = dialogRet;
			}
			this.Close();
		}
	}
}
