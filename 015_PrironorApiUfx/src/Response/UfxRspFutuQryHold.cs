using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Position query reply holder with no Parser; the field list in the block comment gives the
    /// wire names.
    /// </summary>
    public class UfxRspFutuQryHold
    {
        /**
股指期货持仓查询返回栏位
        RequestID 系统响应ID(i)  request_id
             ErrorNo,应答返回码(i)  error_no
             ErrorInfo,应答返回码描述(v) error_info
             BranchNo,分支机构代码(i)  branch_no
             TradeUnit,交易单元(v) trade_unit
             ExchangeType,交易所类型(v) exchange_type
             FutuCode,股票代码(v) futu_code
             MoneyType,资金类型(v) money_type
             EntrustBs,委托买卖方向(v) entrust_bs
             BeginAmount,期初持仓数量(i)  begin_amount
             EnableAmount,持仓可减数量(i)  enable_amount
             RealEnableAmount,实际持仓可减数量(i)  real_enable_amount
             HoldIncomeFloat,逐日盯市平仓盈亏(f)  hold_income_float
             HoldIncome,平仓盈亏(f)  hold_income
             HoldMargin,交易所保证金(f)  hold_margin
             AveragePrice,开仓均价(f)  average_price
             FutuLastPrice,最新价(f)  futu_last_price
             HedgeType,投保标志(v) hedge_type
             RealAmount,实际当前持仓数量(i)  real_amount
             RealOpenBalance,实际开仓成交额(f)  real_open_balance
             OldOpenBalance,老的开仓成交额(f)  old_open_balance
             RealCurrentAmount,实际开仓成交量(i)  real_current_amount
             OldCurrentAmount,老的开仓成交量(i)  old_current_amount
             PositionStr,头寸字符串(v) position_str
             FuturesAccount,国际/境内账号(v) futures_account
             AverageHoldPrice,开仓均价(f)  average_hold_price
             FutuProductType,产品种类(v) futu_product_type
             FoptType,期权类型(v) fopt_type
             ExercisePrice,行权价格(f)  exercise_price
             MarketValue,市值(money)  market_value
             UnderlyingCode,合约标的代码(v) underlying_code
             OptcombUsedAmount,占用数量(i)  optcomb_used_amount
             RealOpenAmount,实际开仓数量(i)  real_open_amount
             RealDropAmount,实际平仓数量(i)  real_drop_amount
             */
        public int RequestID { get; set; }               //系统响应ID(i)  request_id
        public int ErrorNo { get; set; }                 //应答返回码(i)  error_no
        public string ErrorInfo { get; set; }            //应答返回码描述(v) error_info
        public int BranchNo { get; set; }                //分支机构代码(i)  branch_no
        public string TradeUnit { get; set; }        //交易单元(v) trade_unit
        public string ExchangeType { get; set; }     //交易所类型(v) exchange_type
        public string FutuCode { get; set; }         //股票代码(v) futu_code
        public string MoneyType { get; set; }        //资金类型(v) money_type
        public char EntrustBs { get; set; }        //委托买卖方向(v) entrust_bs
        public int BeginAmount { get; set; }      //期初持仓数量(i)  begin_amount
        public int EnableAmount { get; set; }     //持仓可减数量(i)  enable_amount
        /// <summary>
        /// RealEnableAmount is kept apart from EnableAmount, so use the one that matches the wire
        /// field in use.
        /// </summary>
        public int RealEnableAmount { get; set; }  //实际持仓可减数量(i)  real_enable_amount
        public double HoldIncomeFloat { get; set; }  //逐日盯市平仓盈亏(f)  hold_income_float
        public double HoldIncome { get; set; }      //平仓盈亏(f)  hold_income
        public double HoldMargin { get; set; }      //交易所保证金(f)  hold_margin
        /// <summary>
        /// AveragePrice and AverageHoldPrice are both labelled as the open average price and come
        /// from different wire fields.
        /// </summary>
        public double AveragePrice { get; set; }    //开仓均价(f)  average_price
        public double FutuLastPrice { get; set; }   //最新价(f)  futu_last_price
        public char HedgeType { get; set; }        //投保标志(v) hedge_type
        public int RealAmount { get; set; }       //实际当前持仓数量(i)  real_amount
        public double RealOpenBalance { get; set; }		//实际开仓成交额(money)  real_open_balance
        /// <summary>
        /// OldOpenBalance and OldCurrentAmount sit beside the Real* values and are not merged with
        /// them.
        /// </summary>
        public double OldOpenBalance { get; set; }		//老的开仓成交额(money)  old_open_balance
        public int RealCurrentAmount { get; set; }		//实际开仓成交量(var_int)  real_current_amount
        public int OldCurrentAmount { get; set; }		//老的开仓成交量(var_int)  old_current_amount
        public string PositionStr { get; set; }			//头寸字符串(char)  position_str
        public string FuturesAccount { get; set; }		//国际/境内账号(char)  futures_account
        public double AverageHoldPrice { get; set; }	//开仓均价(money)  average_hold_price
        /// <summary>
        /// FutuProductType and FoptType are single chars.
        /// </summary>
        public char FutuProductType { get; set; }	//产品种类(char)  futu_product_type
        public char FoptType { get; set; }			//期权类型(char)  fopt_type
        public double ExercisePrice { get; set; }		//行权价格(money)  exercise_price
        public double MarketValue { get; set; }		//市值(money)  market_value
        public string UnderlyingCode { get; set; }		//合约标的代码(var_str)  underlying_code
        public int OptcombUsedAmount { get; set; }		//占用数量(var_int)  optcomb_used_amount
        public int RealOpenAmount { get; set; }		//实际开仓数量(var_int)  real_open_amount
        public int RealDropAmount { get; set; }		//实际平仓数量(var_int)  real_drop_amount

    }
}
