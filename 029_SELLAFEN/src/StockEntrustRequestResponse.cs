using IUV.Core;
using IUV.Core.Io;
using IUV.Core.Local;

namespace SELLAFEN
{
    /// <summary>
    /// 证券下单响应
    /// </summary>
    public class StockEntrustResponse : Response
    {
        /// <summary>
        /// 证券交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 委托买卖方向 
        /// </summary>
        public EntrustBS EntrustBS { get; set; }
        /// <summary>
        /// 委托数量 
        /// </summary>
        public int EntrustAmount { get; set; }
        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }
        /// <summary>
        /// 委托属性，长度为１
        /// </summary>
        public char EntrustProp { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime { get; set; }
        /// <summary>
        /// 委托日期
        /// </summary>
        public int EntrustDate { get; set; }
        /// <summary>
        /// 委托状态 
        /// </summary>
        public EntrustStatus EntrustState { get; set; }
        /// <summary>
        /// 合同序号,交易所返回，用于撤单
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 批量委托序号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public int DealAmount { get; set; }
        /// <summary>
        /// 成交均价
        /// </summary>
        public double DealAvgPrice { get; set; }
        /// <summary>
        /// 成交时间
        /// </summary>
        public string DealTime { get; set; }
        /// <summary>
        /// 成交日期
        /// </summary>
        public string DealDate { get; set; }
        /// <summary>
        /// 报盘编号
        /// </summary>
        public int ReportNo { get; set; }
        /// <summary>
        /// 席位编号
        /// </summary>
        public string SeatNo { get; set; }        
    }

    /// <summary>
    /// 证券余额查询请求
    /// </summary>
    public class StockQryBalanceRequest
    {
        
    }

    /// <summary>
    /// 证券撤单请求
    /// </summary>
    public class StockWithdrawEntrustRequest
    {
        /// <summary>
        /// 委托序号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 市场
        /// </summary>
        public string Market { get; set; }
        /// <summary>
        /// 账户
        /// </summary>
        public string Account { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 第三方ID
        /// </summary>
        public string ModelID { get; set; }
    }
}
