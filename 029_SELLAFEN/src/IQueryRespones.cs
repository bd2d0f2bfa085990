using System.Collections.Generic;

namespace SELLAFEN
{
    /// <summary>
    /// 查询响应
    /// </summary>
    public interface IQueryRespones
    {
        /// <summary>
        /// 获取股票实际持仓
        /// </summary>
        StockEntrustQueryResponse GetStockResponse(int entrustNo);

        /// <summary>
        /// 获取一个响应
        /// </summary>
        Response GetResponse(string key, UnderlyingTypeEnum underlyingType);

        /// <summary>
        /// 主动推送的请求对应的EntrustNo
        /// </summary>
        /// <param name="requestID">今后获取的EntrustNo</param>
        string GetEntrustWithRequestID(int requestID);

        /// <summary>
        /// 如果有正在请求的委托，则返回错误信息
        /// </summary>
        void ReportError();

        /// <summary>
        /// 添加关键字
        /// </summary>
        void AddKey(string entrustNo, IUpdateResponse Key, EntrustKeyType keyType);

        /// <summary>
        /// 添加关键字
        /// </summary>
        void AddKey(string entrustNo, List<IUpdateResponse> Keys, EntrustKeyType keyType, string batchNo = "");

        /// <summary>
        /// 添加委托合同号
        /// </summary>
        void AddWithdrawKey(int key, string EntrustKey, IUpdateResponse Key, EntrustKeyType keyType);

        /// <summary>
        /// 取消订阅
        /// </summary>
        void UnSubscribe(IUpdateResponse Key);

        /// <summary>
        /// 取消订阅数据Api实例
        /// </summary>
        void UnSubscribeDateApi(IDataApi dataApi);

        /// <summary>
        /// 订阅数据Api实例
        /// </summary>
        void SubscribeDataApi(IDataApi dataApi);

        /// <summary>
        /// 股票持仓信息查询
        /// </summary>
        StockHoldInfoQueryResponse GetStockHoldInfo(IDataApi dataApi, string code);

        /// <summary>
        /// 期货持仓信息查询
        /// </summary>
        List<FutureHoldInfoQueryResponse> GetFutuHoldInfo(IDataApi dataApi, string code);

        /// <summary>
        /// 获取合同号
        /// </summary>
        int GetBatchNo(int key ,int length);
    }
}
