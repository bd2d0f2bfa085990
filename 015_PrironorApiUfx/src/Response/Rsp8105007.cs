/*
 * Holds one reply record. Parser copies twenty-seven named fields from a T2 unpacker onto
 * properties, using empty strings for text, spaces for the two single-character codes and zero for
 * every amount, price and date. Nothing is validated or derived, so pairs such as MaxLimitAmount
 * and MinLimitAmount, or HighLimitPrice and LowLimitPrice, are stored as received without any
 * check on their order. The request id and error properties are not touched.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8105007 : T2Conn.IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        public string ArbitCode { get; set; }
        public string ExchangeType { get; set; }
        public char ArbitStatus { get; set; }
        /// <summary>
        /// FutulegCount is only a stored number; no per-leg records are read here, whatever its
        /// value.
        /// </summary>
        public int FutulegCount { get; set; }
        public int MaxLimitAmount { get; set; }
        public int MinLimitAmount { get; set; }
        public int BuyAmount { get; set; }
        public int SellAmount { get; set; }
        public int TotalBuyAmount { get; set; }
        public int TotalSellAmount { get; set; }
        /// <summary>
        /// All ten double fields default to 0, so a missing value reads as 0.0 and cannot be told
        /// apart from a real zero.
        /// </summary>
        public double FutuPriceStep { get; set; }
        public double HighLimitPrice { get; set; }
        public double LowLimitPrice { get; set; }
        public double HighBuyPrice { get; set; }
        public double LowSellPrice { get; set; }
        public double FutuHighPrice { get; set; }
        public double FutuLowPrice { get; set; }
        public double UplimitedPrice { get; set; }
        public double DownlimitedPrice { get; set; }
        public string ArbitKind { get; set; }
        public string NativeCode { get; set; }
        public int PriorityLevel { get; set; }
        public char WeaveType { get; set; }
        /// <summary>
        /// FinalTradeDate and ExpireDate are raw integers that default to 0; no date parsing
        /// happens here.
        /// </summary>
        public int FinalTradeDate { get; set; }
        public int ExpireDate { get; set; }
        public double FutuLastPrice { get; set; }
        public string PositionStr { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ArbitCode = unPacker.GetStr("arbit_code", "");
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.ArbitStatus = unPacker.GetChar("arbit_status", ' ');
            this.FutulegCount = unPacker.GetInt("futuleg_count", 0);
            this.MaxLimitAmount = unPacker.GetInt("max_limit_amount", 0);
            this.MinLimitAmount = unPacker.GetInt("min_limit_amount", 0);
            this.BuyAmount = unPacker.GetInt("buy_amount", 0);
            this.SellAmount = unPacker.GetInt("sell_amount", 0);
            this.TotalBuyAmount = unPacker.GetInt("total_buy_amount", 0);
            this.TotalSellAmount = unPacker.GetInt("total_sell_amount", 0);
            this.FutuPriceStep = unPacker.GetDouble("futu_price_step", 0);
            this.HighLimitPrice = unPacker.GetDouble("high_limit_price", 0);
            this.LowLimitPrice = unPacker.GetDouble("low_limit_price", 0);
            this.HighBuyPrice = unPacker.GetDouble("high_buy_price", 0);
            this.LowSellPrice = unPacker.GetDouble("low_sell_price", 0);
            this.FutuHighPrice = unPacker.GetDouble("futu_high_price", 0);
            this.FutuLowPrice = unPacker.GetDouble("futu_low_price", 0);
            this.UplimitedPrice = unPacker.GetDouble("uplimited_price", 0);
            this.DownlimitedPrice = unPacker.GetDouble("downlimited_price", 0);
            this.ArbitKind = unPacker.GetStr("arbit_kind", "");
            this.NativeCode = unPacker.GetStr("native_code", "");
            this.PriorityLevel = unPacker.GetInt("priority_level", 0);
            this.WeaveType = unPacker.GetChar("weave_type", ' ');
            this.FinalTradeDate = unPacker.GetInt("final_trade_date", 0);
            this.ExpireDate = unPacker.GetInt("expire_date", 0);
            this.FutuLastPrice = unPacker.GetDouble("futu_last_price", 0);
            // PositionStr is copied unchanged as an opaque string.
            this.PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
