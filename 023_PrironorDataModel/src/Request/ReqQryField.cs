namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 查询请求
    /// </summary>
    public class ReqQryField
    {
        /// <summary>
        /// 默认构造函数，有一些需要初始化值的
        /// </summary>
        public ReqQryField()
        {
            // The default query direction is '0', so a new query reads forward from the position
            // string unless it is changed.
            QueryDirection = '0';
        }
        /// <summary>
        /// 交易员代码 
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 产品代码 
        /// 如果产品代码为空则根据交易员和交易单元确定相应券商
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 合约代码，根据代码转换为证券代码交易。 
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 币种代码
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 查询类型
        /// </summary>
        public QueryType QueryType { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 请求笔数
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 委托序号
        /// </summary>
        public int OrderNo { get; set; }

        /// <summary>
        /// 合约产品类别
        /// </summary>
        public char FutuProductType { get; set; }

        /// <summary>
        /// 查询方式
        ///0-按产品查询;1-按期货账户查询
        /// </summary>
        public char QueryMode { get; set; }

        /// <summary>
        /// 投机套保
        /// </summary>
        public char HedgeFlag { get; set; }

        /// <summary>
        /// 买卖方向
        /// 单电警示保证金查询使用
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 委托状态装换值 (新接口反馈字段) 
        /// </summary>
        public string EnEntrustStatus { get; set; }

        /// <summary>
        /// 委托合同号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 委托方式      “询价成交 c;  交易所报价确认 m”
        /// </summary>
        public char EntrustType { get; set; }

        /// <summary>
        /// 套利合约代码
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        /// weavetype持仓放开交易笔数
        /// </summary>
        public char WeaveType { get; set; }

        /// <summary>
        /// 委托日期
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 交易账户
        /// </summary>
        public string PtinvestAccount { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public int SerialNo { get; set; }

        /// <summary>
        /// ETF标志
        /// </summary>
        public char EtfFlag { get; set; }

        /// <summary>
        /// 直接编号
        /// </summary>
        public int DirectNo { get; set; }

        /// <summary>
        /// 委托属性(新接口返回)
        /// 取值 Imem_Prop 
        /// </summary>
        public string EnPtEntrustProp { get; set; }

        /// <summary>
        /// of标志
        /// </summary>
        public char OfFlag { get; set; }

        /// <summary>
        /// 委托类别
        /// </summary>
        public char RetransType { get; set; }

        /// <summary>
        /// 组合编号
        /// </summary>
        public string CombiNo { get; set; }

        /// <summary>
        /// 成交序号
        /// </summary>
        public int BusinessSerialNo { get; set; }

        /// <summary>
        /// 申报序号
        /// </summary>
        public int ReportNo { get; set; }

        /// <summary>
        /// 本系统生成的委托流水
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// 原始报单号
        /// </summary>
        public string OrigOrderId { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string EnExchangeType { get; set; }

        /// <summary>
        /// 查询方向
        /// </summary>
        public char QueryDirection { get; set; }

        /// <summary>
        /// 同笔委托指令集
        /// </summary>
        public int ActionIn { get; set; }

        /// <summary>
        /// 定位合同号
        /// 此时返回在此申报合同之前的数据，默认返回值是加委托之前的数据
        /// </summary>
        public int LocateEntrustNo { get; set; }

        /// <summary>
        ///  委托属性(新接口返回) 
        ///  取值 Imem_Prop
        /// </summary>
        public string EnEntrustProp { get; set; }

        /// <summary>
        /// 复制一份新的
        /// </summary>
        /// <returns></returns>
        public ReqQryField CopyNew()
        {
            // MemberwiseClone makes a shallow copy. All fields here are value types or strings, so
            // changing a property on the copy leaves the source unchanged. This lets one template
            // be reused for several queries, for example with different PositionStr values while
            // paging. A new reference-type field would be shared between the copy and the source.
            return (ReqQryField)this.MemberwiseClone();
        }
    }
}
