/*
 * Abstract base for a quote-server connection: the constructor fills a ConnectInfo from a
 * ServerConfig, and subclasses override the virtual request methods and events to talk to a
 * concrete server. Requests follow a pairing where a ReqX method returns an int at once and the
 * answer comes later through the matching OnRspX event. QryCodeQuote and QryKLines instead take
 * the callback directly. The base class raises none of its events.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.Generic;
namespace Prironor.Api.HQAPI.Api
{
    public abstract class QuoteApi
    {
        /// <summary>
        /// Status starts as Disconnected. BusiType is derived from the configured system type by
        /// the SystemType2BusiType extension, and the other three fields are copied straight from
        /// the config.
        /// </summary>
        public QuoteApi(ServerConfig config)
        {
            connectInfo = new ConnectInfo()
            {
                Key = config.ServerKey,
                IP = config.IP,
                Name = config.Name,
                BusiType = config.SysType.SystemType2BusiType(),
                Status = ApiStatus.Disconnected
            };
        }

        /// <summary>
        /// 用户信息
        /// </summary>
        public UserBase User { get; set; }
        
        /// <summary>
        /// 连接信息
        /// </summary>
        public ConnectInfo Info { get { return connectInfo; } }
        /// <summary>
        /// Subclasses can replace the whole ConnectInfo through this protected setter. Info returns
        /// whatever object is current at each read, so a caller holding an earlier reference will
        /// not see the swap.
        /// </summary>
        protected ConnectInfo connectInfo { get; set; }

        /// <summary>
        /// 释放
        /// </summary>
        /// <returns></returns>
        public virtual int Release()
        {
            // -1 is the default result of every int-returning method in this class, so a caller
            // can tell when a subclass has not overridden a request.
            return -1;
        }

        public virtual event Action<ConnectStatus> OnConnected;

        public virtual event Action<ConnectStatus> OnDisconnected;

        public virtual event Action<ConnectStatus> OnHeartCalled;

        /// <summary>
        /// Unlike the other requests this one returns nothing and has no paired response event, so
        /// the base version drops the request without any signal.
        /// </summary>
        public virtual void ReqCodeProperty(ReqCodeProperty req)
        {
        }


        public virtual int ReqQryServerInfo()
        {
            return -1;
        }

        public virtual event Action<RspQryHQServerInfo> OnRspQryHQServerInfo;


        public virtual int ReqQryMarketReference(ReqQryHQMarketReference req)
        {
            return -1;
        }

        public virtual event Action<RspQryHQMarketReference> OnRspQryHQMarketReference;


        public virtual int ReqTickSnapshot(ReqTickSnapshot req)
        {
            return -1;
        }

        public virtual event Action<List<RspQryHistickSearchDatetime>> OnRspTickSnapshot;


        public virtual int ReqDepthMarketDataKLines(ReqKLinesStruct req)
        {
            return -1;
        }


        public virtual event Action<RspKLines> OnRspKlines;
        public virtual int ReqDepthMarketDataTDLines(ReqTDLineStruct req)
        {
            return -1;
        }


        public virtual event Action<RspTDLine> OnRspTDLine;


        public virtual int ReqLogin()
        {
            return -1;
        }

        /// <summary>
        /// 登录响应
        /// </summary>
        public virtual event Action<RspLogin, bool> OnRspLogin;

        public virtual int ReqDepthMarketDataCancel(List<ReqDepthMarketDataField> pReqDepthMarketDataCancel)
        {
            return -1;
        }
        /// <summary>
        /// 请求取消订阅响应
        /// </summary>
        public virtual event Action<RspInfoField, bool> OnRspDepthMarketDataCancel;

        public virtual int ReqDepthMarketDataSubscribe(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            return -1;
        }
        /// <summary>
        /// 请求订阅响应
        /// </summary>
        public virtual event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe;

        /// <summary>
        /// 回报实时行情
        /// </summary>
        public virtual event Action<RspQryHQSnapshot> OnRtnDepthMarketData;

        public virtual int QryCodeQuote(ReqDepthMarketDataField req, Action<RspQryHQSnapshot> callbackAction)
        {
            return -1;
        }


        public virtual int QryKLines(ReqKLinesStruct req, Action<RspKLines> callbackAction)
        {
            return -1;
        }
    }
}
