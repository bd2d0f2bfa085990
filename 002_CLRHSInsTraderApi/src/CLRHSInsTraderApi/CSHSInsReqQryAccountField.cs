/*
 * Query input holding a branch ID (an int, 0 until set) and an account ID (a string, null until
 * set), both stored unchecked.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsReqQryAccountField
	{
		private int iBranchID;

		public int BranchID
		{
			get
			{
				return this.iBranchID;
			}
			set
			{
				this.iBranchID = value;
			}
		}
 	
		
		private string sAccountID;

		public string AccountID
		{
			get
			{
				return this.sAccountID;
			}
			set
			{
				this.sAccountID = value;
			}
		}
 	}
}
