using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 查询客户套利品种信息 (Rsp8020020)
    /// </summary>
    public class Rsp8020020 : IApiRsp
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
        /// 套利品种代码
        /// </summary>
        /// <remarks>string</remarks>
        public string ArbitCode { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        /// <remarks>string</remarks>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 套利品种状态(0停板1正常)
        /// </summary>
        /// <remarks>char</remarks>
        public char ArbitStatus { get; set; }

        /// <summary>
        /// 品种腿数
        /// </summary>
        /// <remarks>long</remarks>
        public int FutulegCount { get; set; }

        /// <summary>
        /// 套利品种最大限价报单数量
        /// </summary>
        /// <remarks>long</remarks>
        public int MaxLimitAmount { get; set; }

        /// <summary>
        /// 套利品种最小限价报单数量
        /// </summary>
        /// <remarks>long</remarks>
        public int MinLimitAmount { get; set; }

        /// <summary>
        /// 买方向持仓量
        /// </summary>
        /// <remarks>long</remarks>
        public int BuyAmount { get; set; }

        /// <summary>
        /// 卖方向持仓量
        /// </summary>
        /// <remarks>long</remarks>
        public int SellAmount { get; set; }

        /// <summary>
        /// 总买量
        /// </summary>
        /// <remarks>long</remarks>
        public int TotalBuyAmount { get; set; }

        /// <summary>
        /// 总卖量
        /// </summary>
        /// <remarks>long</remarks>
        public int TotalSellAmount { get; set; }

        /// <summary>
        /// 最小申报价格变化
        /// </summary>
        /// <remarks>double</remarks>
        public double FutuPriceStep { get; set; }

        /// <summary>
        /// 套利最高价
        /// </summary>
        /// <remarks>double</remarks>
        public double HighLimitPrice { get; set; }

        /// <summary>
        /// 套利最低价
        /// </summary>
        /// <remarks>double</remarks>
        public double LowLimitPrice { get; set; }

        /// <summary>
        /// 买市价
        /// </summary>
        /// <remarks>double</remarks>
        public double HighBuyPrice { get; set; }

        /// <summary>
        /// 卖市价
        /// </summary>
        /// <remarks>double</remarks>
        public double LowSellPrice { get; set; }

        /// <summary>
        /// 品种最新最高价
        /// </summary>
        /// <remarks>double</remarks>
        public double FutuHighPrice { get; set; }

        /// <summary>
        /// 品种最新最低价
        /// </summary>
        /// <remarks>double</remarks>
        public double FutuLowPrice { get; set; }

        /// <summary>
        /// 套利板昨上限价
        /// </summary>
        /// <remarks>double</remarks>
        public double UplimitedPrice { get; set; }

        /// <summary>
        /// 套利板昨下限价
        /// </summary>
        /// <remarks>double</remarks>
        public double DownlimitedPrice { get; set; }

        /// <summary>
        /// 套利种类(1市场间套利2市场内套利)
        /// </summary>
        /// <remarks>string</remarks>
        public string ArbitKind { get; set; }

        /// <summary>
        /// 套利本土代码
        /// </summary>
        /// <remarks>string</remarks>
        public string NativeCode { get; set; }

        /// <summary>
        /// 优先级
        /// </summary>
        /// <remarks>long</remarks>
        public int PriorityLevel { get; set; }

        /// <summary>
        /// 捆绑方式(1以卖方向为基准2以买方向为基准3其他)
        /// </summary>
        /// <remarks>char</remarks>
        public char WeaveType { get; set; }

        /// <summary>
        /// 最后交割日
        /// </summary>
        /// <remarks>long</remarks>
        public int FinalTradeDate { get; set; }

        /// <summary>
        /// 到期时间
        /// </summary>
        /// <remarks>long</remarks>
        public int ExpireDate { get; set; }

        /// <summary>
        /// 品种收盘价
        /// </summary>
        /// <remarks>double</remarks>
        public double FutuLastPrice { get; set; }

        /// <summary>
        /// 位置返回串
        /// </summary>
        /// <remarks>string</remarks>
        public string PositionStr { get; set; }

        /// <summary>
        /// 解析返回数据
        /// </summary>
        /// <param name="unPacker">解包器</param>
        /// <param name="t2">通讯对象</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Fields fall back to defaults when missing: empty strings, a space for flags, 0 for
            // numbers.
            ArbitCode = unPacker.GetStr("arbit_code", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            // The documented codes are 0 for halted and 1 for normal; the space default is
            // neither.
            ArbitStatus = unPacker.GetChar("arbit_status", ' ');
            // The leg count defaults to 0, which no real spread has.
            FutulegCount = unPacker.GetInt("futuleg_count", 0);
            MaxLimitAmount = unPacker.GetInt("max_limit_amount", 0);
            // This is the only field here with a default of 1, so a missing minimum order size
            // still allows one lot rather than blocking every order.
            MinLimitAmount = unPacker.GetInt("min_limit_amount", 1);
            BuyAmount = unPacker.GetInt("buy_amount", 0);
            SellAmount = unPacker.GetInt("sell_amount", 0);
            TotalBuyAmount = unPacker.GetInt("total_buy_amount", 0);
            TotalSellAmount = unPacker.GetInt("total_sell_amount", 0);
            // The tick size defaults to 0, so rounding prices by it needs a guard.
            FutuPriceStep = unPacker.GetDouble("futu_price_step", 0);
            HighLimitPrice = unPacker.GetDouble("high_limit_price", 0);
            LowLimitPrice = unPacker.GetDouble("low_limit_price", 0);
            HighBuyPrice = unPacker.GetDouble("high_buy_price", 0);
            LowSellPrice = unPacker.GetDouble("low_sell_price", 0);
            FutuHighPrice = unPacker.GetDouble("futu_high_price", 0);
            FutuLowPrice = unPacker.GetDouble("futu_low_price", 0);
            UplimitedPrice = unPacker.GetDouble("uplimited_price", 0);
            DownlimitedPrice = unPacker.GetDouble("downlimited_price", 0);
            // This value is kept as a string although the documented values are 1 and 2, so
            // compare it against "1" and "2", not chars.
            ArbitKind = unPacker.GetStr("arbit_kind", "");
            NativeCode = unPacker.GetStr("native_code", "");
            PriorityLevel = unPacker.GetInt("priority_level", 0);
            // The documented codes are 1 sell side as base, 2 buy side as base and 3 other; a
            // space means missing.
            WeaveType = unPacker.GetChar("weave_type", ' ');
            FinalTradeDate = unPacker.GetInt("final_trade_date", 0);
            ExpireDate = unPacker.GetInt("expire_date", 0);
            FutuLastPrice = unPacker.GetDouble("futu_last_price", 0);
            // This cursor is passed back unchanged to get the next page.
            PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
