/*
 * Copies a block of unmanaged memory into a new managed byte array.
 */
using System;

namespace Prironor.Business.Cmd
{
    class CCmdTools
    {
        static public unsafe Byte[] CopyData(void*data, int len)
        {
            Byte[] bytesData = new Byte[len];
            // len bytes must be readable starting at data.
            System.Runtime.InteropServices.Marshal.Copy(new IntPtr(data), bytesData, 0, len);
            return bytesData;
        }

    }
}
