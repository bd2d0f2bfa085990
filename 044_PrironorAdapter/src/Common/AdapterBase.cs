/*
 * Adapts the local client service and public data service to the quote and trade interfaces
 * through a shared instance. Construction hooks the client service's order and trade notifications
 * and re-raises each push through this class's own events, so consumers only attach to
 * OrderReceieved and BusinessReceieved. Order calls turn the client service's boolean result into
 * 0 or -1, and queries pass straight through to the two services. Quote subscriptions look up a
 * QuoteSubscriber by source string in SuberList, reusing it across calls, and the callback passed
 * most recently replaces any earlier one for that source.
 */
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Prironor.Adapter.Common
{
    /// <summary>
    /// 本地直连服务（UMT）,业务适配层接口的实现
    /// </summary>
    public class AdapterBase : IQuoteAdater, ITradeAdapter
    {
        /// <summary>
        /// 委托主推事件
        /// </summary>
        public event Action<RspQryBusiness> BusinessReceieved;

        /// <summary>
        /// 找到实例对象（单件）
        /// </summary>
        /// <returns></returns>
        public static AdapterBase GetInstance()
        {
            // The static field initializer creates the instance when the class is first used, so
            // callers of this method share one object and its event wiring.
            return _instance;
        }

        /// <summary>
        /// /单件模式
        /// </summary>
        private static AdapterBase _instance = new AdapterBase();

        /// <summary>
        /// 委托回报主推事件
        /// </summary>
        public event Action<RspQryOrder> OrderReceieved;

        /// <summary>
        /// 委托回报主推推送
        /// </summary>
        /// <param name="order">委托回报内容</param>
        private void ClientService_OrderReceieved(RspQryOrder order)
        {
            // The null check makes a push with no attached listener do nothing instead of
            // throwing.
            if (OrderReceieved != null)
                OrderReceieved(order);
        }
        private object _lockObj;
        /// <summary>
        /// 构造，注册成交、委托的业务回调
        /// </summary>
        public AdapterBase()
        {
            _lockObj = new object();
            // The handlers are added per constructed object, so an extra instance made with the
            // public constructor would hook the same notifications a second time on its own.
            Prironor.Business.Core.Services.ClientService.GetInstance().RspOrderNotify += ClientService_OrderReceieved;
            Prironor.Business.Core.Services.ClientService.GetInstance().TradeNotify += AdapterBase_TradeNotify;
        }

        void AdapterBase_TradeNotify(Prironor.DataModel.Rsponse.RspQryBusiness obj)
        {
            if (BusinessReceieved != null)
                BusinessReceieved(obj);
        }

        /// <summary>
        /// 当前用户
        /// </summary>
        public UserBase CurrentUser
        {
            get
            {
                return ClientService.GetInstance().CurUserBase;
            }
        }

        /// <summary>
        /// 委托下单
        /// </summary>
        /// <param name="req">下单消息主体</param>
        /// <param name="user">操作用户</param>
        /// <returns></returns>
        public int Entrust(ReqEntrustField req, UserBase user)
        {
            // The boolean maps to 0 on success and -1 on failure, and every order sent this way is
            // tagged with OrderRefSource.Api.
            if (!ClientService.GetInstance().Entrust(req, user, OrderRefSource.Api))
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// 委托撤单
        /// </summary>
        /// <param name="req">撤单消息主体</param>
        /// <param name="user">操作用户</param>
        /// <returns></returns>
        public int Withdraw(ReqWithdrawField req, UserBase user)
        {
            if (!ClientService.GetInstance().Withdraw(req, user))
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// 查询成交记录
        /// </summary>
        /// <param name="user">操作用户</param>
        /// <returns></returns>
        public List<RspQryBusiness> GetBusinesses(UserBase user)
        {
            // An empty filter string is passed to GetAllTrades; the user argument is not passed
            // on.
            return ClientService.GetInstance().GetAllTrades("");
        }
        /// <summary>
        /// 查询代码列表
        /// </summary>
        /// <param name="exchange">市场代码</param>
        /// <returns></returns>
        public List<RspQryHQSnapshot> GetCodes(string exchange)
        {
            // A null or empty exchange returns the full code list, a known key returns a copy of
            // that market's list, and an unknown key shows a message box and returns null, so
            // callers must handle null.
            if (string.IsNullOrEmpty(exchange))
                return PublicDataService.GetInstance().GetAllMarketCode().ToList();
            else
            {
                if (PublicDataService.GetInstance().Market.ContainsKey(exchange))
                    return PublicDataService.GetInstance().Market[exchange].ToList();
                else
                {
                    MessageBox.Show("交易所标记错误！请检查是否正确！");
                    return null;
                }
            }
        }
        /// <summary>
        /// 查询持仓信息
        /// </summary>
        /// <param name="user">操作用户</param>
        /// <returns></returns>
        public List<RspQryHold> GetHolds(UserBase user)
        {
            return ClientService.GetInstance().GetAllHolds("");
        }
        /// <summary>
        /// 获取最新一笔行情（非订阅）
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchange"></param>
        /// <returns></returns>
        public RspQryHQSnapshot GetLatestQuote(string code, string exchange = "")
        {
            return PublicDataService.GetInstance().GetLastHQ(code, exchange);
        }
        /// <summary>
        /// 查询委托记录
        /// </summary>
        /// <param name="user">操作用户</param>
        /// <returns></returns>
        public List<RspQryOrder> GetOrders(UserBase user)
        {
            return ClientService.GetInstance().GetAllOrders("");
        }
        /// <summary>
        /// 订阅行情
        /// </summary>
        /// <param name="source">订阅者ID（唯一）</param>
        /// <param name="code">单只产品代码</param>
        /// <param name="exchange">市场代码</param>
        /// <param name="QuotePush">行情主推接口</param>
        /// <returns></returns>
        public int Subscribe(string source, string code, string exchange, Action<RspQryHQSnapshot> QuotePush)
        {
            QuoteSubscriber subscriber = FetchOrDefaultSuberber(source);
            // Assignment replaces any earlier callback, so one source has a single callback shared
            // by all of its subscribed codes.
            subscriber.QuoteReceived = QuotePush;
            ClientService.GetInstance().ReqSubHq(subscriber, code, exchange);

            return 0;
        }
        /// <summary>
        /// 订阅行情
        /// </summary>
        /// <param name="source">订阅者ID(唯一)</param>
        /// <param name="subList">产品列表</param>
        /// <param name="QuotePush">行情主推接口</param>
        /// <returns></returns>
        public int Subscribe(string source, List<string> subList, Action<RspQryHQSnapshot> QuotePush)
        {
            List<RspQryHQSnapshot> objList = new List<RspQryHQSnapshot>();
            // The loop iterates over a copy of subList, and each code is looked up with an empty
            // exchange before the snapshots are sent as one list request.
            foreach (var item in subList.ToList())
            {
                var tmp = PublicDataService.GetInstance().GetLastHQ(item, "");
                objList.Add(tmp);
            }
            QuoteSubscriber subscriber = FetchOrDefaultSuberber(source);
            subscriber.QuoteReceived = QuotePush;

            ClientService.GetInstance().ReqSubHqList(subscriber, objList, false);

            return 0;
        }
        /// <summary>
        /// 退订行情
        /// </summary>
        /// <param name="source">订阅者ID</param>
        /// <param name="code">单只产品代码</param>
        /// <param name="exchange">市场代码</param>
        /// <returns></returns>
        public int UnSubscribe(string source, string code, string exchange)
        {
            // An unknown source still gets a new subscriber created and stored before the cancel
            // request is sent.
            QuoteSubscriber subscriber = FetchOrDefaultSuberber(source);
            ClientService.GetInstance().ReqCancelSubHq(subscriber, code, exchange);

            return 0;
        }

        public ObservableCollection<OptionUnderlying> GetUnderlyingCodes()
        {
            return PublicDataService.GetInstance().GetUnderlyingCodes();
        }

        public ObservableCollection<OptionMonth> GetOptionMonth(string underlyingCode)
        {
            return PublicDataService.GetInstance().GetOptionMonth(underlyingCode);
        }

        #region helpers

        /// <summary>
        /// Created lazily on the first lookup; entries are matched by their Subscriber string and
        /// are never removed here.
        /// </summary>
        public List<QuoteSubscriber> SuberList;
        private QuoteSubscriber FetchOrDefaultSuberber(string source)
        {
            if (SuberList == null)
            {
                SuberList = new List<QuoteSubscriber>();
                var subscriber = new QuoteSubscriber() { Subscriber = source };
                SuberList.Add(subscriber);
                return subscriber;
            }
            // Matching uses string Equals, so source ids are compared case-sensitively.
            var subs = SuberList.Where(s => s.Subscriber.Equals(source))
                                                     .FirstOrDefault();
            if (subs != null)
                return subs;

             subs = new QuoteSubscriber() { Subscriber = source };
            SuberList.Add(subs);
            return subs;
        }

        #endregion
    }
}
