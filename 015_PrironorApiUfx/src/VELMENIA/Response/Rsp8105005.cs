/*
 * Holds four values from one record: a combination strategy code, the current holding, the enable
 * amount and the maximum entrust amount. Parser reads them from the T2 unpacker by name, and the
 * request and error properties stay as the caller set them.
 */
using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 交易组合委托开仓
    ///</summary>
    public class Rsp8105005 : IApiRsp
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
        /// 组合策略代码
        /// </summary>
        public String ArbitCode { get; set; }
        /// <summary>
        /// 当前持仓
        /// </summary>
        public Int32 CurrentAmount { get; set; }
        /// <summary>
        /// 可委托数量
        /// </summary>
        public Int32 EnableAmount { get; set; }
        /// <summary>
        /// 最大成交数量
        /// </summary>
        public Int32 MaxEntrustAmount { get; set; }
        #region IApiRsp 成员
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // ArbitCode defaults to an empty string and the three amounts to 0. The amounts are
            // stored as sent, and nothing here relates EnableAmount to CurrentAmount or
            // MaxEntrustAmount.
            this.ArbitCode = unPacker.GetStr("arbit_code", "");
            this.CurrentAmount = unPacker.GetInt("current_amount", 0);
            this.EnableAmount = unPacker.GetInt("enable_amount", 0);
            this.MaxEntrustAmount = unPacker.GetInt("max_entrust_amount", 0);
        }
        #endregion
    }
}
