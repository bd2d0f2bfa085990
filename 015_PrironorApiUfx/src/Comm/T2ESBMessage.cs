/*
 * Wraps a native business-message object. Its header fields appear as properties, and its whole
 * packet, key-info section and content section are copied across the native boundary as managed
 * byte arrays. MsgBody keeps a cached copy of the body, which every setter of buffer, key info or
 * content discards so the next read fetches it again. An instance from the parameterless
 * constructor owns the native message and disposes it; one wrapping an existing message leaves
 * disposal to the caller. Once no native message is held, header getters return -1, or fixed text
 * for ErrorInfo, and setters do nothing.
 */
using Prironor.Log;
using System;
using System.Runtime.InteropServices;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// T2ESB传输结构
    /// </summary>
    public class T2ESBMessage : IT2ESBMessage
    {
        private hundsun.t2sdk.CT2BizMessage mgrBizmsg;
        /// <summary>
        /// Cache for MsgBody. Null means the body has not been read yet or was invalidated by
        /// ClearMsgBody.
        /// </summary>
        private byte[] msgBody = null; 

        /// <summary>
        /// 获取bizmsg
        /// </summary>
        public hundsun.t2sdk.CT2BizMessage BizMsg { get { return mgrBizmsg; } }

        /// <summary>
        /// MsgBuffer
        /// </summary>
        public byte[] MsgBuffer
        {
            get { return this.GetBuffer(); }
            set { this.SetBuffer(value); }
        }

        /// <summary>
        /// 数据体
        /// </summary>
        public byte[] MsgBody
        {
            get
            {
                // Filled on the first read through GetMsgBody with its default tag. Later reads
                // return the same array instance, so changes a caller makes to it are seen by the
                // next reader.
                if (this.msgBody == null)
                {
                    this.msgBody = this.GetMsgBody();
                }
                return this.msgBody;
            }
            // Writes through SetMsgBody with tag 8. That reaches SetKeyInfo or SetContent, both of
            // which clear the cache first.
            set { this.SetMsgBody(value, 8); }
        }

        public byte PacketType
        {
            // With no native message, -1 is cast to byte, which gives 255 in an unchecked context.
            get { return (byte)(mgrBizmsg == null ? -1 : mgrBizmsg.GetPacketType()); }
            set { if (mgrBizmsg != null) { mgrBizmsg.SetPacketType(value); } }
        }

        public int PacketID
        {
            get { return (mgrBizmsg == null ? -1 : mgrBizmsg.GetPacketId()); }
            set { if (mgrBizmsg != null) { mgrBizmsg.SetPacketId(value); } }
        }

        public int FunctionID
        {
            get { return mgrBizmsg == null ? -1 : mgrBizmsg.GetFunction(); }
            set { if (mgrBizmsg != null) { mgrBizmsg.SetFunction(value); } }
        }

        public int IssueType
        {
            get { return mgrBizmsg == null ? -1 : mgrBizmsg.GetIssueType(); }
            set { if (mgrBizmsg != null) { mgrBizmsg.SetIssueType(value); } }
        }

        public int ReturnCode
        {
            get { return mgrBizmsg == null ? -1 : mgrBizmsg.GetReturnCode(); }
            set { if (mgrBizmsg != null) { mgrBizmsg.SetReturnCode(value); } }
        }

        public int ErrorNo
        {
            get { return mgrBizmsg == null ? -1 : mgrBizmsg.GetErrorNo(); }
            set { if (mgrBizmsg != null) { mgrBizmsg.SetErrorNo(value); } }
        }

        public string ErrorInfo
        {
            get { return mgrBizmsg == null ? "BisMsg Null" : mgrBizmsg.GetErrorInfo(); }
            set { if (mgrBizmsg != null) { mgrBizmsg.SetErrorInfo(value); } }
        }

        public int SystemNo
        {
            get { return mgrBizmsg == null ? -1 : mgrBizmsg.GetSystemNo(); }
            set { if (mgrBizmsg != null) { mgrBizmsg.SetSystemNo(value); } }
        }

        public int SubSystemNo
        {
            get { return mgrBizmsg == null ? -1 : mgrBizmsg.GetSubSystemNo(); }
            set { if (mgrBizmsg != null) { mgrBizmsg.SetSubSystemNo(value); } }
        }

        public int BranchNo
        {
            get { return mgrBizmsg == null ? -1 : mgrBizmsg.GetBranchNo(); }
            set { if (mgrBizmsg != null) { mgrBizmsg.SetBranchNo(value); } }
        }

        public int CompanyNo
        {
            get { return mgrBizmsg == null ? -1 : mgrBizmsg.GetCompanyID(); }
            set { if (mgrBizmsg != null) { mgrBizmsg.SetCompanyID(value); } }
        }

        public int SenderID
        {
            get { return mgrBizmsg.GetSenderId(); }
            set { mgrBizmsg.SetSenderId(value); }
        }

        /// <summary>
        /// Set only by the parameterless constructor. Dispose releases the native message only when
        /// this is true.
        /// </summary>
        private bool bOwner;
        /// <summary>
        /// 初始化
        /// </summary>
        public T2ESBMessage()
        {
            this.mgrBizmsg = new hundsun.t2sdk.CT2BizMessage();

            // A new message starts with these four routing numbers at -1.
            SystemNo = -1;

            SubSystemNo = -1;

            BranchNo = -1;

            CompanyNo = -1;

            this.bOwner = true;
        }

        public T2ESBMessage(hundsun.t2sdk.CT2BizMessage biz)
        {
            // The wrapped message is not owned, but its system, subsystem, branch and company
            // numbers are still overwritten with -1 here.
            this.mgrBizmsg = biz;

            SystemNo = -1;

            SubSystemNo = -1;

            BranchNo = -1;

            CompanyNo = -1;
        }

        /// <summary>
        /// 资源释放
        /// </summary>
        public void Dispose()
        {
            // A non-owning wrapper keeps its reference after Dispose, so its properties go on
            // working against the caller's message.
            if (bOwner && this.mgrBizmsg != null)
            {
                this.mgrBizmsg.Dispose();
                this.mgrBizmsg = null;
            }
        }

        /// <summary>
        /// 设置完整的打包数据
        /// </summary>
        /// <param name="messageBuffer"></param>
        public unsafe void SetBuffer(byte[] messageBuffer)
        {
            if (this.mgrBizmsg == null)
            {
                return;
            }

            // The cached body no longer matches once the packet is replaced, so it is dropped
            // before the write.
            this.ClearMsgBody();
            // Pins the array so the native call gets a stable pointer. A null array leads to a
            // NullReferenceException when its Length is read.
            fixed (byte* tempCharBuf = messageBuffer)
            {
                int res = this.mgrBizmsg.SetBuff(tempCharBuf, messageBuffer.Length);
                // Any non-zero native result is raised as a T2Exception carrying that code.
                if (res != 0)
                {
                    string errInfo = "T2BizMessage.SetBuffer Failed.";
                    throw new T2Exception(res, errInfo);
                }
            }
        }

        /// <summary>
        /// 获取打包的数据包
        /// </summary>
        /// <returns></returns>
        public unsafe byte[] GetBuffer()
        {
            if (this.mgrBizmsg == null)
            {
                return null;
            }

            int messageBufLen = 0;

            // The native call reports the length through the pointer argument. The bytes are then
            // copied out, so the returned array does not depend on native memory.
            void* messageBuf = this.mgrBizmsg.GetBuff(&messageBufLen);
            if (messageBuf == null)
            {
                return null;
            }

            byte[] t2bizmsg = new byte[messageBufLen];
            System.Runtime.InteropServices.Marshal.Copy((IntPtr)messageBuf, t2bizmsg, 0, messageBufLen);

            return t2bizmsg;
        }

        /// <summary>
        /// 设置KEYINFO数据
        /// </summary>
        /// <param name="messageBuffer"></param>
        public unsafe void SetKeyInfo(byte[] messageBuffer)
        {
            if (this.mgrBizmsg == null)
            {
                return;
            }

            this.ClearMsgBody();
            fixed (byte* tempCharBuf = messageBuffer)
            {
                // Unlike SetBuffer, the native result is not checked here or in SetContent.
                this.mgrBizmsg.SetKeyInfo(tempCharBuf, messageBuffer.Length);
            }
        }

        /// <summary>
        /// 获取KEYINFO的数据
        /// </summary>
        /// <returns></returns>
        public unsafe byte[] GetKeyInfo()
        {
            if (this.mgrBizmsg == null)
            {
                return null;
            }

            int keyinfolen = 0;
            void* keyinfobuf = this.mgrBizmsg.GetKeyInfo(&keyinfolen);
            // A null native pointer gives null, not an empty array; GetContent behaves the same
            // way.
            if (keyinfobuf == null)
            {
                return null;
            }

            byte[] t2bizmsg = new byte[keyinfolen];
            System.Runtime.InteropServices.Marshal.Copy((IntPtr)keyinfobuf, t2bizmsg, 0, keyinfolen);

            return t2bizmsg;
        }

        /// <summary>
        /// 设置成分交换的数据（CONTENT）
        /// </summary>
        /// <param name="messageBuffer"></param>
        public unsafe void SetContent(byte[] messageBuffer)
        {
            if (this.mgrBizmsg == null)
            {
                return;
            }

            this.ClearMsgBody();

            fixed (byte* tempCharBuf = messageBuffer)
            {
                this.mgrBizmsg.SetContent(tempCharBuf, messageBuffer.Length);
            }
        }

        /// <summary>
        /// 获取成分数据
        /// </summary>
        /// <returns></returns>
        public unsafe byte[] GetContent()
        {
            if (this.mgrBizmsg == null)
            {
                return null;
            }

            int contentLen = 0;
            void* temp = this.mgrBizmsg.GetContent(&contentLen);
            if (temp == null)
            {
                return null;
            }

            byte[] msgContent = new byte[contentLen];
            Marshal.Copy((IntPtr)temp, msgContent, 0, contentLen);

            return msgContent;
        }

        /// <summary>
        /// 交换收发地址并清除应答信息，用于应答消息
        /// </summary>
        public void ChangeReq2AnsMessage()
        {
            if (mgrBizmsg == null)
            {
                NLogger.LogSysDebug("mgrBizmsg null", "T2ESBMessage.ChangeReq2AnsMessage");
                return;
            }
            // A non-zero result throws. A missing native message, by contrast, is only logged at
            // debug level and the call returns quietly.
            int res = this.mgrBizmsg.ChangeReq2AnsMessage();
            if (res != 0)
            {
                string errInfo = "T2EsbMessage.ChangeReq2AnsMessage Failed.";
                throw new T2Exception(res, errInfo);
            }
        }

        /// <summary>
        /// 获取IT2UnPacker 
        /// <remark>
        /// 注意使用完毕后，请尽快调用ReleaseUnPacker释放<see cref="ReleaseUnPacker">ReleaseUnPacker</see>，调用后资源自动释放
        /// 注意使用完毕后，请尽快调用ReleaseUnPacker释放<see cref="ReleaseUnPacker">ReleaseUnPacker</see>，调用后资源自动释放
        /// 注意使用完毕后，请尽快调用ReleaseUnPacker释放<see cref="ReleaseUnPacker">ReleaseUnPacker</see>，调用后资源自动释放
        /// </remark>
        /// </summary>
        /// <returns></returns>
        [Obsolete]
        public IT2UnPacker GetUnPacker(int tag = 8)
        {
            IT2UnPacker bizPack = null;

            byte[] msgBuf = null;
            try
            {
                // Key info is read only when tag equals T2BIZ_KEYINFO; any other tag value reads
                // the content section.
                if ((int)HsConstValue.T2BizMessageMemberTag.T2BIZ_KEYINFO == tag)
                {
                    msgBuf = GetKeyInfo();
                }
                else
                {
                    msgBuf = GetContent();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the caller sees null rather than an
                // exception.
                NLogger.LogSysError(ex);
            }

            // A null or empty body produces no unpacker, so the caller must check for null before
            // use.
            if (msgBuf != null && msgBuf.Length > 0)
            {
                bizPack = new T2UnPacker(msgBuf);
            }

            return bizPack;
        }

        /// <summary>
        /// 释放IT2UnPacker资源
        /// </summary>
        /// <param name="unPacker"></param>
        [Obsolete]
        public void ReleaseUnPacker(IT2UnPacker unPacker)
        {
            if (unPacker != null)
            {
                unPacker.Dispose();
            }
        }

        /// <summary>
        /// 获取消息体
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public byte[] GetMsgBody(int tag = 8)
        {
            if ((int)HsConstValue.T2BizMessageMemberTag.T2BIZ_KEYINFO == tag)
            {
                return GetKeyInfo();
            }

            return GetContent();
        }

        /// <summary>
        /// 设置消息体
        /// </summary>
        /// <param name="msgBody"></param>
        /// <param name="tag"></param>
        public void SetMsgBody(byte[] msgBody, int tag = 8)
        {
            // Uses the same tag rule as GetMsgBody. The MsgBody property itself always passes tag
            // 8.
            if ((int)HsConstValue.T2BizMessageMemberTag.T2BIZ_KEYINFO == tag)
            {
                SetKeyInfo(msgBody);
                return;
            }

            SetContent(msgBody);
        }

        private void ClearMsgBody()
        {
            if (this.msgBody != null)
            {
                this.msgBody = null;
            }
        }

        /// <summary>
        /// 清空消息
        /// </summary>
        public void ReSet()
        {
            // The four routing numbers go back to -1 as in the constructors, and the send and
            // target routes are replaced with fresh route objects before the native reset.
            SystemNo = -1;
            SubSystemNo = -1;
            BranchNo = -1;
            CompanyNo = -1;

            this.ClearMsgBody();

            this.mgrBizmsg.SetSendInfo(new hundsun.t2sdk.CT2RouteInfo());
            this.mgrBizmsg.SetTargetInfo(new hundsun.t2sdk.CT2RouteInfo());

            this.mgrBizmsg.ReSet();
        }
    }

}
