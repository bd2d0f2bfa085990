/*
 * Converts a pointer to a null-terminated ANSI byte string into a managed string.
 */
using System;
using System.Runtime.InteropServices;

public class CCLRTools 
{
    public static unsafe string PtrCharToString(System.SByte* src)
    {
        return Marshal.PtrToStringAnsi((IntPtr)src);
    }

}
