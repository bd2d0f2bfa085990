/*
 * Keeps in-memory caches filled by trade API query callbacks: client notices per user, hold
 * details, strategy lists and their holds, bill text, and custom arbitrage codes. Most managers
 * are reached through a static instance. Each query method gets the user's trade API from
 * ClientTradeApiMgr, sends a request, and handles the rows in a callback. The callback drops error
 * rows, stores the rest and passes results on to ClientService. Strategy holds are pushed only
 * once every pending combination has reported completion. Custom arbitrage codes are kept in a
 * list and a dictionary together, and each change is queued to SqlQueueService with the value 17.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Core.Services.Detail;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using System.Collections.Concurrent;
using Prironor.Common.Public;
using HSUCF.WPF.Core;
using Prironor.DataModel.Combine;
using Prironor.Log;
namespace Prironor.Business.Core.Services.Detail
{
    /// <summary>
    /// Caches client notices per user, whether they come from a query or are pushed, and forwards
    /// each one to ClientService.
    /// </summary>
    internal class ClientNoticeMsg
    {
        /// <summary>
        /// Lists are plain List instances, so adding to them and enumerating them is done under a
        /// lock on the dictionary.
        /// </summary>
        public ConcurrentDictionary<UserBase, List<RspClientNotice>> noticeColl; 
        /// <summary>
        /// Returns the instance built by the static field initializer; the public constructor still
        /// lets callers create separate instances with their own cache.
        /// </summary>
        public static ClientNoticeMsg GetInstance()
        {
            return noticeMsgInst;
        }

        public ClientNoticeMsg()
        {
            noticeColl = new ConcurrentDictionary<UserBase, List<RspClientNotice>>();
        }

        private static ClientNoticeMsg noticeMsgInst = new ClientNoticeMsg();

        /// <summary>
        /// Sends nothing when the user has no trade API. The callback ignores isEnd, so every
        /// accepted row is cached and forwarded as it arrives.
        /// </summary>
        public void QryClientNotice(UserBase user)
        {
            var tradeApi = ClientTradeApiMgr.GetIntance().TradeApi(user);
            if (tradeApi != null)
            {
                tradeApi.QryClientNotice(new ReqClientNotice(), (rsp, isEnd) => 
                {
                    // Rows that are null, carry an error, or have an empty FundAccount are neither
                    // cached nor forwarded.
                    if (rsp == null || rsp.ErrorNo != 0 || string.IsNullOrEmpty(rsp.FundAccount))
                        return;

                    AddNotice(user, rsp);

                    ClientService.GetInstance().SetRspQryClientNotice(rsp);
                });
            }
        }

        /// <summary>
        /// A null user returns a new flattened copy of every user's notices. Otherwise it returns
        /// the stored list object, which later AddNotice calls keep appending to, or null if that
        /// user has had no notice.
        /// </summary>
        public List<RspClientNotice> GetClientNotice(UserBase user)
        {
            //不传入user查询所有
            if (user == null)
            {
                var result = new List<RspClientNotice>();
                lock (noticeColl)
                {
                foreach (var pa in noticeColl)
                {
                    foreach (var info in pa.Value)
                    {
                        result.Add(info);
                    }
                }
                }
                return result;
            }


            List<RspClientNotice> list;
            // This path takes no lock, so the caller gets the shared list reference and not a
            // snapshot.
            if (noticeColl.TryGetValue(user, out list))
            {
                return list;
            }

            return null;
        }

        /// <summary>
        /// Adds the notice to the user's list, which the user's first notice creates.
        /// </summary>
        private void AddNotice(UserBase user, RspClientNotice info)
        {
            lock (noticeColl)
            {
                // Duplicates are not checked, so the same notice pushed twice is stored twice.
                noticeColl.GetOrAdd(user, key => new List<RspClientNotice>()).Add(info);
            }
        }

        /// <summary>
        /// Used for pushed notices: caches the notice and forwards it like a query row, then may
        /// bring up the notice window.
        /// </summary>
        public void SetClientNotice(UserBase user, RspClientNotice info)
        {
            AddNotice(user, info);

            // Forwarding happens whether or not WPF is loaded; only the window step depends on it.
            ClientService.GetInstance().SetRspQryClientNotice(info);
            // The window is WPF's: where WPF is not loaded (the services without the shell), the
            // notice stays in the cache and with the notice's listeners.
            if (AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "PresentationFramework"))
                ShowWindow();
        }

        /// <summary>
        /// Runs on the UI dispatcher through BeginInvoke, so the caller returns before the window
        /// is shown.
        /// </summary>
        private static void ShowWindow()
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                if (PBoxContext.WinClientNotice != null)
                {
                    // Only Hidden triggers Show; a window that is Visible or Collapsed is left as
                    // it is.
                    if (PBoxContext.WinClientNotice.Visibility == System.Windows.Visibility.Hidden)
                    {
                        PBoxContext.WinClientNotice.Show();
                    }
                }
                else
                {
                    // When no notice window exists yet, it publishes an OpenPlugined event with
                    // 30090 through the event aggregator instead of creating a window here.
                    var e = new OpenPlugined(30090);
                    UcfContext.EventAggregator.Publish(e);
                }
            }));
        }

    }

    /// <summary>
    /// Caches hold detail rows in two forms: a flat list that every reader filters, and a per-user
    /// dictionary keyed by GetHoldDetailKey that is used only to reject duplicates.
    /// </summary>
    public class HoldsDetailMgr
    {
        /// <summary>
        /// The list also serves as the lock object guarding both structures.
        /// </summary>
        private List<RspFutuQryHoldDetail> AllUserHoldDetail = new List<RspFutuQryHoldDetail>();
        ConcurrentDictionary<UserBase, ConcurrentDictionary<string, RspFutuQryHoldDetail>> HoldTDic = new ConcurrentDictionary<UserBase, ConcurrentDictionary<string, RspFutuQryHoldDetail>>();

        private static Lazy<HoldsDetailMgr> singleton = new Lazy<HoldsDetailMgr>(() => new HoldsDetailMgr());

        public static HoldsDetailMgr GetInstance()
        {
            return singleton.Value;
        }

        /// <summary>
        /// Ignores a null user, error rows and rows with an empty FutuCode; isEnd is not used. For
        /// example, a second row with the same key for the same user is dropped, while the same key
        /// under another user is kept.
        /// </summary>
        internal void SetHoldDetailQry(UserBase info, RspFutuQryHoldDetail rsp, bool isEnd)
        {
            if (rsp.ErrorNo != 0 || string.IsNullOrEmpty(rsp.FutuCode))
                return;

            if (info != null)
            {
                // This takes the same lock as the readers, so an add here is excluded by their
                // locks.
                lock (AllUserHoldDetail)
                {
                    string key = RspFutuQryHoldDetailEx.GetHoldDetailKey(rsp);
                    // ClearAllHolds is the only other method that removes entries, and it takes
                    // the same lock, so the entry found here is still present for the indexer.
                    if (HoldTDic.ContainsKey(info))
                    {
                        if (!HoldTDic[info].ContainsKey(key))
                        {
                            HoldTDic[info].TryAdd(key, rsp);
                            AllUserHoldDetail.Add(rsp);
                        }
                    }
                    else
                    {
                        // The first row for a user creates that user's inner dictionary already
                        // holding the row.
                        ConcurrentDictionary<string, RspFutuQryHoldDetail> tradeBaseInfo = new ConcurrentDictionary<string, RspFutuQryHoldDetail>();
                        tradeBaseInfo.TryAdd(key, rsp);
                        AllUserHoldDetail.Add(rsp);
                        HoldTDic.TryAdd(info, tradeBaseInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Both the flat list and HoldTDic are cleared, so a detail seen before is added again on
        /// the next query.
        /// </summary>
        internal void ClearAllHolds()
        {
            lock (AllUserHoldDetail)
            {
                AllUserHoldDetail.Clear();
                HoldTDic.Clear();
            }
        }

        internal List<RspFutuQryHoldDetail> GetAllHoldDetails()
        {
            var target = new List<RspFutuQryHoldDetail>();
            lock (AllUserHoldDetail)
            {
                // ToList returns a copy, so callers can enumerate it outside the lock.
                target = AllUserHoldDetail.ToList();
            }
            return target;
        }

        internal List<RspFutuQryHoldDetail> GetHoldDetailByUserBase(UserBase info)
        {
            var target = new List<RspFutuQryHoldDetail>();
            lock (AllUserHoldDetail)
            {
                // Matches rows on the user key derived from the row itself, not on the UserBase
                // instance used when the row was stored.
                target = AllUserHoldDetail.Where(
                        x => RspFutuQryHoldDetailEx.GetUserKey(x) == UserBaseEx.GetUserKey(info)).ToList();
            }
            return target;
        }

        public List<RspFutuQryHoldDetail> GetHoldDetailArrayByTraderIDFundAccout(string traderID, UserBase user)
        {
            var target = new List<RspFutuQryHoldDetail>();
            lock (AllUserHoldDetail)
            {
                // TraderId uses string equality, so a null traderID matches only rows whose
                // TraderId is null.
                target = AllUserHoldDetail.Where(
                        x => x.TraderId == traderID
                        && RspFutuQryHoldDetailEx.GetUserKey(x) == UserBaseEx.GetUserKey(user)).ToList();
            }
            return target;
        }

        /// <summary>
        /// Asks for hold details with RequestNum 500. For each callback row it reports progress to
        /// UserLoginMgr.RmRequest under the name "ReqQryHoldDetail", stores the row, and then calls
        /// callBack.
        /// </summary>
        internal void ReqQryHoldDetail(ReqQryField req, UserBase user, Action<RspTaskInfo> callBack = null)
        {
            var reqQryHold = new ReqQryHoldDetail();
            reqQryHold.RequestNum = 500;

            // One RspTaskInfo is shared by every callback, so callBack receives the same object
            // each time, holding the latest row's status.
            RspTaskInfo info = new RspTaskInfo();
            var result = ClientTradeApiMgr.GetIntance().TradeApi(user)?.QryHoldDetail(reqQryHold, (rsp, isEnd) =>
            {
                UserLoginMgr.GetInstance().RmRequest("ReqQryHoldDetail", user, new ResponseInfo()
                {
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    isFinish = isEnd
                }, false);

                info.Finish = isEnd;
                info.ErrorNo = rsp.ErrorNo;
                info.ErrorInfo = rsp.ErrorInfo;
                SetHoldDetailQry(user, rsp, isEnd);
                  if (callBack != null)
                  {
                      callBack(info);
                  }
            });

            // With no trade API the ?. call yields null, which is not equal to 0, so
            // "QryHoldDetail-1" is logged. A non-zero API return code is logged with its own
            // value.
            if (result != 0)
            {
                NLogger.LogSysError("QryHoldDetail" + (result ?? -1).ToString(),"");
            }
        }
    }

    /// <summary>
    /// Caches the strategy list and strategy holds. _strategyHolds is keyed by CombiNo plus an
    /// "All" list holding every combination's rows, and _stragetyHoldStatus records which
    /// combinations have finished loading.
    /// </summary>
    public class StrategyMgr
    {
        /// <summary>
        /// QryStrategyAllStrategyHold replaces this field with the list from UserLoginMgr, so
        /// GetStrategyList then returns that object.
        /// </summary>
        private List<RspStrategy> _strategyInfos = new List<RspStrategy>();

        private ConcurrentDictionary<string, List<RspStrategyHold>> _strategyHolds = new ConcurrentDictionary<string, List<RspStrategyHold>>();

        /// <summary>
        /// A combination is set to false when its hold query starts and to true when its last row
        /// or an error row arrives.
        /// </summary>
        private ConcurrentDictionary<string, bool> _stragetyHoldStatus = new ConcurrentDictionary<string, bool>();

        private static Lazy<StrategyMgr> singleton = new Lazy<StrategyMgr>(() => new StrategyMgr());

        public static StrategyMgr GetInstance()
        {
            return singleton.Value;
        }
        internal List<RspStrategy> GetStrategyList()
        {
            return _strategyInfos;
        }

        /// <summary>
        /// An empty combiNo means "All". An unknown key gets an empty list stored as a side effect,
        /// and a copy of the list is returned.
        /// </summary>
        internal List<RspStrategyHold> GetStrategyHold(string combiNo)
        {
            if (string.IsNullOrEmpty(combiNo))
            {
                combiNo = "All";
            }
            if (!_strategyHolds.ContainsKey(combiNo))
            {
                _strategyHolds[combiNo] =new List<RspStrategyHold>();
            }
            return _strategyHolds[combiNo].ToList();
        }

        /// <summary>
        /// The list is cleared before the trade API check, so with no API it stays empty and
        /// callBack is never called. Rows are deduplicated on CombiName plus CombiNo, and with
        /// refreshHold each new strategy starts its own hold query.
        /// </summary>
        internal void QryStrategyInfo(ReqStrategyInfo req, UserBase user, bool refreshHold, Action<List<RspStrategy>> callBack)
        {
            var tradeApi = ClientTradeApiMgr.GetIntance().TradeApi(user);
            _strategyInfos.Clear();
            if (tradeApi == null)
            {
                return;
            }

            tradeApi.QryStrategyInfo(req, (rsp, isEnd) =>
            {
                // These rows return before the isEnd check, so callBack is not called if the last
                // response is such a row.
                if (rsp.ErrorNo != 0 || rsp.CombiNo == null)
                {
                    return;
                }
                if (_strategyInfos.Count(s => s.CombiName == rsp.CombiName && s.CombiNo == rsp.CombiNo) <= 0)
                {
                    _strategyInfos.Add(rsp);

                    if (refreshHold &&rsp.CombiNo != null)
                    {
                        _stragetyHoldStatus[rsp.CombiNo] = false;
                        QryStrategyHold(new ReqQryField() { CombiNo = rsp.CombiNo, TraderId = rsp.TraderId }, user);
                    }
                }

                if (isEnd)
                {
                    callBack(_strategyInfos);
                }
            });
        }

        /// <summary>
        /// Takes the strategy list from UserLoginMgr and, for each strategy with a CombiNo, marks
        /// it pending and queries its holds.
        /// </summary>
        internal void QryStrategyAllStrategyHold(ReqQryField req, UserBase user)
        {
             _strategyInfos.Clear();

            _strategyInfos = UserLoginMgr.GetInstance().GetStrategyList();

            if (_strategyInfos != null)
            {
                foreach (var strategy in _strategyInfos)
                {
                    if (strategy.CombiNo != null)
                    {
                        _stragetyHoldStatus[strategy.CombiNo] = false;
                        QryStrategyHold(new ReqQryField() { CombiNo = strategy.CombiNo, TraderId = strategy.TraderId }, user);
                    }
                }
            }
        }

        /// <summary>
        /// First drops the cached rows this query will reload. Example: combination C holds rows
        /// from traders T1 and T2, and a query with TraderId T1 removes the T1 rows from C and from
        /// "All" but keeps the T2 rows. An empty TraderId removes every row of C.
        /// </summary>
        internal void QryStrategyHold(ReqQryField req, UserBase user)
        {
            // 此处需要注意维护 _strategyHolds 中 "All" 这个对象的状态，因为 _strategyHolds["All"] 记录了所有的组合拆单信息。
            if (_strategyHolds.ContainsKey(req.CombiNo))
            {
                var holds = _strategyHolds[req.CombiNo].ToList();

                // clear all unused
                _strategyHolds[req.CombiNo].Clear();

                foreach (var curr in holds)
                {
                    var isRmv = false;

                    if (string.IsNullOrEmpty(req.TraderId) || curr.TraderId == req.TraderId)
                    {
                        isRmv = true;

                        // Remove works by reference, so only the very object held in the
                        // combination list is taken out of "All".
                        _strategyHolds["All"].Remove(curr);
                    }

                    if (!isRmv)
                    {
                        // put back those don't fit
                        _strategyHolds[req.CombiNo].Add(curr);
                    }
                }
            }
            var tradeApi = ClientTradeApiMgr.GetIntance().TradeApi(user);

            if (tradeApi != null)
            {

                tradeApi.QryStrategyHold(req, (rsp, isEnd) =>
                {

                    //判断返回的值不为空
                    if (rsp.ErrorNo != 0 || rsp.CombiNo == null)
                    {
                        // An error row still marks the combination done, so the completion check
                        // for all combinations is not held back by it.
                        if (req.CombiNo != null)
                        {
                            _stragetyHoldStatus[req.CombiNo] = true;
                        }
                        CheckStrategyHoldFinished();
                        return;
                    }

                    if (!_strategyHolds.ContainsKey(rsp.CombiNo))
                    {
                        _strategyHolds[rsp.CombiNo] = new List<RspStrategyHold>();
                    }

                    // _strategyHolds["All"]一定存储了所有的组合信息，解决之前因为accounts个数为1导致"All"为空的问题。
                    if (!_strategyHolds.ContainsKey("All"))
                    {
                        _strategyHolds["All"] = new List<RspStrategyHold>();
                    }

                    // Rows match on TraderId, CombiNo, StockCode and CombiHoldType. A matched row
                    // is updated in place, and because "All" holds the same object, "All" shows
                    // the new values too.
                    var info = _strategyHolds[rsp.CombiNo].Where(
                                            curr =>
                                            curr.TraderId == rsp.TraderId
                                            && curr.CombiNo == rsp.CombiNo
                                            && curr.StockCode == rsp.StockCode
                                            && curr.CombiHoldType == rsp.CombiHoldType).ToList();

                    if (info.Count <= 0)//不存在，则累加
                    {
                        // A new row goes into both its combination list and "All", keeping "All"
                        // the union of all combinations.
                        _strategyHolds[rsp.CombiNo].Add(rsp);
                        _strategyHolds["All"].Add(rsp);
                    }
                    else //存在，则赋值
                    {
                        var firstInfo = info.FirstOrDefault();
                        if (firstInfo != null)
                        {
                            //赋值combiNo相同的返回值
                            firstInfo.HoldAmount = rsp.HoldAmount;
                            firstInfo.CostPrice = rsp.CostPrice;
                            firstInfo.IncomeBalance = rsp.IncomeBalance;
                        }
                    }

                    if (isEnd)
                    {
                        // The flag is keyed by the requested CombiNo, not by the CombiNo of the
                        // row.
                        if (req.CombiNo != null)
                        {
                            _stragetyHoldStatus[req.CombiNo] = true;
                        }
                        // The default empty argument checks every flag. With flags {A: true, B:
                        // false} nothing is pushed; once B ends, "All" is pushed.
                        CheckStrategyHoldFinished();
                    }
                });
            }
        }

        /// <summary>
        /// 查询为此组合通知
        /// </summary>
        /// <param name="combiNo">空表示所有组合</param>
        private void CheckStrategyHoldFinished(string combiNo = "")
        {
            // finished starts true, so with no flags, or with a combiNo that has no flag, "All" is
            // pushed whenever it exists.
            var finished = true;

            // 如果是多个组合
            if (string.IsNullOrEmpty(combiNo))
            {
                foreach (var v in _stragetyHoldStatus.Values)
                {
                    if (!v)
                    {
                        finished = false;
                        break;
                    }
                }
            }
            // 单一组合处理推送
            else if (_stragetyHoldStatus.ContainsKey(combiNo))
            {
                finished = _stragetyHoldStatus[combiNo];
            }

            if (finished && _strategyHolds.ContainsKey("All"))
            {
                // Passes the live "All" list, not a copy.
                ClientService.GetInstance().StrategyHoldRecv(_strategyHolds["All"]);
            }
        }
    }

    /// <summary>
    /// Builds the rows of a bill into one StringBuilder. bQry being true means the next row starts
    /// a new bill, so the buffer is cleared at the first row of a query rather than when the
    /// request is sent.
    /// </summary>
    public class BillQryMgr
    {
        private bool bQry = true;
        private StringBuilder sb = new StringBuilder();
        private static BillQryMgr _BillQryMgr = new BillQryMgr();
        public static BillQryMgr GetInstace()
        {
            return BillQryMgr._BillQryMgr;
        }
        /// <summary>
        /// A null user is ignored. When ClientService returns an operator user, that user replaces
        /// the one passed in.
        /// </summary>
        public void ReqBillInfoQry(ReqBillInfoQry req, UserBase user)
        {
            if (user == null)
                return;
            var optUser = ClientService.GetInstance().GetOprUsers();
            if (optUser != null)
                user = optUser;
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqBillInfoQry(req, (rsp, isEnd) =>
            {
                if (bQry)
                {
                    sb.Clear();
                    bQry = false;
                }

                // Each row adds one line: the bill data on success, or "ErrorNo,ErrorInfo" on
                // error. Rows "A" and "B" give "A\r\nB\r\n".
                if (rsp.ErrorNo == 0)
                {
                    sb.Append(rsp.CheckTabData);
                }
                else
                {
                    sb.Append(rsp.ErrorNo);
                    sb.Append(",");
                    sb.Append(rsp.ErrorInfo);
                }

                sb.Append("\r\n");

                // This becomes true on the last row, so the next query's first row clears the
                // buffer.
                bQry = isEnd;

                if (isEnd)
                {
                    ClientService.GetInstance().SetRspStrBillInfoNotify(sb.ToString());
                }
            });
        }

        internal string GetBillInfoString()
        {
            return sb.ToString();
        }

        internal List<RspBillInfoQry> GetBillInfos()
        {
            return new List<RspBillInfoQry>();
        }

    }

    /// <summary>
    /// Keeps custom arbitrage entries in a list and in a dictionary keyed by Code, and queues each
    /// add, replace and delete to SqlQueueService.
    /// </summary>
    public class CusArbitrageMgr
    {
        private List<CustomArbitrage> list { get; set; }
        private Dictionary<string, CustomArbitrage> dic;

        public CusArbitrageMgr() 
        {
            this.list = new List<CustomArbitrage>();
            this.dic = new Dictionary<string, CustomArbitrage>();
        }

        /// <summary>
        /// 从数据库加载组合Code
        /// </summary>
        private void LoadCusArbCodesFromDB()
        {
            var UserContext = ClientService.GetInstance().CurOperatorNo;
            Prironor.Persistence.Database.SqlLite.SqlQueueService.GetInstance().Select(UserContext, 17, null);
        }

        /// <summary>
        /// 添加或更改一组组合Code
        /// 
        /// code存在时，replace为true时，修改并返回true，为false时返回false
        /// 
        /// code不存在时，添加并返回true。
        /// </summary>
        /// <param name="cus"></param>
        /// <param name="replace"></param>
        /// <param name="IsFromDB">是否从数据库加载</param>
        /// <returns></returns>
        internal bool AddCusArbCode(CustomArbitrage cus, bool replace = false,bool IsFromDB = false)
        {
            // Example: adding a new code X returns true and queues it. Adding X again without
            // replace returns false and queues nothing. With replace, the old entry is removed and
            // the new one is appended at the end of the list. IsFromDB skips the queue in both
            // cases.
            bool result = false;
            if (cus == null || string.IsNullOrWhiteSpace(cus.Code))
                return result;

            if (!dic.ContainsKey(cus.Code))
            {
                dic[cus.Code] = cus;
                list.Add(cus);
                result = true;
            }
            else if (replace)
            {
                var old = dic[cus.Code];
                dic[cus.Code] = cus;
                list.Remove(old);
                list.Add(cus);
                result = true;
            }

            if (result && !IsFromDB)
                Prironor.Persistence.Database.SqlLite.SqlQueueService.GetInstance().Add(cus, null, 17);

            return result;
        }

        /// <summary>
        /// A blank or unknown code returns false. Otherwise the entry is removed from both
        /// collections and a delete is queued.
        /// </summary>
        internal bool DelCusArbCode(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
                return false;

            if (dic.ContainsKey(code))
            {
                var info = dic[code];
                list.Remove(info);
                dic.Remove(info.Code);
                Prironor.Persistence.Database.SqlLite.SqlQueueService.GetInstance().Delete(info, null, 17);
                return true;
            }

            return false;
        }

        internal CustomArbitrage GetCusArbCode(string code)
        {
            if (string.IsNullOrWhiteSpace(code) || !dic.ContainsKey(code))
                return null;
            else
                return dic[code];
        }

        /// <summary>
        /// Only the list is cleared, not dic. A code still in dic is therefore rejected by
        /// AddCusArbCode unless replace is true, and stays out of the list.
        /// </summary>
        internal List<CustomArbitrage> GetCusArbCodes()
        {
            list.Clear();//清除原来缓存

            LoadCusArbCodesFromDB();//从数据库加载

            return this.list;
        }

        /// <summary>
        /// Returns the live dictionary, so changes made by callers act on the cache itself.
        /// </summary>
        internal Dictionary<string, CustomArbitrage> GetCusArbCodesDic()
        {
            return this.dic;
        }
    }
}
