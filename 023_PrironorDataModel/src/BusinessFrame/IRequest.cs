/*
 * Lets BusinessFrameImpl stamp and read a request id; 0 there means unassigned.
 */
namespace Prironor.DataModel.BusinessFrame
{
    /// <summary>
    /// 请求接口
    /// </summary>
    public interface IRequest
    {
        int RequestID { get; set; }
    }
}
