/*
 * Maps short market codes to display names, product classes and paired codes, and loads the
 * option-class table from a JSON file or a built-in default. GetIuvMarketType asks the quote
 * adapter for the exchange name of each of six codes, and falls back to fixed names if any lookup
 * throws. GetOptionClassName searches that list, so each of its calls repeats the adapter queries.
 * MarketTranslate entries compare and hash by Name alone. JsonHelper reads and writes objects as
 * indented JSON and carries type names for derived types.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using IUV.Common.Models.Quote.Simulation;
using IUV.Common.Models;
using IUV.Core;
using System.IO;
using HSUCF.Core;
using SELLAFEN.Common;

namespace SELLAFEN
{
	public class IUVMarketHelper
	{
		/// <summary>
		/// Entries are added in the fixed order UZ, UF, CF, ZJ, EF, IF. A Name is the ExchangeName
		/// of the first market the adapter returns for that code, or null when the adapter returns
		/// an empty list.
		/// </summary>
		public static ObservableCollection<MarketTranslate> GetIuvMarketType()
		{
			ObservableCollection<MarketTranslate> _MarketTranslates = new ObservableCollection<MarketTranslate>();
			try
			{
				var item = new MarketTranslate()
				{
					Value = "UZ",
					Name = IuvContext.QuoteAdapter.GetMarketList("UZ").FirstOrDefault()?.ExchangeName,
				};
				_MarketTranslates.Add(item);
				item = new MarketTranslate()
				{
					Value = "UF",
					Name = IuvContext.QuoteAdapter.GetMarketList("UF").FirstOrDefault()?.ExchangeName,
				};
				_MarketTranslates.Add(item);
				item = new MarketTranslate()
				{
					Value = "CF",
					Name = IuvContext.QuoteAdapter.GetMarketList("CF").FirstOrDefault()?.ExchangeName,
				};
				_MarketTranslates.Add(item);
				item = new MarketTranslate()
				{
					Value = "ZJ",
					Name = IuvContext.QuoteAdapter.GetMarketList("ZJ").FirstOrDefault()?.ExchangeName,
				};
				_MarketTranslates.Add(item);
				item = new MarketTranslate()
				{
					Value = "EF",
					Name = IuvContext.QuoteAdapter.GetMarketList("EF").FirstOrDefault()?.ExchangeName,
				};
				_MarketTranslates.Add(item);
				item = new MarketTranslate()
				{
					Value = "IF",
					Name = IuvContext.QuoteAdapter.GetMarketList("IF").FirstOrDefault()?.ExchangeName,
				};
				_MarketTranslates.Add(item);
			}
			catch (Exception ex)
			{
				// Entries added before the exception stay in the list, and the six fixed names
				// follow them. A throw on the "CF" lookup therefore returns eight entries, with UZ
				// and UF appearing twice.
				UcfContext.LogError("获取IUV市场名称出现问题" + ex.Message);
				var item = new MarketTranslate()
				{
					Value = "UZ",
					Name = "深圳期权",
				};
				_MarketTranslates.Add(item);
				item = new MarketTranslate()
				{
					Value = "UF",
					Name = "上海期权",
				};
				_MarketTranslates.Add(item);
				item = new MarketTranslate()
				{
					Value = "CF",
					Name = "中国金融期权",
				};
				_MarketTranslates.Add(item);
				item = new MarketTranslate()
				{
					Value = "ZJ",
					Name = "郑州期权",
				};
				_MarketTranslates.Add(item);
				item = new MarketTranslate()
				{
					Value = "EF",
					Name = "香港期权",
				};
				_MarketTranslates.Add(item);
				item = new MarketTranslate()
				{
					Value = "IF",
					Name = "印度期权",
				};
				_MarketTranslates.Add(item);
			}
			return _MarketTranslates;
		}
		/// <summary>
		/// 获取期权类别
		/// </summary>
		/// <param name="marketType"></param>
		/// <returns></returns>
		public static String GetOptionClassName(string marketType)
		{
			// The list is rebuilt on every call. An unknown code such as "XX" gives null, and so
			// does a known code whose adapter name came back null.
			var val = GetIuvMarketType().FirstOrDefault(m => m.Value == marketType);
			if (val == null)
				return null;
			else
				return val.Name;
		}

		public static ProductClassType GetMarketType(string marketType)
		{
			// IF, CF, ZJ and EF classify as Futures, and UF and UZ as StockOption. Any other
			// value, null included, falls to Option.
			if (marketType == "IF"
				|| marketType == "CF"
				|| marketType == "ZJ"
				|| marketType == "EF")
				return ProductClassType.Futures;
			else if (marketType == "UF" || marketType == "UZ")
				return ProductClassType.StockOption;
			else
				return ProductClassType.Option;
		}

		public static String IUVInterchangeMarket(string marketType)
		{
			// Codes are swapped in pairs: UZ↔UH, ZJ↔IO, CF↔CA and EF↔FC. Applying the method twice
			// returns any of these eight codes unchanged. Every other input, null included, maps
			// to "UZ", so "UF" gives "UZ" and a second call gives "UH".
			switch (marketType)
			{
				case "UZ":
					return "UH";
				case "UH":
					return "UZ";
				case "ZJ":
					return "IO";
				case "IO":
					return "ZJ";
				case "CF":
					return "CA";
				case "CA":
					return "CF";
				case "EF":
					return "FC";
				case "FC":
					return "EF";
				default:
					return "UZ";
			}
		}

		public static List<OptionClassInfo> GetInitOptionClass()
		{
			List<OptionClassInfo> _OptionClassInfos = new List<OptionClassInfo>();
			try
			{
				// Read returns null both for a missing file and for one that fails to parse, and
				// either case falls through to the built-in eight-entry table. A file holding an
				// empty JSON array yields an empty list rather than the default.
				_OptionClassInfos = JsonHelper.Read<List<OptionClassInfo>>(Path.Combine(IUVUserContext.MarketDataFilePath, "device.hs"));
				if (_OptionClassInfos == null)
				{
					_OptionClassInfos = new List<OptionClassInfo>()
					{
						new OptionClassInfo()
						{
							Name="上海证券期权"
							,IUVMarketCode="UH"
							,UnderlyingCode="SSE_A"
							,CTPMarketCode="UZ"
							,MarketType="UZ"
							,MainName="上海证期"
							,MarketCode="UH"
							,UnderlyingMarketCode="UZ"
							,UnderlyingMarketType="UZ"
							,MainMarketCode="IF"
							,MainMarketType="IF"
						},

						new OptionClassInfo()
						{
							Name="深圳证监期权"
							,IUVMarketCode="UZ"
							,UnderlyingCode="SZSE_A"
							,CTPMarketCode="ZJ"
							,MarketType="ZJ"
							,MainName="深圳证监期权"
							,MarketCode="IO"
							,UnderlyingMarketCode="ZJ"
							,UnderlyingMarketType="ZJ"
							,MainMarketCode="ZJ"
							,MainMarketType="ZJ"
						},

						new OptionClassInfo()
						{
							Name="中国金融期权"
							,IUVMarketCode="CF"
							,UnderlyingCode="IF"
							,CTPMarketCode="ZJ"
							,MarketType="ZJ"
							,MainName="中国金融期权"
							,MarketCode="IO"
							,UnderlyingMarketCode="ZJ"
							,UnderlyingMarketType="ZJ"
							,MainMarketCode="ZJ"
							,MainMarketType="ZJ"
						},

						new OptionClassInfo()
						{
							Name="首原期权"
							,IUVMarketCode="SY"
							,UnderlyingCode="SY"
							,CTPMarketCode="CF"
							,MarketType="CF"
							,MainName="首原期权"
							,MarketCode="CA"
							,UnderlyingMarketCode="CF"
							,UnderlyingMarketType="CF"
							,MainMarketCode="CF"
							,MainMarketType="CF"
						},

						new OptionClassInfo()
						{
							Name="郑州期权"
							,IUVMarketCode="ZJ"
							,UnderlyingCode="ZJ"
							,CTPMarketCode="EF"
							,MarketType="EF"
							,MainName="郑州期权"
							,MarketCode="FC"
							,UnderlyingMarketCode="EF"
							,UnderlyingMarketType="EF"
							,MainMarketCode="EF"
							,MainMarketType="EF"
						},

						new OptionClassInfo()
						{
							Name="香港证劵期权"
							,IUVMarketCode="EF"
							,UnderlyingCode="EF"
							,CTPMarketCode="ZJ"
							,MarketType="ZJ"
							,MainName="香港证劵期权"
							,MarketCode="IO"
							,UnderlyingMarketCode="ZJ"
							,UnderlyingMarketType="ZJ"
							,MainMarketCode="ZJ"
							,MainMarketType="ZJ"
						},

						new OptionClassInfo()
						{
							Name="印度期权"
							,IUVMarketCode="IF"
							,UnderlyingCode="IF"
							,CTPMarketCode="CF"
							,MarketType="CF"
							,MainName="印度期权"
							,MarketCode="CA"
							,UnderlyingMarketCode="CF"
							,UnderlyingMarketType="CF"
							,MainMarketCode="CF"
							,MainMarketType="CF"
						},

						new OptionClassInfo()
						{
							Name="其他期权"
							,IUVMarketCode="OT"
							,UnderlyingCode="OT"
							,CTPMarketCode="EF"
							,MarketType="EF"
							,MainName="其他期权"
							,MarketCode="FC"
							,UnderlyingMarketCode="EF"
							,UnderlyingMarketType="EF"
							,MainMarketCode="EF"
							,MainMarketType="EF"
						}
					};
				}
			}
			catch (Exception e)
			{
				// If anything here throws, the empty list created at the start is returned
				// instead.
				e.ConvertToStringMessageAndSetLog("获取期权类型");
			}
			return _OptionClassInfos;
		}
	}

	/// <summary>
	/// 交易所名称
	/// </summary>
	public class MarketTranslate : Region
	{

		public string Value
		{
			get { return GetValue<string>(() => Value); }
			set { SetValue<string>(() => Value, value); }
		}

		public string Name
		{
			get { return GetValue<string>(() => Name); }
			set { SetValue<string>(() => Name, value); }
		}

		public string IUVSubjectMarketCode
		{
			get { return GetValue<string>(() => IUVSubjectMarketCode); }
			set { SetValue<string>(() => IUVSubjectMarketCode, value); }
		}

		/// <summary>
		/// Hashing uses only Name so that it agrees with Equals. Two entries with different Value
		/// but the same Name count as equal.
		/// </summary>
		public override int GetHashCode()
		{
			return Name.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			try
			{
				// Only another MarketTranslate can be equal. An exception raised during the
				// comparison also yields false.
				if (obj is MarketTranslate)
					return this.Name.Equals(((MarketTranslate)obj).Name);
				return false;
			}
			catch (Exception e)
			{
				return false;
			}
		}

	}

	public static class JsonHelper
	{
		/// <summary>
		/// 读取配置文件
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="path"></param>
		/// <returns></returns>
		public static T Read<T>(string path) where T : class
		{
			// A missing file gives null without opening anything. Because a read or parse failure
			// also gives null, callers cannot tell the two cases apart.
			if (!File.Exists(path))
				return default(T);
			try
			{
				using (var sr = new StreamReader(path))
				{
					var serializer = new Newtonsoft.Json.JsonSerializer();
					// Read must use the same TypeNameHandling as Save, so that a "$type" written
					// for a derived object is honoured when the object is loaded.
					serializer.TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto;//针对子类，序列化的时候带上类型
					serializer.Formatting = Newtonsoft.Json.Formatting.Indented;
					using (var jsonReader = new Newtonsoft.Json.JsonTextReader(sr))
					{
						T t = serializer.Deserialize<T>(jsonReader);
						return t;
					}
				}
			}
			catch (Exception)
			{
				return default(T);
			}
		}

		/// <summary>
		/// 保存文件
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="obj"></param>
		/// <param name="path"></param>
		public static void Save<T>(this T obj, string path)
		{
			// The parent directory is created first because StreamWriter cannot open a path whose
			// directory does not exist.
			string dir = Path.GetDirectoryName(path);
			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			var serializer = new Newtonsoft.Json.JsonSerializer();
			serializer.TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto;//针对子类，序列化的时候带上类型
			serializer.Formatting = Newtonsoft.Json.Formatting.Indented;
			// The file is created or truncated before serialization starts. An exception from
			// Serialize is caught here, while one raised while opening the file reaches the
			// caller.
			using (StreamWriter sw = new StreamWriter(path))
			{
				try
				{
					serializer.Serialize(sw, obj);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
