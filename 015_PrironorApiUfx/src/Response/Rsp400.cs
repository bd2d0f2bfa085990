/*
 * Holds the quote snapshot reply of one code and fills itself from a T2 unpacker. Parser reads
 * each column by its snake_case name, passing 0 or an empty string as the default for that read,
 * and stores the value in the matching property. The error fields, the day's prices and totals,
 * and five bid and five ask levels are all read this way in one pass. The ten level amounts are
 * read as int and stored as uint.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Reply to 400 (Req400): the quote snapshot of one code, with five bid and five ask levels.
    /// Columns are read by the snake_case form of each property name.
    /// </summary>
    public class Rsp400 : IApiRsp
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string StockCode { get; set; }

        public string StockName { get; set; }

        public double LastPrice { get; set; }

        public double OpenPrice { get; set; }

        /// <summary>
        /// The previous close.
        /// </summary>
        public double ClosePrice { get; set; }

        public double HighPrice { get; set; }

        public double LowPrice { get; set; }

        public double BusinessBalance { get; set; }

        public double BusinessAmount { get; set; }

        public double BuyPrice1 { get; set; }
        public double BuyPrice2 { get; set; }
        public double BuyPrice3 { get; set; }
        public double BuyPrice4 { get; set; }
        public double BuyPrice5 { get; set; }

        public uint BuyAmount1 { get; set; }
        public uint BuyAmount2 { get; set; }
        public uint BuyAmount3 { get; set; }
        public uint BuyAmount4 { get; set; }
        public uint BuyAmount5 { get; set; }

        public double SalePrice1 { get; set; }
        public double SalePrice2 { get; set; }
        public double SalePrice3 { get; set; }
        public double SalePrice4 { get; set; }
        public double SalePrice5 { get; set; }

        public uint SaleAmount1 { get; set; }
        public uint SaleAmount2 { get; set; }
        public uint SaleAmount3 { get; set; }
        public uint SaleAmount4 { get; set; }
        public uint SaleAmount5 { get; set; }

        /// <summary>
        /// Reads all columns in a fixed order, one call per property. error_no and error_info are
        /// read the same way as the quote columns, so a reply that carries an error still goes
        /// through every other read.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            this.StockCode = unPacker.GetStr("stock_code", "");
            this.StockName = unPacker.GetStr("stock_name", "");
            this.LastPrice = unPacker.GetDouble("last_price", 0);
            this.OpenPrice = unPacker.GetDouble("open_price", 0);
            this.ClosePrice = unPacker.GetDouble("close_price", 0);
            this.HighPrice = unPacker.GetDouble("high_price", 0);
            this.LowPrice = unPacker.GetDouble("low_price", 0);
            this.BusinessBalance = unPacker.GetDouble("business_balance", 0);
            this.BusinessAmount = unPacker.GetDouble("business_amount", 0);
            // Each depth level is its own column, buy_price1 to buy_price5 and sale_price1 to
            // sale_price5, read one at a time with default 0.
            this.BuyPrice1 = unPacker.GetDouble("buy_price1", 0);
            this.BuyPrice2 = unPacker.GetDouble("buy_price2", 0);
            this.BuyPrice3 = unPacker.GetDouble("buy_price3", 0);
            this.BuyPrice4 = unPacker.GetDouble("buy_price4", 0);
            this.BuyPrice5 = unPacker.GetDouble("buy_price5", 0);
            // The unpacker has no unsigned reader here, so the amount comes back as int and is
            // cast to uint. Values from 0 to 2147483647 keep their value, so 1500 stays 1500.
            this.BuyAmount1 = (uint)unPacker.GetInt("buy_amount1", 0);
            this.BuyAmount2 = (uint)unPacker.GetInt("buy_amount2", 0);
            this.BuyAmount3 = (uint)unPacker.GetInt("buy_amount3", 0);
            this.BuyAmount4 = (uint)unPacker.GetInt("buy_amount4", 0);
            this.BuyAmount5 = (uint)unPacker.GetInt("buy_amount5", 0);
            this.SalePrice1 = unPacker.GetDouble("sale_price1", 0);
            this.SalePrice2 = unPacker.GetDouble("sale_price2", 0);
            this.SalePrice3 = unPacker.GetDouble("sale_price3", 0);
            this.SalePrice4 = unPacker.GetDouble("sale_price4", 0);
            this.SalePrice5 = unPacker.GetDouble("sale_price5", 0);
            // The ask amounts use the same int-to-uint conversion as the bid amounts, so a column
            // value of 200 is stored as 200u.
            this.SaleAmount1 = (uint)unPacker.GetInt("sale_amount1", 0);
            this.SaleAmount2 = (uint)unPacker.GetInt("sale_amount2", 0);
            this.SaleAmount3 = (uint)unPacker.GetInt("sale_amount3", 0);
            this.SaleAmount4 = (uint)unPacker.GetInt("sale_amount4", 0);
            this.SaleAmount5 = (uint)unPacker.GetInt("sale_amount5", 0);
        }
    }
}
