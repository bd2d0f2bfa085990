/*
 * Declares callback signatures for subscription data and tick messages. It also defines the
 * settings of a subscription: topic, start and replace flags, send interval, extra data, and
 * name/value filters that can be read back by index or field name. The underlying SDK object is
 * exposed through Suber.
 */
using hundsun.mcapi;
using System;

namespace Prironor.Api.Ufx.Comm
{
    public delegate void OnReceivedPubMsgEventHandler(Int32 subscribeID, Byte[] data, SubscribeRecvData subRecvData);

    public delegate void OnRecvTickMsgEventHandler(Int32 subscribeID, String tickMsgInfo);

    public interface IMC2SubscribeParameter : IDisposable
    {
        CT2SubscribeParamInterface Suber { get; }

        String TopicName { get; set; }

        Boolean FromNow { get; set; }

        Boolean Replace { get; set; }

        Int32 SendInterval { get; set; }

        Int32 FilterCount { get; }

        Byte[] AppendData { get; set; }

        void SetFilter(String filterName, String filterValue);

        String GetFilterName(Int32 index);

        String GetFilterValue(Int32 index);

        String GetFilterValue(String fieldName);

        void SetReturnField(String fieldName);
    }
}
