/*
 * Account query result: an int branch ID, a string account ID and user name, and a signed-byte
 * asset property. It adds UserName and AssetProperty to the two members of ReqQryAccountField.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsRspQryAccountField
	{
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
 	
		
		private string sAccountID;

		public string AccountID
		{
			get
			{
				return this.sAccountID;
			}
			set
			{
				this.sAccountID = value;
			}
		}
 	
		
		private string sUserName;

		public string UserName
		{
			get
			{
				return this.sUserName;
			}
			set
			{
				this.sUserName = value;
			}
		}
 	
		
		/// <summary>
		/// AssetProperty reads 0 until set.
		/// </summary>
		private sbyte cAssetProperty;
		public sbyte AssetProperty
		{
			get
			{
				return this.cAssetProperty;
			}
			set
			{
				this.cAssetProperty = value;
			}
		}
 	}
}
