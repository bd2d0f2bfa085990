/*
 * Request data for authentication, all strings: broker and operator IDs, a password, user
 * application info, an app ID and an auth code. Each property reads null until set and stores any
 * value unchanged.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsReqAuthenticateField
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
 	
		
		private string sAppID;

		public string AppID
		{
			get
			{
				return this.sAppID;
			}
			set
			{
				this.sAppID = value;
			}
		}
 	
		
		/// <summary>
		/// RspAuthenticateField returns BrokerID, OperatorID, UserApplicationInfo and AppID, but it
		/// has no Password or AuthCode member.
		/// </summary>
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
 	}
}
