/*
 * Settings under the UFT4 name: operator ID, password, app ID, auth code and exchange ID as
 * strings, and an int session ID. Each is an unchecked field wrapper. Strings read null and
 * SessionID reads 0 until set, so an unset session can't be told apart from a real 0.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsUFT4ConfigField
	{
		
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
 	}
}
