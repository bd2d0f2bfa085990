using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// ArbitCode and Arbicode are two distinct properties whose names differ by one letter. A
    /// reader must pick the one the filling code sets. LegNum is a String, so a leg count needs
    /// parsing before arithmetic, and int.Parse throws on null or non-digit text. MaxLimitAmount
    /// and MinLimitAmount are Int32, while the limit prices are Double.
    /// </summary>
    public class RspCheckCombineCode
    {
        /// <summary>
        ///请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        ///错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        ///错误信息
        /// </summary>
        public String ErrorInfo { get; set; }
        /// <summary>
        ///套利合约代码
        /// </summary>
        public String ArbitCode { get; set; }
        /// <summary>
        ///市场类型
        /// </summary>
        public String FutuExchType { get; set; }
        /// <summary>
        ///套利合约代码
        /// </summary>
        public String Arbicode { get; set; }
        /// <summary>
        ///腿数
        /// </summary>
        public String LegNum { get; set; }
        /// <summary>
        ///期货最小变动价位
        /// </summary>
        public Double FutuPriceStep { get; set; }
        /// <summary>
        ///商品期货最高限价
        /// </summary>
        public Double HighLimitPrice { get; set; }
        /// <summary>
        ///商品期货最低限价
        /// </summary>
        public Double LowLimitPrice { get; set; }
        /// <summary>
        ///商品期货单笔最大下单量
        /// </summary>
        public Int32 MaxLimitAmount { get; set; }
        /// <summary>
        ///商品期货单笔最小下单量
        /// </summary>
        public Int32 MinLimitAmount { get; set; }
        /// <summary>
        ///期权合约判断委托价格上限
        /// </summary>
        public Double UplimitedPrice { get; set; }
        /// <summary>
        ///期权合约判断委托价格下限
        /// </summary>
        public Double DownlimitedPrice { get; set; }
    }
}
