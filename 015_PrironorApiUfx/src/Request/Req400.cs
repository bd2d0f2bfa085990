/*
 * Builds the single-stock information request, function 400. Unlike the other requests here it
 * sends no operator or account fields: InitParams packs only stock_code and exchange_type.
 */
using Prironor.Api;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using System.Windows;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// title:   个股主要信息
    /// </summary>
    public class Req400 : IApiReq
    {
        #region IApiReq 成员

        /// <summary>
        /// 请求ID，异步接口主要依靠函数ID和请求ID来处理响应
        /// </summary>
        public int RequestID { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockCode { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        #endregion
        #region IApiReq 成员
        /// <summary>
        /// Fixed at 400 for every instance.
        /// </summary>
        public int FunctionID{
            get{ return 400;}
        }
        #endregion

        #region IApiReq 成员

        /// <summary>
        /// Reads StockCode and ExchangeType at call time; both are strings, and an unset one
        /// reaches AddValue as null.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("stock_code",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("exchange_type",T2PackerFieldType.TYPE_STRING,16000000,4);
            // Values follow the two declared fields in order: StockCode for stock_code, then
            // ExchangeType for exchange_type.
            packer.AddValue(StockCode);
            packer.AddValue(ExchangeType);
        }

        #endregion

    }
}
