/*
 * Converts a native ANSI C string pointer to a managed string.
 */
using System;
using System.Runtime.InteropServices;

///自建的一些扩展工具
public class CCLRTools
{
    /// 将C字符串转C#字符串
    public static unsafe string PtrCharToString(sbyte* src)
    {
        return Marshal.PtrToStringAnsi((IntPtr)src);
    }
}
