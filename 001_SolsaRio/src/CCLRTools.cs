/*
 * Converts a native null-terminated ANSI byte string into a managed string.
 */
using System;

public class CCLRTools
{
    public static unsafe string PtrCharToString(sbyte* src)
    {
        return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)src);
    }
}
