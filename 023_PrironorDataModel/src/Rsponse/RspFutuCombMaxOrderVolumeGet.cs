/// 获取组合出最大可委托量
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 获取组合出最大可委托量
    /// </summary>
    public class RspFutuCombMaxOrderVolumeGet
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
        /// 当前可委托数
        /// </summary>
        public int CurrentAmount { get; set; }
        /// <summary>
        /// 可委托数
        /// </summary>
        public int EnableAmount { get; set; }
        /// <summary>
        /// 最大可委托数
        /// </summary>
        public int MaxEntrustAmount { get; set; }
        /// <summary>
        /// 合约期权组合编号
        /// </summary>
        public string ArbitCode { get; set; }
        
    }
}
