using Prironor.DataModel.Common;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Historical futures order row. The property is spelled ExchageType, and bindings and mappers
    /// have to use that exact name. For one order, EntrustAmount should be no less than
    /// BusinessAmount plus WithdrawAmount. ErrorMessage is the broker's per-order text and is
    /// separate from ErrorInfo, the status of the reply. InitDate is the order date and ClearDate
    /// is the settlement date, and the two can differ for night-session orders. CurrEntrustMargin
    /// and CurrEntrustFare are the amounts still frozen for the order at the time of the query.
    /// User is attached on the client side.
    /// </summary>
    public class RspHisOrder
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 委托日期
        ///	</summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 发生日期	
        /// </summary>
        public int ClearDate { get; set; }
        /// <summary>
        /// 委托号	
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 客户姓名	
        /// </summary>
        public string ClientName { get; set; }
        /// <summary>
        /// 交易所类型	
        /// </summary>
        public string ExchageType { get; set; }
        /// <summary>
        /// 交易帐户	
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 交易代码	
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 币种		
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 委托价格		
        /// </summary>
        public double EntrustPrice { get; set; }
        /// <summary>
        /// 开平仓类型
        /// </summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        /// 买卖类型
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 投机套保
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime { get; set; }
        /// <summary>
        /// 报单时间
        /// </summary>
        public int ReportTime { get; set; }
        /// <summary>
        /// 每手金额
        /// </summary>
        public double AmountPerHand { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }
        /// <summary>
        /// 撤单数量
        /// </summary>
        public int WithdrawAmount { get; set; }
        /// <summary>
        /// 当前委托保证金
        /// </summary>
        public double CurrEntrustMargin { get; set; }
        /// <summary>
        /// 委托类型
        /// </summary>
        public char EntrustType { get; set; }
        /// <summary>
        /// 委托确认编号 
        /// </summary>
        public string ConfirmId { get; set; }
        /// <summary>
        /// 当前委托费用
        /// </summary>
        public double CurrEntrustFare { get; set; }
        /// <summary>
        /// 强减原因	
        /// </summary>
        public char ForcedropReason { get; set; }
        /// <summary>
        /// 报单编号					
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        ///成交金额
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// 下单委托原因分类信息
        /// </summary>
        public string EntrustProp { get; set; }
        /// <summary>
        /// 参考合约代码
        /// </summary>
        public string ArbitCode { get; set; }
        /// <summary>
        /// 期权操作代码
        /// </summary>
        public string SecondCode { get; set; }
        /// <summary>
        /// 拉线类型
        /// </summary>
        public char WeaveType { get; set; }
        /// <summary>
        /// 拉线触发价
        /// </summary>
        public double SpringPrice { get; set; }
        /// <summary>
        /// 委托条件
        /// </summary>
        public char TimeCondition { get; set; }
        /// <summary>
        /// 有效期日
        /// </summary>
        public int ValidDate { get; set; }
        /// <summary>
        /// 成交量类型
        /// </summary>
        public char VolumeCondition { get; set; }
        /// <summary>
        /// 最小成交量
        /// </summary>
        public int FexMinVolume { get; set; }
        /// <summary>
        /// 期权类型
        /// </summary>
        public char FutuProductType { get; set; }
        /// <summary>
        /// 期权标的类型
        /// </summary>
        public char FoptType { get; set; }
        /// <summary>
        /// 行权价
        /// </summary>
        public double ExercisePrice { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string UnderlyingCode { get; set; }
        /// <summary>
        /// 返回数据集				
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 资金帐户			
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 用户信息
        /// </summary>
        public UserBase User { get; set; }
        /// <summary>
        /// 交易员号
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 经纪公司代码
        /// </summary>
        public string BrokerId { get; set; }
        /// <summary>
        /// 接入平台类型
        /// </summary>
        public char AccessPlatType { get; set; }
        /// <summary>
        /// 组合编码
        /// </summary>
        public string CombiNo { get; set; }
        /// <summary>
        /// 组合持仓号
        /// </summary>
        public string CombPositionID { get; set; }
    }
}
