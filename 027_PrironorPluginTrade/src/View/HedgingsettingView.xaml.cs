using System;
using System.Windows;
using System.Windows.Controls;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Log;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.CustomControls.MTControl;
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.Trade.View
{
	/// <summary>
	/// 对冲
	/// </summary>
	public partial class HedgingsettingView : HsWindow
	{

		/// <summary>
		/// Per-instance view model, so each open window keeps its own.
		/// </summary>
		HedgingsettingVM vm;
		public HedgingsettingView()
		{
			this.InitializeComponent();
			vm = new HedgingsettingVM();
			this.DataContext = vm;
		}
		/// <summary>
		/// Call after construction and before showing: the held position must be set before the
		/// type list is built.
		/// </summary>
		public void setInfo(DataModel.Rsponse.RspQryHold selectOrder)
		{
			vm.SetOrderInfo(selectOrder);
			vm.SetTypeList();
		}
		private void Window_Closed(object sender, EventArgs e)
		{
			this.Owner?.Focus();
		}

		/// <summary>A new exchange rebuilds the hedge types (SwitchExchangeCommand).</summary>
		private void Exchange_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			vm?.SwitchExchangeCommand.Execute(null);
		}

		/// <summary>A new hedge type enables or disables the code box (HsTypeChangeCommand); the list being emptied to be rebuilt selects none.</summary>
		private void HsType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0)
				vm?.HsTypeChangeCommand.Execute(null);
		}

		private void Sure_Click(object sender, RoutedEventArgs e)
		{
			vm.BtnokCommand.Execute(null);
		}

		private void Cancel_Click(object sender, RoutedEventArgs e)
		{
			// Only closes while the window is active.
			if (this.IsActive)
				this.Close();
		}
	}
}
