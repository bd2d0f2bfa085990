/*
 * Holds one certificate record as six independent settable properties that link an operator and a
 * device to certificate text, a PIN and a current marker, with no validation in any setter.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsCertInfoField
	{
		
		/// <summary>
		/// Strings start as null, not empty, so code reading an unset property must handle null.
		/// </summary>
		private string sCertID;

		public string CertID
		{
			get
			{
				return this.sCertID;
			}
			set
			{
				this.sCertID = value;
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
 	
		
		private string sDeviceID;

		public string DeviceID
		{
			get
			{
				return this.sDeviceID;
			}
			set
			{
				this.sDeviceID = value;
			}
		}
 	
		
		private string sCertInfo;

		public string CertInfo
		{
			get
			{
				return this.sCertInfo;
			}
			set
			{
				this.sCertInfo = value;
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
 	
		
		/// <summary>
		/// Any int is stored as given, with no range check, and an unset instance reads 0.
		/// </summary>
		private int iIsCurrent;
		public int IsCurrent
		{
			get
			{
				return this.iIsCurrent;
			}
			set
			{
				this.iIsCurrent = value;
			}
		}
 	}
}
