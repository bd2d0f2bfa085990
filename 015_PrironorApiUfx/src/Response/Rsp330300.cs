/*
 * Holds one security-code query answer and fills it from a T2 unpacker. Parser copies each listed
 * field from the current record of unPacker into the matching property, passing an empty string, 0
 * or a space as the second argument of each read. Parser does not read RequestID, ErrorNo or
 * ErrorInfo, so they keep whatever value they already hold. The t2 argument is not used.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp330300 : IApiRsp
    {
        /// <summary>
        /// 客户端请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 内部代码
        /// </summary>
        public string InternalCode { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 买入单位
        /// </summary>
        public int BuyUnit { get; set; }
        /// <summary>
        /// 最小价格变动单位
        /// </summary>
        public int PriceStep { get; set; }
        /// <summary>
        /// 证券单位
        /// </summary>
        public int StoreUnit { get; set; }
        /// <summary>
        /// 上限价
        /// </summary>
        public double UpPrice { get; set; }
        /// <summary>
        /// 下限价
        /// </summary>
        public double DownPrice { get; set; }
        /// <summary>
        /// 证券类别
        /// </summary>
        public string StockType { get; set; }
        /// <summary>
        /// 最大委托数量
        /// </summary>
        public int HighAmount { get; set; }
        /// <summary>
        /// 最小委托数量
        /// </summary>
        public int LowAmount { get; set; }
        /// <summary>
        /// 证券实时回转
        /// </summary>
        public char StockRealBack { get; set; }
        /// <summary>
        /// 资金实时回转
        /// </summary>
        public char FundRealBack { get; set; }
        /// <summary>
        /// 终止上市标志
        /// </summary>
        public char DelistFlag { get; set; }
        /// <summary>
        /// 终止上市日期
        /// </summary>
        public int DelistDate { get; set; }
        /// <summary>
        /// 交易平台
        /// </summary>
        public char TradePlat { get; set; }
        /// <summary>
        /// 头寸展示串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 证券面值
        /// </summary>
        public double ParValue { get; set; }
        /// <summary>
        /// 股票转托管转换标志
        /// </summary>
        public char StbtransType { get; set; }
        /// <summary>
        /// 股票转托管转换状态
        /// </summary>
        public char StbtransStatus { get; set; }

        /// <summary>
        /// SubStockType is a string read with an empty-string default, so after parsing it is ""
        /// rather than null when the passed default applies.
        /// </summary>
        public string SubStockType { get; set; }
        /// <summary>
        /// 最小资金额度
        /// </summary>
        public double LowBalance { get; set; }
        /// <summary>
        /// 资金额度
        /// </summary>
        public double HighBalance { get; set; }
        /// <summary>
        /// 解析报文
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Reading starts with InternalCode; no read depends on another, so each value comes
            // straight from its own field name.
            InternalCode = unPacker.GetStr("internal_code", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            StockCode = unPacker.GetStr("stock_code", "");
            StockName = unPacker.GetStr("stock_name", "");
            // BuyUnit and StoreUnit are whole-number unit sizes read with GetInt.
            BuyUnit = unPacker.GetInt("buy_unit", 0);
            PriceStep = unPacker.GetInt("price_step", 0);
            StoreUnit = unPacker.GetInt("store_unit", 0);
            // UpPrice and DownPrice are the price limits, read as doubles; nothing here checks
            // that UpPrice is above DownPrice.
            UpPrice = unPacker.GetDouble("up_price", 0);
            DownPrice = unPacker.GetDouble("down_price", 0);
            StockType = unPacker.GetStr("stock_type", "");
            // HighAmount and LowAmount are ints, and Parser does not check that LowAmount is at
            // most HighAmount, so the pair is passed on as received.
            HighAmount = unPacker.GetInt("high_amount", 0);
            LowAmount = unPacker.GetInt("low_amount", 0);
            StockRealBack = unPacker.GetChar("stock_real_back", ' ');
            FundRealBack = unPacker.GetChar("fund_real_back", ' ');
            DelistFlag = unPacker.GetChar("delist_flag", ' ');
            // DelistDate is a plain int read beside the DelistFlag char; no date parsing is done,
            // and 0 is the value passed as default.
            DelistDate = unPacker.GetInt("delist_date", 0);
            TradePlat = unPacker.GetChar("trade_plat", ' ');
            // PositionStr keeps the raw string from position_str and is not interpreted here.
            PositionStr = unPacker.GetStr("position_str", "");
            ParValue = unPacker.GetDouble("par_value", 0);
            StbtransType = unPacker.GetChar("stbtrans_type", ' ');
            StbtransStatus = unPacker.GetChar("stbtrans_status", ' ');
            SubStockType = unPacker.GetStr("sub_stock_type", "");
            // LowBalance and HighBalance are the last reads; both are doubles with 0 passed as the
            // default.
            LowBalance = unPacker.GetDouble("low_balance", 0);
            HighBalance = unPacker.GetDouble("high_balance", 0);
        }

    }
}
