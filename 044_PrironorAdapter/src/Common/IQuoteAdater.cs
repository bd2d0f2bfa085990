/*
 * Declares a quote contract: list an exchange's codes as snapshots, subscribe or unsubscribe a
 * source to a code with a push callback, and read a code's latest snapshot.
 */
using System;
using System.Collections.Generic;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Adapter.Common
{
    public interface IQuoteAdater
    {
        List<RspQryHQSnapshot> GetCodes(string exchange);
        int Subscribe(string source, string code, string exchange, Action<RspQryHQSnapshot> QuotePush);
        int UnSubscribe(string source, string code, string exchange);

        /// <summary>
        /// The exchange defaults to an empty string, so callers may pass only the code.
        /// </summary>
        RspQryHQSnapshot GetLatestQuote(string code,string exchange="");
    }
}
