using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.T2Conn
{
    /// <summary>
    /// 消息处理回调
    /// </summary>
    /// <param name="Comm"></param>
    /// <param name="esbmsg"></param>
    public delegate void OnT2ReceivedEventHandler(CommunicationHelper Comm, IT2ESBMessage esbmsg);
}
