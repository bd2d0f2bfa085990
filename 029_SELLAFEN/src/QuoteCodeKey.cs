/*
 * Value-type key pairing a market code with a stock code: two keys are equal only when both
 * strings match, and the hash combines both.
 */
namespace SELLAFEN
{
	/// <summary>
	/// 合约代码键
	/// </summary>
	public struct QuoteCodeKey
	{
		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != typeof(QuoteCodeKey))
				return false;
			var obk = (QuoteCodeKey)obj;
			return this.MarketCode == obk.MarketCode &&
				this.StockCode == obk.StockCode;
		}


		private string marketCode;
		public string MarketCode
		{
			get { return marketCode; }
			set { marketCode = value; }
		}
		private string stockCode;
		public string StockCode
		{
			get { return stockCode; }
			set { stockCode = value; }
		}

		public override int GetHashCode()
		{
			// XOR is symmetric, so swapping the two codes gives the same hash; Equals still tells
			// such keys apart.
			return this.MarketCode.GetHashCode() ^ this.StockCode.GetHashCode();
		}
	}
}
