// Stand-in for the IUV quote platform: not served by any package registry.
using System;
using System.Collections.Generic;
using IUV.Common.Models;

namespace IUV.Adapter.Quote
{
    /// <summary>A quote source: subscriptions, snapshots, K-lines and the events it raises.</summary>
    public interface IQuoteBase
    {
        event OnQuotePublishedEventHandler OnPublished;
        event OnServerStatusChangedEventHandler OnConnected;
        event OnServerStatusChangedEventHandler OnServerStatusChanged;
        event OnSessionStatusChangedEventHandler OnSessionStatusChanged;
        event OnMarketInitializedEventHandler OnMarketInitialized;
        event OnQuoteInitializedEventHandler OnQuoteInitialized;
        event OnQuoteDataInitializedEventHandler OnQuoteDataInitialized;
        event OnReceiveSubscribeResultEventHandler OnReceiveSubscribeResult;

        void Subscribe(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Quote);
        void Subscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Quote);
        void Subscribe(string prodCode, string marketCode, object targetObj, SubscribeType subType = SubscribeType.Quote);

        void CancelSubscribe(object targetObj);
        void CancelSubscribe(QuoteCode productKey, object targetObj);
        void CancelSubscribe(IList<QuoteCode> productKeys, object targetObj);
        void CancelSubscribe(string prodCode, string marketCode, object targetObj);

        QuoteSnapshot GetSnapshot(string prodCode, string marketCode, object targetObj = null, Action<QuoteSnapshot> callback = null);
        IList<QuoteSnapshot> GetSnapshot(IList<QuoteCode> codes, object targetObj = null, Action<IList<QuoteSnapshot>> callback = null);
        QuoteSnapshot GetSnapshotByCache(string prodCode, string marketCode);

        IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, RelateType relateType, KLinePeriod period, int date = 0, int time = -1, int count = 200,
            SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.None, Action<string, string, IList<KLineInfo>> callback = null);
        IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200,
            SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.None, Action<string, string, IList<KLineInfo>> callback = null);
        IList<KLineInfo> GetKLineByRange(string prodCode, string marketCode, long startDate, long endDate, KLinePeriod period = KLinePeriod.Day,
            RightRecoveryMode mode = RightRecoveryMode.None, Action<string, string, IList<KLineInfo>> callback = null);
        IList<TrendInfo> GetTrend(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0, Action<string, string, IList<TrendInfo>> callback = null);
        IList<TickInfo> GetTick(string prodCode, string marketCode, int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Prev, int count = 0,
            Action<string, string, IList<TickInfo>> callback = null);

        IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> codes, IList<string> marketCodes, SpecialMarker marker, string sortField, IList<string> fields, int start, int count, SortType sortType, Action<IList<QuoteSnapshot>> callback = null);
        IList<QuoteSnapshot> GetKeyboradWizard(string key, int count, List<string> marketCodes = null, Action<IList<QuoteSnapshot>> callback = null);
        IList<QuoteSnapshot> GetUnderlyingList(List<string> marketCodes);
        IList<QuoteSnapshot> GetProductList(OptionFilterParam filter);
        IList<CodeProperty> GetCodeProperty(List<QuoteCode> codes);
        IList<MarketInfo> GetMarketList(string mic);
        ServerInfo GetServerInfo(string serverName = null);

        IList<KLineInfo> GetOptionCompositeBuildMonitorKLineByOffset(List<OptionCompositeBuildMonitorModel> codes, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200,
            SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.None, Action<List<QuoteCode>, IList<KLineInfo>> callback = null);
        QuoteSnapshot GetOptionCompositeBuildMonitorSnapshot(List<QuoteCode> codes);
        void ClearOptionCompositeBuildMonitorCache(string mic);
    }
}
