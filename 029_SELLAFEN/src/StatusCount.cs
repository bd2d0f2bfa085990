using IUV.Tool.SimulateTradeTool;

namespace SELLAFEN
{
    /// <summary>
    /// 交易数据统计
    /// </summary>
    public class StatusCount
    {
        /// <summary>
        /// 当前交易数量
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// 算法状态
        /// </summary>
        public AlgoTradeStatus Status { get; set; }


        /// <summary>
        /// Identifier of the counted item.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Stock code of the counted item.
        /// </summary>
        public string StockCode { get; set; }


   
    }
}
