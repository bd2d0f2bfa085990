/*
 * Login request data for an operator: broker and operator IDs, a password and an auth code, plus
 * the application type, info and version and the client's MAC address, IP address and station
 * info. All are plain field wrappers with no checks, and the strings default to null.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsReqOperLoginField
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
 	
		
		private string sPassword;

		public string Password
		{
			get
			{
				return this.sPassword;
			}
			set
			{
				this.sPassword = value;
			}
		}
 	
		
		private string sAuthCode;

		public string AuthCode
		{
			get
			{
				return this.sAuthCode;
			}
			set
			{
				this.sAuthCode = value;
			}
		}
 	
		
		/// <summary>
		/// UserApplicationType is a single signed byte rather than a string, so only values from
		/// -128 to 127 fit, such as an ASCII letter code. It reads 0 until set.
		/// </summary>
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
 	
		
		private string sUserApplicationVersion;

		public string UserApplicationVersion
		{
			get
			{
				return this.sUserApplicationVersion;
			}
			set
			{
				this.sUserApplicationVersion = value;
			}
		}
 	
		
		/// <summary>
		/// MacAddress and IPAddress are free-form strings; no format is parsed or validated here,
		/// so "abc" is stored as readily as a real address.
		/// </summary>
		private string sMacAddress;

		public string MacAddress
		{
			get
			{
				return this.sMacAddress;
			}
			set
			{
				this.sMacAddress = value;
			}
		}
 	
		
		private string sIPAddress;

		public string IPAddress
		{
			get
			{
				return this.sIPAddress;
			}
			set
			{
				this.sIPAddress = value;
			}
		}
 	
		
		private string sUserStationInfo;
		public string UserStationInfo
		{
			get
			{
				return this.sUserStationInfo;
			}
			set
			{
				this.sUserStationInfo = value;
			}
		}
 	}
}
