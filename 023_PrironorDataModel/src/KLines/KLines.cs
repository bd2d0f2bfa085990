using Prironor.DataModel.BusinessFrame;
using System;
using System.Collections.Generic;


namespace Prironor.DataModel.KLines
{
    /// <summary>
    /// K线数据
    /// </summary>
    public class KLineData
    {
        /// <summary>
        /// 产品代码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// K线周期
        /// </summary>
        public KLinePeriod KLinePeriod { get; set; }

        /// <summary>
        /// K线日期
        /// </summary>
        public Int32 UpdateDate { get; set; }
        /// <summary>
        /// K线时间
        /// </summary>
        public Int32 UpdateTime { get; set; }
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
        /// 前收盘价
        /// </summary>
        public double PreClosePx { get; set; }
        /// <summary>
        /// 持仓量
        /// </summary>
        public Int32 Position { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public Int32 BusinessAmount { get; set; }
        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// 换手率
        /// </summary>
        public double TurnoverRatio { get; set; }
    }
    /// <summary>
    /// K线查询请求字段
    /// </summary>
    public class ReqKLineField : IRequest
    {
        /// <summary>
        /// 请求序号
        /// </summary>
        public Int32 RequestID { get; set; }
        /// <summary>
        /// 交易市场、如果是指数 需要指定"Index"
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 金融工具代码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 获取K线根树 ，仅仅为截至BeginDate/BeginTime之前前Count条记录数，不包含BeginTime当根K线，BeginDate/BeginTime为空时，Count无意义
        /// </summary>
        public Int32 Count { get; set; }
        /// <summary>
        /// 开始日期, 为空的时候，表示不限制，年月日，YYYYMMDD,PT自动计算历史时间
        /// </summary>
        public Int32 BeginDate { get; set; }
        /// <summary>
        /// 截至日期, 为空的时候，表示不限制，年月日，YYYYMMDD
        /// </summary>
        public Int32 EndDate { get; set; }
        /// <summary>
        /// 开始时间, 为空的时候，表示不限制，时分秒HHMMSS
        /// </summary>
        public Int32 BeginTime { get; set; }
        /// <summary>
        ///截至时间, 为空的时候，表示不限制，时分秒HHMMSS
        /// </summary>
        public Int32 EndTime { get; set; }
        /// <summary>
        /// K线周期
        /// </summary>
        public KLinePeriod KLinePeriod { get; set; }
        /// <summary>
        /// K线方式
        /// </summary>
        public KLineMode KLineMode { get; set; }
        /// <summary>
        /// 推送方向
        /// </summary>
        public KLineDirection Direction { get; set; }
        /// <summary>
        ///  强制刷新标志
        /// </summary>
        public bool IsForceRefresh { get; set; }
    }

    /// <summary>
    /// 分时查询字段
    /// </summary>
    public class ReqTrendField
    {
        /// <summary>
        /// 产品代码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 交易日期
        /// </summary>
        public Int32 Date { get; set; }
        /// <summary>
        /// 日期顺移负数:D-7,为前推日期,正数:D+7为后挪日期,当天日期为D+0
        /// </summary>
        public Int32 DateOffset { get; set; }
        /// <summary>
        /// 详细时间
        /// </summary>
        public Int32 Time { get; set; }
        /// <summary>
        ///  详细时间分钟
        /// </summary>
        public Int32 MinTime { get; set; }
    }

    /// <summary>
    /// K线查询返回结果
    /// </summary>
    public class RspKLineInfo
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public Int32 RequestID { get; set; }
        /// <summary>
        /// K线数据列表
        /// </summary>
        public List<KLineData> KLineDataList = new List<KLineData>();

        /// <summary>
        /// 最近一条数据
        /// </summary>
        public KLineData LastKLineData = new KLineData();
    }

    /// <summary>
    /// 分时数据
    /// </summary>
    public class TrendData
    {
        /// <summary>
        /// 产品代码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 最新价
        /// </summary>
        public double Price { get; set; }
        /// <summary>
        /// 最新成交量
        /// </summary>
        public Int32 Amount { get; set; }
        /// <summary>
        /// 均价
        /// </summary>
        public double AvgPrice { get; set; }
        /// <summary>
        /// 涨跌
        /// </summary>
        public double Change { get; set; }
        /// <summary>
        /// 涨跌幅
        /// </summary>
        public double ChangePct { get; set; }
        /// <summary>
        /// 交易日期
        /// </summary>
        public Int32 Date { get; set; }
        /// <summary>
        ///时间格式
        /// </summary>
        public DateTime DateTime { get; set; }
        /// <summary>
        /// 前收盘价
        /// </summary>
        public double PreClosePrice { get; set; }
        /// <summary>
        /// 前结算价
        /// </summary>
        public double PreSettlePrice { get; set; }
        /// <summary>
        /// 价格精度
        /// </summary>
        public Int32 PricePricesion { get; set; }
        /// <summary>
        /// 每手股数
        /// </summary>
        public Int32 SharesPerHand { get; set; }
        /// <summary>
        /// 交易时间
        /// </summary>
        public Int32 Time { get; set; }
        /// <summary>
        /// 总手
        /// </summary>
        public Int32 TotalAmount { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public double TotalBalance { get; set; }
    }


}
