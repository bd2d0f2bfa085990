/*
 * Result of the max-volume query. It repeats every member of ReqQueryMaxOrderVolumeField with the
 * same type and adds two ints, MaxOrderVolume and MaxOrderVolumeUnit. The echoed account,
 * exchange, instrument, direction and price allow a result to be matched to its query.
 */
using System;

using WinConv = System.IntPtr;
using HINSTANCE = System.IntPtr;
using DWORD = System.UInt32;

namespace CLRHSInsTraderApi
{
	public class CSHSInsRspQueryMaxOrderVolumeField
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
		/// MaxOrderVolume and MaxOrderVolumeUnit are separate ints, and nothing here relates them.
		/// Each reads 0 until set, so an unset result looks like a volume of 0.
		/// </summary>
		private int iMaxOrderVolume;

		public int MaxOrderVolume
		{
			get
			{
				return this.iMaxOrderVolume;
			}
			set
			{
				this.iMaxOrderVolume = value;
			}
		}
 	
		
		private int iMaxOrderVolumeUnit;

		public int MaxOrderVolumeUnit
		{
			get
			{
				return this.iMaxOrderVolumeUnit;
			}
			set
			{
				this.iMaxOrderVolumeUnit = value;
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
		/// Like the request's OrderPrice, this is a double, so comparing two prices with == can
		/// fail, for example 0.1 + 0.2 against 0.3.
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
