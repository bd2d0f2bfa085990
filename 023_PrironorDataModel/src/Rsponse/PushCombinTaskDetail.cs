using System.Collections.Generic;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Detail push for one combination task: header fields plus one Clob per line. CombiNo is a
    /// string here but an int in Clob, so matching the two needs a conversion, and a non-numeric
    /// header value has no Clob counterpart.
    /// </summary>
    public class PushCombinTaskDetail
    {
        /// <summary>
        /// 主题名称 A:组合交易主推
        /// </summary>
        public string TopicName { get; set; }
        /// <summary>
        /// 下发类型
        /// 1:交易员操作生成的组合任务 2:通过构造指令生成的组合任务
        /// </summary>
        public int IssueType { get; set; }
        /// <summary>
        /// 操作员编号
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 批次号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 组合编号
        /// </summary>
        public string CombiNo { get; set; }
        /// <summary>
        /// 错误编号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 本地交易命令标识
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new instance has no lines rather than a null list. It is a
        /// public field, so a caller can still replace it.
        /// </summary>
        public List<Clob> clobs = new List<Clob>();
    }

    /// <summary>
    /// ProdAccount is an int here but a string in PushCombinTaskInfo and LoopOrder. Converting
    /// drops leading zeros, so "00123" becomes 123.
    /// </summary>
    public class Clob
    {
        /// <summary>
        /// 操作员编号
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 主账户
        /// </summary>
        public string PtinvestAccount { get; set; }
        /// <summary>
        /// 托管资产
        /// </summary>
        public int ProdAccount { get; set; }
        /// <summary>
        /// 下发批次号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 组合编号
        /// </summary>
        public int CombiNo { get; set; }
        /// <summary>
        /// 市场类别
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 证券代码修正
        /// </summary>
        public string StockCodeReset { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 买卖类型
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 目标数量
        /// </summary>
        public int TargetAmount { get; set; }
        /// <summary>
        /// 报盘数量
        /// </summary>
        public int EntrustAmount { get; set; }
        /// <summary>
        /// 已关联未成交的数量
        /// </summary>
        public int ShortAmount { get; set; }
        /// <summary>
        /// 冻结数量
        /// </summary>
        public int FrozenAmount { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// 成本价格
        /// </summary>
        public double CostPrice { get; set; }
    }
}
