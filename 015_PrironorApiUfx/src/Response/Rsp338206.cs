/*
 * Holds the reply to an option abandon request, and Parser fills it from an IT2UnPacker. Parser
 * reads the error pair first, then the numbering fields (ExerciseNo, ExerciseReference,
 * SessionNo), then status, account, ConfirmId and the contract identifiers. The numbering uses
 * exercise_no and exercise_reference rather than entrust fields. RequestID is not assigned in
 * Parser.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 【功能说明】
    /// 期权弃权。
    /// 【使用说明】
    /// 客户在此接口下达期权弃权委托。当委托失败时错误信息可通过委托异常查询查出详细的错误原因。
    /// </summary>
    public class Rsp338206:IApiRsp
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
        /// 委托场合
        /// </summary>
        public string EntrustOccasion { get; set; }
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
        /// 确认标志
        /// </summary>
        public string ConfirmId { get; set; }
        /// <summary>
        /// 市场代码
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 期权代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 申报方式
        /// </summary>
        public char ExecReportType { get; set; }

        /// <summary>
        /// Reads each property from its named field. Every value is a plain copy, with no checks or
        /// conversions beyond the getter's type.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorInfo = unPacker.GetStr("error_info", "");

            ErrorNo = unPacker.GetInt("error_no", 0);

            // ExerciseNo is an int, while ExerciseReference below is a string, so the two
            // identifiers cannot be compared directly.
            ExerciseNo = unPacker.GetInt("exercise_no", 0);

            EntrustOccasion = unPacker.GetStr("entrust_occasion", "");

            ExerciseReference = unPacker.GetStr("exercise_reference", "");

            SessionNo = unPacker.GetInt("session_no", 0);

            EntrustStatus = unPacker.GetChar("entrust_status", ' ');

            FundAccount = unPacker.GetStr("fund_account", "");

            // ConfirmId is kept as a string even though its doc comment calls it a confirmation
            // flag.
            ConfirmId = unPacker.GetStr("confirm_id", "");

            // FutuExchType and FutuCode together name the option contract.
            FutuExchType = unPacker.GetStr("futu_exch_type", "");

            FutuCode = unPacker.GetStr("futu_code", "");

            // ExecReportType is read as a single char.
            ExecReportType = unPacker.GetChar("exec_report_type", ' ');
        }
    }
}
