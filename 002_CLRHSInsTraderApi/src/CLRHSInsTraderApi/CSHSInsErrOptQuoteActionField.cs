/*
 * Describes a quote action together with an error message: the account, exchange and instrument it
 * concerned, the error text, integer trading-day, insert and report stamps, a session ID and the
 * action reference. Strings default to null and ints to 0, and every setter stores its value
 * unchecked.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsErrOptQuoteActionField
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
 	
		
		private string sExchangeID;

		public string ExchangeID
		{
			get
			{
				return this.sExchangeID;
			}
			set
			{
				this.sExchangeID = value;
			}
		}
 	
		
		private string sInstrumentID;

		public string InstrumentID
		{
			get
			{
				return this.sInstrumentID;
			}
			set
			{
				this.sInstrumentID = value;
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
 	
		
		/// <summary>
		/// The day and time stamps are plain ints, so their layout is whatever the producer writes.
		/// Because 0 is also the unset value, an unset stamp can't be told apart from a real 0.
		/// </summary>
		private int iTradingDay;

		public int TradingDay
		{
			get
			{
				return this.iTradingDay;
			}
			set
			{
				this.iTradingDay = value;
			}
		}
 	
		
		private int iInsertDate;

		public int InsertDate
		{
			get
			{
				return this.iInsertDate;
			}
			set
			{
				this.iInsertDate = value;
			}
		}
 	
		
		private int iInsertTime;

		public int InsertTime
		{
			get
			{
				return this.iInsertTime;
			}
			set
			{
				this.iInsertTime = value;
			}
		}
 	
		
		private int iReportTime;

		public int ReportTime
		{
			get
			{
				return this.iReportTime;
			}
			set
			{
				this.iReportTime = value;
			}
		}
 	
		
		private int iSessionID;

		public int SessionID
		{
			get
			{
				return this.iSessionID;
			}
			set
			{
				this.iSessionID = value;
			}
		}
 	
		
		/// <summary>
		/// QuoteActionRef is a string rather than an int, so leading zeros and non-digit characters
		/// survive unchanged.
		/// </summary>
		private string sQuoteActionRef;
		public string QuoteActionRef
		{
			get
			{
				return this.sQuoteActionRef;
			}
			set
			{
				this.sQuoteActionRef = value;
			}
		}
 	}
}
