/*
 * Holds one trader's id, name and product table. The constructor copies the id and name and starts
 * ProductDict as an empty dictionary keyed by string.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Common
{//期货行情服务器，原始Comb产品结构，考虑到组合产品的产生，需要专门的字段对组合产品进行描述

    public class TraderProducts
    {
        public string TraderId
        {
            set;
            get;
        }

        public string TraderName
        {
            set;
            get;
        }
        /// <summary>
        /// 每个期货行情服务器，都持有一份自己的产品结构，包含有组合产品
        /// </summary>
        public Dictionary<string, CombProduct> ProductDict
        {
            set;
            get;
        }

        public TraderProducts(string tradeID, string traderName)
        {
            TraderId = tradeID;
            TraderName = traderName;
            // ProductDict is non-null after construction unless a caller sets it to null.
            ProductDict = new Dictionary<string, CombProduct>();
        }
    }
}
