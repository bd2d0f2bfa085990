/*
 * Declares a named subscriber that raises OnPublished for published data and OnTicked for tick
 * messages. Subscribe takes a parameter object and a timeout, 10000 by default; one overload also
 * returns an unpacker. Subscriptions are cancelled by ID or by topic name.
 */
#region Reference
using System;
using hundsun.t2sdk;
using hundsun.mcapi;

#endregion

namespace Prironor.Api.Ufx.Comm
{
    public interface IMC2Subscriber : IDisposable
    {
        String Name
        {
            get;
            set;
        }

        Boolean IsTicked
        {
            get;
            set;
        }
    
        event OnReceivedPubMsgEventHandler OnPublished;

        event OnRecvTickMsgEventHandler OnTicked;

        Int32 Subscribe(IMC2SubscribeParameter subscribeParam, UInt32 timeout = 10000);

        Int32 Subscribe(IMC2SubscribeParameter subscribeParam, UInt32 timeout, out IT2UnPacker bizUnPack, IT2Packer bizPack = null);

        Int32 CancelSubscribe(Int32 subscribeID);

        void CancelSubscribe(String topicName);
    }
}
