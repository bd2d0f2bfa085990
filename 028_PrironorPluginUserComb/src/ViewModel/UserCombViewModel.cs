/*
 * View model for a WPF window that lists user-defined combination contracts, grouped by product
 * type code and filtered by the selected product. AllUserCombMdList holds every contract, ordered
 * by product rank and then by code rank within a product. UserCombMdList holds only the rows shown
 * for the current product, and ProductList holds the product codes in rank order. Both rank
 * dictionaries are loaded from PublicDataService, shared with the comparers, and written back to
 * the service after each reorder, add or delete. LoadedCommand subscribes to the service's add,
 * delete and update events and fills the visible list, so it has to run after construction.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Microsoft.Win32;
using Prironor.Business.Core.Services;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.UserComb;
using Prironor.Plugin.UserComb.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;

namespace Prironor.Plugin.UserComb.ViewModel
{
    public class UserCombViewModel : ViewModelBase
    {
        private HsWindow _mChildWindow;
        /// <summary>
        /// Maps a product type code to its rank; the same dictionary object is handed to
        /// ProductSortComparer in the constructor, so it is refilled in place rather than replaced.
        /// </summary>
        private Dictionary<string, int> _mProductSort;//商品排序
        /// <summary>
        /// Maps a contract's LocalID to its rank within its own product; it is shared with
        /// CodeSortComparer in the same way as the product ranks.
        /// </summary>
        private Dictionary<long, int> _mCodeSort;//代码排序

        private HsDataGrid _mUserCombDataGrid;
        private ProductSortComparer _mHqSnapshotComparer;
        private CodeSortComparer _mCodeSortComparer;
        ICollectionView view;

        #region View绑定属性

        /// <summary>
        /// 组合对象列表
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> _userCombMdList;
        public ObservableCollection<RspQryHQSnapshot> UserCombMdList
        {
            get { return _userCombMdList; }
            set
            {
                _userCombMdList = value;
                OnPropertyChanged("UserCombMdList");
            }
        }

        /// <summary>
        /// 组合对象列表
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> _mAllUserCombMdList;
        public ObservableCollection<RspQryHQSnapshot> AllUserCombMdList
        {
            get { return _mAllUserCombMdList; }
            set
            {
                _mAllUserCombMdList = value;
                OnPropertyChanged("AllUserCombMdList");
            }
        }

        /// <summary>
        /// 商品列表
        /// </summary>
        private ObservableCollection<string> _mProductList;
        public ObservableCollection<string> ProductList
        {
            get { return _mProductList; }
            set
            {
                _mProductList = value;
                OnPropertyChanged("ProductList");
            }
        }

        /// <summary>
        /// 当前所选商品类型
        /// </summary>
        private string _mSelectedProduct;
        public string SelectedProduct
        {
            get { return _mSelectedProduct; }
            set
            {
                _mSelectedProduct = value;
                // Code sorting is only offered while a single product is selected, so clearing the
                // selection also turns it off.
                CanCodeSort = !string.IsNullOrEmpty(_mSelectedProduct);
                OnPropertyChanged("SelectedProduct");
            }
        }

        /// <summary>
        /// 代码是否可以用于排序
        /// </summary>
        private bool _mCanCodeSort;
        public bool CanCodeSort
        {
            get { return _mCanCodeSort; }
            set
            {
                _mCanCodeSort = value;
                OnPropertyChanged("CanCodeSort");
            }
        }

        #endregion

        /// <summary>
        /// 修改组合合约的序号
        /// </summary>
        /// <param name="item">组合对象</param>
        /// <param name="sourceIndex">组合源序号</param>
        /// <param name="targetIndex">组合目标序号</param>
        public void ChangeProductSequence(object item, int sourceIndex, int targetIndex)
        {
            // Dragging down inserts a copy one past the target and then removes the source, e.g.
            // [A,B,C,D] with source 1, target 3 gives [A,B,C,D,B] and then [A,C,D,B].
            if (sourceIndex < targetIndex)
            {
                //向下拖动
                ProductList.Insert(targetIndex + 1, (string)item);
                ProductList.RemoveAt(sourceIndex);
            }
            else
            {
                // Dragging up inserts at the target first, which shifts the original one place
                // later, e.g. [A,B,C,D] with source 3, target 1 gives [A,D,B,C,D], and removing
                // index 4 leaves [A,D,B,C].
                int removeIndex = sourceIndex + 1;
                // Count + 1 > sourceIndex + 1 is the same as sourceIndex < Count, so an
                // out-of-range source leaves the list unchanged.
                if (ProductList.Count + 1 > removeIndex)
                {
                    ProductList.Insert(targetIndex, (string)item);
                    ProductList.RemoveAt(removeIndex);
                }
            }

            // Ranks are rebuilt from the new list order (0, 1, 2, …), cleared and refilled in the
            // same dictionary the comparer already holds.
            _mProductSort.Clear();
            var index = 0;
            foreach (var product in ProductList)
            {
                _mProductSort.Add(product, index);
                index++;
            }

            PublicDataService.GetInstance().SetProductSort(_mProductSort);

            // SortedByProductAndCode returns a new collection, so the property is reassigned,
            // which raises the change notification.
            AllUserCombMdList = SortedByProductAndCode(AllUserCombMdList);
            // Selecting the dragged product also enables code sorting through the SelectedProduct
            // setter.
            SelectedProduct = (string)item;
        }

        /// <summary>
        /// search comb
        /// </summary>
        /// <param name="product"></param>
        private void Search(string product)
        {
            // The visible list is emptied and refilled in place rather than replaced, so bindings
            // to the existing collection stay attached.
            UserCombMdList.Clear();
            IEnumerable<RspQryHQSnapshot> userCombs; 

            // A null or empty product means no filter, so every contract is shown.
            if (string.IsNullOrEmpty(product))
            {
                userCombs = AllUserCombMdList;
            }
            else
            {
                userCombs = AllUserCombMdList.Where(userComb => userComb.HqTypeCode == product);
            }
            foreach (var userComb in userCombs)
            {
                UserCombMdList.Add(userComb);
            }
        }

        private void FilterRecord()
        {
            foreach (RspQryHQSnapshot item in AllUserCombMdList.Where(Filter))
            {

            }
        }

        #region 右键菜单事件
        private void EditUserComb(RspQryHQSnapshot userComb)
        {
            if (userComb != null)
            {
                // A contract that is currently trading cannot be edited; the user is told and no
                // dialog opens.
                if (UserCombContractTradeStateService.GetInstance().IsCombTrade(userComb.Code))
                {
                    HsMessageBox.Show(string.Format("组合合约{0}正在参与交易，无法更新合约信息", userComb.Code));
                    return;
                }
                // The dialog gets the stored contract model for this code and runs modally;
                // afterwards the grid items are refreshed so edited values show.
                var ucw = new EditUserCombContractView(PublicDataService.GetInstance().GetUserCombContract(userComb.Code));
                ucw.Owner = PBoxContext.MainWindow;
                ucw.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                ucw.ShowDialog();
                // The owner link is cleared once the modal dialog has returned.
                ucw.Owner = null;
                (_mChildWindow as UserCombView).UserCombDataGrid.Items.Refresh();
            }
        }
        #endregion

        /// <summary>
        /// 生成导出文本
        /// </summary>
        private string GenerateColumns(ObservableCollection<RspQryHQSnapshot> userCombMdList)
        {
            List<UserCombContractModel> userCombs = new List<UserCombContractModel>();
            foreach (var userCombMd in userCombMdList)
            {
                // Each row is cast to UserCombContractMarketData to get its contract model; the
                // JSON list produced here has the same shape ImportUserCombCommand reads back.
                userCombs.Add(((UserCombContractMarketData)userCombMd).GetUserCombContract());
            }
            return JsonPaserWeb<List<UserCombContractModel>>.Serialize(userCombs);
        }

        #region icommand

        public ICommand AddUserCombCommand
        {
            get
            {
                return new RelayCommand<object>(delegate (object obj)
                {
                    // A null model opens the dialog for a new contract; the new row reaches the
                    // lists through UserCombAddedEvent, not through this command.
                    var ucw = new EditUserCombContractView(null);
                    ucw.Owner = PBoxContext.MainWindow;
                    ucw.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    ucw.ShowDialog();
                    ucw.Owner = null;
                });
            }
        }

        /// <summary>
        /// 删除不用的组合合约
        /// </summary>
        public ICommand DeleteUserCombCommand
        {
            get
            {
                return new RelayCommand<object>(delegate (object obj)
                {
                    // The command parameter is the selected row; a null or non-snapshot parameter
                    // shows a message instead of deleting.
                    var userComb = obj as RspQryHQSnapshot;
                    if (userComb == null)
                    {
                        HsMessageBox.Show("当前未选择任何组合合约");
                        return;
                    }

                    if (UserCombContractTradeStateService.GetInstance().IsCombTrade(userComb.Code))
                    {
                        HsMessageBox.Show(string.Format("组合合约{0}正在参与交易，无法删除该合约", userComb.Code));
                        return;
                    }

                    // Only the service is told to delete; the row leaves the lists through
                    // UserCombDeletedEvent while the view is subscribed.
                    PublicDataService.GetInstance().DelUserCombContract(userComb.Code);
                });
            }
        }

        /// <summary>
        /// 更新组合合约
        /// </summary>
        public ICommand UpdateUserCombCommand { get { return new RelayCommand<object>(obj => EditUserComb(obj as RspQryHQSnapshot)); } }

        /// <summary>
        /// 导入文本
        /// </summary>
        public ICommand ImportUserCombCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    OpenFileDialog openFileDialog1 = new OpenFileDialog
                    {
                        DefaultExt = ".txt",
                        Filter = @"文本文件(*.txt)|*.txt"
                    };

                    if (openFileDialog1.ShowDialog() == true)
                    {
                        List<UserCombContractModel> userCombs = null;
                        try
                        {
                            // A read or parse failure is shown as a message and leaves userCombs
                            // null, so nothing is imported.
                            userCombs = JsonPaserWeb<List<UserCombContractModel>>.Deserialize(File.ReadAllText(openFileDialog1.FileName));
                        }
                        catch (Exception ex)
                        {
                            HsMessageBox.Show(ex.Message);
                        }
                        if (userCombs != null)
                        {
                            foreach (var userComb in userCombs)
                            {
                                // Contracts whose code already has a latest quote are skipped
                                // silently; only unknown codes are added.
                                if (PublicDataService.GetInstance().GetLastHQ(userComb.CombCode, "") == null)
                                {
                                    // Each failed add is reported separately, and the loop
                                    // continues with the remaining contracts.
                                    if (!PublicDataService.GetInstance().AddUserCombContract(userComb, false))
                                    {
                                        HsMessageBox.Show(string.Format("组合合约{0}添加失败，请检查该组合是否存在！", userComb.CombCode));
                                    }
                                }
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 导出文本
        /// </summary>
        public ICommand ExportUserCombCommand
        {
            get
            {
                return new RelayCommand(delegate
                {

                    SaveFileDialog saveFileDialog = new SaveFileDialog
                    {
                        DefaultExt = ".txt",
                        Filter = @"文本文件(*.txt)|*.txt",
                        FilterIndex = 1,
                        FileName = "UserComb"
                    };
                    if (saveFileDialog.ShowDialog() == true)
                    {
                        try
                        {
                            var fileName = saveFileDialog.FileName;
                            // Only the rows currently shown are exported, so with a product
                            // selected the file holds just that product's contracts.
                            var text = GenerateColumns(UserCombMdList);
                            File.WriteAllText(fileName, text,
                                System.Text.Encoding.UTF8);
                        }
                        catch
                        {
                            // Any failure while building or writing the file is reported, and the
                            // success message is skipped.
                            HsMessageBox.Show(ResourceUtility.LoadString("文件导出失败！"));
                            return;
                        }

                        HsMessageBox.Show(ResourceUtility.LoadString("文件导出成功！"));
                    }
                });
            }
        }

        public ICommand DoubleClickCommand { get { return new RelayCommand<object>(obj => EditUserComb(obj as RspQryHQSnapshot)); } }

        /// <summary>
        /// 筛选商品
        /// </summary>
        public ICommand ProductSelectionChangedCommand { get { return new RelayCommand(() => Search(this.SelectedProduct)); } }

        /// <summary>
        /// 显示全部组合
        /// </summary>
        public ICommand ShowAllCommand { get { return new RelayCommand(delegate { this.SelectedProduct = null; Search(this.SelectedProduct); }); } }

        /// <summary>
        /// The contracts ordered by product rank, then by code rank within a product.
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> SortedByProductAndCode(IEnumerable<RspQryHQSnapshot> userCombs)
        {
            // Contracts are ordered by the product rank of HqTypeCode, then by the code rank of
            // their LocalID within the same product.
            return new ObservableCollection<RspQryHQSnapshot>(userCombs.OrderBy(userComb => userComb.HqTypeCode, _mHqSnapshotComparer).ThenBy(userComb => ((UserCombContractMarketData)userComb).GetUserCombContract().LocalID, _mCodeSortComparer));
        }

        public ICommand RowReplacedCommand
        {
            get
            {
                return new RelayCommand(delegate ()
                {
                    // After rows are dragged in the grid, the visible order becomes the new code
                    // rank; e.g. visible LocalIDs 9, 7 become 9→0 and 7→1, while hidden contracts
                    // keep their ranks.
                    long localId;
                    int sequence = 0;
                    foreach (RspQryHQSnapshot userComb in UserCombMdList)
                    {
                        localId = ((UserCombContractMarketData)userComb).GetUserCombContract().LocalID;
                        _mCodeSort[localId] = sequence++;
                    }
                    PublicDataService.GetInstance().SetCodeSort(_mCodeSort);
                    // The full list is re-sorted with the updated ranks that the shared comparer
                    // now sees.
                    AllUserCombMdList = SortedByProductAndCode(AllUserCombMdList);
                });
            }
        }

        public ICommand DataGridLoadedCommand
        {
            get
            {
                return new RelayCommand<object>(delegate (object obj)
                {
                    // Takes the default collection view of the full list as it is when the grid
                    // loads.
                    view = System.Windows.Data.CollectionViewSource.GetDefaultView(AllUserCombMdList);
                });
            }
        }

        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    // Each handler is removed before it is added, so repeated Loaded events leave
                    // exactly one subscription per event.
                    PublicDataService.GetInstance().UserCombAddedEvent -= OnAddUserCombContract;
                    PublicDataService.GetInstance().UserCombAddedEvent += OnAddUserCombContract;

                    PublicDataService.GetInstance().UserCombDeletedEvent -= OnDeleteUserCombContract;
                    PublicDataService.GetInstance().UserCombDeletedEvent += OnDeleteUserCombContract;

                    PublicDataService.GetInstance().UserCombUpdateEvent -= OnUpdateUserCombContract;
                    PublicDataService.GetInstance().UserCombUpdateEvent += OnUpdateUserCombContract;
                    // The visible list is only filled here, because the constructor leaves it
                    // empty.
                    Search(this.SelectedProduct);
                });
            }
        }

        public ICommand UnLoadedCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    // Unsubscribing on unload stops service events from updating this view model
                    // while its view is gone.
                    PublicDataService.GetInstance().UserCombAddedEvent -= OnAddUserCombContract;

                    PublicDataService.GetInstance().UserCombDeletedEvent -= OnDeleteUserCombContract;

                    PublicDataService.GetInstance().UserCombUpdateEvent -= OnUpdateUserCombContract;
                });
            }
        }
        #endregion

        #region 添加-修改-删除

        /// <summary>
        /// 添加组合合约
        /// </summary>
        /// <param name="userComb"></param>
        private void OnAddUserCombContract(RspQryHQSnapshot userComb)
        {
            int sequence = 0;
            // With no product ranks yet, the new product is listed and given rank 0.
            if (_mProductSort.Count == 0)
            {
                if (!ProductList.Contains(userComb.HqTypeCode))
                {
                    ProductList.Add(userComb.HqTypeCode);
                }
                _mProductSort[userComb.HqTypeCode] = 0;
                PublicDataService.GetInstance().SetProductSort(_mProductSort);
            }
            else
            {
                // A new product is appended to the end of the list, and all product ranks are
                // renumbered from the list order.
                if (!ProductList.Contains(userComb.HqTypeCode))
                {
                    ProductList.Add(userComb.HqTypeCode);
                    _mProductSort.Clear();
                    int productIndex = 0;
                    foreach (var product in ProductList)
                    {
                        _mProductSort[product] = productIndex++;
                    }
                    PublicDataService.GetInstance().SetProductSort(_mProductSort);
                }
            }

            // The new contract goes after the last contract of its product; with none,
            // IndexOf(null) returns -1 and it is inserted at position 0.
            RspQryHQSnapshot aTypeCodeUserComb = AllUserCombMdList.LastOrDefault(x => x.HqTypeCode == userComb.HqTypeCode);
            int aIndex = AllUserCombMdList.IndexOf(aTypeCodeUserComb);
            AllUserCombMdList.Insert(aIndex + 1, userComb);

            // If its product is already shown, the row is appended; otherwise the selection
            // switches to its product, and Search picks up the row inserted above.
            if (SelectedProduct == userComb.HqTypeCode)
            {
                UserCombMdList.Add(userComb);
            }
            else
            {
                SelectedProduct = userComb.HqTypeCode;
                Search(SelectedProduct);
            }

            // Code ranks for this product are renumbered in full-list order, so the new contract
            // ranks last; e.g. LocalIDs 7, 9 then new 12 give 0, 1, 2.
            foreach (RspQryHQSnapshot item in AllUserCombMdList)
            {
                if (item.HqTypeCode == userComb.HqTypeCode)
                {
                    long localId = ((UserCombContractMarketData)item).GetUserCombContract().LocalID;
                    _mCodeSort[localId] = sequence++;
                }
            }
            PublicDataService.GetInstance().SetCodeSort(_mCodeSort);
        }
        /// <summary>
        /// 删除组合合约
        /// </summary>
        /// <param name="userComb"></param>
        private void OnDeleteUserCombContract(RspQryHQSnapshot userComb)
        {
            // Removing from both lists is harmless when the row is not in the visible one.
            AllUserCombMdList.Remove(userComb);
            UserCombMdList.Remove(userComb);

            long localId = ((UserCombContractMarketData)userComb).GetUserCombContract().LocalID;
            // Only the deleted LocalID loses its rank; the others keep their values, so their
            // relative order is unchanged.
            _mCodeSort.Remove(localId);
            PublicDataService.GetInstance().SetCodeSort(_mCodeSort);
        }

        /// <summary>
        /// 修改组合合约
        /// </summary>
        /// <param name="oldUserComb"></param>
        /// <param name="userComb"></param>
        private void OnUpdateUserCombContract(RspQryHQSnapshot oldUserComb, RspQryHQSnapshot userComb)
        {
            long localId = ((UserCombContractMarketData)userComb).GetUserCombContract().LocalID;
            // The existing row is found by LocalID, because the event's old snapshot may not be
            // the instance held in the list.
            RspQryHQSnapshot oldComb = AllUserCombMdList.FirstOrDefault(x => ((UserCombContractMarketData)x).GetUserCombContract().LocalID == localId);
            // A contract not in the list, or one that kept its product, is left where it is; only
            // a product change moves it.
            if (oldComb == null || oldUserComb.HqTypeCode == userComb.HqTypeCode)
                return;

            // Deleting and re-adding moves the contract into its new product group and renumbers
            // that group's code ranks.
            OnDeleteUserCombContract(oldComb);
            OnAddUserCombContract(userComb);
        }
        #endregion

        #region filter

        /// <summary>
        /// 过滤筛选结果
        /// </summary>
        /// <param name="userComb"></param>
        /// <returns></returns>
        private bool Filter(RspQryHQSnapshot userComb)
        {
            // True only for contracts of the selected product; a null selection matches only
            // contracts with a null code.
            return userComb.HqTypeCode == SelectedProduct;
        }

        #endregion

        public UserCombViewModel(HsWindow window, HsDataGrid dgUserComb = null)
        {
            _mChildWindow = window;
            _mUserCombDataGrid = dgUserComb;

            // Rank dictionaries come from the service and are shared with both comparers, so later
            // in-place edits change sort results.
            _mProductSort = PublicDataService.GetInstance().GetProductSort();
            _mCodeSort = PublicDataService.GetInstance().GetCodeSort();
            _mHqSnapshotComparer = new ProductSortComparer(_mProductSort);
            _mCodeSortComparer = new CodeSortComparer(_mCodeSort);

            UserCombMdList = new ObservableCollection<RspQryHQSnapshot>();
            // The full list is built from the service's market data under the "UserComb" key,
            // sorted into product and code order.
            ObservableCollection<RspQryHQSnapshot> userCombs = PublicDataService.GetInstance().Market["UserComb"];
            AllUserCombMdList = SortedByProductAndCode(userCombs);
            
            // Product codes are taken once each from the sorted contracts and ordered by product
            // rank.
            ProductList = new ObservableCollection<string>(AllUserCombMdList.GroupBy(x => x.HqTypeCode).Select(x => x.First().HqTypeCode).OrderBy(x => x, _mHqSnapshotComparer).ToList());
        }

    }
}
