/*
 * Shows orders to import, lets the user tick rows, and submits the ticked rows as entrust
 * requests. The constructor only copies the incoming list. Rows reach the bound Orders collection
 * when LoadedCommand runs. AllCheckedCommand copies the select-all flag onto every row in Orders.
 * OkCommand walks Orders, sends each selected row through the shared ClientService instance, then
 * calls the close callback.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.Plugin.Trade.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 订单导入VM
    /// </summary>
    internal class OrderImportVM : ViewModelBase
    {
        private List<OrderImportInfo> srcOrders;
        private Action closeWnd;
        /// <summary>
        /// 构造函数
        /// </summary>
        public OrderImportVM(List<OrderImportInfo> orders,Action close)
        {
            // A new list is built, so adding or removing entries in the caller's list afterwards
            // does not change what gets loaded.
            srcOrders = new List<OrderImportInfo>(orders);
            Orders = new ObservableCollection<OrderImportInfo>();
            closeWnd = close;
            IsSelectAllChecked = true;
        }

        /// <summary>
        /// 订单数据
        /// </summary>
        public ObservableCollection<OrderImportInfo> Orders
        {
            get { return GetValue(() => Orders); }
            set { SetValue(() => Orders, value); }
        }

        public bool IsSelectAllChecked
        {
            get { return GetValue(() => IsSelectAllChecked); }
            set { SetValue(() => IsSelectAllChecked, value); }
        }




        #region 事件

        /// <summary>
        /// 加载后
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(
                    () =>
                    {
                        // Appends to whatever Orders already holds, since the collection is not
                        // cleared here.
                        foreach (OrderImportInfo item in srcOrders)
                        {
                            Orders.Add(item);
                        }

                    });
            }
        }

        public ICommand AllCheckedCommand
        {
            get
            {
                return new RelayCommand(
                    () =>
                    {
                        foreach (OrderImportInfo item in Orders)
                        {
                            // Uses the flag's value when the command runs: checked sets IsSelect
                            // true on every row, and unchecked clears every row.
                            item.IsSelect = IsSelectAllChecked;
                        }                        

                    });
            }
        }


        public ICommand OkCommand
        {
            get
            {
                return new RelayCommand(
                    ()=> 
                    {
                        // One request object is reused for every order, and each send overwrites
                        // the same fields first.
                        ReqEntrustField entrustField = new ReqEntrustField();                        
                        // Reverse yields the rows last to first without reordering the collection,
                        // so rows A, B, C go out as C, B, A.
                        foreach (OrderImportInfo item in Orders.Reverse())
                        {
                            if (item.IsSelect)
                            {
                                // Rows whose fund account resolves to no user are skipped without
                                // any message.
                                var user = ClientService.GetInstance().GetUserBaseByStrAcount(item.FundAccount);
                                if (user != null)
                                {
                                    entrustField.ExchangeType = item.Exchange;
                                    entrustField.EntrustCode = item.ContractCode;
                                    entrustField.EntrustBs = item.Bs;
                                    entrustField.EntrustKp = item.Direction;
                                    entrustField.EntrustPrice = item.EntrustPrice;
                                    // A fractional amount is truncated toward zero by this cast,
                                    // e.g. 10.7 becomes 10.
                                    entrustField.EntrustAmount = (int)item.EntrustAmount;
                                    entrustField.Hedge = item.Hedge;
                                    entrustField.Weave_type = item.WeaveType;
                                    // Every imported order is sent as a limit order.
                                    entrustField.EntrustProp = EntrustProp.LimitOrder;
                                    entrustField.ProdAccount = item.ProductNo;
                                    entrustField.CombiNo = item.StrategyNo;
                                    ClientService.GetInstance().Entrust(entrustField, user);
                                }
                            }
                        }

                        // Runs after the loop even if nothing was selected or sent.
                        closeWnd?.Invoke();
                    });
            }
        }


        #endregion

    }
}
