/*
 * Settlement-bill confirmation request implementing IRequest; it carries only the request ID.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 结算单确认
    /// </summary>
    public class SpeedReqBillConfirmField : IRequest
    {


        public int  RequestID { get; set; }

    }
}
