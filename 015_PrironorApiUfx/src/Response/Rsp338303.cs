/*
 * Holds one row of a futures position query: contract and account, buy/sell and hedge flags,
 * opening, available and real quantities, holding profit and margin, average and latest prices,
 * today's and old position splits, and TAS figures. Parser copies each from its snake_case field
 * in the T2 unpacker. It reads no error_no or error_info, so those properties keep their prior
 * values.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货持仓查询
    /// </summary>
    public class Rsp338303 : IApiRsp
    {
        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 市场类型
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 期货账号
        /// </summary>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 资金币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 委托买卖标志
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 期初持仓量
        /// </summary>
        public int BeginAmount { get; set; }

        /// <summary>
        /// 可用数量
        /// </summary>
        public int EnableAmount { get; set; }

        /// <summary>
        /// 实际可用数量
        /// </summary>
        public int RealEnableAmount { get; set; }

        /// <summary>
        /// 持仓浮动盈亏
        /// </summary>
        public double HoldIncomeFloat { get; set; }

        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public double HoldIncome { get; set; }

        /// <summary>
        /// 客户持有保证
        /// </summary>
        public double HoldMargin { get; set; }

        /// <summary>
        /// 平均价格
        /// </summary>
        public double AveragePrice { get; set; }

        /// <summary>
        /// 持仓均价
        /// </summary>
        public double AverageHoldPrice { get; set; }

        /// <summary>
        /// 期货最新价
        /// </summary>
        public double FutuLastPrice { get; set; }

        /// <summary>
        /// 套期保值标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 真实持仓量
        /// </summary>
        public int RealAmount { get; set; }

        /// <summary>
        /// 今仓开仓金额
        /// </summary>
        public double RealOpenBalance { get; set; }

        /// <summary>
        /// 老仓开仓金额
        /// </summary>
        public double OldOpenBalance { get; set; }

        /// <summary>
        /// 今仓持仓数量
        /// </summary>
        public double RealCurrentAmount { get; set; }

        /// <summary>
        /// 老仓持仓数量
        /// </summary>
        public int OldCurrentAmount { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 品种类型
        /// </summary>
        public char ProductType { get; set; }

        /// <summary>
        /// TAS持仓均价
        /// </summary>
        public double TasAverageHoldPrice { get; set; }

        /// <summary>
        /// TAS持仓数量
        /// </summary>
        public double TasCurrentAmount { get; set; }

        /// <summary>
        /// Every line is an independent lookup by key, so order does not matter; what does matter
        /// is that each getter matches its property's type, as the RealCurrentAmount read shows
        /// below.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            FutuExchType = unPacker.GetStr("futu_exch_type");
            FuturesAccount = unPacker.GetStr("futures_account");
            FutuCode = unPacker.GetStr("futu_code");
            MoneyType = unPacker.GetStr("money_type");
            EntrustBs = unPacker.GetChar("entrust_bs");
            // BeginAmount, EnableAmount and RealEnableAmount are three separate counts read as
            // given; nothing here derives one from another.
            BeginAmount = unPacker.GetInt("begin_amount");
            EnableAmount = unPacker.GetInt("enable_amount");
            RealEnableAmount = unPacker.GetInt("real_enable_amount");
            // Floating and realised holding profit are both copied as sent; nothing here marks the
            // position to market from FutuLastPrice and the average price.
            HoldIncomeFloat = unPacker.GetDouble("hold_income_float");
            HoldIncome = unPacker.GetDouble("hold_income");
            HoldMargin = unPacker.GetDouble("hold_margin");
            // AveragePrice and AverageHoldPrice are two different averages, and both are read
            // directly.
            AveragePrice = unPacker.GetDouble("average_price");
            AverageHoldPrice = unPacker.GetDouble("average_hold_price");
            FutuLastPrice = unPacker.GetDouble("futu_last_price");
            // HedgeType is a char code; its place in the sequence has no effect.
            HedgeType = unPacker.GetChar("hedge_type");
            RealAmount = unPacker.GetInt("real_amount");
            // Opening amounts for today's and old positions are doubles; the matching quantities
            // follow.
            RealOpenBalance = unPacker.GetDouble("real_open_balance");
            OldOpenBalance = unPacker.GetDouble("old_open_balance");
            // real_current_amount is read with GetDouble into a double property, while
            // old_current_amount just below uses GetInt into an int, so each getter follows its
            // property's type.
            RealCurrentAmount = unPacker.GetDouble("real_current_amount");
            OldCurrentAmount = unPacker.GetInt("old_current_amount");
            // The TAS average price and the TAS quantity are both doubles.
            TasAverageHoldPrice = unPacker.GetDouble("tas_average_hold_price");
            TasCurrentAmount = unPacker.GetDouble("tas_current_amount");
            // PositionStr is copied as an opaque string; nothing here interprets it.
            PositionStr = unPacker.GetStr("position_str");
        }

    }
}
