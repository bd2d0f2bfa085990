using Prironor.DataModel.BusinessFrame;
using Prironor.DataModel.Hq.Request;
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    public class Req0
    {
        /// <summary>
        /// Clients send this empty; the server assigns the session identifier.
        /// </summary>
        public string session_prod_code = "";	 //会话：产品代码，无业务可不填,全球通讯会话识别码，一般服务器分配用于唯一标识通讯会话,客户端发送的时候填空
        /// <summary>
        /// The server echoes busi_no unchanged, so it can be used to match a reply to its request.
        /// </summary>
        public uint busi_no = 0;     //业务线索，用于客户端跟踪业务状态流，填写业务号比如请求功能代码， 链路层透传到系统内存,服务器应答的时候需要传回原值
        public uint function_prod_code = 0     ; //功能性代码，无业务可以填0，比如：交易模块的请求、应答代码，业务代码的流程跟踪
        /// <summary>
        /// Values 0 to 3 mean request, reply, confirm and heartbeat.
        /// </summary>
        public uint packet_type = 0     ; //包类型 0 请求包  1 应答包  2 确认包  3 心跳包
        public uint error_no = 0     ; //错误描述代码
        public string error_info = "";	 //应答失败的时候，需要设置错误信息
        public string user_key = "";		 //用户身份识别码,通讯组为保留字段，请填空
        public string send_info_array = "";	 //发送方ID头像	 //消息头字段,主要用于列表头
        /// <summary>
        /// Each session or window keeps its own counter, so numbers repeat across windows; batches
        /// are tracked per session.
        /// </summary>
        public uint msg_batch_no = 0     ; //消息批次号，同一批请求情况下的批次流水号(从前段开始，每个会话或窗体分别维护自己的流水号),用于同一笔请求分批推送，后端都有子唯一分批中的用途，后台通讯库需要记录这个批次号，跟踪是同一批请求
        public string timestamp_array = "";	 //时间戳数组
        public string serial_info = "";  //序列化信息摘要,用于快速定位序列化消息（一般为序列化类型、批次号、前台子进程ID、后台子进程ID等自行定义的数据拼装字符串）
        public uint sync_no = 0     ; //同步序号,多个后台平台之间同步顺序计数器（需带出某些处理状态流转的原始先后顺讯，用于标准化消息队列）
	}
}
namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// The date and time bounds are kept as separate uints, so a range is defined by both pairs
    /// together.
    /// </summary>
    public class ReqKLinesField : IRequest
    {
        public int RequestID { get; set; }

        public string ExchangeType { get; set; }

        public string Code { get; set; }

        public uint BeginDate { get; set; }

        public uint EndDate { get; set; }

        public uint BeginTime { get; set; }

        public uint EndTime { get; set; }

        /// <summary>
        /// 行情时间线类型
        /// </summary>
        public KLinesType KLineType { get; set; }

        public KlinesMode KLineMode { get; set; }

        /// <summary>
        /// 是否强制刷新/刷新
        /// </summary>
        /// <remarks>
        /// - 传值 true 表示要强制刷新，请求对应时间段的 K 线数据；
        /// - 传值 false 表示不需要强制刷新，水色在有对应时间段本地缓存的时候，则优先从本地缓存读取对应的 K 线数据。
        /// </remarks>
        public bool IsForceRefresh { get; set; }
    }

    public class RspKLinesField : IRequest
    {
        public int RequestID { get; set; }

        public string srcHandleID { get; set; }

        public ReqKLinesField Req { get; set; }
        
        /// <summary>
        /// Lists and the front-candle objects are created inline, so a new response never holds
        /// nulls.
        /// </summary>
        public List<KLineInfo> BaseDataList = new List<KLineInfo>();

        public KLineInfo FrontCurr = new KLineInfo();

        public KLineInfo FrontCurrDate = new KLineInfo();
    }

    /// <summary>
    /// 基础行情：k线数据
    /// </summary>
    public class KLineInfo
    {
        public KLineInfo()
        {
            // The dictionary is created here, so Add, Remove and GetIndice never see a null
            // dictionary unless the setter replaces it.
            Indices = new Dictionary<string, float>();
        }

        /// <summary>
        /// 执行类型
        /// 
        /// 申明：
        /// - 如果本字段为空的时候，默认为 KLinesType.Unknown。
        /// </summary>
        public KLinesType KLineType { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        /// <remarks>
        /// eg: "XNAS,XHKG,XSHE,XSHG,XZCE,XDCE,XSGE,XIME,XINE,XCCU","CCFX","XCME","XSHE.AF","XSHG.AF","XBVM","XTSE","XAMX","XLON","XAMS","XBRU","XPAR","XFRA","XBER","XMUN","XMIL","XMAD","XSWX","CBOT","XSGP","XETE","XECB","XMNG","XMNX","XMNZ","XNGE","XMOS"
        /// </remarks>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 代码源
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 交易日期
        /// </summary>
        /// <remarks>
        /// - 交易日期；
        /// </remarks>
        public uint TradingDate { get; set; }

        /// <summary>
        /// 日期
        /// </summary>
        /// <remarks>
        /// - 格式为：yyMMdd；
        /// - 期货/期权行情建议使用 TradingDate 交易日期结合 Time 来使用。
        /// </remarks>
        public uint Date { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        /// <remarks>
        /// 期货/期权行情字段格式为：
        /// - hhmmss，示例：090000 表示 09:00:00；172500 表示 17:25:00

        /// 除期货/期权行情外的其他行情为：
        /// - hhmmss
        /// </remarks>
        public uint Time { get; set; }

        /// <summary>
        /// 开
        /// </summary>
        public double OpenPx { get; set; }

        /// <summary>
        /// 高
        /// </summary>
        public double HighPx { get; set; }

        /// <summary>
        /// 低
        /// </summary>
        public double LowPx { get; set; }

        /// <summary>
        /// 收
        /// </summary>
        public double ClosePx { get; set; }

        /// <summary>
        /// 结算价
        /// </summary>
        public double Settlement { get; set; }

        /// <summary>
        /// 持仓量
        /// </summary>
        public double OpenInterest { get; set; }

        /// <summary>
        /// 成交额
        /// </summary>
        public double BusinessBalance { get; set; }

        /// <summary>
        /// 成交量
        /// </summary>
        public double BusinessAmount { get; set; }

        /// <summary>
        /// 昨收价
        /// </summary>
        public double PreClosePx { get; set; }

        /// <summary>
        /// 前一结算价
        /// </summary>
        public double PrevSettlement { get; set; }

        /// <summary>
        /// 前一持仓量
        /// </summary>
        public double PreOpenInterest { get; set; }

        /// <summary>
        /// 涨停价
        /// </summary>
        public double UpperLimitPrice { get; set; }

        /// <summary>
        /// 跌停价
        /// </summary>
        public double LowerLimitPrice { get; set; }
        
        /// <summary>
        /// 均价
        /// </summary>
        public double AvgPx { get; set; }

        /// <summary>
        /// 加权均价
        /// </summary>
        public double WavgPx { get; set; }
        
        /// <summary>
        /// 其他指标
        /// </summary>
        public Dictionary<string,float> Indices { get; set; }

        /// <summary>
        /// 数据时间戳
        /// </summary>
        public uint DataTimestamp { get; set; }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, float value)
        {
            // The indexer overwrites an existing key, so calling Add twice keeps only the last
            // value.
            Indices[key] = value;
        }

        /// <summary>
        /// 移除
        /// </summary>
        /// <param name="key"></param>
        public void Remove(string key)
        {
            // The check avoids nothing functional, since Dictionary.Remove on a missing key simply
            // returns false.
            if (Indices.ContainsKey(key))
            {
                Indices.Remove(key);
            }
        }

        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public float GetIndice(string key)
        {
            // A missing key returns 0, which looks the same to the caller as a stored 0.
            if (Indices.ContainsKey(key))
            {
                return Indices[key];
            }
            // Callers cannot tell an absent indicator from a real zero.
            return 0;
        }

    }

    /// <summary>
    /// 时间范围获取K线
    /// </summary>
    public class RspCandleByRange
    {
        /// <summary>
        /// 证券代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 交易所
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// K线周期 单位:秒
        /// </summary>
        public uint CandlePeriod { get; set; }

        /// <summary>
        /// K线模式 0-历史 1-实时 2-实时历史
        /// </summary>
        public uint CandleMode { get; set; }

        /// <summary>
        /// 全数据标志 0-非全部数据 1-全部检索到，没有之前/之后的数据了
        /// </summary>
        public int AllDataFlag { get; set; }

        /// <summary>
        /// 日期
        /// </summary>
        public uint Date { get; set; }

        /// <summary>
        /// 分钟时间/最大归档时间
        /// </summary>
        public uint DateTimestamp { get; set; }

        /// <summary>
        /// 开盘价
        /// </summary>
        public double OpenPx { get; set; }

        /// <summary>
        /// 最高价
        /// </summary>
        public double HighPx { get; set; }

        /// <summary>
        /// 最低价
        /// </summary>
        public double LowPx { get; set; }

        /// <summary>
        /// 收盘价
        /// </summary>
        public double ClosePx { get; set; }
        
        /// <summary>
        /// 结算价
        /// </summary>
        public double Settlement { get; set; }

        /// <summary>
        /// 成交额
        /// </summary>
        public long Amount { get; set; }

        /// <summary>
        /// 成交量
        /// </summary>
        public ulong BusinessAmount { get; set; }

        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance { get; set; }

        /// <summary>
        /// 换手率
        /// </summary>
        public int TurnoverRatio { get; set; }
    }

    /// <summary>
    /// 报价订阅者
    /// </summary>
    public class QuoteSubscriber
    {
        /// <summary>
        /// 优先级
        /// </summary>
        public SubscribePriority Priority { get; set; }

        /// <summary>
        /// 订阅者
        /// </summary>
        public string Subscriber { get; set; }

        /// <summary>
        /// 异步获取回复操作
        /// </summary>
        public System.Action<Rsponse.RspQryHQSnapshot> QuoteReceived;

        /// <summary>
        /// 异步获取回复操作（接收主动推送行情）
        /// </summary>
        public System.Action<Rsponse.RspQryHQSnapshot, bool> QuotePushReceived;

        /// <summary>
        /// 八档行情推送通知
        /// </summary>
        public System.Action<TradeCalc.CalcDepthMarketData> OnRtnCalcDepthMarketDataNotify = null;
    }
}
