/*
 * Pairs an int error ID with an error message string; the ID reads 0 and the message null until
 * set.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsRspInfoField
	{
		private int iErrorID;

		public int ErrorID
		{
			get
			{
				return this.iErrorID;
			}
			set
			{
				this.iErrorID = value;
			}
		}
 	
		private string sErrorMsg;
		public string ErrorMsg
		{
			get
			{
				return this.sErrorMsg;
			}
			set
			{
				this.sErrorMsg = value;
			}
		}
	}
}
