using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /* 8106008 股指期货：查询期货合约信息
      ========= 请求 19列 =========
操作员代码(v) operator_no
交易单元(v) trade_unit
国际/境内账号(v) ptinvest_account
理财产品代码 prod_account
批次号(i)  batch_no
组合编号 combin_no
交易所代码(v) exchange_type
股票代码重置 stock_code_reset
股票名称 stock_name
委托买卖(v) entrust_bs
目标数量(i)  target_amount
合同数量(i)  entrust_amount
闲置数量(i)  short_amount
冻结数量(i)  frozen_amount
成交数量(i)  business_amount
成交金额 business_balance
成本价 cost_price
资金类型(v) money_type
交易所类型(T=场内,G=柜台) exchange_type
股票代码(v) futu_code
股票名称(v) futu_name
昨结算价 pre_square_price
结算价 square_price
最高申报价（买） high_buy_price
最低申报价（卖） low_sell_price
涨停板价 uplimited_price
跌停板价 downlimited_price
最新价 futu_last_price
头寸字符串 position_str
     */
    /// <summary>
    /// 8106008 股指期货：查询期货合约信息
    /// </summary>
    public class Rsp8106008 : IApiRsp
    {
        /// <summary>
        /// Only the fields from money_type onward are read; the request columns in the header
        /// comment are not part of this reply.
        /// </summary>
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public string MoneyType { get; set; }//资金类型
        public string ExchangeType { get; set; }//交易所类型(T=场内,G=柜台)
        public string FutuCode { get; set; }//股票代码
        public string FutuName { get; set; }//股票名称
        public double PreSquarePrice { get; set; }//昨结算价
        public double SquarePrice { get; set; }//结算价
        public double HighBuyPrice { get; set; }//最高申报价（买）
        public double LowSellPrice { get; set; }//最低申报价（卖）
        public double UplimitedPrice { get; set; }//涨停板价
        public double DownlimitedPrice { get; set; }//跌停板价
        public double FutuLastPrice { get; set; }//最新价
        public string PositionStr { get; set; }//头寸字符串 

        /// <summary>
        /// Missing fields fall back to an empty string or 0, so a zero price cannot be told apart
        /// from an absent one. RequestID, ErrorNo and ErrorInfo are never read here and keep
        /// whatever the caller set.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            MoneyType = unPacker.GetStr("money_type", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            FutuName = unPacker.GetStr("futu_name", "");
            PreSquarePrice = unPacker.GetDouble("pre_square_price", 0);
            SquarePrice = unPacker.GetDouble("square_price", 0);
            HighBuyPrice = unPacker.GetDouble("high_buy_price", 0);
            LowSellPrice = unPacker.GetDouble("low_sell_price", 0);
            UplimitedPrice = unPacker.GetDouble("uplimited_price", 0);
            DownlimitedPrice = unPacker.GetDouble("downlimited_price", 0);
            FutuLastPrice = unPacker.GetDouble("futu_last_price", 0);
            // position_str is kept as received and is never parsed here.
            PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
