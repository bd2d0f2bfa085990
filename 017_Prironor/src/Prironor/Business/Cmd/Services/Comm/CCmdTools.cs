/*
 * Copies a block of unmanaged memory into a new managed byte array, so the caller keeps the bytes
 * after the native buffer is gone.
 */
using System;
using System.Runtime.InteropServices;
using Prironor.DataModel.TradeCmd;
using Prironor.Api.Ufx;
using CMDBridge;

namespace Prironor.Business.Cmd.Services.Comm
{
    class CCmdTools
    {
        public static unsafe byte[] CopyData(void* data, int len)
        {
            // A negative len throws here, and a len of zero gives an empty array.
            byte[] ret = new byte[len];
            IntPtr pTrs = (IntPtr)data;
            ///非托管拷贝到托管
            System.Runtime.InteropServices.Marshal.Copy(pTrs, ret, 0, len);
            return ret;
        }
    }
}
