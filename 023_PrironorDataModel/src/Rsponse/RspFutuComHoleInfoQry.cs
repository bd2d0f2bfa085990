/// 期货持仓明细信息查询返回 
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 期货持仓明细信息查询返回
    /// </summary>
    public class RspFutuComHoleInfoQry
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
        /// 期货交易所编码
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 合约明细
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 第二期货代码
        /// </summary>
        public string SecondCode { get; set; }
        /// <summary>
        /// 持仓数量
        /// </summary>
        public int EnableAmount { get; set; }
        /// <summary>
        /// 冻结保证金
        /// </summary>
        public double HoldMargin { get; set; }
        /// <summary>
        /// 开仓数量
        /// </summary>
        public int BeginAmount { get; set; }
        /// <summary>
        /// 期货账户
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 合约/期权组合编码
        /// </summary>
        public string ArbitCode { get; set; }
        /// <summary>
        /// 组合编码类型
        /// </summary>
        public char WeaveType { get; set; }
        /// <summary>
        /// 套保标志
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 第二合约套保标志
        /// </summary>
        public char SecondHedgeType { get; set; }

    }
}
