/*
 * Holds two integer quantities from a record, enable_amount and max_entrust_amount, which Parser
 * reads from the T2 unpacker. The request and error properties are left for the caller to set.
 */
using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 交易期货委托开仓
    ///</summary>
    public class Rsp8105001 : IApiRsp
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
        /// 可申购数量
        /// </summary>
        public Int32 EnableAmount { get; set; }
        /// <summary>
        /// 最大成交数量
        /// </summary>
        public Int32 MaxEntrustAmount { get; set; }
        #region IApiRsp 成员
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Both reads default to 0, so a value of 0 does not by itself show whether the field
            // was present.
            this.EnableAmount = unPacker.GetInt("enable_amount", 0);
            this.MaxEntrustAmount = unPacker.GetInt("max_entrust_amount", 0);
        }
        #endregion
    }
}
