using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /* 8106009:跨期套利合约最新价格及盘口查询	
      ========== 发送
交易所代码 WSBCZQ02
客户号 
资金账户 点位采集客户号 
密码 1 
交易单元 001 
套利代码 SP c1007 c1008
================ 返回
最高申报价(买) 	high_buy_price
最低申报价(卖) 	low_sell_price
GROUP 	
  最高价 	futu_high_price
  最低价 	futu_low_price
  结算价 	square_price
  涨停板价 	uplimited_price
  跌停板价 	downlimited_price
  委托量（买）	buy_amount
  总委托量（买）	total_buy_amount
  委托量 （卖）	sell_amount
  组合编码 	weave_type
  总委托量（卖）	total_sell_amount
  最新价 	futu_last_price
头寸字符串 	position_str
===================
    */
    /// <summary>
    /// 8106009:跨期套利合约最新价格及盘口查询	
    /// </summary>
    public class Rsp8106009 : IApiRsp
    {
        /// <summary>
        /// RequestID, ErrorNo and ErrorInfo are not filled by Parser and keep whatever the caller
        /// set.
        /// </summary>
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        public string ArbitCode { get; set; }              //套利代码
        public string ExchangeType { get; set; }            //交易所类型
        public double HighBuyPrice { get; set; }           // 最高申报价（买
        public double LowSellPrice { get; set; }           // 最低申报价（卖
        public double FutuHighPrice { get; set; }          // 最高价
        public double FutuLowPrice { get; set; }           // 最低价
        public double SquarePrice { get; set; }            //结算价
        public double UplimitedPrice { get; set; }         // 涨停板价
        public double DownlimitedPrice { get; set; }       // 跌停板价
        public int BuyAmount { get; set; }                // 委托量（买	
        public int TotalBuyAmount { get; set; }           //总委托量（买	
        public int SellAmount { get; set; }               //委托量 （卖	
        public char WeaveType { get; set; }                //组合编码
        public int TotalSellAmount { get; set; }          //总委托量（卖	
        public double FutuLastPrice { get; set; }          // 最新价
        public string PositionStr { get; set; }           //头寸字符串	

        /// <summary>
        /// Every field falls back to "" or 0 when absent. WeaveType falls back to a single space,
        /// so a blank weave code and a missing one look the same.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // arbit_code is read even though the field list in the header does not show it among
            // the returned columns.
            ArbitCode = unPacker.GetStr("arbit_code", "");              //套利代码
            ExchangeType = unPacker.GetStr("exchange_type", "");            //交易所类型
            HighBuyPrice = unPacker.GetDouble("high_buy_price", 0);           // 最高申报价（买
            LowSellPrice = unPacker.GetDouble("low_sell_price", 0);           // 最低申报价（卖
            FutuHighPrice = unPacker.GetDouble("futu_high_price", 0);          // 最高价
            FutuLowPrice = unPacker.GetDouble("futu_low_price", 0);           // 最低价
            SquarePrice = unPacker.GetDouble("square_price", 0);            //结算价
            UplimitedPrice = unPacker.GetDouble("uplimited_price", 0);         // 涨停板价
            DownlimitedPrice = unPacker.GetDouble("downlimited_price", 0);       // 跌停板价
            // Quantities are read as int, so a volume above int.MaxValue cannot be held in these
            // fields.
            BuyAmount = unPacker.GetInt("buy_amount", 0);                // 委托量（买	
            TotalBuyAmount = unPacker.GetInt("total_buy_amount", 0);           //总委托量（买	
            SellAmount = unPacker.GetInt("sell_amount", 0);               //委托量 （卖	
            // GetChar is used because weave_type is a single char; a space is the default for an
            // absent field.
            WeaveType = unPacker.GetChar("weave_type", ' ');                //组合编码
            TotalSellAmount = unPacker.GetInt("total_sell_amount", 0);          //总委托量（卖	
            FutuLastPrice = unPacker.GetDouble("futu_last_price", 0);          // 最新价
            PositionStr = unPacker.GetStr("position_str", "");           //头寸字符串	
        }
    }
}
