/*
 * Maps one risk-control status push into ten properties through Parser, one key per property, with
 * an empty string, 0 or a space as the fallback. ErrorNo, ErrorInfo and RequestID are not assigned
 * here and keep their prior values.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 期货风控状态推送
    /// </summary>

    public class Push10016 : IApiRsp
    {
        public String ErrorInfo { get; set; }

        public int ErrorNo { get; set; }

        public int RequestID { get; set; }

        public String TopicName { get; set; }

        public int IssueType { get; set; }

        public String TraderAccount { get; set; }

        public String ExchangeType { get; set; }

        public String FutuCode { get; set; }

        public String FutucodeType { get; set; }

        public String FutuRiskId { get; set; }

        public Char FutuRiskFlag { get; set; }

        public Char FutuRiskType { get; set; }

        public String FutuRiskContent { get; set; }

        /// <summary>
        /// Each read is independent and t2 is not used. FutuRiskFlag and FutuRiskType are single
        /// characters, so they hold a space when the fallback applies, while FutuRiskContent stays
        /// an empty string.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            TopicName = unPacker.GetStr("topic_name", "");
            IssueType = unPacker.GetInt("issue_type", 0);
            TraderAccount = unPacker.GetStr("trader_account", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            FutucodeType = unPacker.GetStr("futucode_type", "");
            FutuRiskId = unPacker.GetStr("futu_risk_id", "");
            FutuRiskFlag = unPacker.GetChar("futu_risk_flag", ' ');
            FutuRiskType = unPacker.GetChar("futu_risk_type", ' ');
            FutuRiskContent = unPacker.GetStr("futu_risk_content", "");

        }

    }
}
