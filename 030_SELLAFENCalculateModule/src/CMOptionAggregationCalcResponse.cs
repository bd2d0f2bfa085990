using System.Collections.Generic;
using IUV.Common.Models;
using IUV.Common.Models.Enums;
using System.Windows;
using IUV.Adapter.Quote;
using System.Security.Policy;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 通道数据
    /// </summary>
    public class CMOptionAggregationCalcResponse
    {
        /// <summary>
        /// 合约编码
        /// </summary>
        public string OptionCode { get; set; }
        /// <summary>
        /// 行情快照
        /// </summary>
        public QuoteSnapshot SnapShot { get; set; }
        /// <summary>
        /// 标的最新成交价
        /// </summary>
        public double LastPrice { get; set; }
        /// <summary>
        /// 标的最新买价
        /// </summary>
        public double BidPrice { get; set; }
        /// <summary>
        /// 标的最新卖价
        /// </summary>
        public double AskPrice { get; set; }
        /// <summary>
        /// 标的物快照
        /// </summary>
        public QuoteSnapshot UnderlyingSnapshot { get; set; }
        /// <summary>
        /// 标的物代码
        /// </summary>
        public string UnderlyingCode { get; set; }
        /// <summary>
        /// 内在价值
        /// </summary>
        public double IntrinsicValue { get; set; }
        /// <summary>
        /// 时间价值
        /// </summary>
        public double TimeValue { get; set; }
        /// <summary>
        /// 理论价格
        /// </summary>
        public double TheroeticalPrice { get; set; }
        /// <summary>
        /// 理论隐含波动率
        /// </summary>
        public double TheroeticalIV { get; set; }
        /// <summary>
        /// 最新隐含波动率
        /// </summary>
        public double LastIV { get; set; }
        /// <summary>
        /// 中间隐含波动率
        /// </summary>
        public double MidIV { get; set; }
        /// <summary>
        /// 可能空的中间隐含波动率
        /// </summary>
        public double NullableMidIV { get; set; }
        /// <summary>
        /// 卖出隐含波动率
        /// </summary>
        public double AskIV { get; set; }
        /// <summary>
        /// 买入隐含波动率
        /// </summary>
        public double BidIV { get; set; }
        /// <summary>
        /// 最新价格
        /// </summary>
        public double LastPayoff { get; set; }
        /// <summary>
        /// 买入价格
        /// </summary>
        public double BidPayoff { get; set; }
        /// <summary>
        /// 卖出价格
        /// </summary>
        public double AskPayoff { get; set; }
        /// <summary>
        /// Delta
        /// </summary>
        public double Delta { get; set; }
        /// <summary>
        /// Gamma
        /// </summary>
        public double Gamma { get; set; }
        /// <summary>
        /// Vega
        /// </summary>
        public double Vega { get; set; }
        /// <summary>
        /// Theta
        /// </summary>
        public double Theta { get; set; }
        /// <summary>
        /// Rho
        /// </summary>
        public double Rho { get; set; }
        /// <summary>
        /// Vanna
        /// </summary>
        public double Vanna { get; set; }
        /// <summary>
        /// Vomma
        /// </summary>
        public double Vomma { get; set; }
        /// <summary>
        /// Psi
        /// </summary>
        public double Psi { get; set; }
        /// <summary>
        /// Speed
        /// </summary>
        public double Speed { get; set; }
        /// <summary>
        /// 报价详情
        /// </summary>
        public List<CMOfferInfo> OfferInfos { get; set; }
        /// <summary>
        /// 计算器
        /// </summary>
        public IOptionCalc ItemCalculator { get; set; }
    }
}
