namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 条件摆单成交报价信息
    /// </summary>
    public class CMOfferInfo
    {
        /// <summary>
        /// 数量
        /// </summary>
        public long? Amount { get; set; }

        /// <summary>
        /// 成交价
        /// </summary>
        public double? Price { get; set; }

        /// <summary>
        /// 站着数量
        /// </summary>
        public long? HangAmount { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public int OfferNo { get; set; }


        /// <summary>
        /// 报价字
        /// </summary>
        public string OfferName { get; set; }

        /// <summary>
        /// 波动率
        /// </summary>
        public double IV { get; set; }
    }
}
