/*
 * Window listing hedge results through a HedgingInfoVM that is given this window. Delete needs a
 * selected row and a confirmation, then passes the row to the view model, logging any exception
 * rather than letting it escape.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Log;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.CustomControls.MTControl;
using HSUCF.WPF.Controls;
using Prironor.DataModel.Rsponse;
using Prironor.Business.Core.Services;
namespace Prironor.Plugin.Trade.View
{
	/// <summary>
	/// 对冲信息
	/// </summary>
	public partial class HedgingInfoView : HsWindow
	{
		HedgingInfoVM vm;
		public HedgingInfoView()
		{
			this.InitializeComponent();
			vm = new HedgingInfoVM(this);
			this.DataContext = vm;
		}

		private void OK_Click(object sender, RoutedEventArgs e)
		{

		}

		private void Delete_Click(object sender, RoutedEventArgs e)
		{
			if (vm == null)
				return;
			if (this.hedgingInfoInfoTable.SelectedItem == null)
			{
				HsMessageBox.Show(ResourceUtility.LoadString("strHintSelect"));
				return;
			}

			// Only OK, which is also the default button, goes on to delete.
			if(HsMessageBox.Show(ResourceUtility.LoadString("strHedgeHint"), 
				          ResourceUtility.LoadString("strPoint"), MessageBoxButton.OKCancel,
						  MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
			{
				try
				{
					// The cast expects rows of RspOptOffsetResultQry; any other row type throws
					// here and is logged below.
					vm.DeleteInfo((RspOptOffsetResultQry)this.hedgingInfoInfoTable.SelectedItem);
				}
				catch (Exception er)
				{
					NLogger.LogSysError("对冲删除失败", er.Message + "\r\n" + er.StackTrace);
				}
			}
		}
	}
}
