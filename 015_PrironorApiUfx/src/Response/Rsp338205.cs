using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 【功能说明】
    /// 期权行权。
    /// 【使用说明】
    /// 客户在此接口下达期权行权委托。
    /// 当委托失败时错误信息可通过委托异常查询查出详细的错误原因。
    /// </summary>
    public class Rsp338205:IApiRsp
    {
        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 恒生合同序号
        /// </summary>
        public int ExerciseNo { get; set; }
        /// <summary>
        /// 合同序号
        /// </summary>
        public string ExerciseReference { get; set; }
        /// <summary>
        /// 交易节点号
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 市场代码
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 期权代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 股份备兑标志
        /// </summary>
        public char PositionFlag { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        /// 套保标志
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 质／备／平
        /// </summary>
        public char ApplyFlag { get; set; }
        /// <summary>
        /// 申请数量
        /// </summary>
        public int ApplyAmount { get; set; }
        /// <summary>
        /// 自动行权选择
        /// </summary>
        public char AutoDropFlag { get; set; }
        /// <summary>
        /// 期转股标志
        /// 期权转股/保证金标志
        /// </summary>
        public char ApplyReserveFlag { get; set; }
        /// <summary>
        /// 资金/期权合约转入标志
        /// </summary>
        public char ApplyReserveFoptFlag { get; set; }
        /// <summary>
        /// 委托场合
        /// </summary>
        public string EntrustOccasion { get; set; }
        /// <summary>
        /// 申报方式
        /// </summary>
        public char ExecReportType { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime { get; set; }

        /// <summary>
        /// Reads the exercise reply fields, EntrustTime included, by name.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorInfo = unPacker.GetStr("error_info", "");

            ErrorNo = unPacker.GetInt("error_no", 0);

            // ExerciseNo and ExerciseReference fill the role EntrustNo and EntrustReference play
            // in order replies.
            ExerciseNo = unPacker.GetInt("exercise_no", 0);

            ExerciseReference = unPacker.GetStr("exercise_reference", "");

            SessionNo = unPacker.GetInt("session_no", 0);

            EntrustStatus = unPacker.GetChar("entrust_status", ' ');

            FundAccount = unPacker.GetStr("fund_account", "");

            FutuExchType = unPacker.GetStr("futu_exch_type", "");

            FutuCode = unPacker.GetStr("futu_code", "");

            PositionFlag = unPacker.GetChar("position_flag", ' ');

            FuturesDirection = unPacker.GetChar("futures_direction", ' ');

            HedgeType = unPacker.GetChar("hedge_type", ' ');

            // Each flag defaults to a space when the reply omits it, so an absent flag is ' '
            // rather than '\0'.
            ApplyFlag = unPacker.GetChar("apply_flag", ' ');

            ApplyAmount = unPacker.GetInt("apply_amount", 0);

            AutoDropFlag = unPacker.GetChar("auto_drop_flag", ' ');

            ApplyReserveFlag = unPacker.GetChar("apply_reserve_flag", ' ');

            ApplyReserveFoptFlag = unPacker.GetChar("apply_reserve_fopt_flag", ' ');

            EntrustOccasion = unPacker.GetStr("entrust_occasion", "");

            EntrustTime = unPacker.GetInt("entrust_time", 0);

            // ExecReportType is read last; field order here has no effect, since each read is by
            // name.
            ExecReportType = unPacker.GetChar("exec_report_type", ' ');
        }
    }
}
