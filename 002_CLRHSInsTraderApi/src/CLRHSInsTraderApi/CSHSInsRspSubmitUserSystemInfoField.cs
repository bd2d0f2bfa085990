using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	/// <summary>
	/// Has no members, so an instance carries only its type.
	/// </summary>
	public class CSHSInsRspSubmitUserSystemInfoField
	{
	}
}
