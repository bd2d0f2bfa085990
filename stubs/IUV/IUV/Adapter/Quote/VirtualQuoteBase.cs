// Stand-in for the IUV quote platform: not served by any package registry.
using System;
using System.Collections.Generic;
using IUV.Common.Models;

namespace IUV.Adapter.Quote
{
    /// <summary>
    /// Base of the quote sources a program hands to the platform. Every member answers empty
    /// (no snapshot, no bars, nothing subscribed); a source overrides the members it serves and
    /// publishes quotes through RaiseOnPublished. A given callback gets the same answer.
    /// </summary>
    public abstract class VirtualQuoteBase : IQuoteBase
    {
        protected VirtualQuoteBase()
        {
        }

        public event OnQuotePublishedEventHandler OnPublished;
        public event OnServerStatusChangedEventHandler OnConnected;
        public event OnServerStatusChangedEventHandler OnServerStatusChanged;
        public event OnSessionStatusChangedEventHandler OnSessionStatusChanged;
        public event OnMarketInitializedEventHandler OnMarketInitialized;
        public event OnQuoteInitializedEventHandler OnQuoteInitialized;
        public event OnQuoteDataInitializedEventHandler OnQuoteDataInitialized;
        public event OnReceiveSubscribeResultEventHandler OnReceiveSubscribeResult;

        public void RaiseOnPublished(object sender, QuoteSnapshot snapshot)
        {
            OnPublished?.Invoke(sender, snapshot);
        }








        public virtual void Subscribe(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Quote)
        {
        }

        public virtual void Subscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Quote)
        {
        }

        public virtual void Subscribe(string prodCode, string marketCode, object targetObj, SubscribeType subType = SubscribeType.Quote)
        {
        }

        public virtual void CancelSubscribe(object targetObj)
        {
        }

        public virtual void CancelSubscribe(QuoteCode productKey, object targetObj)
        {
        }

        public virtual void CancelSubscribe(IList<QuoteCode> productKeys, object targetObj)
        {
        }

        public virtual void CancelSubscribe(string prodCode, string marketCode, object targetObj)
        {
        }

        public virtual QuoteSnapshot GetSnapshot(string prodCode, string marketCode, object targetObj = null, Action<QuoteSnapshot> callback = null)
        {
            callback?.Invoke(null);
            return null;
        }

        public virtual IList<QuoteSnapshot> GetSnapshot(IList<QuoteCode> codes, object targetObj = null, Action<IList<QuoteSnapshot>> callback = null)
        {
            var result = new List<QuoteSnapshot>();
            callback?.Invoke(result);
            return result;
        }

        public virtual QuoteSnapshot GetSnapshotByCache(string prodCode, string marketCode)
        {
            return null;
        }

        public virtual IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, RelateType relateType, KLinePeriod period, int date = 0, int time = -1, int count = 200,
            SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.None, Action<string, string, IList<KLineInfo>> callback = null)
        {
            return GetKLineByOffset(prodCode, marketCode, period, date, time, count, direction, mode, callback);
        }

        public virtual IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200,
            SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.None, Action<string, string, IList<KLineInfo>> callback = null)
        {
            return Answer(prodCode, marketCode, new List<KLineInfo>(), callback);
        }

        public virtual IList<KLineInfo> GetKLineByRange(string prodCode, string marketCode, long startDate, long endDate, KLinePeriod period = KLinePeriod.Day,
            RightRecoveryMode mode = RightRecoveryMode.None, Action<string, string, IList<KLineInfo>> callback = null)
        {
            return Answer(prodCode, marketCode, new List<KLineInfo>(), callback);
        }

        public virtual IList<TrendInfo> GetTrend(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0, Action<string, string, IList<TrendInfo>> callback = null)
        {
            return Answer(prodCode, marketCode, new List<TrendInfo>(), callback);
        }

        public virtual IList<TickInfo> GetTick(string prodCode, string marketCode, int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Prev, int count = 0,
            Action<string, string, IList<TickInfo>> callback = null)
        {
            return Answer(prodCode, marketCode, new List<TickInfo>(), callback);
        }

        public virtual IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> codes, IList<string> marketCodes, SpecialMarker marker, string sortField, IList<string> fields, int start, int count, SortType sortType, Action<IList<QuoteSnapshot>> callback = null)
        {
            var result = new List<QuoteSnapshot>();
            callback?.Invoke(result);
            return result;
        }

        public virtual IList<QuoteSnapshot> GetKeyboradWizard(string key, int count, List<string> marketCodes = null, Action<IList<QuoteSnapshot>> callback = null)
        {
            var result = new List<QuoteSnapshot>();
            callback?.Invoke(result);
            return result;
        }

        public virtual IList<QuoteSnapshot> GetUnderlyingList(List<string> marketCodes)
        {
            return new List<QuoteSnapshot>();
        }

        public virtual IList<QuoteSnapshot> GetProductList(OptionFilterParam filter)
        {
            return new List<QuoteSnapshot>();
        }

        public virtual IList<CodeProperty> GetCodeProperty(List<QuoteCode> codes)
        {
            return new List<CodeProperty>();
        }

        public virtual IList<MarketInfo> GetMarketList(string mic)
        {
            return new List<MarketInfo>();
        }

        public virtual ServerInfo GetServerInfo(string serverName = null)
        {
            return null;
        }

        public virtual IList<KLineInfo> GetOptionCompositeBuildMonitorKLineByOffset(List<OptionCompositeBuildMonitorModel> codes, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200,
            SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.None, Action<List<QuoteCode>, IList<KLineInfo>> callback = null)
        {
            var result = new List<KLineInfo>();
            callback?.Invoke(null, result);
            return result;
        }

        public virtual QuoteSnapshot GetOptionCompositeBuildMonitorSnapshot(List<QuoteCode> codes)
        {
            return null;
        }

        public virtual void ClearOptionCompositeBuildMonitorCache(string mic)
        {
        }

        public virtual void SubscribeGroup(IList<QuoteCode> cacheKeys, IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Quote)
        {
        }

        public virtual IList<KLineInfo> GetGroupKLineByOffset(List<QuoteCode> codes, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200,
            SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.None, Action<List<QuoteCode>, IList<KLineInfo>> callback = null)
        {
            var result = new List<KLineInfo>();
            callback?.Invoke(codes, result);
            return result;
        }

        public virtual QuoteSnapshot GetGroupSnapshotByCache(List<QuoteCode> codes)
        {
            return null;
        }

        public virtual IList<TickInfo> GetGroupTick(string prodCode, string marketCode, int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Prev, int count = 0,
            Action<string, string, IList<TickInfo>> callback = null)
        {
            return Answer(prodCode, marketCode, new List<TickInfo>(), callback);
        }

        public virtual IList<TrendInfo> GetGroupTrend(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0, Action<string, string, IList<TrendInfo>> callback = null)
        {
            return Answer(prodCode, marketCode, new List<TrendInfo>(), callback);
        }

        private static IList<T> Answer<T>(string prodCode, string marketCode, IList<T> result, Action<string, string, IList<T>> callback)
        {
            callback?.Invoke(prodCode, marketCode, result);
            return result;
        }
    }
}
