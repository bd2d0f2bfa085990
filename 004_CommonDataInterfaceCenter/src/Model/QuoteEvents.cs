using CommonDataInterfaceCenter.Interface;
using System;

namespace CommonDataInterfaceCenter.Model
{
    /// <summary>
    /// 报价委托点击事件
    /// </summary>
    public class QuoteEvents
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType;
        /// <summary>
        /// 证券代码
        /// </summary>
        public string Code;  //股票代码，期权代码
        /// <summary>
        /// 事件类
        /// </summary>
        public QEventType CEvent;
        /// <summary>
        /// 委托价格
        /// </summary>
        public Double EntrustPrice;

        /// <summary>
        /// Side prices sent next to EntrustPrice; nothing ties them to CEvent.
        /// </summary>
        public double BuyPrice;
        public double SalePrice;
    }
}
