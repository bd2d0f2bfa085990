/// 期权行权委托数据结构
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 期权行权委托
    /// </summary>
    public class RspFutuExecOrderInsert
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
        /// 行权编号
        /// </summary>
        public int ExerciseNo { get; set; }
        /// <summary>
        /// 委托参考
        /// </summary>
        public string ExerciseReference { get; set; }
        /// <summary>
        /// 请求编号
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        ///客户资金账号 
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        ///期货交易所编码 
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        ///持仓类型 
        /// </summary>
        public char PositionFlag { get; set; }
        /// <summary>
        ///委托方向 
        /// </summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        /// 套保标志
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        ///申请行权方式 
        /// </summary>
        public char ApplyFlag { get; set; }
        /// <summary>
        /// 申请行权数量
        /// </summary>
        public int ApplyAmount { get; set; }
        /// <summary>
        /// 自动放弃行权
        /// </summary>
        public char AutoDropFlag { get; set; }
        /// <summary>
        ///备兑不足是否申请行权标志 
        /// </summary>
        public char ApplyReserveFlag { get; set; }
        /// <summary>
        /// 行权后生成期货头寸是否需要保
        /// </summary>
        public char ApplyReserveFoptFlag { get; set; }
        /// <summary>
        /// 委托场所
        /// </summary>
        public string EntrustOccasion { get; set; }
        /// <summary>
        ///操作类型 
        /// </summary>
        public char ExecReportType { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime { get; set; }
    }
}
