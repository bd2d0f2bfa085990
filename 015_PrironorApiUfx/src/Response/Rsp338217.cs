/*
 * Holds the reply to cancelling an option exercise or combination order, or to changing a quote,
 * and Parser fills it from an IT2UnPacker. Parser reads the error pair, the order identifiers
 * (EntrustNo, EntrustReference, SessionNo), the contract's exchange and code, the withdrawn
 * amount, status, time, ConfirmId and occasion. RequestID is not set there.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 【功能说明】
    /// 期权中期权行权委托的撤单及组合委托的撤单及修改报价。
    /// 【使用说明】
    /// 客户在此接口下期权行权委托的撤单及组合委托的撤单及修改报价，报价类型为修改时，必须包含行权委托序号字段。
    /// </summary>
    public class Rsp338217:IApiRsp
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
        public int EntrustNo { get; set; }
        /// <summary>
        /// 合同序号
        /// </summary>
        public string EntrustReference { get; set; }
        /// <summary>
        /// 交易节点号
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        /// 市场代码
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 期权代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 撤单数量
        /// </summary>
        public int WithdrawAmount { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime { get; set; }
        /// <summary>
        /// 确认标志
        /// </summary>
        public string ConfirmId { get; set; }
        /// <summary>
        /// 委托场合
        /// </summary>
        public string EntrustOccasion { get; set; }


        /// <summary>
        /// Assigns each property once from its own field. The reads follow a different order from
        /// the declarations, which does not matter because no assignment reads another property.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorInfo = unPacker.GetStr("error_info", "");

            ErrorNo = unPacker.GetInt("error_no", 0);

            EntrustNo = unPacker.GetInt("entrust_no", 0);

            EntrustReference = unPacker.GetStr("entrust_reference", "");

            SessionNo = unPacker.GetInt("session_no", 0);
            // ExchangeType is read from futu_exch_type rather than exchange_type.
            ExchangeType = unPacker.GetStr("futu_exch_type", "");

            ConfirmId = unPacker.GetStr("confirm_id", "");

            FutuCode = unPacker.GetStr("futu_code", "");

            // WithdrawAmount is an int count of the cancelled quantity.
            WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);

            EntrustStatus = unPacker.GetChar("entrust_status", ' ');

            // EntrustTime is kept as an int.
            EntrustTime = unPacker.GetInt("entrust_time", 0);

            EntrustOccasion = unPacker.GetStr("entrust_occasion", "");
        }
    }
}
