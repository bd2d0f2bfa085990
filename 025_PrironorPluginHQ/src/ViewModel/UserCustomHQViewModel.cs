using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.HQ.Model;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// Quote page of the custom combination view: the rows of the chosen page, each following its
    /// live snapshot; rows are removed and reordered in the page store.
    /// </summary>
    public class UserCustomHQViewModel : ViewModelBase
    {
        private readonly QuoteSubscriber subscriber;

        /// <param name="viewID">tells the quote subscriptions of one view from another's</param>
        public UserCustomHQViewModel(int viewID)
        {
            subscriber = new QuoteSubscriber() { Subscriber = "UserCustomHQViewModel" + viewID };
            CombHqList = new ObservableCollection<DisplayHqCode>();
            // A code added to the page shown (a new user combination, say) shows at once.
            ClientService.GetInstance().SelfHqChanged += pageID =>
            {
                if (CurrentUserCombPage != null && CurrentUserCombPage.PageID == pageID)
                {
                    LoadPage(CurrentUserCombPage);
                }
            };
        }

        /// <summary>Rows of the current page, in the page's display order.</summary>
        public ObservableCollection<DisplayHqCode> CombHqList
        {
            get { return GetValue(() => CombHqList); }
            set { SetValue(() => CombHqList, value); }
        }

        /// <summary>The page shown; setting it shows its rows.</summary>
        public UserCombPageModel CurrentUserCombPage
        {
            get { return GetValue(() => CurrentUserCombPage); }
            set
            {
                SetValue(() => CurrentUserCombPage, value);
                LoadPage(value);
            }
        }

        /// <summary>Shows the current page's rows again.</summary>
        public void Loading()
        {
            LoadPage(CurrentUserCombPage);
        }

        public ICommand RemoveSelfHQCommand
        {
            get { return new RelayCommand<object>(o => RemoveRow(SelectedRow(o))); }
        }

        public ICommand ISelfQuotaMoveUp
        {
            get { return new RelayCommand<object>(o => MoveRow(SelectedRow(o), -1)); }
        }

        public ICommand ISelfQuotaMoveDown
        {
            get { return new RelayCommand<object>(o => MoveRow(SelectedRow(o), 1)); }
        }

        public void DataGridRowRequestSubHq(DataGridRow row)
        {
            var code = row.Item as DisplayHqCode;
            if (code != null)
            {
                code.IsLoaded = true;
                ClientService.GetInstance().ReqSubHq(subscriber, code.GetHQSnapshot());
            }
        }

        public void DataGridRowRequestUnSubHq(DataGridRow row)
        {
            var code = row.Item as DisplayHqCode;
            if (code != null)
            {
                code.IsLoaded = false;
                ClientService.GetInstance().ReqCancelSubHq(subscriber, code.GetHQSnapshot());
            }
        }

        private void LoadPage(UserCombPageModel page)
        {
            ClientService.GetInstance().ReqCancelSubHqList(subscriber, null);
            foreach (DisplayHqCode old in CombHqList)
            {
                old.RemoveSubscribe();
            }

            var rows = new ObservableCollection<DisplayHqCode>();
            if (page != null)
            {
                // Codes with no snapshot in the quote tables are not shown.
                foreach (SelfHqInfo info in page.UserCustomHqInfos.OrderBy(i => i.DisplayIndex))
                {
                    RspQryHQSnapshot shot = PublicDataService.GetInstance().GetLastHQ(info.Code, info.ExchangeType);
                    if (shot != null)
                    {
                        rows.Add(new DisplayHqCode(shot, true));
                    }
                }
            }
            CombHqList = rows;

            // The page's rows are all shown, so all follow live quotes.
            ClientService.GetInstance().ReqSubHqList(subscriber, rows.Select(r => r.GetHQSnapshot()).ToList());
        }

        private void RemoveRow(DisplayHqCode row)
        {
            UserCombPageModel page = CurrentUserCombPage;
            if (row == null || page == null)
            {
                return;
            }

            ClientService.GetInstance().RemoveSelfHQ(page.PageID, row.Code, row.ExchangeType);
            page.UserCustomHqInfos.RemoveAll(i => i.Code == row.Code && i.ExchangeType == row.ExchangeType);
            ClientService.GetInstance().ReqCancelSubHq(subscriber, row.GetHQSnapshot());
            row.RemoveSubscribe();
            CombHqList.Remove(row);
        }

        /// <summary>
        /// Moves a row one place up (-1) or down (1) and stores the new order of the page.
        /// </summary>
        private void MoveRow(DisplayHqCode row, int step)
        {
            UserCombPageModel page = CurrentUserCombPage;
            if (row == null || page == null)
            {
                return;
            }
            int index = CombHqList.IndexOf(row);
            int target = index + step;
            if (index < 0 || target < 0 || target >= CombHqList.Count)
            {
                return;
            }
            CombHqList.Move(index, target);

            for (int i = 0; i < CombHqList.Count; i++)
            {
                DisplayHqCode shown = CombHqList[i];
                SelfHqInfo info = page.UserCustomHqInfos.FirstOrDefault(x => x.Code == shown.Code && x.ExchangeType == shown.ExchangeType);
                if (info != null && info.DisplayIndex != i)
                {
                    info.DisplayIndex = i;
                    ClientService.GetInstance().UpdateSelfHQDisplayIndex(page.PageID, info);
                }
            }
        }

        /// <summary>The row a command acts on: the row itself or the list's selected row.</summary>
        private static DisplayHqCode SelectedRow(object source)
        {
            var row = source as DisplayHqCode;
            return row ?? SelectedItemOf(source);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DisplayHqCode SelectedItemOf(object source)
        {
            var list = source as Selector;
            return list == null ? null : list.SelectedItem as DisplayHqCode;
        }
    }
}
