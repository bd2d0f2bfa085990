/*
 * Converts managed strings to and from ANSI C strings for native calls, using the Marshal
 * unmanaged heap and the C runtime's strncpy_s.
 */
using System;
using System.Runtime.InteropServices;

public class CCLRHelper
{
    public static unsafe String PtrCharToString(sbyte* src)
    {
        return Marshal.PtrToStringAnsi(new IntPtr(src));
    }

	/// <summary>
	/// Returns unmanaged memory that the caller must free with ReleasePtr.
	/// </summary>
	public static IntPtr StringToPtr(String src)
	{
		return Marshal.StringToHGlobalAnsi ( src);
	}

	public static unsafe void StringToPtr(sbyte * dest, int size,String src)
	{
		var buffer = Marshal.StringToHGlobalAnsi(src);
		if (buffer != IntPtr.Zero)
		{
			// Copies at most size-1 bytes so the terminator still fits; for example, size 8 keeps
			// seven characters.
			NativeMethods.strncpy_s(dest, new UIntPtr((uint)size), (sbyte*)buffer, new UIntPtr((uint)(size - 1)));

			Marshal.FreeHGlobal(buffer);
		}
	}

	public static void ReleasePtr(IntPtr src)
	{
		Marshal.FreeHGlobal(src);
	}
}

internal static class NativeMethods
{
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
	public static extern unsafe int strncpy_s(sbyte* dest, UIntPtr destSize, sbyte* src, UIntPtr count);
}
