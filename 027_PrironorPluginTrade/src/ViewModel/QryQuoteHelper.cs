/*
 * Sends a quote query for a user, dropping calls that come less than one second after the last
 * request sent.
 */
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using System;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 查询报价辅助类
    /// </summary>
    public class QryQuoteHelper
    {
        private DateTime LastTime;//最后请求时间

        public QryQuoteHelper()
        {
            LastTime = new DateTime(2021, 1, 1, 0, 0, 1);
        }


        /// <summary>
        /// 查询报价
        /// </summary>
        public void ReqQryQuoteInfo(UserBase user)
        {
            //不频繁请求，间隔1s
            DateTime now = DateTime.Now;
            // LastTime changes only when a request is sent; calls at 0.0s, 0.6s and 1.1s send the
            // first and third.
            if ((now - LastTime).TotalSeconds < 1)
            {
                return;
            }
            this.LastTime = now;

            ReqQryQuoteField reqquote = new ReqQryQuoteField();
            reqquote.QuoteQueryType = '0';
            ClientService.GetInstance().ReqQryQuote(reqquote, user);
        }

    }
}
