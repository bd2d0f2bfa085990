using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 查询最新行情 (Rsp8020022)
    /// </summary>
    public class Rsp8020022 : IApiRsp
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 初始化日期
        /// </summary>
        /// <remarks>long</remarks>
        public int InitDate { get; set; }

        /// <summary>
        /// 品种最后行情更新时间
        /// </summary>
        /// <remarks>long</remarks>
        public int UpdateTime { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        /// <remarks>string</remarks>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 品种代码
        /// </summary>
        /// <remarks>string</remarks>
        public string FutuCode { get; set; }

        /// <summary>
        /// 品种昨日结算价
        /// </summary>
        /// <remarks>double</remarks>
        public double PreSquarePrice { get; set; }

        /// <summary>
        /// 品种昨日收盘价
        /// </summary>
        /// <remarks>double</remarks>
        public double PreClosePrice { get; set; }

        /// <summary>
        /// 品种昨持仓量
        /// </summary>
        /// <remarks>long</remarks>
        public int PreBearAmount { get; set; }

        /// <summary>
        /// 昨Delta(期权)
        /// </summary>
        /// <remarks>double</remarks>
        public double PreDelta { get; set; }

        /// <summary>
        /// 品种最新开盘
        /// </summary>
        /// <remarks>double</remarks>
        public double FutuOpenPrice { get; set; }

        /// <summary>
        /// 品种最新行情
        /// </summary>
        /// <remarks>double</remarks>
        public double FutuLastPrice { get; set; }

        /// <summary>
        /// 买最高申报价
        /// </summary>
        /// <remarks>double</remarks>
        public double HighBuyPrice { get; set; }

        /// <summary>
        /// 买最高申报价申报量
        /// </summary>
        /// <remarks>long</remarks>
        public int HighBuyAmount { get; set; }

        /// <summary>
        /// 卖最低申报价
        /// </summary>
        /// <remarks>double</remarks>
        public double LowSellPrice { get; set; }

        /// <summary>
        /// 卖最低申报价申报量
        /// </summary>
        /// <remarks>long</remarks>
        public int LowSellAmount { get; set; }

        /// <summary>
        /// 品种最新最高价格
        /// </summary>
        /// <remarks>double</remarks>
        public double FutuHighPrice { get; set; }

        /// <summary>
        /// 品种最新最低价
        /// </summary>
        /// <remarks>double</remarks>
        public double FutuLowPrice { get; set; }

        /// <summary>
        /// 品种涨板价
        /// </summary>
        /// <remarks>double</remarks>
        public double UplimitedPrice { get; set; }

        /// <summary>
        /// 品种跌板价
        /// </summary>
        /// <remarks>double</remarks>
        public double DownlimitedPrice { get; set; }

        /// <summary>
        /// 最新成交量
        /// </summary>
        /// <remarks>long</remarks>
        public int BusinessAmount { get; set; }

        /// <summary>
        /// 总持仓量
        /// </summary>
        /// <remarks>long</remarks>
        public int BearAmount { get; set; }

        /// <summary>
        /// 最新成交金额
        /// </summary>
        /// <remarks>double</remarks>
        public double BusinessBalance { get; set; }

        /// <summary>
        /// 品种收盘价
        /// </summary>
        /// <remarks>double</remarks>
        public double FutuClosePrice { get; set; }

        /// <summary>
        /// 品种最新结算价
        /// </summary>
        /// <remarks>double</remarks>
        public double SquarePrice { get; set; }

        /// <summary>
        /// 当前Delta(期权)
        /// </summary>
        /// <remarks>double</remarks>
        public double CurrDelta { get; set; }

        /// <summary>
        /// 买2价格
        /// </summary>
        /// <remarks>double</remarks>
        public double BuyPrice2 { get; set; }

        /// <summary>
        /// 买2数量
        /// </summary>
        /// <remarks>long</remarks>
        public int BuyAmount2 { get; set; }

        /// <summary>
        /// 买3价格
        /// </summary>
        /// <remarks>double</remarks>
        public double BuyPrice3 { get; set; }

        /// <summary>
        /// 买3数量
        /// </summary>
        /// <remarks>long</remarks>
        public int BuyAmount3 { get; set; }

        /// <summary>
        /// 买4价格
        /// </summary>
        /// <remarks>double</remarks>
        public double BuyPrice4 { get; set; }

        /// <summary>
        /// 买4数量
        /// </summary>
        /// <remarks>long</remarks>
        public int BuyAmount4 { get; set; }

        /// <summary>
        /// 买5价格
        /// </summary>
        /// <remarks>double</remarks>
        public double BuyPrice5 { get; set; }

        /// <summary>
        /// 买5数量
        /// </summary>
        /// <remarks>long</remarks>
        public int BuyAmount5 { get; set; }

        /// <summary>
        /// 卖2价格
        /// </summary>
        /// <remarks>double</remarks>
        public double SalePrice2 { get; set; }

        /// <summary>
        /// 卖2数量
        /// </summary>
        /// <remarks>long</remarks>
        public int SaleAmount2 { get; set; }

        /// <summary>
        /// 卖3价格
        /// </summary>
        /// <remarks>double</remarks>
        public double SalePrice3 { get; set; }

        /// <summary>
        /// 卖3数量
        /// </summary>
        /// <remarks>long</remarks>
        public int SaleAmount3 { get; set; }

        /// <summary>
        /// 卖4价格
        /// </summary>
        /// <remarks>double</remarks>
        public double SalePrice4 { get; set; }

        /// <summary>
        /// 卖4数量
        /// </summary>
        /// <remarks>long</remarks>
        public int SaleAmount4 { get; set; }

        /// <summary>
        /// 卖5价格
        /// </summary>
        /// <remarks>double</remarks>
        public double SalePrice5 { get; set; }

        /// <summary>
        /// 卖5数量
        /// </summary>
        /// <remarks>long</remarks>
        public int SaleAmount5 { get; set; }

        /// <summary>
        /// 解析返回数据
        /// </summary>
        /// <param name="unPacker">解包器</param>
        /// <param name="t2">通讯对象</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The date and time are raw integers defaulting to 0 and are not turned into DateTime
            // here.
            InitDate = unPacker.GetInt("init_date", 0);
            UpdateTime = unPacker.GetInt("update_time", 0);
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            // Prices default to 0, which callers must tell apart from a real quote before using it
            // in spreads or changes.
            PreSquarePrice = unPacker.GetDouble("pre_square_price", 0);
            PreClosePrice = unPacker.GetDouble("pre_close_price", 0);
            PreBearAmount = unPacker.GetInt("pre_bear_amount", 0);
            PreDelta = unPacker.GetDouble("pre_delta", 0);
            FutuOpenPrice = unPacker.GetDouble("futu_open_price", 0);
            FutuLastPrice = unPacker.GetDouble("futu_last_price", 0);
            // The best bid and ask are the first depth level; levels 2 to 5 are read further down
            // under buy and sale names.
            HighBuyPrice = unPacker.GetDouble("high_buy_price", 0);
            HighBuyAmount = unPacker.GetInt("high_buy_amount", 0);
            LowSellPrice = unPacker.GetDouble("low_sell_price", 0);
            LowSellAmount = unPacker.GetInt("low_sell_amount", 0);
            FutuHighPrice = unPacker.GetDouble("futu_high_price", 0);
            FutuLowPrice = unPacker.GetDouble("futu_low_price", 0);
            UplimitedPrice = unPacker.GetDouble("uplimited_price", 0);
            DownlimitedPrice = unPacker.GetDouble("downlimited_price", 0);
            // Volumes are held in int although documented as long, so very large values would not
            // fit.
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            BearAmount = unPacker.GetInt("bear_amount", 0);
            BusinessBalance = unPacker.GetDouble("business_balance", 0);
            FutuClosePrice = unPacker.GetDouble("futu_close_price", 0);
            SquarePrice = unPacker.GetDouble("square_price", 0);
            // The delta fields only apply to options and stay 0 for futures.
            CurrDelta = unPacker.GetDouble("curr_delta", 0);
            // The book depth is read in pairs of price and amount for levels 2 to 5; an empty
            // level reads as price 0 and amount 0.
            BuyPrice2 = unPacker.GetDouble("buy_price2", 0);
            BuyAmount2 = unPacker.GetInt("buy_amount2", 0);
            BuyPrice3 = unPacker.GetDouble("buy_price3", 0);
            BuyAmount3 = unPacker.GetInt("buy_amount3", 0);
            BuyPrice4 = unPacker.GetDouble("buy_price4", 0);
            BuyAmount4 = unPacker.GetInt("buy_amount4", 0);
            BuyPrice5 = unPacker.GetDouble("buy_price5", 0);
            BuyAmount5 = unPacker.GetInt("buy_amount5", 0);
            // The sell side uses the names sale_price and sale_amount, unlike low_sell_price for
            // level 1; keep these field names exact.
            SalePrice2 = unPacker.GetDouble("sale_price2", 0);
            SaleAmount2 = unPacker.GetInt("sale_amount2", 0);
            SalePrice3 = unPacker.GetDouble("sale_price3", 0);
            SaleAmount3 = unPacker.GetInt("sale_amount3", 0);
            SalePrice4 = unPacker.GetDouble("sale_price4", 0);
            SaleAmount4 = unPacker.GetInt("sale_amount4", 0);
            SalePrice5 = unPacker.GetDouble("sale_price5", 0);
            SaleAmount5 = unPacker.GetInt("sale_amount5", 0);
        }
    }
}
