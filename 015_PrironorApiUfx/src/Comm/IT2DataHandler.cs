/*
 * Declares the connection-level service: initialisation from a configuration file or object, and
 * connect, reconnect and disconnect with timeouts that default to 10000. It covers connection
 * state, synchronous and callback-based sending, and events for register, close, receive and
 * heartbeat. It is also the factory for messages, packers, unpackers and subscribers, with a
 * Release method for each of the first three.
 */
using hundsun.t2sdk;

using System;

namespace Prironor.Api.Ufx.Comm
{
    public interface IT2DataHandler
    {
        T2Configuration Configuration { get; }

        event OnRegisterEventHandler OnRegister;

        event OnCloseEventHandler OnClose;

        event OnReceivedEventHandler OnReceived;

        event OnHeartCallEventHandler OnHeartCalled;

        /// <summary>
        /// This is a settable property, not an event, so assigning it replaces any earlier handler.
        /// </summary>
        Action<Object, IT2ESBMessage> OnPublish { get; set; }

        String SelfAddress { get; }

        String SelfMac { get; }

        String RealAddress { get; }

        Boolean Initialed { get; }

        Boolean IsConnected { get; }

        String ConfigFile { get; }

        Int32 ConnectStatus { get; }

        void Init(String configFile = "", Boolean saveToFile = false);

        void Init(T2Configuration config, String saveFile = "");

        void Connect(UInt32 timeout = 10000u);

        /// <summary>
        /// 断线自动重连
        /// </summary>
        void ReConnect(UInt32 timeout = 10000u);

        void Disconnect();

        /// <summary>
        /// The message is passed by ref, so after the call the caller's variable may refer to a
        /// different message object.
        /// </summary>
        void SyncSend(ref IT2ESBMessage esbmsg, UInt32 timeout = 10000u);

        void AsyncSend(IT2ESBMessage esbmsg, OnReceivedEventHandler callback);
        
        /// <summary>
        /// 获得devfaq错误信息
        /// </summary>
        /// <param name="ErrorCode"></param>
        /// <returns></returns>
        String GetErrorMsg(Int32 ErrorCode);

        /// <summary>
        /// 获得订阅者对象
        /// </summary>
        /// <param name="name">对象名称</param>
        /// <param name="iTimeOut">用于进行异步通信时的默认超时时间（单位 毫秒）	建议至少5000毫秒</param>
        /// <param name="iInitRecvQLen">消息获取队列内部初始为容纳多少条消息，越大初始消耗的内存越多，建议设置为3*tpc数</param>
        /// <param name="iStepRecvQLen">消息获取队列每次增量为容纳多少条消息	建议设置为0，即为自动扩展</param>
        /// <returns></returns>
        IMC2Subscriber GetSubscriber(String name, Int32 iTimeOut, Int32 iInitRecvQLen, Int32 iStepRecvQLen);

        /// <summary>
        /// 获得消息中间件最后的错误信息
        /// </summary>
        /// <returns></returns>
        String GetMCLastError();

        /// <summary>
        /// 获得esbmsg
        /// </summary>
        /// <returns></returns>
        IT2ESBMessage GetT2Esbmsg(Int32 functionNo = 0, Int32 systemNo = -1, Int32 subSystemNo = -1, Int32 branchNo = -1, Int32 companyNo = -1);

        IT2Packer GetT2Packer();

        IT2Packer GetT2Packer(int packerVersion);

        IT2UnPacker GetT2UnPacker();

        /// <summary>
        /// A call with no arguments resolves to the parameterless overload above, not to this one
        /// with its default of 2.
        /// </summary>
        IT2UnPacker GetT2UnPacker(int packerVersion = 2);

        IT2UnPacker GetT2UnPacker(byte[] buffer);

        /// <summary>
        /// Pairs with GetT2Esbmsg; T2Callback returns the messages it gets from its owner through
        /// the owner's ReleaseT2Esbmsg.
        /// </summary>
        void ReleaseT2Esbmsg(IT2ESBMessage esbmsg);

        void ReleaseT2Packer(IT2Packer packer);

        void ReleaseT2UnPacker(IT2UnPacker unpacker);
    }
}
