/*
 * Query input for an account, exchange and instrument, with an order command, signed-byte
 * direction, offset and hedge codes, a price and a combination position. Every member also
 * appears, with the same type, in ReqOrderInsertField, which adds the volumes, the reference and
 * further IDs.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsReqQueryMaxOrderVolumeField
	{
		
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
 	
		
		private string sInstrumentID;

		public string InstrumentID
		{
			get
			{
				return this.sInstrumentID;
			}
			set
			{
				this.sInstrumentID = value;
			}
		}
 	
		
		private int iOrderCommand;

		public int OrderCommand
		{
			get
			{
				return this.iOrderCommand;
			}
			set
			{
				this.iOrderCommand = value;
			}
		}
 	
		
		private sbyte cDirection;

		public sbyte Direction
		{
			get
			{
				return this.cDirection;
			}
			set
			{
				this.cDirection = value;
			}
		}
 	
		
		private sbyte cOffsetFlag;

		public sbyte OffsetFlag
		{
			get
			{
				return this.cOffsetFlag;
			}
			set
			{
				this.cOffsetFlag = value;
			}
		}
 	
		
		private sbyte cHedgeType;

		public sbyte HedgeType
		{
			get
			{
				return this.cHedgeType;
			}
			set
			{
				this.cHedgeType = value;
			}
		}
 	
		
		/// <summary>
		/// OrderPrice is a double that reads 0.0 until set; nothing here rejects a zero or negative
		/// price.
		/// </summary>
		private double dOrderPrice;

		public double OrderPrice
		{
			get
			{
				return this.dOrderPrice;
			}
			set
			{
				this.dOrderPrice = value;
			}
		}
 	
		private string sCombPositionID;
		public string CombPositionID
		{
			get
			{
				return this.sCombPositionID;
			}
			set
			{
				this.sCombPositionID = value;
			}
		}
 	}
}
