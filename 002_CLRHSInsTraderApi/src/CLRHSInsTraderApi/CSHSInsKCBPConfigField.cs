/*
 * Holds five strings for reaching a server: its name, a user name and password, and separate send
 * and receive queue names. Each is an unchecked wrapper that reads null until set. The two queue
 * names are independent, so nothing stops them from being equal.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsKCBPConfigField
	{
		
		private string sServerName;

		public string ServerName
		{
			get
			{
				return this.sServerName;
			}
			set
			{
				this.sServerName = value;
			}
		}
 	
		
		private string sServerUserName;

		public string ServerUserName
		{
			get
			{
				return this.sServerUserName;
			}
			set
			{
				this.sServerUserName = value;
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
 	
		
		private string sSendQueueName;

		public string SendQueueName
		{
			get
			{
				return this.sSendQueueName;
			}
			set
			{
				this.sSendQueueName = value;
			}
		}
 	
		
		private string sReceiveQueueName;
		public string ReceiveQueueName
		{
			get
			{
				return this.sReceiveQueueName;
			}
			set
			{
				this.sReceiveQueueName = value;
			}
		}
	}
}
