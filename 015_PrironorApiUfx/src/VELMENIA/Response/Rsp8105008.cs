/*
 * Holds one record for withdrawing a combination order: the original order number, market and
 * contract, status, third-party reference and session, withdrawal reference and order time. Parser
 * reads these eight fields from the T2 unpacker by name and leaves the request and error
 * properties to the caller.
 */
using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 委托组合撤单
    ///</summary>
    public class Rsp8105008 : IApiRsp
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public Int32 RequestID { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public Int32 ErrorNo { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public String ErrorInfo { get; set; }
        /// <summary>
        /// 原委托的委托编号
        /// </summary>
        public Int32 EntrustNo { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public String ExchangeType { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public String FutuCode { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public Char EntrustStatus { get; set; }
        /// <summary>
        /// 第三方合同号
        /// </summary>
        public String PtEntrustReference { get; set; }
        /// <summary>
        /// 第三方会话编号
        /// </summary>
        public Int32 PtSessionNo { get; set; }
        /// <summary>
        /// 撤单编号字符串
        /// </summary>
        public String WithdrawReference { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public Int32 EntrustTime { get; set; }
        #region IApiRsp 成员
        /// <summary>
        /// Uses the same field names and defaults as the futures withdrawal response, but without
        /// withdraw_amount and fund_risk_flag, so this object carries no withdrawn quantity.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.EntrustNo = unPacker.GetInt("entrust_no", 0);
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.FutuCode = unPacker.GetStr("futu_code", "");
            // EntrustStatus is the only character code here and defaults to a space.
            this.EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            this.PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            this.PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            // WithdrawReference is a string defaulting to empty, separate from the integer
            // EntrustNo.
            this.WithdrawReference = unPacker.GetStr("withdraw_reference", "");
            this.EntrustTime = unPacker.GetInt("entrust_time", 0);
        }
        #endregion
    }
}
