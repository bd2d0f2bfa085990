/*
 * Result for the account-key query: the broker and account IDs from the request, plus a
 * participant ID, an int key ID and the current key string. Properties store values unchecked;
 * strings read null and KeyID reads 0 until set.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsRspQryCFMMCTradingAccountKeyField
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
 	
		
		private string sParticipantID;

		public string ParticipantID
		{
			get
			{
				return this.sParticipantID;
			}
			set
			{
				this.sParticipantID = value;
			}
		}
 	
		
		/// <summary>
		/// KeyID and CurrentKey are set independently, so nothing here ties a key string to its ID.
		/// </summary>
		private int iKeyID;

		public int KeyID
		{
			get
			{
				return this.iKeyID;
			}
			set
			{
				this.iKeyID = value;
			}
		}
 	
		
		private string sCurrentKey;
		public string CurrentKey
		{
			get
			{
				return this.sCurrentKey;
			}
			set
			{
				this.sCurrentKey = value;
			}
		}
 	}
}
