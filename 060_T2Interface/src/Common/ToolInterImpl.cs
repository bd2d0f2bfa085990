/*
 * Adapts the shared tool interface to the application's logging, configuration and event services.
 * Each logging method passes its message or exception, and the optional location, straight to the
 * NLogger method of the same name. GetAccountID reads the account from the ConfigManager singleton
 * on every call. PublishMessage turns a quote click into an EntrustHq and publishes it on the UCF
 * event aggregator.
 */
using CommonDataInterfaceCenter.Interface;
using CommonDataInterfaceCenter.Model;
using HSUCF.WPF.Core;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.Log;
using System;

namespace T2Interface.Common
{
    public class ToolInterImpl : IToolInterface
    {
        /// <summary>
        /// Every logging overload defaults location to an empty string, so callers may omit it.
        /// </summary>
        public void LogSysFatal(string msg, string location = "")
        {
            NLogger.LogSysFatal(msg, location);
        }

        public void LogSysFatal(Exception ex, string location = "")
        {
            NLogger.LogSysFatal(ex, location);
        }

        public void LogSysError(string msg, string location = "")
        {
            NLogger.LogSysError(msg, location);
        }

        public void LogSysError(Exception ex, string location = "")
        {
            NLogger.LogSysError(ex, location);
        }

        public void LogSysWarn(string msg, string location = "")
        {
            NLogger.LogSysWarn(msg, location);
        }

        public void LogSysWarn(Exception ex, string location = "")
        {
            NLogger.LogSysWarn(ex, location);
        }

        public void LogSysInfo(string msg, string location = "")
        {
            NLogger.LogSysInfo(msg, location);
        }

        public void LogSysInfo(Exception ex, string location = "")
        {
            NLogger.LogSysInfo(ex, location);
        }

        public void LogSysDebug(string msg, string location = "")
        {
            NLogger.LogSysDebug(msg, location);
        }

        public void LogSysDebug(Exception ex, string location = "")
        {
            NLogger.LogSysDebug(ex, location);
        }

        public void LogBusiBasic(string msg, string location = "")
        {
            NLogger.LogBusiBasic(msg, location);
        }

        public void LogBusiError(string msg, string location = "")
        {
            NLogger.LogBusiError(msg, location);
        }

        public void LogBusiWarn(string msg, string location = "")
        {
            NLogger.LogBusiWarn(msg, location);
        }

        public void LogBusiInfo(string msg, string location = "")
        {
            NLogger.LogBusiInfo(msg, location);
        }

        public void LogBusiDebug(string msg, string location = "")
        {
            NLogger.LogBusiDebug(msg, location);
        }

        public string GetAccountID()
        {
            return ConfigManager.GetInstance().AccountID;
        }

        public ToolInterImpl()
        {

        }

        /// <summary>
        /// HS至今行情接收事件
        /// </summary>
        /// <param name="msg"></param>
        public void PublishMessage(QuoteEvents msg)
        {
            EntrustHq entrustHq = new EntrustHq();
            entrustHq.ExchangeType = msg.ExchangeType;
            entrustHq.Code = msg.Code;
            // The direction starts as '1', so any event other than SALECLICK, including BUYCLICK
            // and every unrelated event type, is published as '1'; only SALECLICK gives '2'.
            entrustHq.TradeDirection =
                '1';
            if (msg.CEvent == QEventType.BUYCLICK)
            {
                entrustHq.TradeDirection = '1';
            }
            else if (msg.CEvent == QEventType.SALECLICK)
            {
                entrustHq.TradeDirection = '2';
            }
            // The entrust, buy and sale prices are copied unchanged from the quote event.
            entrustHq.EntrustPx = msg.EntrustPrice;
            entrustHq.BuyPx = msg.BuyPrice;
            entrustHq.SalePx = msg.SalePrice;
            // The published object is always tagged DepthMarket, whatever event produced it.
            entrustHq.Type = EntrustHqType.DepthMarket;
            UcfContext.EventAggregator.Publish(entrustHq);
        }
    }
}
