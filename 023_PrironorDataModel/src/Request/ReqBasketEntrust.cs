using System.Collections.Generic;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 请求证券一篮子委托
    /// </summary>
    public class ReqBasketEntrust
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqBasketEntrust()
        {
            // Created here so callers can Add legs without a null check. The public setter can
            // still replace the list with null or with another list shared elsewhere.
            EntrustClob = new List<BasketParam>();
        }

        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 操作营业厅
        /// </summary>
        public int PopBranchNo { get; set; }

        /// <summary>
        /// 产品资产账户
        /// </summary>
        public string PtinvestAccount { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 机构属性
        /// 默认0
        /// </summary>
        public char OrganProp { get; set; }

        /// <summary>
        /// 定单渠道标识
        /// </summary>
        public int DirectNo { get; set; }

        /// <summary>
        /// 篮子委托种类
        /// </summary>
        public char EntrustType { get; set; }

        /// <summary>
        /// 一篮子委托参数
        /// </summary>
        public List<BasketParam> EntrustClob { get; set; }
    }

    /// <summary>
    /// One leg of a basket order. Each leg has its own exchange, code, side and price, so a single
    /// basket may mix exchanges and buy and sell directions.
    /// </summary>
    public class BasketParam
    {
        /// <summary>
        /// 交易所种类
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }

        /// <summary>
        /// 委托/轧差数量
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp { get; set; }

        /// <summary>
        /// 外部委托序号1
        /// </summary>
        public string EntrustReference { get; set; }

    }
}
