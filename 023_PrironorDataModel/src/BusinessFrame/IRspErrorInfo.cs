/*
 * Shared shape for responses that carry an error number and error text.
 */
namespace Prironor.DataModel.BusinessFrame
{
    /// <summary>
    /// 错误信息集成接口
    /// </summary>
    public interface IRspErrorInfo
    {
        int  ErrorNo { get; set; }
        string ErrorInfo { get; set; }
    }
}
