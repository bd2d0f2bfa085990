using System.Data.SqlClient;
using System.Web;

namespace CLRStrategyFrame
{
    /// <summary>
    /// Each flag's underlying int is the character code of its digit, so casting to char yields
    /// '0', '1' or '2' for the message text.
    /// </summary>
    public enum CSHSActionFlag
    {
        /// <summary>
        /// 增加报文
        /// </summary>
        afInsert = '0',
        /// <summary>
        /// 删除报文
        /// </summary>
        afDelete = '1',
        /// <summary>
        /// 修改报文
        /// </summary>
        afModify = '2'
    }

    /// <summary>
    /// Holds one command's position, status, order and fill details; the date and time fields are
    /// plain ints, not DateTime.
    /// </summary>
    public class CSHSTradeCmd : CSHSTradeCmdParam
    {
        //订阅ID
        public string CmdId;
        //持仓字符串
        public string PositionStr;
        //运行状态
        public sbyte RunStatus;
        //策略运行情况
        public sbyte StrategyStatus;
        //文本信息
        public string Message;
        //初始 日期
        public int InitDate;
        //序号
        public int Sequence;
        //委托日期
        public int OrderDate;
        //委托时间
        public int OrderTime;
        //成交数量
        public int TradeAmount;
        //撤单数量
        public int CancelAmount;
        //成交价格
        public double TradePrice;
    }
}
