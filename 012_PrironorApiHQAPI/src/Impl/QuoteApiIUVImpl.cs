/*
 * Connects a quote adapter from the IUV library using settings read from a ServerConfig, then
 * requests initial data for a fixed ticker list. The constructor reads the credentials and config
 * path and calls Init. Init attaches the initialization handler, then on a background task loads
 * the adapter config, writes the credentials into it through ApplyCredentials, and connects. When
 * the adapter reports a started session, OnQuoteAdapterInitialized requests data on its own
 * thread.
 */
using Prironor.Api.HQAPI.Api;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Prironor.Api.HQAPI.Impl
{
    public class QuoteApiIUVImpl : QuoteApi
    {
        private ServerConfig serverConfig;


        public override event Action<RspQryHQMarketReference> OnRspQryHQMarketReference;


        public override event Action<RspQryHQSnapshot> OnRtnDepthMarketData;

        /// <summary>
        /// 行情订阅响应
        /// </summary>
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe;

        /// <summary>
        /// 行情清订推送
        /// </summary>
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataCancel;

        /// <summary>
        /// 连接行情成功事件
        /// </summary>
        public override event Action<ConnectStatus> OnConnected;
        /// <summary>
        /// 行情断开连接
        /// </summary>
        public override event Action<ConnectStatus> OnDisconnected;

        public QuoteApiIUVImpl(ServerConfig hqserver)
        {
            // The H5Link error callback is replaced with one that does nothing.
            Prironor.Api.H5Link.CH5Link.ErrorCallBack = () => { };

            string path = "";
            string appKey = "";
            string appSecret = "";
            appSecret = hqserver.GetParams("appSecret");
            appKey = hqserver.GetParams("appKey");
            path = hqserver.GetParams(@"config");
            // With no config path set, Init is never called and no connection is made.
            if(!string.IsNullOrEmpty(path))
            {
                if(!File.Exists(path))
                {
                    // A configured path naming a file that does not exist falls back to this fixed
                    // relative path.
                    path = @"Prironor.Api/HQAPI/_HQAPI/HQAPI.IUVImpl/Config/HqForNext.json";
                }
                this.Init(path, appKey, appSecret);
            }
        }

        void Init(string path, string appKey, string appSecret)
        {
            // The handler is attached before the task starts, so an initialization raised during
            // Connect still reaches it.
            IUV.Core.IuvContext.QuoteAdapter.OnQuoteInitialized += OnQuoteAdapterInitialized;

            // Loading and connecting run off the constructor's thread; any exception is caught
            // below and logged, not thrown to the caller.
            new Task(() =>
            {
                try
                {
                    var adapterConfig = IUV.Adapter.Quote.AdapterConfig.Load(path);


                    //设置IFTSAdapter 的监听信息
                    ApplyCredentials(adapterConfig, appKey, appSecret);

                    IUV.Core.IuvContext.QuoteAdapter.Init(adapterConfig);
                    IUV.Core.IuvContext.QuoteAdapter.Connect(10);
                }
                catch (Exception e)
                {
                    NLogger.LogSysFatal(e, "iuv行情管理相关逻辑出错");
                }
            }).Start();
        }


        /// <summary>
        /// Writes appKey and appSecret into the CustomData of the first adapter entry whose
        /// ClassName matches, creating the nested dictionary when it is absent.
        /// </summary>
        private void ApplyCredentials(IUV.Adapter.Quote.AdapterConfig adapterConfig, string appKey, string appSecret)
        {
            //寻找IFTSAdapter 
            var targetAdapter = adapterConfig.QuoteAdapters.FirstOrDefault(x => x.ClassName == "IUV.Adapter.Quote.HSH5Impl");
            // With no matching adapter entry, the credentials are not applied and nothing is
            // reported.
            if ((targetAdapter == null))
            {
                return;
            }

            // If either value is empty, both are replaced; for example appKey "k" with an empty
            // appSecret sends the two placeholder strings, dropping "k".
            if(string.IsNullOrEmpty(appKey) || string.IsNullOrEmpty(appSecret))
            {
                //为了兼容老的HSFTDAPI 设置成空串的话就不会提示发行人信息不完整了
                appKey = "appKey";
                appSecret = "appSecret";
            }

            //给IFTSAdapter增加参数
            if(targetAdapter.CustomData.ContainsKey(Prironor.Api.HQAPI.Impl.HSFTDSingle.CustomData))
            {
                // Each key in the existing nested dictionary is added if missing or else
                // overwritten, so repeated calls leave one value per key.
                var d = targetAdapter.CustomData[Prironor.Api.HQAPI.Impl.HSFTDSingle.CustomData];
                if (!d.ContainsKey(Prironor.Api.HQAPI.Impl.HSFTDSingle.AppKeyForCustomData))
                    d.Add(Prironor.Api.HQAPI.Impl.HSFTDSingle.AppKeyForCustomData, appKey);
                else
                    d[Prironor.Api.HQAPI.Impl.HSFTDSingle.AppKeyForCustomData] = appKey;

                if (!d.ContainsKey(Prironor.Api.HQAPI.Impl.HSFTDSingle.ApiSecretForCustomData))
                    d.Add(Prironor.Api.HQAPI.Impl.HSFTDSingle.ApiSecretForCustomData, appSecret);
                else
                    d[Prironor.Api.HQAPI.Impl.HSFTDSingle.ApiSecretForCustomData] = appSecret;

            }else
            {
                targetAdapter.CustomData.Add(Prironor.Api.HQAPI.Impl.HSFTDSingle.CustomData, new Dictionary<string, string>(){{Prironor.Api.HQAPI.Impl.HSFTDSingle.AppKeyForCustomData, appKey},
                    {Prironor.Api.HQAPI.Impl.HSFTDSingle.ApiSecretForCustomData, appSecret}});
            }
        }


        //连接成功委托面
        private void OnQuoteAdapterInitialized(object sender, IUV.Adapter.Quote.Adapter adapter,
                IUV.Common.Models.SessionStatus status)
        {
            //登陆成功才进行查询
            if (status == IUV.Common.Models.SessionStatus.Started)
            {
                // InitData runs on a new thread, so this callback returns without waiting for it.
                System.Threading.Thread thd = new Thread(() =>
                {
                    // Thirteen fixed tickers: six with suffix SH, four IF and three SZ.
                    List<string> tickers = new List<string>()
                    {
                        "000001.SH","000002.SH","000003.SH","000004.SH","000005.SH","000006.SH",
                        "000001.IF", "000002.IF", "000003.IF", "000004.IF",
                        "000001.SZ","000002.SZ","000004.SZ"
                    };
                    IUV.Core.IuvContext.QuoteAdapter.InitData(tickers, -1);
                });
                thd.Start();
            }
        }

    }
}
