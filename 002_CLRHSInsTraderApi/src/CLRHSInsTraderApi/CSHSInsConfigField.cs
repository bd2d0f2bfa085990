/*
 * A bag of fifteen settings for opening a connection: operator login, license, safety level, SSL
 * and certificate files with a password, a T2ConnectionName, proxy details and a config path.
 * Every property is a bare field wrapper with no defaults or validation, so each unset value reads
 * null and any string, including an empty one, is kept exactly as given. Nothing ties related
 * fields together; for example, ProxyServer can be set while ProxyType stays null.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsConfigField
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
 	
		
		private string sLicenseFile;

		public string LicenseFile
		{
			get
			{
				return this.sLicenseFile;
			}
			set
			{
				this.sLicenseFile = value;
			}
		}
 	
		
		private string sLicenseNo;

		public string LicenseNo
		{
			get
			{
				return this.sLicenseNo;
			}
			set
			{
				this.sLicenseNo = value;
			}
		}
 	
		
		/// <summary>
		/// SafeLevel is a string, not a number, so a level is stored exactly as typed, with no
		/// parsing or range check.
		/// </summary>
		private string sSafeLevel;
		public string SafeLevel
		{
			get
			{
				return this.sSafeLevel;
			}
			set
			{
				this.sSafeLevel = value;
			}
		}
 	
		
		private string sCommPwd;
		public string CommPwd
		{
			get
			{
				return this.sCommPwd;
			}
			set
			{
				this.sCommPwd = value;
			}
		}
 	
		
		/// <summary>
		/// SslVersion is free text as well; nothing here checks it against any list of versions.
		/// </summary>
		private string sSslVersion;
		public string SslVersion
		{
			get
			{
				return this.sSslVersion;
			}
			set
			{
				this.sSslVersion = value;
			}
		}
 	
		
		/// <summary>
		/// CertFile and CertPwd are stored independently, and nothing here requires one when the
		/// other is set.
		/// </summary>
		private string sCertFile;
		public string CertFile
		{
			get
			{
				return this.sCertFile;
			}
			set
			{
				this.sCertFile = value;
			}
		}
 	
		
		private string sCertPwd;
		public string CertPwd
		{
			get
			{
				return this.sCertPwd;
			}
			set
			{
				this.sCertPwd = value;
			}
		}
 	
		
		private string sT2ConnectionName;
		public string T2ConnectionName
		{
			get
			{
				return this.sT2ConnectionName;
			}
			set
			{
				this.sT2ConnectionName = value;
			}
		}
 	
		
		private string sProxyType;
		public string ProxyType
		{
			get
			{
				return this.sProxyType;
			}
			set
			{
				this.sProxyType = value;
			}
		}
 	
		
		private string sProxyServer;
		public string ProxyServer
		{
			get
			{
				return this.sProxyServer;
			}
			set
			{
				this.sProxyServer = value;
			}
		}
 	
		
		private string sProxyUserName;
		public string ProxyUserName
		{
			get
			{
				return this.sProxyUserName;
			}
			set
			{
				this.sProxyUserName = value;
			}
		}
 	
		
		private string sProxyPassword;
		public string ProxyPassword
		{
			get
			{
				return this.sProxyPassword;
			}
			set
			{
				this.sProxyPassword = value;
			}
		}
 	
		
		/// <summary>
		/// ConfigPath is held as given; nothing in this class opens it or checks that it exists.
		/// </summary>
		private string sConfigPath;
		public string ConfigPath
		{
			get
			{
				return this.sConfigPath;
			}
			set
			{
				this.sConfigPath = value;
			}
		}
 	}
}
