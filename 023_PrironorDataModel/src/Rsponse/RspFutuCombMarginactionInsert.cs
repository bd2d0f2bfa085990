/// <summary>
/// 组合保证金参数维护数据结构
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 组合保证金参数维护
    /// </summary>
    public class RspFutuCombMarginactionInsert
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
        /// 委托序号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        /// 定单引用
        /// </summary>
        public string EntrustReference { get; set; }
        /// <summary>
        /// 请求编号
        /// </summary>
        public int SessionNo { get; set; }
    }
}
