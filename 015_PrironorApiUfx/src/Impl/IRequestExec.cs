using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Impl
{
    /// <summary>
    /// 请求执行
    /// </summary>
    public interface IRequestExec
    {
        /// <summary>
        /// 异步请求执行
        /// </summary>
        /// <param name="comm"></param>
        /// <returns></returns>
        int Execute(CommunicationHelper comm);

        /// <summary>
        /// 同步请求执行
        /// </summary>
        /// <param name="comm"></param>
        /// <returns></returns>
        object ExecuteSync(CommunicationHelper comm);
    }
}
