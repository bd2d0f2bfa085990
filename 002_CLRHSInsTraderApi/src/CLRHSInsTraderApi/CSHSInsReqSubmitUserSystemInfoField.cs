/*
 * Carries client system information: broker and operator IDs, a login time string, a public
 * address, an int AppSysInfoLeg, the AppSysInfo string with an integrity string, a signed-byte
 * abnormal type, an app ID and a signed-byte encrypt type. All are unchecked wrappers, with
 * strings null and numbers 0 until set.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsReqSubmitUserSystemInfoField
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
 	
		
		/// <summary>
		/// AppLoginTime is a string, not a number or DateTime, so no format is parsed or checked.
		/// </summary>
		private string sAppLoginTime;

		public string AppLoginTime
		{
			get
			{
				return this.sAppLoginTime;
			}
			set
			{
				this.sAppLoginTime = value;
			}
		}
 	
		
		private string sAppPublicAdrr;

		public string AppPublicAdrr
		{
			get
			{
				return this.sAppPublicAdrr;
			}
			set
			{
				this.sAppPublicAdrr = value;
			}
		}
 	
		
		/// <summary>
		/// AppSysInfoLeg is an independent int. Setting AppSysInfo does not change it, so it reads
		/// 0 until it is assigned itself.
		/// </summary>
		private int iAppSysInfoLeg;

		public int AppSysInfoLeg
		{
			get
			{
				return this.iAppSysInfoLeg;
			}
			set
			{
				this.iAppSysInfoLeg = value;
			}
		}
 	
		
		private string sAppSysInfo;

		public string AppSysInfo
		{
			get
			{
				return this.sAppSysInfo;
			}
			set
			{
				this.sAppSysInfo = value;
			}
		}
 	
		
		private string sAppSysInfoIntegrity;

		public string AppSysInfoIntegrity
		{
			get
			{
				return this.sAppSysInfoIntegrity;
			}
			set
			{
				this.sAppSysInfoIntegrity = value;
			}
		}
 	
		
		private sbyte cAppAbnormalType;

		public sbyte AppAbnormalType
		{
			get
			{
				return this.cAppAbnormalType;
			}
			set
			{
				this.cAppAbnormalType = value;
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
		/// EncryptType, like AppAbnormalType, is a single signed byte that reads 0 until set.
		/// </summary>
		private sbyte cEncryptType;
		public sbyte EncryptType
		{
			get
			{
				return this.cEncryptType;
			}
			set
			{
				this.cEncryptType = value;
			}
		}
 	}
}
