using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response.VELMENIA
{
    /**
     "8926386":[
   {
      "target_amount":0.0,
      "target_entrust_amount":0.0,
      "trade_oper":"",
      "trade_oper_name":"",
      "topic_name":"8926386",
      "curr_date":20150709,
      "curr_time":20150709,
      "init_date":20150709,
      "remark":"",
      "prod_account":"10",
      "instr_directoper_id":"",
      "instr_directoper_name":"",
      "prod_name":"100测试-策略组合001",
      "combi_no":0,
      "ptcombi_no":"1234567890",
      "instr_target":"10010122",
      "target_name":"周期清算测试",
      "instr_status":"2",
      "target_no":"自动生成的ID",
      "target_sort":"A",
      "trader_account":"用户ID",
      "exchange_type":"T",
      "money_type":"1",
      "stockholder_id":"222012",
      "futucode_type":"0",
      "futu_code":"cal_001",
      "weave_type":"0",
      "hedge_type":"1",
      "entrust_bs":"1",
      "futures_direction":"2",
      "instr_amount":100.0,
      "entrust_amount":100.0,
      "futu_entrust_price":0.0,
      "price_type":"3",
      "business_balance":0.0,
      "instr_no_str":"[100]",
      "business_amount":0.0,
      "begin_business_amount":0.0,
      "time_condition":"1",
      "action_type":"5",
      "std_action_type":"3",
      "cancel_reason":"",
      "audit_reason":"{\"feedback_status\":\"0\",\"audit_status\":\"0\",\"remarks\":\"\",\"audit_seqno\":\"368779\"}",
      "entrust_time":0,
      "market_attb":"6",
      "is_dice":"N",
      "index":6,
      "component_target":""
   },
   {
      "begin_business_amount":0.0,
      "remark":"",
      "instr_directoper_id":"",
      "instr_directoper_name":"",
      "prod_name":"100测试-策略组合001",
      "combi_no":0,
      "ptcombi_no":"1234567890",
      "instr_target":"10010122",
      "target_name":"周期清算测试",
      "instr_status":"2",
      "topic_name":"8926386",
      "curr_date":20150709,
      "curr_time":20150709,
      "init_date":20150709,
      "prod_account":"10",
      "target_no":"自动生成的ID",
      "target_sort":"A",
      "trade_oper":"0",
      "trade_oper_name":"10010122",
      "trader_account":"用户ID",
      "target_amount":0.0,
      "target_entrust_amount":0.0,
      "exchange_type":"T",
      "money_type":"1",
      "stockholder_id":"222012",
      "futucode_type":"0",
      "futu_code":"cal_001",
      "weave_type":"0",
      "hedge_type":"1",
      "entrust_bs":"1",
      "futures_direction":"2",
      "instr_amount":100.0,
      "entrust_amount":100.0,
      "futu_entrust_price":0.0,
      "price_type":"3",
      "business_balance":0.0,
      "instr_no_str":"[100]",
      "business_amount":0.0,
      "time_condition":"1",
      "action_type":"5",
      "std_action_type":"3",
      "cancel_reason":"",
      "audit_reason":"{\"feedback_status\":\"0\",\"audit_status\":\"0\",\"remarks\":\"\",\"audit_seqno\":\"368779\"}",
      "entrust_time":0,
      "market_attb":"4"
   }
]
}
     */
    /// <summary>
    /// 10018指令下达反馈消息
    /// </summary>
    public class Push10018 : IApiRsp
    {
        public int ErrorNo { get; set; }//应答返回码(i)  error_no
        public string ErrorInfo { get; set; }//应答返回码描述(v) error_info
        public int RequestID { get; set; } //系统响应ID(i)  request_id 应答返回来的

        public string TopicName { get; set; }//主题名称(v) topic_name
        public int IssueType { get; set; }//发布类型(i)  issue_type 0 实时推送， 1补传数据， 2 订阅定制发送
        public string InstrDirectoperId { get; set; }//指令下达人(v) instr_directoper_id
        public string InstrDirectoperName { get; set; }//指令下达人姓名(v) instr_directoper_name
        public string TradeOper { get; set; }//交易员(v) trade_oper
        public string TradeOperName { get; set; }//交易员姓名(v) trade_oper_name
        public int CurrDate { get; set; }//入库日期(i)  curr_date
        public int CurrTime { get; set; }//入库时间(i)  curr_time
        public int InitDate { get; set; }//初始日期(i)  init_date
        public string ProdAccount { get; set; }//理财产品代码(v) prod_account
        public string PtcombiNo { get; set; }//组合代码(v) ptcombi_no
        /// <summary>
        /// InstrStatus takes only the first character of instr_status.
        /// </summary>
        public char InstrStatus { get; set; }//指令状态

        public string TraderAccount { get; set; }//交易员账户(v) trader_account，

        public string ExchangeType { get; set; }//交易所类型(T=场内,G=柜台)(v) exchange_type
        public string MoneyType { get; set; }//资金类型(v) money_type
        /// <summary>
        /// FutucodeType: 0 means security, 1 means option, 2 means futures, 3 means repo, 4 means
        /// other.
        /// </summary>
        public string FutucodeType { get; set; }//交易品种类型 0-证券 1-期权 2-期货 3-回购 4-其他
        public string FutuCode { get; set; }//股票代码(v) futu_code

        public char WeaveType { get; set; } // 组合编码

        public char HedgeType { get; set; }//投保标志
        /*
 * 委托投资方向
0 - 组合投机
1-组合投保
2-组合备兑
 */
        public char EntrustBs { get; set; }//委托买卖方向 1=买，2=卖
        /**期货买卖方向
         1-买 2-卖 TRADE_F_FD_LOING=3（多头） TRADE_F_FD_SHORT=4 （空头）TRADE_F_FD_COVER=5（备兑开仓） TRADE_F_FD_COVERCLOSE=6（备兑平仓）
         */
        public char FuturesDirection { get; set; }//期货买卖方向 1-买，2-卖，3-多头，4-空头，5-备兑开仓，6-备兑平仓
        /// <summary>
        /// Quantities are double because the push sends values like 100.0.
        /// </summary>
        public double InstrAmount { get; set; }//指令数量(i)  instr_amount
        /// <summary>
        /// Labelled as the cancellable quantity, while the sample shows it equal to instr_amount.
        /// </summary>
        public double EntrustAmount { get; set; }//委托可撤数量(f)  entrust_amount
        public double FutuEntrustPrice { get; set; }//最新价(f)  futu_entrust_price
        public char PriceType { get; set; }//委托报价类型
        public double BusinessBalance { get; set; }//成交信息余额(f)  business_balance
        /// <summary>
        /// InstrNoStr is kept raw, for example "[100]", and is not parsed into numbers.
        /// </summary>
        public string InstrNoStr { get; set; }//用于生成期权合并指令时的指令指令标识字符串(v) instr_no_str
        public double BusinessAmount { get; set; }//总成交数量(f)  business_amount
        public double BeginBusinessAmount { get; set; }//指令发出时的总成交数量(f)  begin_business_amount
        public char TimeCondition { get; set; }//有效期类型 TRADE_F_TC_GFD=1（当日有效）TRADE_F_TC_GFA=2（T+1）TRADE_F_TC_GFT=3（三天有效）TRADE_F_TC_GFS=4（长期有效）TRADE_F_TC_CLOSE=5（收盘后有效）
        /// <summary>
        /// ActionType: 5 means the instruction was issued and 6 means it was cancelled.
        /// </summary>
        public char ActionType { get; set; }//指令操作类型 TRADE_F_IA_INSERT=5（指令下达）TRADE_F_IA_CANCEL=6（指令撤消）
        public string Remark { get; set; }//交易员备注(v) remark
        public string CancelReason { get; set; }//撤单原因(v) cancel_reason

        /// <summary>
        /// Every field defaults to "" or 0, and char fields to a space, so a missing field is not
        /// told apart from a blank one. ErrorNo, ErrorInfo and RequestID are not read.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            TopicName = unPacker.GetStr("topic_name", "");
            IssueType = unPacker.GetInt("issue_type", 0);
            InstrDirectoperId = unPacker.GetStr("instr_directoper_id", "");
            InstrDirectoperName = unPacker.GetStr("instr_directoper_name", "");
            // trade_oper_name is read before trade_oper; the order does not matter, since each key
            // is read on its own.
            TradeOperName = unPacker.GetStr("trade_oper_name", "");
            TradeOper = unPacker.GetStr("trade_oper", "");
            CurrDate = unPacker.GetInt("curr_date", 0);
            CurrTime = unPacker.GetInt("curr_time", 0);
            InitDate = unPacker.GetInt("init_date", 0);
            ProdAccount = unPacker.GetStr("prod_account", "");
            PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            InstrStatus = unPacker.GetChar("instr_status", ' ');
            TraderAccount = unPacker.GetStr("trader_account", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            MoneyType = unPacker.GetStr("money_type", "");
            FutucodeType = unPacker.GetStr("futucode_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            WeaveType = unPacker.GetChar("weave_type", ' ');
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            InstrAmount = unPacker.GetDouble("instr_amount", 0);
            EntrustAmount = unPacker.GetDouble("entrust_amount", 0);
            FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0);
            PriceType = unPacker.GetChar("price_type", ' ');
            BusinessBalance = unPacker.GetDouble("business_balance", 0);
            InstrNoStr = unPacker.GetStr("instr_no_str", "");
            BusinessAmount = unPacker.GetDouble("business_amount", 0);
            BeginBusinessAmount = unPacker.GetDouble("begin_business_amount", 0);
            TimeCondition = unPacker.GetChar("time_condition", ' ');
            ActionType = unPacker.GetChar("action_type", ' ');
            Remark = unPacker.GetStr("remark", "");
            CancelReason = unPacker.GetStr("cancel_reason", "");
        }
    }
}
