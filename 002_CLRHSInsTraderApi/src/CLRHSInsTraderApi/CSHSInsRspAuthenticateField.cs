/*
 * Response data after authentication: broker and operator IDs, user application info and an app
 * ID, plus a signed-byte app-ID type and system type. Its four strings share names and types with
 * members of ReqAuthenticateField.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsRspAuthenticateField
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
		/// AppIDType and SystemType are single signed bytes that read 0 until set, so an unset code
		/// looks the same as a received 0.
		/// </summary>
		private sbyte cAppIDType;
		public sbyte AppIDType
		{
			get
			{
				return this.cAppIDType;
			}
			set
			{
				this.cAppIDType = value;
			}
		}
 	
		
		private sbyte cSystemType;
		public sbyte SystemType
		{
			get
			{
				return this.cSystemType;
			}
			set
			{
				this.cSystemType = value;
			}
		}
 	}
}
