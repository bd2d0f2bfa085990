using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Fund query reply holder with no Parser. The first block follows the 8104023 output list; the
    /// rest follows the list in the trailing comment.
    /// </summary>
    public class UfxRspFutuQryFund
    {
//8104023：客户的资金查询
//==========第四版接口 11列4域=======
// ---------------- 请求 -----------
//操作员代码(v) operator_no
//交易单元(v) trade_unit
//国际/境内账号(v) ptinvest_account
//币种(v) money_type
//--------------- 输出 ------------
//交易单元trade_unit
//资金类型money_type
//余额current_balance
//可用资金enable_balance
//冻结资金frozen_balance
//可取资金unfrozen_balance
//在途资金entrust_balance
//平仓盈亏hold_income
//逐日盯市盈亏hold_income_float
//期初权益begin_equity_balance
//今日权益equity_balance
//持仓保证金hold_margin
//交易费用business_fare
//客户风险度client_risk_rate
//交易所保证金exch_hold_margin
//交易所风险度exch_risk_rate
// 
//分支机构代码branch_no
//资金参考数字（逐条递增）request_id
//信用账户负债余额（汇总到账户）debt_balance
//信用账户资产负债比devt_ratio
//实际担保比real_ratio
public int RequestID { get; set; }                            //request_id
public int ErrorNo { get; set; }                              //error_no
        public string ErrorInfo { get; set; }                 //error_info
        public string TradeUnit { get; set; }          //trade_unit
        public string MoneyType { get; set; }          //money_type
        public double CurrentBalance { get; set; }     //current_balance
        public double EnableBalance { get; set; }      //enable_balance
        public double FrozenBalance { get; set; }      //frozen_balance
        public double UnfrozenBalance { get; set; }    //unfrozen_balance
        public double EntrustBalance { get; set; }     //entrust_balance
        public double HoldIncome { get; set; }         //hold_income
        public double HoldIncomeFloat { get; set; }    //hold_income_float
        public double BeginEquityBalance { get; set; }  //begin_equity_balance
        public double EquityBalance { get; set; }      //equity_balance
        /// <summary>
        /// DropIncome, DropIncomeFloat and HoldMargin have no wire name in their comments; the
        /// output list carries hold_income, hold_income_float and hold_margin instead.
        /// </summary>
        public double DropIncome { get; set; }         //DropIncome
        public double DropIncomeFloat { get; set; }    //DropIncomeFloat
        public double BusinessFare { get; set; }       //business_fare
        public double HoldMargin { get; set; }         //HoldMargin
        public double ClientRiskRate { get; set; }      //client_risk_rate
        /// <summary>
        /// These three fields exist only in the fourth version of the interface; with older replies
        /// they stay at 0.
        /// </summary>
        public double ExchHoldMargin { get; set; }      //第四版接口  exch_hold_margin
        public double ExchRiskRate { get; set; }        //第四版接口  exch_risk_rate
        public int BranchNo { get; set; }               //       第四版接口branch_no

        /// <summary>
        /// Fields from here on map to items 46 to 78 in the trailing comment.
        /// </summary>
        public double FetchBalance { get; set; }         // fetch_balance
        public double PreEntrustBalance { get; set; }    // pre_entrust_balance
        public double EntrustFare { get; set; }          // entrust_fare
        public double InterestBalance { get; set; }      // interest_balance
        public double OutPremium { get; set; }           // out_premium
        public double InPremium { get; set; }            // in_premium
        /// <summary>
        /// MarketValue and MarketBalance are both called current market value in the trailing list.
        /// </summary>
        public double MarketValue { get; set; }          // market_value
        public double DynaMarketValue { get; set; }	//动态市值(money)  dyna_market_value
        public double MarketBalance { get; set; }	//当前市值(money)  market_balance
        /// <summary>
        /// TotalIncome maps to real_total_income, not to total_income as listed in the trailing
        /// comment.
        /// </summary>
        public double TotalIncome { get; set; }			//总盈亏(money)  real_total_income
        public double StaticBalance { get; set; }		//静态资产总价值(money)  static_balance
        public double OutImpawnBalance { get; set; }			//质押流出金额(money)  out_impawn_balance
        public double InImpawnBalance { get; set; }	//质押流入金额(money)  in_impawn_balance
        public double ImpawnEnableBalance { get; set; }		//质押可用授信额度(money)  impawn_enable_balance
        public double InePreHoldBalance { get; set; }			//预冻结衍生品质押资金（money）  ine_pre_hold_balance
        public double IneBailBalance { get; set; }		//衍生品质押金额(money)  ine_bail_balance
        public double IneFrozenFare { get; set; }		//股指已冻结手续费(money)  ine_frozen_fare
        public double InePreFrozenFare { get; set; }	//股指期货预冻结手续费(money)  ine_pre_frozen_fare
        public double IneDropProfit { get; set; }			//股指已平仓盈亏
        public double IneHoldProfit { get; set; }		//股指期货持仓盯市盈亏
        public double PurQuotaSz { get; set; }		//深圳可买金额(money)  pur_quota_sz
        public double PurQuotaSh { get; set; }		//上海可买金额(money)  pur_quota_sh
        public double EnableBailBalance { get; set; }			//可取质押金额(权利方)(money)  enable_bail_balance
        /// <summary>
        /// InBalance and OutBalance map to inner_in_balance and inner_out_balance.
        /// </summary>
        public double InBalance { get; set; }		//流入金额(money)  inner_in_balance
        public double OutBalance { get; set; }		//流出金额(money)  inner_out_balance
        public double FutuImpawnBalance { get; set; }			//质押库标的证券可融出余额(money)  futuimpawn_balance
        public double BeginBalance { get; set; }		//期初资金（净值化）(money)  begin_balance
        public double BeginHoldMargin { get; set; }		//期初交易所保证金(money)  begin_hold_margin
        public double CurrEntrustMargin { get; set; }			//当前委托保证金(money)  curr_entrust_margin
        public double Premium { get; set; }			//最新权利金(money)  premium
        public double CurrEntrustPremium { get; set; }		//当前合同权利金(money)  curr_entrust_premium
        public double CurrEntrustFare { get; set; }			//当前合同交易费(money)  curr_entrust_fare
        public double TotalIncomeFloat { get; set; }			//浮动盈亏(money)  real_total_income_float
        /*      
         *一：股指期货
             46fetch_balance取款金额     
             47pre_entrust_balance委托预冻结资金 
             48entrust_fare冻结手续费     
             49interest_balance利息余额 
             50out_premium付出保费         
             51in_premium收入保费 
             52market_value当前市值         
             53dyna_market_value动态市值 
             54market_balance当前市值         
             55total_income总盈亏 
             56static_balance静态资产总价值         
             57out_impawn_balance质押流出资金         58in_impawn_balance质押流入资金         
             59impawn_enable_balance质押可用余额         
             60ine_pre_hold_balance预冻结衍生品质押资金         61ine_bail_balance衍生品质押金额         62ine_frozen_fare股指已冻结手续费         
             63ine_pre_frozen_fare股指期货预冻结手续费         64ine_drop_profit股指已平仓盈亏         
             65ine_hold_profit股指期货持仓盯市盈亏         66pur_quota_sz深圳可买金额         
             67pur_quota_sh上海可买金额         
             68enable_bail_balance可取质押金额(权利方)         
             69inner_in_balance流入金额
             70inner_out_balance流出金额         
             71futuimpawn_balance质押库标的证券可融出余额         72begin_balance期初资金（净值化）         
             73begin_hold_margin期初交易所保证金         
             74curr_entrust_margin当前委托保证金         75premium最新权利金         76curr_entrust_premium当前合同权利金         77curr_entrust_fare当前合同交易费         
             78real_total_income_float浮动盈亏 
         */

    }
}
