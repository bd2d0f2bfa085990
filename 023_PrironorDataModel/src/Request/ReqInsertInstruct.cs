namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 目前只做临盘、组合保护指令
    /// </summary>
    public class ReqInsertInstruct
    {
        /// <summary>
        /// InstructAmount is a double though only whole numbers are sent; ExchangeType uses this
        /// program's own codes, which the lower layer must map to the interface's codes.
        /// </summary>
        public ReqInsertInstruct() { }

        /// <summary>
        /// 请求Id
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        /// 组合编号
        /// </summary>
        public string CombiNo { get; set; }

        /// <summary>
        /// 交易员（经办人）
        /// </summary>
        public string Trader { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易市场类型,IU自有定义，根据接口定义在底层需要自行复制转换
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 指定股票代码，对于国债时不填
        /// </summary>
        public string EntrustCode { get; set; }

        /// <summary>
        /// 投机套保,投机-S，套保-H
        /// </summary>
        public char WeaveType { get; set; }

        /// <summary>
        /// 套保类型  套保-H，一般套保-B，风险对冲-A
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 委托方向（买卖方向）
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 买卖方向,开平仓
        /// </summary>
        public char Direction { get; set; }

        /// <summary>
        /// 交易数量吗，目前全部传整数
        /// </summary>
        public double InstructAmount { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 委托价格类型
        /// </summary>
        public char PriceType { get; set; }

        /// <summary>
        /// 有效期类型
        /// </summary>
        public char TimeCondition { get; set; }

        /// <summary>
        /// 操作备注
        /// </summary>
        public string Remark { get; set; }
    }
}
