/*
 * Login response data: broker, branch and operator identity, a user name, the trading and previous
 * trading days, a bill-confirm flag, front and session IDs, the max order reference, application
 * type and info, a risk level, the last MAC address, IP address and login time, a password-risk
 * type and a user ID. Each property wraps one field without validation. Strings read null, and
 * ints and signed bytes read 0, until set.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsRspOperLoginField
	{
		private string sBrokerID;

		public string BrokerID
		{
			get
			{
				return this.sBrokerID;
			}
			set
			{
				this.sBrokerID = value;
			}
		}
 	
		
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
 	
		
		private string sOperatorID;

		public string OperatorID
		{
			get
			{
				return this.sOperatorID;
			}
			set
			{
				this.sOperatorID = value;
			}
		}
 	
		
		private string sUserName;

		public string UserName
		{
			get
			{
				return this.sUserName;
			}
			set
			{
				this.sUserName = value;
			}
		}
 	
		
		/// <summary>
		/// TradingDay and PreTradingDay are independent ints; nothing here checks that one precedes
		/// the other.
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
 	
		
		private int iPreTradingDay;

		public int PreTradingDay
		{
			get
			{
				return this.iPreTradingDay;
			}
			set
			{
				this.iPreTradingDay = value;
			}
		}
 	
		
		private sbyte cBillConfirmFlag;

		public sbyte BillConfirmFlag
		{
			get
			{
				return this.cBillConfirmFlag;
			}
			set
			{
				this.cBillConfirmFlag = value;
			}
		}
 	
		
		/// <summary>
		/// FrontID and SessionID are separate ints, and this class never combines them, so any
		/// pairing is left to the code that reads them.
		/// </summary>
		private int iFrontID;

		public int FrontID
		{
			get
			{
				return this.iFrontID;
			}
			set
			{
				this.iFrontID = value;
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
		/// MaxOrderRef is a string, like OrderRef in ReqOrderInsertField, so a value such as
		/// "000042" keeps its leading zeros. Nothing here derives a next reference from it.
		/// </summary>
		private string sMaxOrderRef;

		public string MaxOrderRef
		{
			get
			{
				return this.sMaxOrderRef;
			}
			set
			{
				this.sMaxOrderRef = value;
			}
		}
 	
		
		private sbyte cUserApplicationType;

		public sbyte UserApplicationType
		{
			get
			{
				return this.cUserApplicationType;
			}
			set
			{
				this.cUserApplicationType = value;
			}
		}
 	
		private string sUserApplicationInfo;

		public string UserApplicationInfo
		{
			get
			{
				return this.sUserApplicationInfo;
			}
			set
			{
				this.sUserApplicationInfo = value;
			}
		}
 	
		/// <summary>
		/// RiskLevel is a string rather than a number and is stored exactly as received.
		/// </summary>
		private string sRiskLevel;

		public string RiskLevel
		{
			get
			{
				return this.sRiskLevel;
			}
			set
			{
				this.sRiskLevel = value;
			}
		}
 	
		
		private string sLastMacAddress;

		public string LastMacAddress
		{
			get
			{
				return this.sLastMacAddress;
			}
			set
			{
				this.sLastMacAddress = value;
			}
		}
 	
		
		private string sLastIPAddress;

		public string LastIPAddress
		{
			get
			{
				return this.sLastIPAddress;
			}
			set
			{
				this.sLastIPAddress = value;
			}
		}
 	
		
		/// <summary>
		/// LastLoginTime is an int, while LastMacAddress and LastIPAddress are strings; all of them
		/// read their default values until set.
		/// </summary>
		private int iLastLoginTime;

		public int LastLoginTime
		{
			get
			{
				return this.iLastLoginTime;
			}
			set
			{
				this.iLastLoginTime = value;
			}
		}
 	
		
		private sbyte cPasswordRiskType;

		public sbyte PasswordRiskType
		{
			get
			{
				return this.cPasswordRiskType;
			}
			set
			{
				this.cPasswordRiskType = value;
			}
		}
 	
		
		private string sUserID;
		public string UserID
		{
			get
			{
				return this.sUserID;
			}
			set
			{
				this.sUserID = value;
			}
		}
 	}
}
