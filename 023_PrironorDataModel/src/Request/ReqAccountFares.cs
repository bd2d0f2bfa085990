namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 请求账户费用查询
    /// </summary>
    public class ReqAccountFares
    {
        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 操作营业部
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 操作委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 营业部代码
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 密码
        /// <remarks>注意密码加解密器</remarks>
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 会话标识串
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 产品代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 请求数量
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }


        /// <summary>
        /// 客户ID
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易费用类型
        /// </summary>
        public char FutufareType { get; set; }

        /// <summary>
        /// 证券类型
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        /// 操作方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 产品子类型
        /// </summary>
        public char FutuProductType { get; set; }
    }
}
