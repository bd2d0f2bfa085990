/*
 * Keeps the user's quote-selection pages in two observable lists backed by the SQLite selection
 * service. Pages with an empty source go in SelfHQPageList, and pages whose source is
 * "CustomCombPages" go in CustomCombPages. Both lists load together, lazily, the first time either
 * getter finds its list null. Creating or deleting a page writes the database first and then
 * updates the matching list. Code-level edits such as adding, removing, reordering or renaming a
 * code are passed straight to the service and return its result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using System.Collections.ObjectModel;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Business.Core.Services;
using Prironor.Log;
using Prironor.DataModel.Rsponse;

namespace Prironor.Business.Core.Services.Detail
{

    public class SelfHQMgr
    {
        /// <summary>
        /// Created once at type initialization; the private constructor keeps this the only
        /// instance.
        /// </summary>
        static SelfHQMgr _SelfHQMgr = new SelfHQMgr();

        /// <summary>
        /// PageName is set before the database call, so the model keeps the new name even when the
        /// update returns false. A null page or an empty name returns false and changes nothing.
        /// </summary>
        public bool UpdateUserPageName(string newName, UserCombPageModel page)
        {
            bool result = false;
            if(page != null && !String.IsNullOrEmpty(newName))
            {
                page.PageName = newName;
                result = UserCombHQSelectionSqlLiteService.GetInstance().UpdateCombPageName(page);
            }
            return result;
        }

        private SelfHQMgr()
        {
        }


        public static SelfHQMgr GetInstance()
        {
            return _SelfHQMgr;
        }

        internal void LoadAllCombPage()
        {
            // Both lists are replaced with new instances, filled for the main account ID read at
            // call time, so anything still holding an earlier instance won't see later additions.
            SelfHQPageList = new ObservableCollection<UserCombPageModel>(UserCombHQSelectionSqlLiteService.GetInstance().SelectAllCombPage(UserLoginMgr.GetInstance().MainAccountID, ""));
            CustomCombPages = new ObservableCollection<UserCombPageModel>(UserCombHQSelectionSqlLiteService.GetInstance().SelectAllCombPage(UserLoginMgr.GetInstance().MainAccountID, "CustomCombPages"));
        }

        /// <summary>
        /// 更新自选页签内容
        /// </summary>
        /// <param name="page"></param>
        public void UpdateUserPageHQ(UserCombPageModel page)
        {
            //判断是否需要更新到数据库，目前采用全部删除， 然后重新插入的方式
            UserCombHQSelectionSqlLiteService.GetInstance().DeleteCombPageHQ(page.PageID);
            // The page's stored codes have already been deleted by this point, so a failed insert
            // leaves none stored and only writes a log entry.
            if (!UserCombHQSelectionSqlLiteService.GetInstance().InsertCombPageHQ(page))
            {
                NLogger.LogSysError("更新用户页签名称失败，页签名称：" + page.PageName, "");
            }
        }

        /// <summary>
        /// 创建新的自选页
        /// </summary>
        /// <param name="page"></param>
        public void CreateNewUserPage(UserCombPageModel page)
        {
            // The list is changed only after the insert succeeds; any Source other than exactly
            // "CustomCombPages" goes to SelfHQPageList.
            if (UserCombHQSelectionSqlLiteService.GetInstance().InsertUserCombPage(page))
            {
                if (page.Source == "CustomCombPages")
                {
                    CustomCombPages.Add(page);
                }
                else
                {
                    SelfHQPageList.Add(page);
                }

            }
        }

        public void DeleteUserPage(long pageID)
        {
            UserCombHQSelectionSqlLiteService.GetInstance().DeleteAll(pageID);
            // The database rows are deleted even when the ID is in neither list. Returning right
            // after Remove stops the foreach before it can carry on over the changed collection.
            foreach (var p in SelfHQPageList)
            {
                if (p.PageID == pageID)
                {
                    SelfHQPageList.Remove(p);
                    return;
                }

            }

            foreach (var p in CustomCombPages)
            {
                if (p.PageID == pageID)
                {
                    CustomCombPages.Remove(p);
                    return;
                }
            }
        }

        public ObservableCollection<UserCombPageModel> GetSelfHQPageList()
        {
            // A null list reloads both lists, so the other list is replaced as well.
            if (SelfHQPageList == null)
            {
                LoadAllCombPage();
            }
            return SelfHQPageList;
        }

        public ObservableCollection<UserCombPageModel> GetCustomCombPages()
        {
            if (CustomCombPages == null)
            {
                LoadAllCombPage();
            }
            return CustomCombPages;
        }
        /// <summary>
        /// Public, and null until the first load.
        /// </summary>
        public ObservableCollection<UserCombPageModel> SelfHQPageList;
        public ObservableCollection<UserCombPageModel> CustomCombPages; //自定义组合页

        internal void LoadFromHold()
        {
            List<RspQryHold> holds = HoldsMgr.GetInstance().GetAllHolds();
            foreach (RspQryHold hold in holds)
            {
                AddCodeFromHold(hold.EntrustCode, hold.ExchangeType);
            }
        }

        public bool AddSelfCode(SelfHqInfo hqinfo, long pageID)
        {
            return UserCombHQSelectionSqlLiteService.GetInstance().AddNewCombPageHQ(hqinfo, pageID);

        }

        public bool AddSelfHqList(List<SelfHqInfo> hqinfos, long pageID)
        {
            return UserCombHQSelectionSqlLiteService.GetInstance().AddNewCombPageHQList(hqinfos, pageID);
        }

        public void AddCodeFromHold(string code, string exchange, bool bLocal=false)
        {
            string codeKey = string.Format("{0}{1}", code, exchange);
            
            var codeinfo = PublicDataService.GetInstance().GetLastHQ(code, exchange);

            if (codeinfo != null)
            {
                // Nothing happens unless a quote is found and bLocal is true; then the quote is
                // queued at Snapshot priority under the current operator number, off the calling
                // thread.
                if (bLocal)
                {
                    //保存到数据库
                    Task.Factory.StartNew(() =>
                    {
                        SqlQueueService.GetInstance().Add(codeinfo, ClientService.GetInstance().CurOperatorNo,
                            (int) SqlPriorityLevelE.Snapshot);
                    });
                }
            }
        }

        public void RemoveCode(long pageID, string code, string exchange)
        {
            UserCombHQSelectionSqlLiteService.GetInstance().RemoveSelfHQ(pageID, code, exchange);
        }


        /// <summary>
        /// 更新自选合约排序
        /// </summary>
        /// <param name="pageID"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool UpdateSelfHQDisplayIndex(long pageID, SelfHqInfo info)
        {
            return UserCombHQSelectionSqlLiteService.GetInstance().UpdateCombPageHQDisplayIndex(info, pageID);
        }

        public bool UpdateCombPageHQCode(long pageID, string orgCode, SelfHqInfo info)
        {
            return UserCombHQSelectionSqlLiteService.GetInstance().UpdateCombPageHQCode(info, orgCode, pageID);
        }


    }
}
