/*
 * A view model that keeps the current operator's price-monitor rows and checks each row before the
 * user leaves it or adds another. It queues inserts, updates and deletes for those rows through
 * SqlQueueService, always passing 16. The rows load at construction for ClientService's
 * CurOperatorNo, and AllCodes and PriceTypeList supply the choices for the editor. CheckDataInfo
 * is the gate that the selection setter, the add command and the row edit-end command all go
 * through; when a check fails, it shows a prompt and puts the selection back on the failing row.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.Windows.Input;

using HSUCF.WPF.Core;

using Prironor.Business.Core.Services;

using Prironor.Common.Utilities;

using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Persistence.Database.SqlLite;
using HSUCF.WPF.Controls;
using System;
using System.Windows.Controls;




namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// 类说明：价格监控设置
    /// 作 用：提供价格监控的新增、删除和修改功能
    /// </summary>
    public class PriceMonitoringSettingViewModel : ViewModelBase
    {
        /// <summary>
        /// Created on the first call to GetInstance; the constructor is public, so other instances
        /// can still exist beside it.
        /// </summary>
        private static PriceMonitoringSettingViewModel _priceMonitoringSettingViewModel;
        private ObservableCollection<ConditionInfo> _priceMonitoringInfos;
        private ConditionInfo _selectedPriceMonitoring;
        private ObservableCollection<RspQryHQSnapshot> _allCodes;
        private ObservableCollection<string> _priceTypeList;

        public static PriceMonitoringSettingViewModel GetInstance()
        {
            return _priceMonitoringSettingViewModel ?? (_priceMonitoringSettingViewModel = new PriceMonitoringSettingViewModel());
        }

        public PriceMonitoringSettingViewModel()
        {

            // Snapshots of the codes the user can pick for a monitor, taken once when the view
            // model is built.
            AllCodes = PublicDataService.GetInstance().GetAvailableCodes();

            // Three localized labels for the price a monitor watches, in this order: latest, buy,
            // sell.
            PriceTypeList = new ObservableCollection<string>
                                {
                                    ResourceUtility.LoadString("strLatestPrice"), 
                                    ResourceUtility.LoadString("strBuyPrice"),
                                    ResourceUtility.LoadString("strSalePrice")
                                };

            // Loads the saved monitor rows of the operator logged in at construction time; a later
            // change of operator does not reload them.
            PriceMonitoringInfos = ProtfTradDataService.GetProtfTradInstance().GetPriceMonitorInfoByAcc(ClientService.GetInstance().CurOperatorNo);
        }

        public ObservableCollection<ConditionInfo> PriceMonitoringInfos
        {
            get
            {
                return _priceMonitoringInfos;
            }
            set
            {
                _priceMonitoringInfos = value;
                OnPropertyChanged("PriceMonitoringInfos");
            }
        }

        public ConditionInfo SelectedPriceMonitoring
        {
            get { return _selectedPriceMonitoring; }
            set
            {
                // Validation runs only when a row is already selected, a row is being selected,
                // and the old row differs from the new one and is still in Send status. Moving to
                // or from null, or away from an UnSubmit row, skips the check.
                if (_selectedPriceMonitoring != null && value != null)
                {
                    if (_selectedPriceMonitoring.CDStatu == ConditionStatu.Send && _selectedPriceMonitoring != value)
                    {

                        // On failure the selection is left as it was. CheckDataInfo has already
                        // reassigned the old row, which re-enters this setter with an equal value
                        // and raises PropertyChanged, so the bound grid moves back to it.
                        if (!CheckDataInfo(_selectedPriceMonitoring))
                            return;
                    }
                }

                _selectedPriceMonitoring = value;
                OnPropertyChanged("SelectedPriceMonitoring");
            }
        }

        public ObservableCollection<RspQryHQSnapshot> AllCodes
        {
            get { return _allCodes; }
            set
            {
                _allCodes = value;
                OnPropertyChanged("AllCodes");
            }
        }

        public ObservableCollection<string> PriceTypeList
        {
            get { return _priceTypeList; }
            set
            {
                _priceTypeList = value;
                OnPropertyChanged("PriceTypeList");
            }
        }

        public ICommand PriceMonitorEditEndCommand
        {
            get
            {
                // Each read builds a new RelayCommand; none of these commands keeps state between
                // reads.
                return new RelayCommand<object>(PriceMonitorEditEnd);
            }
        }

        public ICommand AddPriceMonitorCommand
        {
            get
            {
                return new RelayCommand(AddPriceMonitor);
            }
        }

        public ICommand DeletePriceMonitorCommand
        {
            get
            {
                return new RelayCommand(DeletePriceMonitor);
            }
        }

        private void AddPriceMonitor()
        {
            // A null selection passes the check, so the first row can be added to an empty list. A
            // row that passes in Send status moves to UnSubmit, so selecting the new row below
            // does not check the old row again.
            if (CheckDataInfo(SelectedPriceMonitoring))//保存先一行设置
            {
                var info = new ConditionInfo(BooksType.PriceMonitor);//新增一行记录
                PriceMonitoringInfos.Add(info);
                SelectedPriceMonitoring = info;

            }
        }

        /// <summary>
        /// Runs when a DataGridRow finishes editing. Any parameter that is not an
        /// ExCommandParameter whose Sender is a DataGridRow bound to a ConditionInfo is ignored.
        /// </summary>
        private void PriceMonitorEditEnd(object obj)
        {
            var cp = obj as ExCommandParameter;
            if (cp != null)
            {
                var sender = cp.Sender as DataGridRow;
                if (sender != null)
                {
                    ConditionInfo data = sender.DataContext as ConditionInfo;

                    if (data != null)
                    {
                        // The result is not used, so a failed check only prompts and reselects the
                        // row; it does not cancel the edit.
                        CheckDataInfo(data);
                    }
                }
            }
        }

        /// <summary>
        /// 校验添加记录信息
        /// </summary>
        /// <param name="info">价格检测record</param>
        /// <returns>校验成功否</returns>
        public bool CheckDataInfo(ConditionInfo info)
        {
            // A missing row counts as valid, which lets callers pass the selection without first
            // testing it for null.
            if (info == null)
                return true;

            if (string.IsNullOrEmpty(info.EntrustCode))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("strChooseCodeToMonitor"), ResourceUtility.LoadString("strPrompt"), System.Windows.MessageBoxButton.OK);
                SelectedPriceMonitoring = info;
                return false;

            }

            // The code must also have a last quote snapshot. When none is found, the user sees the
            // same prompt as for an empty code.
            var c = PublicDataService.GetInstance().GetLastHQ(info.EntrustCode, string.Empty);

            if (c == null)//从数据库获得最后一条现行价信息
            {
                HsMessageBox.Show(ResourceUtility.LoadString("strChooseCodeToMonitor"), ResourceUtility.LoadString("strPrompt"), System.Windows.MessageBoxButton.OK);
                SelectedPriceMonitoring = info;
                return false;
            }

            if (string.IsNullOrEmpty(info.EntrustPrice))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("strChooseTypeofPriceInMonitor"), ResourceUtility.LoadString("strPrompt"), System.Windows.MessageBoxButton.OK);
                SelectedPriceMonitoring = info;
                return false;

            }
            if (string.IsNullOrEmpty(info.LastExpress))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("strChooseConditionToMonitor"), ResourceUtility.LoadString("strPrompt"), System.Windows.MessageBoxButton.OK);
                SelectedPriceMonitoring = info;
                return false;
            }

            // Rows whose snapshot has exchange type "UserComb" skip the price check. Every other
            // row needs a price whose absolute value is above 1e-6: for example, 0 and 0.0000005
            // are rejected, while 0.01 and -3 pass.
            if (c.ExchangeType != "UserComb")
            {
                if (Math.Abs(info.LastPriceEx) <= 0.000001)
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("strModifyPriceToMonitor"), ResourceUtility.LoadString("strPrompt"), System.Windows.MessageBoxButton.OK);
                    SelectedPriceMonitoring = info;
                    return false;
                }
            }

            // The first successful check queues an insert and moves the row to UnSubmit. Later
            // checks queue updates instead. The queued item is the checked row, info.
            if (info.CDStatu == ConditionStatu.Send)
            {
                info.CDStatu = ConditionStatu.UnSubmit;
                SqlQueueService.GetInstance().Add(info, ClientService.GetInstance().CurOperatorNo, 16);
            }
            else if (info.CDStatu == ConditionStatu.UnSubmit)
            {
                // Rows in any other status pass the checks without being queued.
                SqlQueueService.GetInstance().Update(info, ClientService.GetInstance().CurOperatorNo, 16);
            }


            return true;
        }

        private void DeletePriceMonitor()
        {
            // With no selection, the user sees a prompt and nothing is queued or removed.
            if (SelectedPriceMonitoring == null)
            {
                HsMessageBox.Show("请选择要删除的价格监控记录", "Warnning", System.Windows.MessageBoxButton.OK);
                return;
            }
            var c = PublicDataService.GetInstance().GetLastHQ(SelectedPriceMonitoring.EntrustCode, string.Empty);

            // The delete is queued whatever the row's status, and before the row leaves the
            // collection, because the call reads SelectedPriceMonitoring.
            SqlQueueService.GetInstance().Delete(SelectedPriceMonitoring, ClientService.GetInstance().CurOperatorNo, 16);

            PriceMonitoringInfos.Remove(SelectedPriceMonitoring);
        }

    }
}
