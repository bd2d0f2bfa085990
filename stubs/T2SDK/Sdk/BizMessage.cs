// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace hundsun.t2sdk
{
    /// <summary>
    /// Routing address of a message; the in-process server needs none, so it carries no fields.
    /// </summary>
    public class CT2RouteInfo
    {
    }

    /// <summary>
    /// Reply data of the older callback form (only named in a signature by the callers).
    /// </summary>
    public class CT2RespondData
    {
    }

    /// <summary>
    /// A business message: header fields, key info and content. The Get*(int*) members hand out
    /// unmanaged copies that live until the part is replaced or the message is disposed.
    /// Packet type 0 is a request, 1 an answer.
    /// </summary>
    public unsafe class CT2BizMessage : IDisposable
    {
        private int function, packetType, packetId, issueType, returnCode, errorNo;
        private int systemNo, subSystemNo, branchNo, companyId, senderId;
        private string errorInfo = "";
        private byte[] keyInfo;
        private byte[] content;
        private CT2RouteInfo sendInfo = new CT2RouteInfo();
        private CT2RouteInfo targetInfo = new CT2RouteInfo();

        private IntPtr keyInfoMem, contentMem, buffMem;

        public CT2BizMessage()
        {
        }

        ~CT2BizMessage()
        {
            FreeAll();
        }

        public int GetFunction() { return function; }
        public void SetFunction(int value) { function = value; }
        public int GetPacketType() { return packetType; }
        public void SetPacketType(int value) { packetType = value; }
        public int GetPacketId() { return packetId; }
        public void SetPacketId(int value) { packetId = value; }
        public int GetIssueType() { return issueType; }
        public void SetIssueType(int value) { issueType = value; }
        public int GetReturnCode() { return returnCode; }
        public void SetReturnCode(int value) { returnCode = value; }
        public int GetErrorNo() { return errorNo; }
        public void SetErrorNo(int value) { errorNo = value; }
        public string GetErrorInfo() { return errorInfo; }
        public void SetErrorInfo(string value) { errorInfo = value ?? ""; }
        public int GetSystemNo() { return systemNo; }
        public void SetSystemNo(int value) { systemNo = value; }
        public int GetSubSystemNo() { return subSystemNo; }
        public void SetSubSystemNo(int value) { subSystemNo = value; }
        public int GetBranchNo() { return branchNo; }
        public void SetBranchNo(int value) { branchNo = value; }
        public int GetCompanyID() { return companyId; }
        public void SetCompanyID(int value) { companyId = value; }
        public int GetSenderId() { return senderId; }
        public void SetSenderId(int value) { senderId = value; }

        public void SetSendInfo(CT2RouteInfo info) { sendInfo = info ?? new CT2RouteInfo(); }
        public void SetTargetInfo(CT2RouteInfo info) { targetInfo = info ?? new CT2RouteInfo(); }

        internal byte[] KeyInfoBytes { get { return keyInfo; } set { keyInfo = value; } }
        internal byte[] ContentBytes { get { return content; } set { content = value; } }

        private static byte[] Copy(byte* data, int len)
        {
            if (data == null || len <= 0)
                return null;
            var b = new byte[len];
            Marshal.Copy((IntPtr)data, b, 0, len);
            return b;
        }

        private static void* Expose(byte[] data, ref IntPtr mem, int* len)
        {
            if (mem != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(mem);
                mem = IntPtr.Zero;
            }
            if (data == null)
            {
                if (len != null) *len = 0;
                return null;
            }
            mem = Marshal.AllocHGlobal(Math.Max(data.Length, 1));
            Marshal.Copy(data, 0, mem, data.Length);
            if (len != null) *len = data.Length;
            return (void*)mem;
        }

        public int SetKeyInfo(byte* data, int len)
        {
            keyInfo = Copy(data, len);
            return 0;
        }

        public void* GetKeyInfo(int* len)
        {
            return Expose(keyInfo, ref keyInfoMem, len);
        }

        public int SetContent(byte* data, int len)
        {
            content = Copy(data, len);
            return 0;
        }

        public void* GetContent(int* len)
        {
            return Expose(content, ref contentMem, len);
        }

        /// <summary>
        /// The whole message (header, key info, content) as one buffer.
        /// </summary>
        public void* GetBuff(int* len)
        {
            return Expose(ToBytes(), ref buffMem, len);
        }

        /// <summary>
        /// Replaces the whole message from a buffer made by GetBuff; nonzero when it is not one.
        /// </summary>
        public int SetBuff(byte* data, int len)
        {
            var b = Copy(data, len);
            return b != null && FromBytes(b) ? 0 : -1;
        }

        /// <summary>
        /// Turns a request into its answer: packet type 1, the routes swapped, the answer fields
        /// cleared.
        /// </summary>
        public int ChangeReq2AnsMessage()
        {
            packetType = 1;
            var t = sendInfo;
            sendInfo = targetInfo;
            targetInfo = t;
            returnCode = 0;
            errorNo = 0;
            errorInfo = "";
            return 0;
        }

        public void ReSet()
        {
            function = packetType = packetId = issueType = returnCode = errorNo = 0;
            systemNo = subSystemNo = branchNo = companyId = senderId = 0;
            errorInfo = "";
            keyInfo = null;
            content = null;
            FreeAll();
        }

        internal CT2BizMessage Clone()
        {
            var m = new CT2BizMessage();
            m.FromBytes(ToBytes());
            return m;
        }

        internal byte[] ToBytes()
        {
            using (var ms = new MemoryStream())
            using (var w = new BinaryWriter(ms, Encoding.UTF8))
            {
                w.Write(0x54324D47);
                w.Write(function); w.Write(packetType); w.Write(packetId); w.Write(issueType);
                w.Write(returnCode); w.Write(errorNo); w.Write(errorInfo ?? "");
                w.Write(systemNo); w.Write(subSystemNo); w.Write(branchNo); w.Write(companyId); w.Write(senderId);
                WriteBytes(w, keyInfo);
                WriteBytes(w, content);
                w.Flush();
                return ms.ToArray();
            }
        }

        private static void WriteBytes(BinaryWriter w, byte[] b)
        {
            w.Write(b == null ? -1 : b.Length);
            if (b != null) w.Write(b);
        }

        private static byte[] ReadBytes(BinaryReader r)
        {
            int n = r.ReadInt32();
            return n < 0 ? null : r.ReadBytes(n);
        }

        private bool FromBytes(byte[] b)
        {
            try
            {
                using (var r = new BinaryReader(new MemoryStream(b), Encoding.UTF8))
                {
                    if (r.ReadInt32() != 0x54324D47)
                        return false;
                    function = r.ReadInt32(); packetType = r.ReadInt32(); packetId = r.ReadInt32(); issueType = r.ReadInt32();
                    returnCode = r.ReadInt32(); errorNo = r.ReadInt32(); errorInfo = r.ReadString();
                    systemNo = r.ReadInt32(); subSystemNo = r.ReadInt32(); branchNo = r.ReadInt32(); companyId = r.ReadInt32(); senderId = r.ReadInt32();
                    keyInfo = ReadBytes(r);
                    content = ReadBytes(r);
                    return true;
                }
            }
            catch (EndOfStreamException)
            {
                return false;
            }
        }

        private void FreeAll()
        {
            foreach (var p in new[] { keyInfoMem, contentMem, buffMem })
            {
                if (p != IntPtr.Zero)
                    Marshal.FreeHGlobal(p);
            }
            keyInfoMem = contentMem = buffMem = IntPtr.Zero;
        }

        public void Dispose()
        {
            FreeAll();
            GC.SuppressFinalize(this);
        }
    }
}
