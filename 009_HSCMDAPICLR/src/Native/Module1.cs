// The glue the wrapper calls: the native callback object keeps a handle to the managed SPI 4 bytes in.
using System;
using System.Runtime.InteropServices;
using HSCMDAPI_CLR;

internal static unsafe class Module1
{
    /// <summary>Points the callback object's handle slot at the managed SPI.</summary>
    internal static void SetSpiTarget(NativeCmdSpi* spi, CSHSCmdSpi target)
    {
        IntPtr* slot = (IntPtr*)((byte*)spi + 4);
        if (*slot == IntPtr.Zero) *slot = GCHandle.ToIntPtr(GCHandle.Alloc(target));
        else { GCHandle handle = GCHandle.FromIntPtr(*slot); handle.Target = target; }
    }

    /// <summary>Frees the handle in the slot and clears it.</summary>
    internal static void FreeSpiHandle(NativeSpiBase* slot)
    {
        IntPtr* handle = (IntPtr*)slot;
        if (*handle == IntPtr.Zero) return;
        GCHandle.FromIntPtr(*handle).Free();
        *handle = IntPtr.Zero;
    }

    internal static void delete(void* p) { Marshal.FreeHGlobal((IntPtr)p); }
}
