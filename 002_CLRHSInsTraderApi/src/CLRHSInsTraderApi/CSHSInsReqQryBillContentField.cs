/*
 * Query input for bill content: an account, begin and end dates as ints, and signed-byte currency,
 * bill type and language codes.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsReqQryBillContentField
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
 	
		
		/// <summary>
		/// BeginDate and EndDate are independent and both read 0 until set. Nothing here rejects a
		/// begin date later than the end date.
		/// </summary>
		private int iBeginDate;

		public int BeginDate
		{
			get
			{
				return this.iBeginDate;
			}
			set
			{
				this.iBeginDate = value;
			}
		}
 	
		
		private int iEndDate;

		public int EndDate
		{
			get
			{
				return this.iEndDate;
			}
			set
			{
				this.iEndDate = value;
			}
		}
 	
		
		/// <summary>
		/// Each code is a single signed byte that reads 0 until set.
		/// </summary>
		private sbyte cCurrencyID;

		public sbyte CurrencyID
		{
			get
			{
				return this.cCurrencyID;
			}
			set
			{
				this.cCurrencyID = value;
			}
		}
 	
		
		private sbyte cBillType;

		public sbyte BillType
		{
			get
			{
				return this.cBillType;
			}
			set
			{
				this.cBillType = value;
			}
		}
 	
		
		private sbyte cLanguageType;
		public sbyte LanguageType
		{
			get
			{
				return this.cLanguageType;
			}
			set
			{
				this.cLanguageType = value;
			}
		}
 	}
}
