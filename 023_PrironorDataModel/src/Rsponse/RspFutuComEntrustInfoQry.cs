/// 期货公共委托查询返回
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 期货公共委托查询返回
    /// </summary>
    public class RspFutuComEntrustInfoQry
    {
        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 委托日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 委托序号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 期货交易所编码
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 期货账号
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 第二期货代码 
        /// </summary>
        public string SecondCode { get; set; }
        /// <summary>
        /// 合约/期权组合编码
        /// </summary>
        public string ArbitCode { get; set; }
        /// <summary>
        /// 组合编码类型
        /// </summary>
        public char WeaveType { get; set; }
        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }
        /// <summary>
        /// 委托类型
        /// </summary>
        public char EntrustType { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        /// 套保标志
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 第二合约套保标志 
        /// </summary>
        public char SecondHedgeType { get; set; }
        /// <summary>
        /// 冻结保证金
        /// </summary>
        public double HoldMargin { get; set; }
        /// <summary>
        /// 状态说明
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        /// 组合策略
        /// </summary>
        public char Combdirection { get; set; }
        /// <summary>
        /// 委托场所
        /// </summary>
        public string EntrustOccasion { get; set; }
        /// <summary>
        /// 委托参考
        /// </summary>
        public string EntrustReference { get; set; }
        /// <summary>
        /// 详细组成
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 日期
        /// </summary>
        public int CurrDate { get; set; }
    }
}
