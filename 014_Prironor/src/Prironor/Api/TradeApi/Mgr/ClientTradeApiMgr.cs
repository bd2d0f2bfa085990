/*
 * Keeps one trading connection per user, keyed by the user's ApiMapKey, in a shared manager
 * instance. Init builds the connection class matching the server's system type and version,
 * TradeApi looks it up, and ReleaseApi removes it and releases it off the calling thread.
 */
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.FutuImpl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.DataModel.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Prironor.Api.TradeApi.Mgr
{
    public class ClientTradeApiMgr
    {
        public ClientTradeApiMgr()
        {
        }

        /// <summary>
        /// Created eagerly by the static initializer, so GetIntance never returns null; the public
        /// constructor still allows separate managers with their own maps.
        /// </summary>
        private static ClientTradeApiMgr _Intance = new ClientTradeApiMgr();

        public static ClientTradeApiMgr GetIntance()
        {
            return _Intance;
        }

        private Dictionary<string, ClientTradeApi> TradeApis = new Dictionary<string, ClientTradeApi>();

        /// <summary>
        ///  登陆后新建实例
        /// </summary>
        /// <param name="user"></param>
        /// <param name="server"></param>
        public void Init(UserBase user, ServerConfig server)
        {
            ClientTradeApi api = null;

            // Re-initializing an existing key first runs ReleaseApi, which drops the old
            // connection and its T2Factory entry before the slot is overwritten.
            if (TradeApis.ContainsKey(user.ApiMapKey))
            {
                this.ReleaseApi(user);
            }

            //证券
            if (server.SysType == SystemType.Secu)
            {
                api = new ClientTradeApiUfxSecuImpl(user, server);
                TradeApis[user.ApiMapKey] = api;
            }
            //期货
            else if (server.SysType == SystemType.Futu)
            {
                // Version "2" maps to the VELMENIA2 connection, "3.1" to VELMENIA31; "3" and any
                // other value take VELMENIA3.
                if (server.Version == "2")
                {
                    api = new ClientTradeApiUfxVELMENIA2Impl(user, server);
                }
                else if (server.Version == "3.1")
                {
                    api = new ClientTradeApiUfxVELMENIA31Impl(user, server);
                }
                else
                {
                    // Any version string not matched above, including null or empty, falls through
                    // to VELMENIA3.
                    api = new ClientTradeApiUfxVELMENIA3Impl(user, server);
                }

                TradeApis[user.ApiMapKey] = api;
            }
            else
            {
                // Any system type other than Secu and Futu gets this implementation.
                api = new ClientTradeApiRenreFenImpl(user, server);
                TradeApis[user.ApiMapKey] = api;
            }
        }


        public ClientTradeApi TradeApi(UserBase user)
        {
            // Returns null for a null user or an unregistered key, so callers must check before
            // calling through.
            if (user == null || !this.TradeApis.ContainsKey(user.ApiMapKey)) return null;
            return this.TradeApis[user.ApiMapKey];
        }


        public void ReleaseApi(UserBase user)
        {
            if (user == null || this.TradeApis == null || !this.TradeApis.ContainsKey(user.ApiMapKey)) return;
            T2Factory.Instance().Remove(user.ServerMapKey);

            ClientTradeApi api = this.TradeApis[user.ApiMapKey];

            // Removed before the background release starts, so a following Init or TradeApi call
            // no longer sees the old instance.
            this.TradeApis.Remove(user.ApiMapKey);
            //释放,由于api本体是单线程实现异步操作，如果主线程直接释放api可能会出现主线程卡住的情况
            Task.Factory.StartNew(() =>
            {
                api?.Release();
                api = null;
            });
        }
    }
}
