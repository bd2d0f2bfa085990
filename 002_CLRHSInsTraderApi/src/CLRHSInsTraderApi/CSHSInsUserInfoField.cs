/*
 * User identity and client details: broker, branch and operator IDs, a password, the application
 * type, info and version, MAC and IP addresses, and OpStation. Compared with ReqOperLoginField, it
 * adds an int BranchID, has no AuthCode, and names its station member OpStation instead of
 * UserStationInfo.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsUserInfoField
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
 	
		
		/// <summary>
		/// UserApplicationType is a signed byte holding -128 to 127, and it reads 0 until set.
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
 	
		
		/// <summary>
		/// IPAddress and MacAddress are plain strings, and no format check is made on either.
		/// </summary>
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
 	
		
		private string sOpStation;
		public string OpStation
		{
			get
			{
				return this.sOpStation;
			}
			set
			{
				this.sOpStation = value;
			}
		}
 	}
}
