using System.Xml.Serialization;
using SELLAFEN.Properties;
using IUV.Tool.SimulateTradeTool;

namespace SELLAFEN
{
    /// <summary>
    /// 期权合约查询返回数据项
    /// </summary>
    public class OptionCodeItem
    {
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 期权代码
        /// </summary>
        public string OptionCode { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string ContractCode { get; set; }
        /// <summary>
        /// 期权名称
        /// </summary>
        public string OptionName { get; set; }
        /// <summary>
        /// 期权类型
        /// </summary>
        public OptionType OptionType { get; set; }
        /// <summary>
        /// 标的代码
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 每手份数
        /// </summary>
        public int AmountPerHand { get; set; }
        /// <summary>
        /// 期权行权方式
        /// </summary>
        public OptionStyle OptionMode { get; set; }
        /// <summary>
        /// 行权价格
        /// </summary>
        public double ExercisePrice { get; set; }
        /// <summary>
        /// 价格单位
        /// </summary>
        public double PriceStep { get; set; }
        /// <summary>
        /// 期权可买交易开始日期
        /// </summary>
        public int BeginDate { get; set; }
        /// <summary>
        /// 期权可买交易结束日期
        /// </summary>
        public int EndDate { get; set; }
        /// <summary>
        /// 期权可行权开始日期
        /// </summary>
        public int ExeBeginDate { get; set; }
        /// <summary>
        /// 期权可行权结束日期
        /// </summary>
        public int ExeEndDate { get; set; }
    }
}
