// Stand-in for the H5 quote SDK: native-backed SDK not served here, no quote server reachable.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace H5Sdk
{
    /// <summary>The data file of the quote server (H5Quotes.json beside the assembly).</summary>
    public sealed class QuoteBookFile
    {
        public string Address { get; set; } = "127.0.0.1:7710";
        public string ServerName { get; set; } = "";
        public int HeartbeatSeconds { get; set; } = 30;
        public int TradingDate { get; set; }
        /// <summary>The rate options' day candles are priced at (Product.WalkDays).</summary>
        public double RiskFreeRate { get; set; }
        public List<MarketData> Markets { get; set; } = new List<MarketData>();
        public List<ProductData> Products { get; set; } = new List<ProductData>();

        public static QuoteBookFile Load(string path)
        {
            var opts = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            return JsonSerializer.Deserialize<QuoteBookFile>(File.ReadAllText(path), opts);
        }
    }

    public sealed class MarketData
    {
        public string Mic { get; set; } = "";
        public string Name { get; set; } = "";
        public string Abbr { get; set; } = "";
        public double Timezone { get; set; }
        public string TimezoneCode { get; set; } = "";
        public List<QuoteTypeData> Types { get; set; } = new List<QuoteTypeData>();
    }

    public sealed class QuoteTypeData
    {
        public string HqTypeCode { get; set; } = "";
        public string Name { get; set; } = "";
        public string Unit { get; set; } = "";
        /// <summary>Decimal places of the type's prices.</summary>
        public int Precision { get; set; } = 2;
        /// <summary>[open hhmm, close hhmm] pairs.</summary>
        public List<int[]> Sections { get; set; } = new List<int[]>();

        /// <summary>The type's trading minutes (hhmm), one a minute after each section's open.</summary>
        public List<int> Times()
        {
            Func<int, int> minutes = hhmm => hhmm / 100 * 60 + hhmm % 100;
            return Sections.SelectMany(x => Enumerable.Range(minutes(x[0]) + 1, minutes(x[1]) - minutes(x[0]))).Select(m => m / 60 * 100 + m % 60).ToList();
        }
    }

    public sealed class ProductData
    {
        public string Code { get; set; } = "";
        public string HqTypeCode { get; set; } = "";
        public string Name { get; set; } = "";
        public string Spelling { get; set; } = "";
        public double PreClose { get; set; }
        public double PreSettlement { get; set; }
        public long PreOpenInterest { get; set; }
        public long OpenInterest { get; set; }
        public double UpLimit { get; set; }
        public double DownLimit { get; set; }
        public int SharesPerHand { get; set; } = 1;
        public long TotalShares { get; set; }
        public int ExpireDate { get; set; }
        /// <summary>An option's expiry as the n-th monthly expiry from the trading date (1 near, 2 far); 0 keeps ExpireDate.</summary>
        public int Expiry { get; set; }
        /// <summary>An option's underlying code; empty for other products.</summary>
        public string Underlying { get; set; } = "";
        /// <summary>"C" call, "P" put.</summary>
        public string CallPut { get; set; } = "";
        public double ExercisePrice { get; set; }
        public int ContractUnit { get; set; }
        public List<double[]> Bids { get; set; } = new List<double[]>();
        public List<double[]> Asks { get; set; } = new List<double[]>();
        /// <summary>[hhmm, price, volume, turnover] a minute.</summary>
        public List<double[]> Trend { get; set; } = new List<double[]>();
        /// <summary>[until hhmm, price step, volume a minute]: the trend carried on to that minute (Product.Walk); empty for none.</summary>
        public double[] Walk { get; set; } = new double[0];
        /// <summary>[days, volatility step]: an option's day candles (Product.WalkDays); empty for none.</summary>
        public double[] DayWalk { get; set; } = new double[0];
        /// <summary>[yyyymmdd, open, high, low, close, volume, turnover]; a date of 0 or below counts weekdays back from the trading date (-1 the weekday before).</summary>
        public List<double[]> Days { get; set; } = new List<double[]>();
    }

    /// <summary>One minute of the trading day.</summary>
    internal sealed class Minute
    {
        public int Time;
        public double Price;
        public long Volume;
        public double Turnover;
    }

    /// <summary>One candle.</summary>
    internal sealed class Candle
    {
        public int Date;
        public int Time;
        public double Open, High, Low, Close, Turnover;
        public long Volume;
    }

    /// <summary>A product and its day: the snapshot is built from the minutes traded so far.</summary>
    internal sealed class Product
    {
        public ProductData D;
        public MarketData Market;
        public List<Minute> Minutes = new List<Minute>();
        public List<Candle> Days = new List<Candle>();

        public bool Traded { get { return Minutes.Count > 0; } }
        public double Last { get { return Traded ? Minutes[Minutes.Count - 1].Price : D.PreClose; } }
        public double Open { get { return Traded ? Minutes[0].Price : 0; } }
        public double High { get { return Traded ? Minutes.Max(m => m.Price) : 0; } }
        public double Low { get { return Traded ? Minutes.Min(m => m.Price) : 0; } }
        public long Volume { get { return Minutes.Sum(m => m.Volume); } }
        public double Turnover { get { return Minutes.Sum(m => m.Turnover); } }
        public int LastTime { get { return Traded ? Minutes[Minutes.Count - 1].Time : 0; } }

        /// <summary>Matches a requested quote type: the product's own, its market code ("XSHG"), or none given.</summary>
        public bool IsOf(string hqTypeCode)
        {
            return string.IsNullOrEmpty(hqTypeCode)
                || string.Equals(D.HqTypeCode, hqTypeCode, StringComparison.OrdinalIgnoreCase)
                || D.HqTypeCode.StartsWith(hqTypeCode + ".", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The product's quote type in its market, if the market lists it.</summary>
        private QuoteTypeData QuoteType => Market?.Types.FirstOrDefault(t => string.Equals(t.HqTypeCode, D.HqTypeCode, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Carries the trend on (D.Walk: until a minute, a price step, a volume a minute) through the
        /// sections of the product's quote type, one point a minute after each section's open: a walk
        /// seeded by the code, of a step up, none or a step down a minute, less its drift, so that it
        /// comes back to the price it starts from (the trend's last, else the previous close) and the
        /// last price stays. A minute's volume is 50-150% of the given one, its turnover the price
        /// times the volume and the contract unit. It goes up to the present minute; before the
        /// day's first minute, the whole day (the last day's).
        /// </summary>
        public void Walk()
        {
            var type = QuoteType;
            if (D.Walk.Length < 3 || type == null)
                return;
            int from = LastTime;
            var day = type.Times().Where(t => t <= D.Walk[0]).ToList();
            var times = day.Where(t => t > from).ToList();
            int now = DateTime.Now.Hour * 100 + DateTime.Now.Minute;
            if (day.Any(t => t <= now))
                times = times.Where(t => t <= now).ToList();
            var random = new Random(D.Code.Aggregate(17, (h, c) => h * 31 + c));
            var steps = times.Select(t => random.Next(3) - 1).ToList();
            double start = Last;
            int walked = 0;
            for (int i = 0; i < times.Count; i++)
            {
                walked += steps[i];
                double price = Math.Max(D.Walk[1], Math.Round(start + (walked - Math.Round(steps.Sum() * (i + 1.0) / times.Count)) * D.Walk[1], 6));
                long volume = (long)(D.Walk[2] * (0.5 + random.NextDouble()));
                Minutes.Add(new Minute { Time = times[i], Price = price, Volume = volume, Turnover = price * volume * Math.Max(1, D.ContractUnit) });
            }
        }

        /// <summary>
        /// An earlier day's minutes (its day candle), one a minute after each section's open of the
        /// product's quote type: a walk seeded by the code and the date, of a step (the type's last
        /// decimal) up, none or down a minute, less its drift, on the line from the day's open to its
        /// close, so that it opens at the open and closes at the close, kept within the day's high and
        /// low. A minute's volume is 50-150% of the day's a minute, its turnover the price times the
        /// volume and the contract unit.
        /// </summary>
        public List<Minute> WalkDay(Candle day)
        {
            var minutes = new List<Minute>();
            var type = QuoteType;
            if (type == null)
                return minutes;
            var times = type.Times();
            var random = new Random(D.Code.Aggregate(day.Date, (h, c) => h * 31 + c));
            var steps = times.Select((t, i) => i == 0 ? 0 : random.Next(3) - 1).ToList();
            int drift = steps.Sum();
            double tick = Math.Pow(10, -type.Precision);
            int walked = 0;
            for (int i = 0; i < times.Count; i++)
            {
                walked += steps[i];
                double f = i / Math.Max(1.0, times.Count - 1);
                double price = Math.Round(day.Open + (day.Close - day.Open) * f + (walked - Math.Round(drift * f)) * tick, type.Precision);
                price = Math.Min(day.High, Math.Max(day.Low, price));
                long volume = (long)(day.Volume / times.Count * (0.5 + random.NextDouble()));
                minutes.Add(new Minute { Time = times[i], Price = price, Volume = volume, Turnover = price * volume * Math.Max(1, D.ContractUnit) });
            }
            return minutes;
        }

        /// <summary>
        /// An option's day candles (D.DayWalk: how many days, a volatility step), one on each of the
        /// underlying's last days: the close is the option's Black-Scholes price at the underlying's
        /// close, at the rate and the time to expiry (years of 365 days) of that day, and at a
        /// volatility walked back from the option's implied volatility at the previous closes (a
        /// walk seeded by the code, of a step up, none or a step down a day, less its drift, so that
        /// the last day's is that volatility); the open is the day before's close, the volume a
        /// day's (240 minutes) of the walk's volume a minute, 50-150% of it.
        /// </summary>
        public void WalkDays(Product underlying, int tradingDate, double rate)
        {
            if (D.DayWalk.Length < 2 || underlying == null || string.IsNullOrEmpty(D.Underlying))
                return;
            bool call = D.CallPut == "C";
            Func<int, double> years = date => (DateTime.ParseExact(D.ExpireDate.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture) - DateTime.ParseExact(date.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture)).TotalDays / 365;
            double s0 = underlying.D.PreClose, k = D.ExercisePrice, t0 = years(tradingDate);
            double vol = call ? CalcBsModel.Dll.InverseVolCall(s0, k, rate, t0, D.PreClose, 5, 0.0001, 0) : CalcBsModel.Dll.InverseVolPut(s0, k, rate, t0, D.PreClose, 5, 0.0001, 0);
            var days = underlying.Days.OrderBy(c => c.Date).Where(c => c.Date < tradingDate).ToList();
            days = days.Skip(Math.Max(0, days.Count - (int)D.DayWalk[0])).ToList();
            var random = new Random(D.Code.Aggregate(31, (h, c) => h * 17 + c));
            var steps = days.Select(c => random.Next(3) - 1).ToList();
            int drift = steps.Sum();
            int walked = 0;
            double open = 0;
            for (int i = 0; i < days.Count; i++)
            {
                walked += steps[i];
                double v = Math.Max(D.DayWalk[1], vol + (walked - Math.Round(drift * (i + 1.0) / days.Count)) * D.DayWalk[1]);
                double t = years(days[i].Date);
                double price = call ? CalcBsModel.Dll.OptionPriceCall(days[i].Close, k, rate, v, t, 0) : CalcBsModel.Dll.OptionPricePut(days[i].Close, k, rate, v, t, 0);
                price = Math.Max(0.0001, Math.Round(price, 4));
                open = i == 0 ? price : open;
                long volume = (long)((D.Walk.Length > 2 ? D.Walk[2] : 1) * 240 * (0.5 + random.NextDouble()));
                Days.Add(new Candle { Date = days[i].Date, Open = open, High = Math.Max(open, price), Low = Math.Min(open, price), Close = price, Volume = volume, Turnover = price * volume * Math.Max(1, D.ContractUnit) });
                open = price;
            }
        }

        /// <summary>Today's candle, built from the minutes (null before the first trade).</summary>
        public Candle Today(int date)
        {
            if (!Traded)
                return null;
            return new Candle { Date = date, Open = Open, High = High, Low = Low, Close = Last, Volume = Volume, Turnover = Turnover };
        }
    }
}
