/*
 * Turns a pointer to null-terminated ANSI bytes into a managed string; a null pointer yields null.
 */
using System;
using System.Runtime.InteropServices;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

public class CCLRTools
{
	public CCLRTools()
	{
	}
	public static  unsafe string PtrCharToString( sbyte* src)
	{
		return Marshal.PtrToStringAnsi((IntPtr)src);
	}
}
