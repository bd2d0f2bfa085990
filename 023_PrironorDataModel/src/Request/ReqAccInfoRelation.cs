namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 请求通过交易账户查询资金账户
    /// </summary>
    public class ReqAccInfoRelation
    {
        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 交易账户
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 产品账号
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        /// 券商资金账户
        /// </summary>
        public string BrokerId { get; set; }

        /// <summary>
        /// 访问端平台类型
        /// </summary>
        public char AccessPlatType { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 请求数量
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
    }
}
