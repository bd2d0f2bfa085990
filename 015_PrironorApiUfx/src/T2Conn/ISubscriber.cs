/*
 * Lets a subscriber supply its topic name and set its filters on a subscription parameter.
 */
#region Reference
using Prironor.Api.Ufx.Comm;

#endregion

namespace Prironor.Api.Ufx.T2Conn
{
    /// <summary>
    /// 消息服务订阅者接口
    /// 通过此接口的目的是得到本身的topic和对应的Filter
    /// </summary>
    public interface ISubscriber
    {
        string TopicName();

        void InitFilter(IMC2SubscribeParameter param);
    }
}
