/// 予估金项目流水查询返回  
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 予估金项目流水查询返回
    /// </summary>
    public class RspFutuHisjourQry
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
        /// 发生日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 流水号
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// 项目编码类型
        /// </summary>
        public int BusinessFlag { get; set; }
        /// <summary>
        /// 项目名称
        /// </summary>
        public string BusinessName { get; set; }
        /// <summary>
        /// 发生金额
        /// </summary>
        public double OccurBalance { get; set; }
        /// <summary>
        /// 余额
        /// </summary>
        public double PostBalance { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 项目流水明细
        /// </summary>
        public string PositionStr { get; set; }

    }
}
