using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Pushed exercise notice. ExerciseNo is an Int32 and ExerciseReference is a String, and
    /// nothing here links the two. InitDate and ExerciseTime are Int32 values, not DateTime.
    /// ApplyFlag, EntrustStatus, AutoDropFlag and ApplyReserveFoptFlag read '\0' until set.
    /// ExecPreFrozenMargin and ExecPreFrozenFare are Double, so totals built from them pick up
    /// binary rounding.
    /// </summary>
    public class PushExecRtn
    {
        /// <summary>
        ///交易单元
        /// </summary>
        public String TradeUnit { get; set; }
        /// <summary>
        ///确认编号
        /// </summary>
        public String ConfirmId { get; set; }
        /// <summary>
        ///行权序号
        /// </summary>
        public Int32 ExerciseNo { get; set; }
        /// <summary>
        ///资金账号
        /// </summary>
        public String FundAccount { get; set; }
        /// <summary>
        ///会话编号
        /// </summary>
        public Int32 SessionNo { get; set; }
        /// <summary>
        ///行权序号
        /// </summary>
        public String ExerciseReference { get; set; }
        /// <summary>
        ///市场类型
        /// </summary>
        public String FutuExchType { get; set; }
        /// <summary>
        ///合约代码
        /// </summary>
        public String FutuCode { get; set; }
        /// <summary>
        ///套利类别
        /// </summary>
        public Char HedgeType { get; set; }
        /// <summary>
        ///申请类型
        /// </summary>
        public Char ApplyFlag { get; set; }
        /// <summary>
        ///申请数量
        /// </summary>
        public Int32 ApplyAmount { get; set; }
        /// <summary>
        ///行权状态
        /// </summary>
        public Char EntrustStatus { get; set; }
        /// <summary>
        ///申请日期
        /// </summary>
        public Int32 InitDate { get; set; }
        /// <summary>
        ///申请时间
        /// </summary>
        public Int32 ExerciseTime { get; set; }
        /// <summary>
        ///被动行权放弃标志
        /// </summary>
        public Char AutoDropFlag { get; set; }
        /// <summary>
        ///备兑期权平仓标志
        /// </summary>
        public Char ApplyReserveFoptFlag { get; set; }
        /// <summary>
        ///委托预冻结保证金
        /// </summary>
        public Double ExecPreFrozenMargin { get; set; }
        /// <summary>
        ///委托预冻结手续费
        /// </summary>
        public Double ExecPreFrozenFare { get; set; }
        /// <summary>
        ///出错信息
        /// </summary>
        public String ErrorMessage { get; set; }
        /// <summary>
        ///委托端点
        /// </summary>
        public String EntrustOccasion { get; set; }
    }
}
