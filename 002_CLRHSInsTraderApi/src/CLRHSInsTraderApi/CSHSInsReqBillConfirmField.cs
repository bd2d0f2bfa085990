/*
 * Names only the account concerned; AccountID reads null until set.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsReqBillConfirmField
	{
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
