using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 速度通道查询系统配置请求实体
    /// </summary>
    public class SpeedReqQrySysConfigField : IRequest
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
