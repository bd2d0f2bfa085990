/*
 * Response to a password change, with the same five members and types as
 * ReqOperPasswordUpdateField: broker and operator IDs, old and new passwords, and a signed-byte
 * password type. Nothing here copies values from a request, so each member must be set separately.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsRspOperPasswordUpdateField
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
 	
		
		private string sNewPassword;

		public string NewPassword
		{
			get
			{
				return this.sNewPassword;
			}
			set
			{
				this.sNewPassword = value;
			}
		}
 	
		
		private sbyte cPasswordType;
		public sbyte PasswordType
		{
			get
			{
				return this.cPasswordType;
			}
			set
			{
				this.cPasswordType = value;
			}
		}
	}
}
