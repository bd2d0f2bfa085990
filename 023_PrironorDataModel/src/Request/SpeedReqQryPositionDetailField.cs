using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 速度通道查询持仓明细请求实体
    /// </summary>
    public class SpeedReqQryPositionDetailField:IRequest
    {
        //请求编号
        public int RequestID { get; set; }
    }


}
