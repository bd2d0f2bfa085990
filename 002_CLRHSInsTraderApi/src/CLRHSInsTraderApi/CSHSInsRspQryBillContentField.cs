/*
 * Bill content result: an account ID and the whole content held in one string. Both read null
 * until set.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsRspQryBillContentField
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
 	
		
		private string sBillContent;
		public string BillContent
		{
			get
			{
				return this.sBillContent;
			}
			set
			{
				this.sBillContent = value;
			}
		}
 	}
}
