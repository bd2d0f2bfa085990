/*
 * Code-behind for the combination-command screen, with a grid of CombCmd rows and buttons that all
 * share the single QryCombCmdVM instance. Opening, closing and grid loading are forwarded to that
 * view model's commands. Starting an edit on the amount or price column first copies the current
 * value into the matching New field. It sets each numeric spinner's step from contract or quote
 * data, and opens a summary window that lists traded ordinary orders together with the view
 * model's commands.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using IUV.Common.Keys;
using Prironor.Business.Core.Services;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Plugin.TradeCmd.Model;
using Prironor.Plugin.TradeCmd.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace Prironor.Plugin.TradeCmd.View
{
    /// <summary>
    /// 组合指令
    /// </summary>
    public partial class QryCombCmdView : PluginBase, Prironor.DataModel.Interface.IPluginHotKey
    {
        #region constructor

		public QryCombCmdView()
		{
			this.InitializeComponent();
			// Every GetInstance call here returns the same shared view model, so the page and the
			// six buttons bind to one state.
			this.DataContext = QryCombCmdVM.GetInstance();
			this.btnImport.DataContext = QryCombCmdVM.GetInstance();
			this.btnExport.DataContext = QryCombCmdVM.GetInstance();
			this.btnStart.DataContext = QryCombCmdVM.GetInstance();
			this.btnPause.DataContext = QryCombCmdVM.GetInstance();
			this.btnStop.DataContext = QryCombCmdVM.GetInstance();
			this.btnDelete.DataContext = QryCombCmdVM.GetInstance();

			this.dgCombCmd.BeginningEdit += this.dgCombCmd_BeginningEdit;
			// The view model subscribes to CMDService and queries the commands when the screen
			// opens; it filters through the grid it is handed when the grid loads.
			PluginOpened += (s, e) => QryCombCmdVM.GetInstance().PluginOpenedCommand.Execute(null);
			PluginClosed += (s, e) => QryCombCmdVM.GetInstance().PluginClosedCommand.Execute(null);
			// The grid itself is passed as Sender so the view model can work on the loaded
			// DataGrid.
			this.dgCombCmd.Loaded += (s, e) => QryCombCmdVM.GetInstance().CombCmdDataGridLodedCommand.Execute(new ExCommandParameter { Sender = this.dgCombCmd, EventArgs = e });
		}

        private void dgCombCmd_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (e.Column != null)
            {
                // Headers are matched against localized resource strings, so a header text that
                // differs from the resource matches neither branch.
                var columnHeader = e.Column.Header.ToString();

                var combCmd = e.Row.DataContext as CombCmd;
                if (combCmd != null)
                {
                    if (columnHeader == ResourceUtility.LoadString("EntrustAmount"))
                    {
                        // Seeding NewEntrustAmount with the current amount makes the edit start
                        // from the existing value rather than an empty or old one.
                        combCmd.NewEntrustAmount = combCmd.EntrustAmount;
                    }

                    if (columnHeader == ResourceUtility.LoadString("EntrustPrice"))
                    {
                        combCmd.NewEntrustPrice = combCmd.EntrustPrice;
                    }
                }
                else
                {
                    // Any row whose data is not a CombCmd cannot enter edit mode.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// 检测是否是数字
        /// </summary>
        private bool CheckNumeric(string value)
        {
            try
            {
                // Parsing follows the current culture; for example "12.5" returns true and "abc"
                // falls into the catch and returns false.
                Convert.ToDouble(value);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

		public List<HotKey> ControlKeys
		{
			get;
			set;
		}

		public EnumFunctionKey GetPluginKey()
		{
			return EnumFunctionKey.Table_CombAssistant;
		}

		public void RegisterPluginHotKey(PluginHotKey pluginKeys)
		{
			if (pluginKeys == null || pluginKeys.ControlKeys == null)
			{
				return;
			}
			// The list is kept so ExceteHotKey can compare incoming key and modifier pairs against
			// it.
			this.ControlKeys = pluginKeys.ControlKeys;
			foreach (HotKey current in pluginKeys.ControlKeys)
			{
				// Each registration gets a fresh RegisterKeyCommand from the ControlKeyCommand
				// getter.
				KeyManager.RegisterGlobalKey(this, this.ControlKeyCommand, current.Key, current.ModifierKey, current.FunctionKey);
			}
		}

		public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
		{
			if (pluginKeys == null || pluginKeys.ControlKeys == null)
			{
				return;
			}
			foreach (HotKey current in pluginKeys.ControlKeys)
			{
				// Keys are removed by key and modifier alone; ControlKeys is left as it was.
				KeyManager.UnRegisterGlobalKey(this, current.Key, current.ModifierKey);
			}
		}

		public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
		{
			if (this.ControlKeys == null)
			{
				return false;
			}
			foreach (HotKey current in this.ControlKeys)
			{
				if (current.Key.Equals(key) && current.ModifierKey.Equals(modifier))
				{
					break;
				}
			}
			return false;
		}

		public RegisterKeyCommand ControlKeyCommand
		{
			get
			{
				// The action bound to this view runs its body only while the plugin is activated.
				return new RegisterKeyCommand(delegate(object obj)
				{
					if (base.IsActivated)
					{
						EnumFunctionKey key = (EnumFunctionKey)obj;

					}
				}, this, false);
			}
		}

        private void numericSell_Loaded(object sender, RoutedEventArgs e)
        {
            var numericSell = sender as HsNumericUpDown;
            if (numericSell == null)
            {
                return;
            }

            var combCmd = numericSell.DataContext as CombCmd;
            // "OrdinaryCombination" commands take their step from the user's combination contract,
            // and all other commands take it from the latest quote snapshot.
            if (combCmd.cmdName == "OrdinaryCombination")
            {
                //普通组合
                UserCombContractModel combInfo = PublicDataService.GetInstance().GetUserCombContract(combCmd.Code);
                // A missing contract falls back to a 0.01 step.
                numericSell.Interval = combInfo == null ? 0.01M : (decimal)combInfo.MinPriceStep;
            }
            else
            {
                RspQryHQSnapshot model = PublicDataService.GetInstance().GetLastHQ((combCmd.code), (combCmd.exchangeType));
                // A missing snapshot also falls back to a 0.01 step.
                numericSell.Interval = model == null ? 0.01M : (decimal)model.PriceStep;
            }
        }

        private void btnHttp_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as QryCombCmdVM;
            var orderInfoColl = new ObservableCollection<OrderInfo>();

            //常规单
            var orders = ClientService.GetInstance().GetAllOrders("");
            foreach (var item in orders)
            {
                // Only ordinary orders that have at least some traded amount are listed.
                if (item.BusinessAmount > 0)
                {
                    // Inserting at index 0 reverses the service order; for example, traded orders
                    // A, B, C appear as C, B, A.
                    orderInfoColl.Insert(0, new OrderInfo(item.GetBusinesses, item.GetStatusName) { OrderKind = OrderKind.Common, OrderNo = item.EntrustNo.ToString(), ContractCode = item.EntrustCode, OrderStatus = item.EntrustStatus, BuySell = item.EntrustBs, EntrustAmount = item.EntrustAmount, EntrustPrice = item.EntrustPrice, BusinessAmount = item.BusinessAmount, BusinessPrice = item.BusinessPrice, EntrustDate = item.InitDate, EntrustTime = item.EntrustTime, ErrorMessage = item.ErrorMessage });
                }
            }

            //组合指令
            foreach (var item in viewModel.CombCmdInfoColl)
            {
                // Commands are appended after all ordinary orders in grid order; RunStatus goes
                // through its integer value to a char, so a value of 49 shows as '1'.
                orderInfoColl.Add(new OrderInfo(item.GetBusinesses, item.GetStatusName) { OrderKind = OrderKind.Strategy, OrderNo = item.EntrustHandle, ContractCode = item.Code, OrderStatus = (char)(Int32)item.RunStatus, BuySell = item.EntrustBs, EntrustAmount = item.EntrustAmount, EntrustPrice = item.EntrustPrice, BusinessAmount = item.TradeAmount, BusinessPrice = item.TradePrice, EntrustDate = item.EntrustDate, EntrustTime = item.EntrustTime, Remark = item.Remark, UpdateTime = item.UpdateTime, ErrorMessage = item.ErrorMessage });
            }

            // Owner ties the non-modal window to the main window.
            var win = new OrderSummary(orderInfoColl) { Owner = PBoxContext.MainWindow };
            win.Show();
        }

        private void dgCombCmd_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            // Each time an edited grid value is pushed to its source, AreAllSelected is read and
            // assigned back, so its setter runs again with the current value.
            QryCombCmdVM.GetInstance().AreAllSelected = QryCombCmdVM.GetInstance().AreAllSelected;
        }
    }
}
