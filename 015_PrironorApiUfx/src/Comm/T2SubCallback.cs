/*
 * Passes native subscription callbacks on to two managed delegate fields. OnReceived copies the
 * nLength-byte message into a managed array, wraps the record data and invokes
 * OnReceivedPubMsgEvent. OnRecvTickMsg forwards the tick text to OnRecvTickMsgEvent, and an unset
 * delegate means the message is dropped.
 */
using hundsun.mcapi;
using System;
using System.Runtime.InteropServices;

namespace Prironor.Api.Ufx.Comm
{
    public class T2SubCallback : hundsun.mcapi.CT2SubCallbackInterface
    {
        public OnReceivedPubMsgEventHandler OnReceivedPubMsgEvent;

        public OnRecvTickMsgEventHandler OnRecvTickMsgEvent;

        public override unsafe void OnReceived(CT2SubscribeInterface lpSub, int subscribeIndex, void* lpData, int nLength, tagSubscribeRecvData lpRecvData)
        {
            byte[] data = new byte[nLength];
            Marshal.Copy(new IntPtr(lpData), data, 0, nLength);
            SubscribeRecvData recvData = new SubscribeRecvData(lpRecvData);

            if (OnReceivedPubMsgEvent != null)
            {
                OnReceivedPubMsgEvent(subscribeIndex, data, recvData);
            }

            // The wrapper is disposed as soon as the handler returns, so handlers must not keep
            // recvData after the call.
            recvData.Dispose();
        }

        public override void OnRecvTickMsg(CT2SubscribeInterface lpSub, int subscribeIndex, string TickMsgInfo)
        {
            if (OnRecvTickMsgEvent != null)
            {
                OnRecvTickMsgEvent(subscribeIndex, TickMsgInfo);
            }                    
        }
    }
}
