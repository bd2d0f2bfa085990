/*
 * A view model for editing a self-selected quote list with two panes. One pane shows the snapshots
 * of the chosen exchange, filtered by a search word; the other, MarketsAddedList, holds the picked
 * snapshots in the user's order. MarketsDictionary caches the list for each exchange, plus an
 * "All" entry that joins the others. Choosing an exchange swaps MarketsToAddList, and that
 * rebuilds the filtered collection view. Each snapshot's SelfSelected flag marks whether it is in
 * the added list, and the add paths test it to avoid duplicates. The constructor builds the
 * exchange list, fills the caches and only then selects "All".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Data;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Common.Utilities;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Hq.Request;
using Prironor.Business.Core.Services;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
	/*******************************************************************************************
   	 * 类  名：SelfHQSettingsVM
   	 * 描  述：自选行情设置界面的ViewModel     
     *******************************************************************************************/
    /// </summary>
    public class SelfHQSettingsVM : ViewModelBase
    {
        /// <summary>
        /// Created for each list assigned to MarketsToAddList, so it always shows the current
        /// list.
        /// </summary>
        private ListCollectionView _marketCollectionView;        /*List用于数据绑定到Grid控件显示行情列表*/
        /// <summary>
        /// Set at the start of the double-click, add, remove and move handlers and cleared on each
        /// of their exits, so a second call made while one is running returns at once.
        /// </summary>
        private bool _isProcessing = false;

        /// <summary>
        /// key为交易所，value为对应的行情列表
        /// </summary>
        public Dictionary<HqExchangeOpr, ObservableCollection<RspQryHQSnapshot>> MarketsDictionary = new Dictionary<HqExchangeOpr, ObservableCollection<RspQryHQSnapshot>>();
        
        /// <summary>
        /// 构造函数  初始化
        /// </summary>
        public SelfHQSettingsVM(ObservableCollection<RspQryHQSnapshot> selfMarkets, List<HqExchangeOpr> exchanges)
        {
            // Copies selfMarkets into a new collection, so adding, removing and moving here leave
            // the caller's collection as it was while sharing its snapshot objects. selfMarkets
            // must not be null.
            MarketsAddedList = new ObservableCollection<RspQryHQSnapshot>(selfMarkets);

            // A null exchanges argument is treated as an empty list.
            ExChangeList = new List<HqExchangeOpr>(exchanges ?? new List<HqExchangeOpr>());
            // Inserts the "All" pseudo-exchange at the top if the caller did not supply one, so
            // with no exchanges the list holds "All" alone. SetSelectedExchange("All") in the
            // constructor relies on it being present.
            if (ExChangeList.Count(e => e.Exchange == "All") < 1)
            {
                string itemName = ResourceUtility.LoadString("strAll");
                ExChangeList.Insert(0, new HqExchangeOpr() { Exchange = "All", ExchangeName = itemName });
            }

            // GetAllMarkets must run first, because the "All" entry it caches is what
            // SetSelectedExchange("All") loads through UpdateExchangeInfo.
            GetAllMarkets();
            SetSelectedExchange("All");
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Both lists are cleared through their setters, so bindings are told they became null;
            // SelfSelected flags on the snapshots are left as they are.
            if (MarketsAddedList != null)
            {
                MarketsAddedList = null;
            }
            if (MarketsToAddList != null)
            {
                MarketsToAddList = null;
            }
        }

        #region Binding

        private List<HqExchangeOpr> _exChangeList;
        /// <summary>
        /// 交易所列表
        /// </summary>
        public List<HqExchangeOpr> ExChangeList
        {
            get
            {
                return this._exChangeList;
            }

            set
            {
                // The check compares references, so assigning the same list again raises no
                // notification.
                if (this._exChangeList != value)
                {
                    this._exChangeList = value;
                    OnPropertyChanged("ExChangeList");
                }
            }
        }

        private HqExchangeOpr _selectedExChange;
        /// <summary>
        /// 当前选择的交易所
        /// </summary>
        public HqExchangeOpr SelectedExChange
        {
            get
            {
                return this._selectedExChange;
            }

            set
            {
                // Picking the exchange that is already selected does not reload the list or clear
                // the search word.
                if (this._selectedExChange != value)
                {
                    this._selectedExChange = value;
                    OnPropertyChanged("SelectedExChange");

                    UpdateExchangeInfo();
                }
            }
        }

        /// <summary>
        /// Holds the list most recently read from PublicDataService.Market. UpdateExchangeInfo also
        /// caches it when an "All" key is not yet in the dictionary.
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> _tempMarkets;
        private ObservableCollection<RspQryHQSnapshot> _marketsToAddList;
        /// <summary>
        /// 待添加自选行情列表
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> MarketsToAddList
        {
            get
            {
                return this._marketsToAddList;
            }
            set
            {
                if (this._marketsToAddList != value)
                {
                    this._marketsToAddList = value;                   
                    OnPropertyChanged("MarketsToAddList");

                    if (MarketsToAddList != null)
                    {
                        // For an ObservableCollection the default view is a ListCollectionView. It
                        // is shared by every control bound to this collection, so the filter
                        // applies to all of them.
                        _marketCollectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(MarketsToAddList);
                        if (_marketCollectionView != null)
                        {
                            // The predicate reads SearchWord each time it runs, so changing
                            // SearchWord alone does not refilter; the view must be refreshed, as
                            // UpdateExchangeInfo and MarketsToAddSearch do.
                            _marketCollectionView.Filter = new Predicate<object>(delegate(object item)
                            {
                                var rsp = item as RspQryHQSnapshot;
                                if (rsp == null)
                                {
                                    return false;
                                }
                                // Items that are not snapshots are always hidden; with an empty or
                                // null search word, every snapshot shows.
                                if (string.IsNullOrEmpty(SearchWord))
                                {
                                    return true;                                 
                                }

                                // Case-insensitive substring match on Code or CodeName: for
                                // example, "60" matches code "600000", and "abc" matches name "ABC
                                // Fund".
                                if ((rsp.Code != null && rsp.Code.ToLower().Contains(SearchWord.ToLower())) || (rsp.CodeName != null && rsp.CodeName.ToLower().Contains(SearchWord.ToLower())))
                                {
                                    return true;
                                }

                                // Repeats the match after upper-casing both sides; an item is
                                // hidden only when both comparisons fail.
                                if ((rsp.Code != null && rsp.Code.ToUpper().Contains(SearchWord.ToUpper())) || (rsp.CodeName != null && rsp.CodeName.ToUpper().Contains(SearchWord.ToUpper())))
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }

                            });
                        }
                    }
                }
            }
        }

        private ObservableCollection<RspQryHQSnapshot> _marketsAddedList;
        /// <summary>
        /// 已添加自选行情列表
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> MarketsAddedList
        {
            get
            {
                return this._marketsAddedList;
            }
            set
            {
                if (this._marketsAddedList != value)
                {
                    this._marketsAddedList = value;
                    OnPropertyChanged("MarketsAddedList");
                }
            }
        }

        private string _searchWord;
        /// <summary>
        /// 查询关键字
        /// </summary>
        public string SearchWord
        {
            get { return _searchWord; }
            set
            {
                // An unchanged value raises no notification.
                if (_searchWord == value)
                {
                    return;
                }

                _searchWord = value;
              
                OnPropertyChanged("SearchWord");
            }
        }


        #endregion

        #region ICommand
        /// <summary>
        /// 行情列表多选命令
        /// </summary>
        public ICommand MarketsSelectionChangedCommand
        {
            get
            {
                // Each read creates a fresh RelayCommand; the handlers keep their state in this
                // view model's fields.
                return new RelayCommand<ExCommandParameter>(MarketsSelectionChanged);
            }
        }

        /// <summary>
        /// 代码过滤命令
        /// </summary>
        public ICommand SearchWordChangedCommand
        {
            get
            {
                return new RelayCommand<object>(MarketsToAddSearch);
            }
        }
        /// <summary>
        /// 点击添加按钮命令
        /// </summary>
        public ICommand SelectedCommand
        {
            get
            {
                return new RelayCommand<object>(SelectRspQryHQSnapshots);
            }
        }

        /// <summary>
        /// 点击清除按钮命令
        /// </summary>
        public ICommand UnSelectedCommand
        {
            get
            {
                return new RelayCommand<object>(UnSelectRspQryHQSnapshots);
            }
        }
        /// <summary>
        /// 点击添加全部按钮命令
        /// </summary>
        public ICommand SelectedAllCommand
        {
            get
            {
                return new RelayCommand(SelectAllRspQryHQSnapshots);
            }
        }
        /// <summary>
        /// 点击清除全部按钮命令
        /// </summary>
        public ICommand UnSelectedAllCommand
        {
            get
            {
                return new RelayCommand(UnSelectAllRspQryHQSnapshots);
            }
        }
        /// <summary>
        /// 已选自选行情上移命令
        /// </summary>
        public ICommand MoveUpCommand
        {
            get
            {
                return new RelayCommand<object>(MoveUpMatketAdded);
            }
        }
        /// <summary>
        /// 已选自选行情下移命令
        /// </summary>
        public ICommand MoveDownCommand
        {
            get
            {
                return new RelayCommand<object>(MoveDownMatketAdded);
            }
        }

        #endregion

        #region Public Functions
        /// <summary>
        /// 设置当前选择的交易所
        /// </summary>
        /// <param name="selectedExchange">指定的交易所</param>
        public void SetSelectedExchange(string selectedExchange)
        {
            // Matches on the display name or the exchange code, and the first match in list order
            // wins. With no match, the selection is left unchanged.
            foreach (HqExchangeOpr opr in ExChangeList)
            {
                if (opr.ExchangeName.Equals(selectedExchange) || opr.Exchange.Equals(selectedExchange))
                {
                    SelectedExChange = opr;
                    break;
                }
            }
        }

        /// <summary>
        /// 双击事件响应函数
        /// </summary>
        /// <param name="item">被双击的行情</param>
        /// <param name="fromAdded">双击是否来自已选列表</param>
        public void RspQryHQSnapshotDoubleClick(ListBoxItem item, bool fromAdded)
        {
            if (_isProcessing == true)
            {
                return;
            }
            _isProcessing = true;
            // Items whose Content is not a snapshot are ignored, and the guard flag is released
            // first.
            RspQryHQSnapshot rsp = item.Content as RspQryHQSnapshot;
            if (rsp == null)
            {
                _isProcessing = false;
                return;
            }
            if (fromAdded == true)//双击已选列表项
            {
                // Removing the snapshot clears its flag, so it can be added again from the other
                // pane.
                if (MarketsAddedList != null && MarketsAddedList.Contains(rsp))
                {
                    rsp.SelfSelected = false;
                    MarketsAddedList.Remove(rsp);
                }
            }
            else//双击可添加列表项
            {
                // Adds only a snapshot that is in the current list and not yet flagged; the flag
                // is what stops a second copy.
                if ((MarketsToAddList != null) && (MarketsToAddList.Contains(rsp)) && (rsp.SelfSelected == false))
                {
                    rsp.SelfSelected = true;

                    // Recreates the added list if Dispose or an outside assignment left it null.
                    if (MarketsAddedList == null)
                    {
                        MarketsAddedList = new ObservableCollection<RspQryHQSnapshot>();
                    }
                    MarketsAddedList.Add(rsp);

                }
            }
            _isProcessing = false;
        }

        #endregion

        #region Private Functions
        /// <summary>
        /// 获取交易所行情列表
        /// </summary>
        private void GetAllMarkets()
        {
            // Builds one list for each real exchange and a combined list for the "All" entry, then
            // resets the SelfSelected flags to match MarketsAddedList.
            var allMarketsToAdd = new List<RspQryHQSnapshot>();
            HqExchangeOpr allExchange = null;
            foreach (HqExchangeOpr opr in ExChangeList)
            {
                if (opr.Exchange != "All")
                {
                    _tempMarkets = PublicDataService.GetInstance().Market[opr.Exchange];
                    allMarketsToAdd.AddRange(_tempMarkets);

                    // Dictionary.Add throws if ExChangeList holds the same key twice.
                    MarketsDictionary.Add(opr, _tempMarkets);
                }
                else
                {
                    allExchange = opr;
                }
            }
            if (allExchange != null)
            {
                // The "All" list is a new collection holding the same snapshot objects, in the
                // order of ExChangeList, so a flag set in one view shows in the other.
                MarketsDictionary.Add(allExchange, new ObservableCollection<RspQryHQSnapshot>(allMarketsToAdd));
            }

            // Flags are cleared before the added snapshots are marked; the reverse order would
            // clear the flags of snapshots that are in both lists.
            foreach (RspQryHQSnapshot rsp in allMarketsToAdd)
            {
                rsp.SelfSelected = false;
            }

            // Snapshots in MarketsAddedList are marked even when they belong to no listed
            // exchange.
            foreach (RspQryHQSnapshot rsp in MarketsAddedList)
            {
                rsp.SelfSelected = true;
            }
        }


        /// <summary>
        /// 根据选择的交易所来更新行情列表
        /// </summary>
        private void UpdateExchangeInfo()
        {
            if (SelectedExChange == null)
            {
                return;
            }

            // The search word is cleared before the swap, so the new exchange's list first appears
            // unfiltered.
            SearchWord = string.Empty;

            // An exchange not cached by GetAllMarkets is read from PublicDataService and cached
            // the first time it is selected.
            if (!MarketsDictionary.ContainsKey(SelectedExChange))
            {
                if (SelectedExChange.Exchange != "All")
                {
                    _tempMarkets = PublicDataService.GetInstance().Market[SelectedExChange.Exchange];
                }
                MarketsDictionary.Add(SelectedExChange, _tempMarkets);
            }

            MarketsToAddList = MarketsDictionary[SelectedExChange];
            // Relies on _marketCollectionView having been created by the MarketsToAddList
            // assignment.
            _marketCollectionView.Refresh();
        }

        /// <summary>
        /// Runs when the search box changes. A sender that is not an HsTextBox is ignored.
        /// </summary>
        private void MarketsToAddSearch(object sender)
        {
            var textBox = sender as HsTextBox;
            if (null != textBox)
            {
                SearchWord = textBox.Text;

                _marketCollectionView.Refresh();
                // When the filter leaves exactly one snapshot and the word equals its Code or
                // CodeName, ignoring case, that snapshot is added at once. For example, typing
                // "600000" adds code 600000, but a partial "6000" that happens to leave one row
                // does not.
                if (_marketCollectionView.Count == 1 && !string.IsNullOrEmpty(SearchWord))
                {
                    var rspQryHqSnapshot = _marketCollectionView.GetItemAt(0) as RspQryHQSnapshot;
                    if (rspQryHqSnapshot != null && rspQryHqSnapshot.SelfSelected == false)
                    {
                        if ((rspQryHqSnapshot.Code != null && rspQryHqSnapshot.Code.ToLower().Equals(SearchWord.ToLower())) || (rspQryHqSnapshot.CodeName != null && rspQryHqSnapshot.CodeName.ToLower().Equals(SearchWord.ToLower())))
                        {
                            rspQryHqSnapshot.SelfSelected = true;
                            MarketsAddedList.Add(rspQryHqSnapshot);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The anchor for Shift range selection is the first item added by the previous selection
        /// change. _isAdding makes the SelectionChanged events raised by this handler's own
        /// SelectedItems edits return early.
        /// </summary>
        private RspQryHQSnapshot _lastSelectedItem = null;
        private bool _isAdding = false;

        private void MarketsSelectionChanged(ExCommandParameter para)
        {
            if (_isAdding == true)
            {
                return;
            }
            var e = para.EventArgs as SelectionChangedEventArgs;
            if (e == null)
            {
                return;
            }
            // Any event that removes items does no range work; it clears the anchor only when the
            // anchor was among the removed items.
            if (e.RemovedItems.Count > 0)
            {
                if (e.RemovedItems.Contains(_lastSelectedItem))
                {
                    _lastSelectedItem = null;
                }
                return;
            }
            ListBox selectedList = e.Source as ListBox;
            if (selectedList == null)
            {
                return;
            }
            ItemCollection itemCollection = selectedList.Items;

            // With Shift held, every item from the anchor to the clicked item is selected, in
            // either direction. For example, with the anchor at index 2 and a click at index 5,
            // items 2 through 5 are selected.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                _isAdding = true;
                var currentSelectedItem = e.AddedItems != null && e.AddedItems.Count >= 1 ? e.AddedItems[0] as RspQryHQSnapshot : null;
                var indexOfCurrentSelectedItem = itemCollection.IndexOf(currentSelectedItem);

                var indexOfLastSelectedItem = itemCollection.IndexOf(_lastSelectedItem);

                // Nothing changes when either item is not in the list or both are the same item.
                if ((indexOfLastSelectedItem != -1) && (indexOfCurrentSelectedItem != -1) && (indexOfLastSelectedItem != indexOfCurrentSelectedItem ))
                {
                    selectedList.SelectedItems.Remove(_lastSelectedItem);
                    selectedList.SelectedItems.Remove(currentSelectedItem);

                    for (int i = Math.Min(indexOfLastSelectedItem, indexOfCurrentSelectedItem); i <= Math.Max(indexOfLastSelectedItem, indexOfCurrentSelectedItem); i++)
                    {
                        selectedList.SelectedItems.Add(itemCollection[i]);
                    }
                }               
            }

            _isAdding = false;
            // The item just clicked becomes the next anchor. When no item was added, the anchor is
            // cleared.
            _lastSelectedItem = e.AddedItems != null && e.AddedItems.Count >= 1 ? e.AddedItems[0] as RspQryHQSnapshot : null;
        }

        /// <summary>
        /// 根据当前选择的可添加行项目添加至行情列表
        /// </summary>
        /// <param name="target">参数</param>
        private void SelectRspQryHQSnapshots(object target)
        {
            if (_isProcessing == true)
            {
                return;
            }
            _isProcessing = true;
            // The selection must arrive as an IList<object>; any other value is treated as an
            // empty selection, and the user sees a prompt.
            var list = target as IList<object>;
            if (list == null || list.Count < 1)
            {
                HsMessageBox.Show("请选择要添加的待选行情");
                _isProcessing = false;
                return;
            }

            foreach (var item in list)
            {
                var rsp = item as RspQryHQSnapshot;
                // Skips entries that are not snapshots or are already flagged, so adding the same
                // selection twice creates no duplicates.
                if (rsp != null && rsp.SelfSelected == false)
                {
                    rsp.SelfSelected = true;
                    MarketsAddedList.Add(rsp);
                }
            }

            _isProcessing = false;
        }


        /// <summary>
        /// 清除指定的已选定项放回可选择项列表中
        /// </summary>
        /// <param name="target">待清除的已选定项列表</param>
        private void UnSelectRspQryHQSnapshots(object target)
        {
            if (_isProcessing == true)
            {
                return;
            }
            _isProcessing = true;
            // Handles the parameter in the same way as the add command.
            var list = target as IList<object>;
            if (list == null || list.Count < 1)
            {
                HsMessageBox.Show("请选择要删除的已选行情");
                _isProcessing = false;
                return;
            }

            // Only entries with a blank Code or ExchangeType are removed from list here. For the
            // others, the loop relies on list shrinking when MarketsAddedList.Remove takes them
            // out.
            while (list.Count > 0)
            {
                var firstRsp = list.FirstOrDefault() as RspQryHQSnapshot;
                // Entries with a blank Code or ExchangeType stay in MarketsAddedList and keep
                // their flag.
                if (string.IsNullOrWhiteSpace(firstRsp.Code) || string.IsNullOrWhiteSpace(firstRsp.ExchangeType))
                {
                    list.Remove(firstRsp);
                    continue;
                }
                firstRsp.SelfSelected = false;

                MarketsAddedList.Remove(firstRsp);
            }

            _isProcessing = false;
        }

        /// <summary>
        /// 添加全部可选择行情项至已选中行情列表中
        /// </summary>
        private void SelectAllRspQryHQSnapshots()
        {
            if (_isProcessing == true)
            {
                return;
            }
            _isProcessing = true;

            // Adds only what is in the current exchange's list, including items the search filter
            // hides, since the loop reads the collection and not the view.
            foreach (RspQryHQSnapshot rsp in MarketsToAddList)
            {
                if ((rsp != null) && (rsp.SelfSelected == false))
                {

                    rsp.SelfSelected = true;
                    MarketsAddedList.Add(rsp);
                }
            }

            _isProcessing = false;
        }

        /// <summary>
        /// 清除所有已选中行情项
        /// </summary>
        private void UnSelectAllRspQryHQSnapshots()
        {
            if (_isProcessing == true)
            {
                return;
            }
            _isProcessing = true;

            // Works from a copy so that MarketsAddedList can be changed during the loop.
            ObservableCollection<RspQryHQSnapshot> tempMarkets = new ObservableCollection<RspQryHQSnapshot>(MarketsAddedList);
            while (tempMarkets.Count > 0)
            {
                var rsp = tempMarkets.FirstOrDefault();
                tempMarkets.Remove(rsp);
                // As in the single remove, entries with a blank Code or ExchangeType are kept.
                if (string.IsNullOrWhiteSpace(rsp.Code) || string.IsNullOrWhiteSpace(rsp.ExchangeType))
                {
                    continue;
                }
                rsp.SelfSelected = false;

                MarketsAddedList.Remove(rsp);
                
            }

            _isProcessing = false;
        }

        /// <summary>
        /// 已添加行情项上移动操作
        /// </summary>
        /// <param name="target">已添加行情目标项</param>
        private void MoveUpMatketAdded(object target)
        {
            if (_isProcessing == true)
            {
                return;
            }
            _isProcessing = true;
            var list = target as IList<object>;
            if (list == null || list.Count < 1)
            {
                HsMessageBox.Show("请选择要上移的已选行情");
                _isProcessing = false;
                return;
            }

            // Moving needs exactly one selected entry; with more, the user only sees a prompt.
            if (list.Count > 1)
            {
                HsMessageBox.Show("请选择一个已选行情进行上移");
            }
            else
            {
                var rsp = list.FirstOrDefault() as RspQryHQSnapshot;
                int index = this.MarketsAddedList.IndexOf(rsp);
                // For example, index 3 moves to 2. Index 0, or an entry not found (index -1),
                // shows the "already at top" prompt.
                if (index > 0)
                {
                    this.MarketsAddedList.Move(index, index - 1);
                }
                else
                {
                    HsMessageBox.Show("已置顶，无法完成上移操作");
                }
            }
            _isProcessing = false;
        }

        /// <summary>
        /// 已添加行情项下移动操作
        /// </summary>
        /// <param name="target">已添加行情目标项</param>
        private void MoveDownMatketAdded(object target)
        {
            if (_isProcessing == true)
            {
                return;
            }
            _isProcessing = true;
            var list = target as IList<object>;
            if (list == null || list.Count < 1)
            {
                HsMessageBox.Show("请选择要下移的已选行情");
                _isProcessing = false;
                return;
            }

            if (list.Count > 1)
            {
                HsMessageBox.Show("请选择一个已选行情进行下移");
            }
            else
            {
                var rsp = list.FirstOrDefault() as RspQryHQSnapshot;
                int index = this.MarketsAddedList.IndexOf(rsp);
                // For example, with five entries, index 1 moves to 2, while index 4 is last and
                // shows the "already at bottom" prompt.
                if (index < this.MarketsAddedList.Count - 1)
                {
                    this.MarketsAddedList.Move(index, index + 1);
                }
                else
                {
                    HsMessageBox.Show("已置底，无法完成下移操作");
                }
            }
            _isProcessing = false;
        }

        #endregion

    }
}
