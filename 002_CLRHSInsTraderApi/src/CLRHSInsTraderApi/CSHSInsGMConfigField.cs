/*
 * Groups seven settings that share the Sks prefix: a check-certificate flag, an encrypted file
 * with its password, and a server, user, password and PIN. All of them are unchecked field
 * wrappers, and the strings default to null.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsGMConfigField
	{
		/// <summary>
		/// The flag is an sbyte, so it holds a single signed byte from -128 to 127, such as one
		/// ASCII character code. It reads 0 until set.
		/// </summary>
		private sbyte cSksCheckCertFlag;
		public sbyte SksCheckCertFlag
		{
			get
			{
				return this.cSksCheckCertFlag;
			}
			set
			{
				this.cSksCheckCertFlag = value;
			}
		}
 	
		
		private string sSksEncryptFile;
		public string SksEncryptFile
		{
			get
			{
				return this.sSksEncryptFile;
			}
			set
			{
				this.sSksEncryptFile = value;
			}
		}
 	
		
		private string sSksEncryptPwd;
		public string SksEncryptPwd
		{
			get
			{
				return this.sSksEncryptPwd;
			}
			set
			{
				this.sSksEncryptPwd = value;
			}
		}
 	
		
		private string sSksServer;
		public string SksServer
		{
			get
			{
				return this.sSksServer;
			}
			set
			{
				this.sSksServer = value;
			}
		}
 	
		
		private string sSksUser;
		public string SksUser
		{
			get
			{
				return this.sSksUser;
			}
			set
			{
				this.sSksUser = value;
			}
		}
 	
		
		private string sSksPassword;
		public string SksPassword
		{
			get
			{
				return this.sSksPassword;
			}
			set
			{
				this.sSksPassword = value;
			}
		}
 	
		
		private string sSksPin;
		public string SksPin
		{
			get
			{
				return this.sSksPin;
			}
			set
			{
				this.sSksPin = value;
			}
		}
 	}
}
