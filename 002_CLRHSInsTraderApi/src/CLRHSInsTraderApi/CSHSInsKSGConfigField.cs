/*
 * Holds a single signed-byte log flag that reads 0 until set and is stored without any check.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsKSGConfigField
	{
		private sbyte cLogFlag;
		public sbyte LogFlag
		{
			get
			{
				return this.cLogFlag;
			}
			set
			{
				this.cLogFlag = value;
			}
		}
 	}
}
