using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /** 股指期货委托反馈推送
     * 字段说明（由左至右依次为：序号，中文名称，英文名称，类型，是否必输项）
     * 1，主题名称，topic_name，char（7）， *
     * 2，发布类型，issue_type，int（7），0=实时，1=补发，2=订阅成功后首推
     * 3，初始日期，init_date，int（8）
     * 4，交易单元，trade_unit，char（20）
     * 5，分支机构代码，branch_no，int（5）
     * 6，股票代码，futu_code，char（20）
     * 7，股票名称，futu_name，char（30）
     * 8，资金类型，money_type，char（16）
     * 9，合同编号，entrust_no，int（8）
     * 10，期货委托状态，entrust_status，char（1）
     * 11，期货买卖方向（1-买,2-卖,3-多头，4-空头，5-备兑开仓,6-备兑平仓），futures_direction，char（1）
     * 12，委托类型，entrust_type，char（1）
     * 13，买卖方向，entrust_bs，char（1）。1=买，2=卖，TRADE_F_EB_BUYCLOSE=3（买平），TRADE_F_EB_SELLCLOSE=4（卖平），TRADE_F_EB_BUYOPEN=5（买开），TRADE_F_EB_SELLOPEN=6（卖开），TRADE_F_EB_COVERED=7（备兑开仓），TRADE_F_EB_COVERED_CLOSE=8（备兑平仓）
     * 14，投保标志，hedge_type，char（1）
     * 15，强平原因，forcedrop_reason，char（1）
     * 16，成交量类型，volume_condition，char（1）
     * 17，有效期类型，time_condition，char（1）
     * 18，柜台批次号，batch_no，int（8）
     * 19，原始委托合同号，orig_entrust_no，int（8）
     * 20，市场代码，exchange_type，char（20）
     * 21，交易员代码，operator_no，char（8）
     * 22，巨额合同比例，organ_prop，char（1）。1=一般合同，巨额合同,大额合同,自由设置合同。字典取值，YW_DEF_ORGANPROP_NORMAL=0（一般合同）,       YW_DEF_ORGANPROP_BIG =1（巨额合同）,YW_DEF_ORGANPROP_LARGE =2（大额合同）,YW_DEF_ORGANPROP_DEFINED =3（自由设置合同）
     * 23，委托时间，entrust_time，int（8）
     * 24，申报时间，report_time，int（8）
     * 25，回报时间，feedback_time，int（8）
     * 26，合同保证金，entrust_margin，double（15）
     * 27，合同交易费，entrust_fare，double（15）
     * 28，交易所保证金，exch_entrust_margin，double（15）
     * 29，当前委托保证金，curr_entrust_margin，double（15）
     * 30，当前合同交易费，curr_entrust_fare，double（15）
     * 31，当前交易所保证金，curr_exch_entrust_margin，double（15）
     * 32，最新价， futu_entrust_price，double（15）
     * 33，成交信息余额，business_balance，double（15）
     * 34，高盘价，entrust_price2，double（15）
     * 35，委托数量，entrust_amount，int（15）
     * 36，成交数量，business_amount，int（15）
     * 37，委托可撤数量，withdraw_amount，int（15）
     * 38，每手市值，fex_min_volume，int（15）
     * 39，操作员代码，operator_no，char（8）
     * 40，合作方编码，firm_id，char（10）
     * 41，委托方编码，ptinvest_account，char（20）
     * 42，成交确认号，confirm_id， char（20）
     * 43，出错原因，error_message，char（200）
     * 44，委托处理节点，entrust_prop，char（20）
     * 45，投保组合号，direct_no，int（8）
     * 46，序号，serial_no，int（8） 成交馈送没有
     * 47，组合编码，weave_type，char（1） (不支持普通单的组合编码，返回空格)
     * 48，期货套利组合代码，arbit_code，char（20）
     * 
     */
    public class UfxPushOrderRtn
    {
        /// <summary>
        /// IsEnd is a public field rather than a property, so anything that binds only to
        /// properties will skip it.
        /// </summary>
        public bool IsEnd;
        public string TopicName { get; set; }      //主题名称(v) topic_name
        /// <summary>
        /// IssueType follows the header: 0 means real time, 1 means resent, and 2 means the first
        /// push after a subscription.
        /// </summary>
        public int IssueType { get; set; }        //发布类型(i)  issue_type
        public int InitDate { get; set; }        //初始日期(i)  init_date
        public string TradeUnit { get; set; }      //交易单元(v) trade_unit
        public int BranchNo { get; set; }         //分支机构代码(i)  branch_no
        public int EntrustNo { get; set; }        //合同编号(i)  entrust_no
        public string MoneyType { get; set; }       //资金类型(v) money_type
        public char FuturesDirection { get; set; }  //期货买卖方向(v) futures_direction  （1-买,2-卖,3-多头，4-空头，5-备兑开仓,6-备兑平仓）
        public char EntrustBs { get; set; }       //买卖方向(v) entrust_bs 
        public char HedgeType { get; set; }       //投保标志(v) hedge_type
        /// <summary>
        /// EntrustStatus holds one status letter; the letter set is listed in the trade feedback
        /// comment.
        /// </summary>
        public char EntrustStatus { get; set; }   //期货委托状态(v) entrust_status  
        public char EntrustType { get; set; }     //委托类型(v) entrust_type
        public char ForcedropReason { get; set; } //强平原因(v) forcedrop_reason
        public char VolumeCondition { get; set; } //成交量类型(v) volume_condition
        public char TimeCondition { get; set; }   //有效期类型(v) time_condition
        public int BatchNo { get; set; }          //柜台批次号(i)  batch_no
        public int OrigEntrustNo { get; set; }    //原始委托合同号(i)  orig_entrust_no
        /// <summary>
        /// Times and dates are ints, so leading zeros are lost; for example 093005 is stored as
        /// 93005.
        /// </summary>
        public int EntrustTime { get; set; }      //委托时间(i)  entrust_time
        public int ReportTime { get; set; }       //申报时间(i)  report_time
        public int FeedbackTime { get; set; }     //回报时间(i)  feedback_time
        public double EntrustMargin { get; set; }  //合同保证金(f)  entrust_margin
        public double EntrustFare { get; set; }    //合同交易费(f)  entrust_fare
        public double ExchEntrustMargin { get; set; }  //交易所保证金(f)  exch_entrust_margin
        public double CurrEntrustMargin { get; set; }  //当前委托保证金(f)  curr_entrust_margin
        public double CurrEntrustFare { get; set; }    //当前合同交易费(f)  curr_entrust_fare
        public double CurrExchEntrustMargin { get; set; } //当前交易所保证金(f)  curr_exch_entrust_margin
        public double FutuEntrustPrice { get; set; }  //最新价(f)    futu_entrust_price
        public double BusinessBalance { get; set; }  //成交信息余额(f)  business_balance
        public double EntrustPrice2 { get; set; }    //高盘价(f)  entrust_price2
        public int EntrustAmount { get; set; }    //委托数量(i)  entrust_amount
        public int BusinessAmount { get; set; }   //成交数量(i)  business_amount
        public int WithdrawAmount { get; set; }   //委托可撤数量(i)  withdraw_amount
        public int FexMinVolume { get; set; }     //每手市值(i)  fex_min_volume
        public string OperatorNo { get; set; }     //操作员代码(v) operator_no
        public string ExchangeType { get; set; }    //市场代码(v) exchange_type
        public string PtinvestAccount { get; set; } //委托方编码(v) ptinvest_account
        public string FutuCode { get; set; }       //股票代码(v) futu_code
        public string FutuName { get; set; }       //股票名称(v) futu_name
        public string EntrustProp { get; set; }    //委托处理节点(v) entrust_prop
        public string ConfirmId { get; set; }      //成交确认号(v) confirm_id
        public string ErrorMessage { get; set; }   //出错原因(v) error_message
        public char OrganProp { get; set; }       //巨额合同比例(v) organ_prop
        public int DirectNo { get; set; }         //投保组合号(i)  direct_no
        public char WeaveType { get; set; }       //组合编码(v) weave_type
        public string ArbitCode { get; set; }     //期货套利组合代码(v) arbit_code
        /// <summary>
        /// SecondCode has no matching wire field in the header.
        /// </summary>
        public string SecondCode { get; set; }
        /// <summary>
        /// SpringPrice is the reference price used to judge whether the first leg or the second leg
        /// filled.
        /// </summary>
        public double SpringPrice { get; set; }    //判断为第一腿成交还是第二腿的标准价格(f)  spring_price
        public int ValidData { get; set; }        //有效位数(i)  valid_data
        public char RealMode { get; set; }        //盯市盯损方式(v) real_mode
        public int ErrorNo { get; set; }          //应答返回码(i)  error_no
        public string ErrorInfo { get; set; }      //应答返回码描述(v) error_info
        public int RequestID { get; set; }        //系统响应ID(i)  request_id
        public string PtEntrustReference { get; set; }  //交易所委托号(v) pt_entrust_reference
        public int SessionNo { get; set; }        //会话序号(i)  session_no
        /// <summary>
        /// Declared int even though its comment calls the wire type var_str.
        /// </summary>
        public int EntrustSerialNo { get; set; }      //委托确认号(var_str)  entrust_serial_no
        /// <summary>
        /// CombiNo is a string here but an int in UfxClob, so values cannot be assigned directly
        /// between them.
        /// </summary>
        public string CombiNo { get; set; }           //组合编号(var_str)  combi_no
        public string FuturesAccount { get; set; }      //国际/境内账号(var_str)  futures_account
        public string ReportId { get; set; }            //申报号(char)  report_id
        public string FirmId { get; set; }              //合作方编码(char)  firm_id
        public int ClientGroup { get; set; }            //组ID(var_int)  client_group
        /// <summary>
        /// AmountPerHand is double here, whereas FexMinVolume is int.
        /// </summary>
        public double AmountPerHand { get; set; }            //每手合约数(money)  amount_per_hand
        public string EntrustOccasion { get; set; }         //委托场合
        /// <summary>
        /// WithdrawReason: 1 means active cancel, 2 means one-key cancel, 3 means cancel by forced
        /// close of the product.
        /// </summary>
        public char WithdrawReason { get; set; }            //撤单原因类型 withdraw_reason 1：主动撤单 2：一键撤单 3：强平产品撤单
        public string PositionStr { get; set; }             //头寸字符串(char)
        public double DeltaEntrustFare { get; set; }           //合同交易费变化量(money)  delta_entrust_fare
        public double DeltaEntrustMargin { get; set; }         //合同保证金变化量(money)  delta_entrust_margin
        public double DeltaEntrustPremium { get; set; }        //合同权利金变化量(money)  delta_entrust_premium
        public string WithdrawReference { get; set; }          //撤单委托号(char)  withdraw_reference
        public double CurrEntrustPremium { get; set; }          //当前合同权利金(money)  curr_entrust_premium
        public int CurrDate { get; set; }                   //当前日期(var_int)  curr_date
    }



}
