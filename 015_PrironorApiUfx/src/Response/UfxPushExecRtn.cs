using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /**
     * 行权委托反馈
     * 1，交易单元，trade_unit
     * 2，合同编号，exercise_no，int
     * 3，行权合同编号，conform_id，string
     * 4，资金账户，fund_account，int
     * 5，会话序号，session_no，int
     * 6，行权委托参考，exercise_reference，string
     * 7，交易所类型，futu_exch_type，string
     * 8，股票代码，futu_code，string
     * 9，投保类型，hedge_type
     * 10，申请标志，int
     * 11行权合同状态，char
     * 12，申请数量，apply_amount，int
     * 13，委托日期，init_date
     * 14，委托时间，exercise_time，int
     * 15，自动行权标记，auto_drop_flag，char
     * 16，正式权利金冻结标记，apply_reserve_fopt_flag，char
     * 17，行权预冻结保证金，exec_pre_frozen_margin，dobule
     * 18，行权预冻手续费，exec_pre_frozen_fare，dobule
     * 19，错误原因描述，error_message，char
     * 20，委托场合，entrust_occasion，char
     */
    public class UfxPushExecRtn
    {
        public string TradeUnit { get; set; }//交易单元
        /// <summary>
        /// The header's conform_id maps to ConfirmId.
        /// </summary>
        public string ConfirmId { get; set; }//行权合同编号
        public int ExerciseNo { get; set; }//合同编号
        /// <summary>
        /// FundAccount is string even though the header lists int.
        /// </summary>
        public string FundAccount { get; set; }//资金账户
        public int SessionNo { get; set; }//会话序号
        public string ExerciseReference { get; set; }//行权委托参考
        public string FutuExchType { get; set; }//交易所类型
        public string FutuCode { get; set; }//股票代码
        public char HedgeType { get; set; }//投保类型
        /// <summary>
        /// ApplyFlag is char while the header lists int, so only a single-character code fits.
        /// </summary>
        public char ApplyFlag { get; set; }//申请标志
        public int ApplyAmount { get; set; }//申请数量
        public char EntrustStatus { get; set; }//行权合同状态
        public int InitDate { get; set; }//委托日期
        public int ExerciseTime { get; set; }//委托时间
        public char AutoDropFlag { get; set; }//自动行权标记
        public char ApplyReserveFoptFlag { get; set; }//正式权利金冻结标记
        public double ExecPreFrozenMargin { get; set; }//行权预冻结保证金		
        public double ExecPreFrozenFare { get; set; }//行权预冻手续费
        public string ErrorMessage { get; set; }//错误原因描述
        public string EntrustOccasion { get; set; }//委托场合		
    }
}
