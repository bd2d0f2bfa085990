/*
 * Response to a bill confirmation: the account, a signed-byte status, and an int date and an int
 * time. Every setter stores its value unchecked.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsRspBillConfirmField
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
 	
		
		private sbyte cBillConfirmStatus;

		public sbyte BillConfirmStatus
		{
			get
			{
				return this.cBillConfirmStatus;
			}
			set
			{
				this.cBillConfirmStatus = value;
			}
		}
 	
		
		/// <summary>
		/// ConfirmDate and ConfirmTime are separate ints that both read 0 until set; this class
		/// does not define their encoding.
		/// </summary>
		private int iConfirmDate;

		public int ConfirmDate
		{
			get
			{
				return this.iConfirmDate;
			}
			set
			{
				this.iConfirmDate = value;
			}
		}
 	
		
		private int iConfirmTime;
		public int ConfirmTime
		{
			get
			{
				return this.iConfirmTime;
			}
			set
			{
				this.iConfirmTime = value;
			}
		}
 	}
}
