// Stand-in for the native trading and market-data SDK behind the C++/CLI bridges (001, 002, 011): the vendor's native libraries and gateway cannot be had here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace HSInsSDK
{
	/// <summary>
	/// The gateway's data file (HSInsGateway.json beside this assembly): its instruments with their
	/// quotes and its accounts with funds and positions. See the file for every field.
	/// </summary>
	public sealed class GatewayData
	{
		public List<InstrumentData> Instruments { get; set; } = new List<InstrumentData>();
		public List<AccountData> Accounts { get; set; } = new List<AccountData>();

		public sealed class InstrumentData
		{
			public string ExchangeId { get; set; } = "";
			public string Code { get; set; } = "";
			public string Name { get; set; } = "";
			public string ProductType { get; set; } = "";
			public double PriceTick { get; set; } = 0.0001;
			public int VolumeMultiple { get; set; } = 1;
			public int LotSize { get; set; } = 1;
			public string Underlying { get; set; } = "";
			public string CallPut { get; set; } = "";
			public double Strike { get; set; }
			public int Expiry { get; set; }
			public double LastPrice { get; set; }
			public double BidPrice { get; set; }
			public double AskPrice { get; set; }
			public int BidVolume { get; set; }
			public int AskVolume { get; set; }
			public double PreClose { get; set; }
			/// <summary>Previous settlement price; 0: the previous close.</summary>
			public double PreSettlement { get; set; }
			public double UpLimit { get; set; }
			public double DownLimit { get; set; }
		}

		public sealed class AccountData
		{
			public string AccountId { get; set; } = "";
			public string Password { get; set; } = "";
			public double Funds { get; set; }
			public List<PositionData> Positions { get; set; } = new List<PositionData>();
			public List<QuoteData> Quotes { get; set; } = new List<QuoteData>();
			public List<GwNotice> Notices { get; set; } = new List<GwNotice>();
			public List<BankData> Banks { get; set; } = new List<BankData>();
			public List<PastTradeData> PreviousDayTrades { get; set; } = new List<PastTradeData>();
		}

		/// <summary>A bank linked to an account, with the bank password a transfer checks.</summary>
		public sealed class BankData
		{
			public string BankId { get; set; } = "";
			public string BankName { get; set; } = "";
			public string BankAccount { get; set; } = "";
			public string BankPassword { get; set; } = "";
		}

		/// <summary>A trade of the previous trading day (already in the positions and funds).</summary>
		public sealed class PastTradeData
		{
			public string ExchangeId { get; set; } = "";
			public string Code { get; set; } = "";
			public string Side { get; set; } = "buy";
			/// <summary>"open" or "close".</summary>
			public string Offset { get; set; } = "open";
			public int Volume { get; set; }
			public double Price { get; set; }
			/// <summary>HHMMSS.</summary>
			public int Time { get; set; }
		}

		public sealed class PositionData
		{
			public string ExchangeId { get; set; } = "";
			public string Code { get; set; } = "";
			/// <summary>"buy" long, "sell" short.</summary>
			public string Side { get; set; } = "buy";
			public int Volume { get; set; }
			public double CostPrice { get; set; }
		}

		/// <summary>A market maker's standing quote: its reference, bid and ask (both opening).</summary>
		public sealed class QuoteData
		{
			public string ExchangeId { get; set; } = "";
			public string Code { get; set; } = "";
			public string QuoteRef { get; set; } = "";
			public double BidPrice { get; set; }
			public int BidVolume { get; set; }
			public double AskPrice { get; set; }
			public int AskVolume { get; set; }
		}

		/// <summary>The data file beside this assembly.</summary>
		public static string DefaultFile
		{
			get
			{
				var dir = Path.GetDirectoryName(typeof(GatewayData).Assembly.Location);
				return Path.Combine(string.IsNullOrEmpty(dir) ? AppContext.BaseDirectory : dir, "HSInsGateway.json");
			}
		}

		public static GatewayData Load(string path)
		{
			var opts = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			return JsonSerializer.Deserialize<GatewayData>(File.ReadAllText(path), opts);
		}

		/// <summary>The n-th monthly expiry (a month's fourth Wednesday) not before the given day: 1 near, 2 the month after.</summary>
		public static DateTime MonthlyExpiry(DateTime day, int n)
		{
			var month = new DateTime(day.Year, day.Month, 1);
			if (FourthWednesday(month) < day.Date) month = month.AddMonths(1);
			return FourthWednesday(month.AddMonths(n - 1));
		}

		static DateTime FourthWednesday(DateTime month) => month.AddDays(((int)DayOfWeek.Wednesday - (int)month.DayOfWeek + 7) % 7 + 21);

		/// <summary>The instrument as the gateway keeps it; an option is named as the exchange names it ("50ETF购6月2800").</summary>
		internal GwInstrument ToInstrument(InstrumentData d)
		{
			var i = new GwInstrument
			{
				ExchangeID = d.ExchangeId,
				InstrumentID = d.Code,
				InstrumentName = d.Name,
				ProductType = string.IsNullOrEmpty(d.ProductType) ? (sbyte)0 : (sbyte)d.ProductType[0],
				PriceTick = d.PriceTick,
				VolumeMultiple = d.VolumeMultiple,
				LotSize = d.LotSize,
				UnderlyingID = d.Underlying,
				StrikePrice = d.Strike,
				Put = d.CallPut == "P",
			};
			if (d.Expiry > 0)
			{
				var expiry = MonthlyExpiry(DateTime.Today, d.Expiry);
				i.ExpireDate = int.Parse(expiry.ToString("yyyyMMdd"));
				var underlying = Instruments.Find(u => u.Code == d.Underlying);
				if (string.IsNullOrEmpty(i.InstrumentName))
					i.InstrumentName = (underlying?.Name ?? d.Underlying) + (i.Put ? "沽" : "购") + expiry.Month + "月" + Math.Round(d.Strike * 1000).ToString(CultureInfo.InvariantCulture);
			}
			return i;
		}

		internal static GwQuote ToQuote(InstrumentData d) => new GwQuote
		{
			ExchangeID = d.ExchangeId,
			InstrumentID = d.Code,
			LastPrice = d.LastPrice,
			PreClosePrice = d.PreClose,
			PreSettlementPrice = d.PreSettlement > 0 ? d.PreSettlement : d.PreClose,
			BidPrice = d.BidPrice,
			BidVolume = d.BidVolume,
			AskPrice = d.AskPrice,
			AskVolume = d.AskVolume,
			UpLimit = d.UpLimit,
			DownLimit = d.DownLimit,
			TradingDay = SimGateway.Today,
			BidPrices = Levels(d.BidPrice, -d.PriceTick),
			BidVolumes = Enumerable.Repeat(d.BidVolume, 5).ToArray(),
			AskPrices = Levels(d.AskPrice, d.PriceTick),
			AskVolumes = Enumerable.Repeat(d.AskVolume, 5).ToArray(),
		};

		/// <summary>Five levels from the best price, a tick apart (none when there is no best price, nor at or below zero).</summary>
		static double[] Levels(double best, double tick) => Enumerable.Range(0, 5).Select(i => best > 0 ? Math.Max(0, Math.Round(best + i * tick, 6)) : 0).ToArray();
	}
}
