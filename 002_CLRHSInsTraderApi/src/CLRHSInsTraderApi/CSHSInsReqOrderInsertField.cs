/*
 * Order-entry request data: the account and order reference, exchange and instrument, signed-byte
 * direction, offset and hedge codes, a price and a volume, an integer order command, a minimum
 * volume, a spring price, a swap flag and several combination and account IDs. Every property is
 * an unchecked field wrapper, so prices and volumes may be zero or negative and strings may be
 * null.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsReqOrderInsertField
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
 	
		
		/// <summary>
		/// OrderRef is a string, so a reference such as "000123" keeps its leading zeros.
		/// </summary>
		private string sOrderRef;

		public string OrderRef
		{
			get
			{
				return this.sOrderRef;
			}
			set
			{
				this.sOrderRef = value;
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
		/// OrderPrice is a double, so decimal prices are binary approximations; 0.1, for example,
		/// is not stored exactly.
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
 	
		
		/// <summary>
		/// OrderVolume and MinVolume are independent ints. Nothing here requires MinVolume to stay
		/// at or below OrderVolume, so an order volume of 5 with a minimum of 10 is accepted.
		/// </summary>
		private int iOrderVolume;

		public int OrderVolume
		{
			get
			{
				return this.iOrderVolume;
			}
			set
			{
				this.iOrderVolume = value;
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
 	
		
		private int iMinVolume;

		public int MinVolume
		{
			get
			{
				return this.iMinVolume;
			}
			set
			{
				this.iMinVolume = value;
			}
		}
 	
		
		/// <summary>
		/// SpringPrice defaults to 0.0 like OrderPrice, so an unset value can't be told apart from
		/// a real zero price.
		/// </summary>
		private double dSpringPrice;

		public double SpringPrice
		{
			get
			{
				return this.dSpringPrice;
			}
			set
			{
				this.dSpringPrice = value;
			}
		}
 	
		
		private sbyte cSwapOrderFlag;

		public sbyte SwapOrderFlag
		{
			get
			{
				return this.cSwapOrderFlag;
			}
			set
			{
				this.cSwapOrderFlag = value;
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
 	
		
		private string sExchangeAccountID;

		public string ExchangeAccountID
		{
			get
			{
				return this.sExchangeAccountID;
			}
			set
			{
				this.sExchangeAccountID = value;
			}
		}
 	
		
		private string sProductAccountID;

		public string ProductAccountID
		{
			get
			{
				return this.sProductAccountID;
			}
			set
			{
				this.sProductAccountID = value;
			}
		}
 	
		/// <summary>
		/// The three trailing IDs are strings that read null until set and are independent of
		/// AccountID.
		/// </summary>
		private string sProductCombiID;
		public string ProductCombiID
		{
			get
			{
				return this.sProductCombiID;
			}
			set
			{
				this.sProductCombiID = value;
			}
		}
 	}
}
