using Prironor.DataModel.Common;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 历史清算
    /// </summary>
    public class RspHisTrade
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
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 发生日期	
        /// </summary>
        public int ClearDate { get; set; }
        /// <summary>
        /// 成交序号			
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// 委托号	
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 交易所类型	
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 交易编码	
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 合约代码			
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 币种		
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 开平标志
        /// </summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 成交价格		
        /// </summary>
        public double BusinessPrice { get; set; }
        /// <summary>
        /// 每手金额
        /// </summary>
        public double AmountPerHand { get; set; }
        /// <summary>
        /// 成交时间			
        /// </summary>
        public int BusinessTime { get; set; }
        /// <summary>
        /// 成交数量		
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 成交费用		
        /// </summary>
        public double BusinessFare { get; set; }
        /// <summary>
        /// 减量平仓盈亏
        /// </summary>
        public double DropIncome { get; set; }
        /// <summary>
        /// 减量持仓盈亏
        /// </summary>
        public double DropIncomeFloat { get; set; }
        /// <summary>
        /// 成交识号			
        /// </summary>
        public string BusinessId { get; set; }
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
        /// 投机套保
        /// </summary>
        public char HedgeType { get; set; }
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
