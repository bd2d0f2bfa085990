using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /**股指期货成交反馈推送
     * 字段说明（由左至右依次为：序号，中文名称，英文名称，类型，是否必输项）
     * 1，主题名称，topic_name，char（7）， *
     * 2，发布类型，issue_type，int（7），0=实时，1=补发，2=订阅成功后首推
     * 3，初始日期，init_date，int（8）
     * 4，交易单元，trade_unit，char（20）
     * 5，分支机构代码，branch_no，int（5）
     * 6，股票代码，futu_code，char（20）
     * 7，股票名称，futu_name，char（30）
     * 23，成交信息合同状态，entrust_status，char（1）     *  EX_FAIL_WAIT_REPORT                      X（未上报）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_WAIT_TRADE=B                     B（待成交）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_PART_TRADE                       Q（部分成交）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_ALL_TRADE                        C（全部成交）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_PART_CANCEL                      U（部分撤单）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_ALL_CANCELED                     E（全部撤单）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_EXCHANGE_RECEPTED                L（交易所已接受）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_INVALID                          F（无效）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_PART_INVALID                     T（部成无效）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_ALL_INVALID                      J（全废）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_REPORT_SUCCEED                   N（上报未发送）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_REPORT_FAIL                      I（上报失败）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_WAIT_MATCH                       D（待强平配对）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_EXCEED_TIMEOUT                   M（超时冲正）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_WAIT_AMEND                       P（待改单）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_AMEND_FAIL                       R（改单失败）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_AMEND_SUCCESS                    O（改单成功）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_WAIT_HANDLING                    H（待处理）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_LATENCY_HANDLED                  V（滞留处理）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_STRAND_HANDLING                  Z（滞滞留处理）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_INVALID_EXPIRED                  W（已过期失效）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_INVALID_EXCESSVOL                V（手数超限）*    
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_INVALID_EXCESSVOL                V（空）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_WAIT_EXCEED                      Y（待过期）
     * 23，成交信息合同状态，entrust_status，char（1）     *    EX_FAIL_INVALID_EXPIRED                  W（已过期失效）   
     * 23，成交信息合同状态，entrust_status，char（1）     *    
     * 24，成交信息成交数量,business_amount_tot,int（15）（有问题）
     * 25，委托买卖方向，entrust_bs，char（1）
     * 26，买卖方向，hedge_type，char（1）
     * 27，期货买卖方向(1-买,2-卖,3-多头，4-空头，5-备兑开仓,6-备兑平仓)，futures_direction，char（1）
     * 28，合同编号，entrust_no，int（20）
     * 29，成交编号，business_id，char（20）
     * 30，成交时间，business_time，int（8）
     * 31，入库日期，curr_date，int（8）
     * 32，入库时间，curr_time，int（8）
     * 33，成交价格，futu_business_price，double（15）
     * 34，成交数量，business_amount，int（15）
     * 35，成交交易费，business_fare，double（15）
     * 36，成交保证金，business_margin，double（15）
     * 37，股票代码类别，futucode_type，char（1） #（#为null时证券类别）
     * 38，序号，serial_no，int（8）
     * 39，资金类型，money_type，char（16）
     * 40，成交信息余额，business_balance，double（15）
     * 41，交易所类型，exchange_type，char（20）
     * 42，委托方编码，ptinvest_account，char（20）
     * 43，操作员代码，operator_no，char（8）
     * 44，巨额合同比例，organ_prop，char（1）    #（1=一般合同，巨额合同,大额合同,自由设置合同 字典取值，YW_DEF_ORGANPROP_NORMAL=0（一般合同）,       YW_DEF_ORGANPROP_BIG =1（巨额合同）,YW_DEF_ORGANPROP_LARGE =2（大额合同）,YW_DEF_ORGANPROP_DEFINED =3（自由设置合同））
     * 45，应答返回码，error_no，int（200）
     * 46，应答返回码描述，error_info，char（255）
     * 47，系统响应ID，request_id，int（8）
     * 48，交易所委托号，pt_entrust_reference，char（30）
     * 49，成交流水号，business_serial_no，int（8）
     * 50，会话序号，session_no，int（8）
     * 51，委托确认号，entrust_serial_no，int（8）
     * 52，组合编号，combi_no，int（15）
     * 53，国际/境内账号，futures_account，int
     * 54，申报号，report_id，char（10）
     * 55，合作方编码，firm_id，char（10）
     * 56，成交确认号，confirm_id，char（10）
     * 57，委托场合，entrust_occasion，char（10）
     * 58，委托处理节点，entrust_prop，char（10）
     * 59，期货套利组合代码，arbit_code，char（10）
     * 60，组ID，client_group，int（8）
     * 61，委托数量，entrust_amount，int（15）
     * 62，委托可撤数量，withdraw_amount，int（15）
     * 63，最新价，futu_entrust_price，double（15）
     * 64，柜台批次号，batch_no，int（8）
     * 65，合同类别，entrust_type，char（1）
     * 66，每手市值，amount_per_hand，double（15）
     * 67，强平原因，forcedrop_reason，char（1）
     * 68，序号，futu_entrust_price2，int（15）
     * 69，成交序号，business_serial_no，int（8）
     * 70，合同交易费变化量，delta_entrust_fare，double（15）
     * 71，成交交易费变化量，delta_business_fare，double（15）
     * 72，合同保证金变化量，delta_entrust_margin，double（15）
     * 73，交易所保证金变化量，delta_hold_margin，double（15）
     * 74，合同权利金变化量，delta_entrust_premium，double（5）
     * 75，权利金变化量，delta_premium，double（5）
     * 76，平仓盈亏变化量(合同)，delta_drop_income，double（15）
     * 77，逐日盯市盈亏变化量(合同)，delta_drop_income_float，double（15）
     * 
     * 试验数据
     * {"alert_ratio":0.0,"available":9059590.76,"balance":9060041.14,"business_amount_tot":"1","confirm_id":"-2","contract_status":4,"curr_date":"20150004","curr_time":"20150004","drop_income":0.0,"drop_income_float":0.0,"entrust_bs":"1","entrust_no":"102361","fare":339.76,"firm_id":"FUTURE","futu_account_id":"-2","futu_business_price":3340.0,"futucode":"IF1506","futuname":"IF1506","futucode_type":"2",
     * "hold_income":0.0,"hold_income_float":0.0,"margin":112.25,"money_type":"1","operator_no":"-2","org_fare":339.76,"org_margin":112.25,"ptcombi_no":"2015060330",        
     * "report_id":"2","serial_no":"6","session_no":"-2","trade_unit":"VELMENIA","trader_id":"-2"}
     * 非净值化
     * {
     * "alert_ratio":100.0,
     * "available":49919.2,
     * "balance":45660.30000000001,     #成交信息余额
     * "business_amount_tot":"1",
     * "business_id":"P1",              #成交编号
     * "business_time":"20150008",
     * "confirm_id":"100803",
     * "contract_status":"C",
     * "curr_date":"20150008",
     * "curr_time":"20150010",
     * "drop_income":0.0,
     * "drop_income_float":0.0,
     * "entrust_bs":"2",
     * "entrust_no":"1002026", 
     * "fare":40.53,
     * "firm_id":"FUTURE",
     * "futu_account_id":"-2",
     * "futu_business_price":3364.2,
     * "futucode":"IF1709",
     * "futuname":"IF1506",
     * "futucode_type":"B",
     * "hold_income":0.0,
     * "hold_income_float":0.0,
     * "hold_margin":179.4,
     * "margin":179.37,
     * "money_type":"1",
     * "operator_no":"161",
     * "org_fare":40.53,
     * "org_margin":179.37,
     * "ptcombi_no":"2017030030",
     * "report_id":"F",
     * "serial_no":"363","session_no":"536870921",
     * "trade_unit":"VELMENIA",
     * "trader_id":"161"}
     * 
     */
    public class UfxPushTradeRtn
    {
        public bool IsEnd;
        public string TopicName { get; set; }               //主题名称(v) topic_name
        public int IssueType { get; set; }                 //发布类型(i)  issue_type
        public int InitDate { get; set; }                 //初始日期(i)  init_date
        public string TradeUnit { get; set; }               //交易单元(v) trade_unit
        public int BranchNo { get; set; }                  //分支机构代码(i)  branch_no
        public string FutuCode { get; set; }                //股票代码(v) futu_code
        public string FutuName { get; set; }                //股票名称(v) futu_name
        /// <summary>
        /// EntrustStatus is a single status letter, for example 'C' for fully filled or 'Q' for
        /// partly filled. The header list gives V for two different states and repeats W, so the
        /// letter alone may not identify the state.
        /// </summary>
        public char EntrustStatus { get; set; }            //成交信息合同状态(v) entrust_status
        /// <summary>
        /// Declared double, while the wire comment says int; the sample sends it as the string "1".
        /// </summary>
        public double BusinessAmountTot { get; set; }      //成交数量(f)  business_amount_tot
        public char EntrustBs { get; set; }                //委托买卖方向(v) entrust_bs
        /// <summary>
        /// Field name hedge_type, whatever its header label says; it is kept as given.
        /// </summary>
        public char HedgeType { get; set; }               //买卖方向(v) hedge_type
        public char FuturesDirection { get; set; }         //期货买卖方向 1-买,2-卖,3-多头，4-空头，5-备兑开仓,6-备兑平仓
        public int EntrustNo { get; set; }                //合同编号(i)  entrust_no
        public string BusinessId { get; set; }             //成交编号(v) business_id
        public int BusinessTime { get; set; }             //成交时间(i)  business_time
        /// <summary>
        /// CurrDate and CurrTime are ints; the sample data shows curr_time holding a date-like
        /// value.
        /// </summary>
        public int CurrDate { get; set; }                 //入库日期(i)  curr_date
        public int CurrTime { get; set; }                 //入库时间(i)  curr_time
        public double FutuBusinessPrice { get; set; }      //成交价格(f)  futu_business_price
        public int BusinessAmount { get; set; }           //成交数量(i)  business_amount
        public double BusinessFare { get; set; }           //成交交易费(f)  business_fare
        public double BusinessMargin { get; set; }         //成交保证金(f)  business_margin
        public string FutucodeType { get; set; }            //股票代码类别(v) futucode_type
        public int SerialNo { get; set; }                 //序号(i)  serial_no
        public string MoneyType { get; set; }               //资金类型(v) money_type
        public double BusinessBalance { get; set; }        //成交信息余额(f)  business_balance
        public string ExchangeType { get; set; }            //交易所类型(v) exchange_type
        public string PtinvestAccount { get; set; }         //委托方编码(v) ptinvest_account
        public string OperatorNo { get; set; }              //操作员代码(v) operator_no
        public char OrganProp { get; set; }                //巨额合同比例(v) organ_prop
        public int ErrorNo { get; set; }                  //应答返回码(i)  error_no
        public string ErrorInfo { get; set; }               //应答返回码描述(v) error_info
        public int RequestID { get; set; }                //系统响应ID(i)  request_id
        public string PtEntrustReference { get; set; }      //交易所委托号(v) pt_entrust_reference
        /// <summary>
        /// BusinessSerialNo appears twice in the header (items 49 and 69) but maps to this one
        /// property.
        /// </summary>
        public int BusinessSerialNo { get; set; }         //成交流水号(i)  business_serial_no
        public int SessionNo { get; set; }                //会话序号(i)  session_no
        public int EntrustSerialNo { get; set; }         //委托确认号(i)  entrust_serial_no
        /// <summary>
        /// CombiNo and FuturesAccount are strings here, although the header lists int.
        /// </summary>
        public string CombiNo { get; set; }                 //组合编号(var_str)
        public string FuturesAccount { get; set; }          //国际/境内账号(var_str)
        public string ReportId { get; set; }               //申报号(char)  report_id
        public string FirmId { get; set; }                 //合作方编码(char)  firm_id
        public string ConfirmId { get; set; }              //成交确认号(char)  confirm_id
        public string EntrustOccasion { get; set; }         //委托场合
        public string EntrustProp { get; set; }             //委托处理节点
        public string ArbitCode { get; set; }               //期货套利组合代码
        /// <summary>
        /// PositionStr has no entry in the header list.
        /// </summary>
        public string PositionStr { get; set; }             //头寸字符串
        public int ClientGroup { get; set; }              //组ID(var_int)  client_group
        public int EntrustAmount { get; set; }            //委托数量(i)  entrust_amount
        public int WithdrawAmount { get; set; }           //委托可撤数量(i)  withdraw_amount
        public double FutuEntrustPrice { get; set; }         //最新价(f)  futu_entrust_price
        public int BatchNo { get; set; }                  //柜台批次号(i)  batch_no
        public char EntrustType { get; set; }              //合同类别(v) entrust_type
        public double AmountPerHand { get; set; }            //每手市值(money)  amount_per_hand
        public char ForcedropReason { get; set; }          //强平原因(v) forcedrop_reason
        /// <summary>
        /// FutuEntrustPrice2 is double even though the header calls it an int sequence number.
        /// </summary>
        public double FutuEntrustPrice2 { get; set; }        //序号(f)  futu_entrust_price2
        public double DeltaEntrustFare { get; set; }        //合同交易费变化量(money)  delta_entrust_fare
        public double DeltaBusinessFare { get; set; }      //成交交易费变化量(money)  delta_business_fare
        public double DeltaEntrustMargin { get; set; }       //合同保证金变化量(money)  delta_entrust_margin
        public double DeltaHoldMargin { get; set; }          //交易所保证金变化量(money)  delta_hold_margin
        /// <summary>
        /// Declared double while the comment says str; the header lists double with width 5.
        /// </summary>
        public double DeltaEntrustPremium { get; set; }        //合同权利金变化量(str)  delta_entrust_premium
        public double DeltaPremium { get; set; }              //权利金变化量(str)  delta_premium
        /// <summary>
        /// Delta fields hold the change carried by this push, not running totals.
        /// </summary>
        public double DeltaDropIncome { get; set; }         //平仓盈亏变化量(合同)(money)  delta_drop_income
        public double DeltaDropIncomeFloat { get; set; }   //逐日盯市盈亏变化量(合同)(money)  delta_drop_income_float
    }
}
