/*
* [Meta]
* ProgramID = 6411000
* Description = 期货指令委托参考信息查询
[/Meta]
*/
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 期货指令委托参考信息查询[6411000]
	/// </summary>
	public class Rsp6411000 : IApiRsp
	{
		#region 扩展参数
		/// <summary>
	    /// 请求ID
	    /// </summary>
	    public int RequestID {get;set;}

	    /// <summary>
	    /// 返回码.
	    /// </summary>
	    public int ErrorNo {get;set;}

	    /// <summary>
	    /// 出错信息.
	    /// </summary>
	    public string ErrorInfo {get;set;}

		#endregion

		#region 业务参数
		/// <summary>
		/// 交易所类型
		/// </summary>
		public string ExchangeType { get; set; }

		/// <summary>
		/// 期货合约代码
		/// </summary>
		public string FutuCode { get; set; }

		/// <summary>
		/// 最小变动价位
		/// </summary>
		public double FutuPriceStep { get; set; }

		/// <summary>
		/// 买持仓
		/// </summary>
		public int BuyAmount { get; set; }

		/// <summary>
		/// 卖持仓
		/// </summary>
		public int SaleAmount { get; set; }

		/// <summary>
		/// 买可开仓
		/// </summary>
		public int RealBuyAmount { get; set; }

		/// <summary>
		/// 卖可开仓
		/// </summary>
		public double RealSaleAmount { get; set; }

		/// <summary>
		/// 昨结算价
		/// </summary>
		public double PreSquarePrice { get; set; }

		/// <summary>
		/// 涨停价格
		/// </summary>
		public double UplimitedPrice { get; set; }

		/// <summary>
		/// 跌停价格
		/// </summary>
		public double DownlimitedPrice { get; set; }

		/// <summary>
		/// 最新价
		/// </summary>
		public double FutuLastPrice { get; set; }

		/// <summary>
		/// 买入高价
		/// </summary>
		public double BuyHighPrice { get; set; }

		/// <summary>
		/// 卖出低价
		/// </summary>
		public double SaleLowPrice { get; set; }

		/// <summary>
		/// 可用资金
		/// </summary>
		public double EnableBalance { get; set; }

		/// <summary>
		/// 合约最高买入价
		/// </summary>
		public double HighBuyPrice { get; set; }

		/// <summary>
		/// 买入高价数量
		/// </summary>
		public double HighBuyAmount { get; set; }

		/// <summary>
		/// 合约最低卖出价
		/// </summary>
		public double LowSellPrice { get; set; }

		/// <summary>
		/// 卖出低价数量
		/// </summary>
		public double LowSellAmount { get; set; }

		/// <summary>
		/// 持仓均价
		/// </summary>
		public double FutuOpenPrice { get; set; }

		/// <summary>
		/// 投机套保类型
		/// </summary>
		public char HedgeType { get; set; }

		#endregion

		/// <summary>
		/// Fills this record from the reference data reply; RequestID is not read here.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
		    // Read the error fields first so ErrorNo can be checked before the price fields are
		    // used.
		    ErrorNo = unPacker.GetInt("error_no", 0);
		    ErrorInfo = unPacker.GetStr("error_info", "");
		    
		    ExchangeType = unPacker.GetStr("exchange_type", "");
		    FutuCode = unPacker.GetStr("futu_code", "");
		    // The price step falls back to 0; a caller rounding prices by this step must guard
		    // against a zero divisor.
		    FutuPriceStep = unPacker.GetDouble("futu_price_step", 0);
		    // Buy and sell holdings are read as whole quantities.
		    BuyAmount = unPacker.GetInt("buy_amount", 0);
		    SaleAmount = unPacker.GetInt("sale_amount", 0);
		    RealBuyAmount = unPacker.GetInt("real_buy_amount", 0);
		    // The sell-side open quantity is read as a double, unlike the buy-side value read just
		    // above as an int.
		    RealSaleAmount = unPacker.GetDouble("real_sale_amount", 0);
		    // Prices fall back to 0, so a zero limit price means the column was not returned, not
		    // a real limit.
		    PreSquarePrice = unPacker.GetDouble("pre_square_price", 0);
		    UplimitedPrice = unPacker.GetDouble("uplimited_price", 0);
		    DownlimitedPrice = unPacker.GetDouble("downlimited_price", 0);
		    FutuLastPrice = unPacker.GetDouble("futu_last_price", 0);
		    // The high buy and low sell prices are read along with the balance and hedge fields.
		    BuyHighPrice = unPacker.GetDouble("buy_high_price", 0);
		    SaleLowPrice = unPacker.GetDouble("sale_low_price", 0);
		    EnableBalance = unPacker.GetDouble("enable_balance", 0);
		    HighBuyPrice = unPacker.GetDouble("high_buy_price", 0);
		    HighBuyAmount = unPacker.GetDouble("high_buy_amount", 0);
		    LowSellPrice = unPacker.GetDouble("low_sell_price", 0);
		    LowSellAmount = unPacker.GetDouble("low_sell_amount", 0);
		    FutuOpenPrice = unPacker.GetDouble("futu_open_price", 0);
		    HedgeType = unPacker.GetChar("hedge_type", ' ');
		}
	}
}
