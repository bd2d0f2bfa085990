using IUV.Core;
using IUV.Core.Io;

namespace SELLAFEN
{
    /// <summary>
    /// 合约代码查询响应
    /// 
    /// 根据合约类型、交易所返回相应的合约代码列表
    /// </summary>
    public class ContractCodeQueryResponse
    {
        /// <summary>
        /// 合约代码
        /// </summary>
        public string ContractCode { get; set; }
        /// <summary>
        /// 合约名称
        /// </summary>
        public string ContractCodeName { get; set; }
        /// <summary>
        /// 品种 
        /// P：商品期货 I：股票指数期货 F:金融期货
        /// </summary> 
        public string ContractType { get; set; }
        /// <summary>
        /// 品种分类
        /// P：商品期货 I：股票指数期货 F:金融期货
        /// </summary> 
        public ProductClassType ProductClass { get; set; }
        /// <summary>
        /// 上市日期
        /// </summary>
        public string OpenDate { get; set; }
        /// <summary>
        /// 到期日期
        /// </summary>
        public string ExpireDate { get; set; }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 合约乘数
        /// </summary>
        public int Multiplier { get; set; }
        /// <summary>
        /// 报价单位
        /// </summary>
        public double PriceTick { get; set; }
        /// <summary>
        /// 交割年份(合约月份的年份)
        /// </summary>
        public int DeliverYear { get; set; }
        /// <summary>
        /// 交割月份(合约月份的月份)
        /// </summary>
        public int DeliverMonth { get; set; }
        /// <summary>
        /// 类别(C看涨、P看跌)
        /// </summary>
        public OptionType OptionsType { get; set; }
        /// <summary>
        /// 行权价
        /// </summary>
        public double StrikePrice { get; set; }
        /// <summary>
        /// 标的合约代码
        /// </summary>
        public string UnderlyingContractCode { get; set; }

        /// <summary>
        /// Readable one-line summary for display or logging. It covers only the identifying fields;
        /// dates, multiplier, price tick, delivery year and month, and strike price are left out,
        /// so add them here if the summary must show them.
        /// </summary>
        public override string ToString()
        {
            // A null string property prints as empty text rather than throwing. The enum
            // properties print their member name, or the bare number for an undefined value.
            // ContractType fills slot {2} and ProductClass fills slot {6}, so keep the argument
            // order matched to the labels.
            return string.Format("合约代码:{0},合约名称:{1},合约类别:{2},交易所:{3},期权类型:{4},标的合约代码:{5},合约品种分类:{6}",ContractCode,
                ContractCodeName,ContractType,ExchangeType,OptionsType,UnderlyingContractCode,ProductClass);
        }
    }
}
