/*
 * Implements QuoteApi on top of the IUV quote adapter and its H5 sdk component, and installs the
 * WPF themes the IUV components use. The constructor hooks adapter events and starts Init and
 * Connect on a background task. A successful init triggers InitData for a fixed market list, and
 * completion of that data load fetches the H5 sdk adapter and replays any subscriptions made too
 * early. Until then, subscribe and cancel requests only edit the reSubContractDic cache. Pushed
 * snapshots pass through the subscribedContract key filter, then HqTool converts them and
 * OnRtnDepthMarketData raises them. K-line queries go directly to the IUV adapter and answer
 * through a callback.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Common.ThemesManager;
using IUV.Component.Quote;
using IUV.Core;
using Prironor.Api.HQAPI.Api;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;

namespace Prironor.Api.HQIUV
{
    public class QuoteApiIUVImpl : QuoteApi
    {
        private ServerConfig _Config;
        public override event Action<RspQryHQMarketReference> OnRspQryHQMarketReference;
        public override event Action<RspQryHQSnapshot> OnRtnDepthMarketData;
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe;
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataCancel;
        public override event Action<ConnectStatus> OnConnected;
        public override event Action<ConnectStatus> OnDisconnected;

        /// <summary>
        /// Stays null until GetH5sdkAdapter finds the adapter after data initialisation. While it
        /// is null, subscribe and cancel return -1 without contacting the sdk.
        /// </summary>
        private IQuoteBase H5SdkAdapter;

        /// <summary>
        /// Used as a set of subscribed contracts keyed "Mic-ProdCode". The shown code only ever
        /// stores the value 1 in it.
        /// </summary>
        private ConcurrentDictionary<string, int> subscribedContract;
        /// <summary>
        /// Set to true once market data initialisation completes and never reset in this class. It
        /// decides whether early requests are cached for replay.
        /// </summary>
        private bool isMarketDataInited;
        /// <summary>
        /// Keyed "ExchangeID_InstrumentID" using the caller's exchange ID before SelfTypeToH5
        /// converts it. Entries are replayed and then cleared when market data initialisation
        /// completes.
        /// </summary>
        private ConcurrentDictionary<string, ReqDepthMarketDataField> reSubContractDic; //未订阅成功的合约 保护机制

        /// <summary>
        /// If the IUVConfigFile parameter is empty, the adapter is never set up, so H5SdkAdapter
        /// stays null and subscriptions are only cached. A non-empty path that does not exist falls
        /// back to the default relative config path. Theme setup runs in every case.
        /// </summary>
        public QuoteApiIUVImpl(ServerConfig hqserver) : base(hqserver)
        {
            var appSecret = "";
            var appKey = "";
            subscribedContract = new ConcurrentDictionary<string, int>();
            reSubContractDic = new ConcurrentDictionary<string, ReqDepthMarketDataField>();
            appSecret = hqserver.GetParams("AppSecret");
            appKey = hqserver.GetParams("AppKey");
            var configpath = hqserver.GetParams("IUVConfigFile");

            if (!string.IsNullOrEmpty(configpath))
            {
                if (!File.Exists(configpath))
                {
                    //默认配置报文路径
                    configpath = @"Config\QuoteConfig.xml";
                }

                //初始化IUV 行情配置
                SetIUVAdapter(configpath, appKey, appSecret);
            }

            InitIUVComponent();
        }

        /// <summary>
        /// Requires a running WPF Application.Current, because it edits the application's merged
        /// resource dictionaries. The two ResourceDictionary instances are created once and
        /// captured by the theme action, so the reference-based Contains check keeps repeated theme
        /// switches from adding the same dictionary twice.
        /// </summary>
        private void InitIUVComponent()
        {
            ComponentFieldsConfigOper.SetPath(AppDomain.CurrentDomain.BaseDirectory + "Config/FieldsConfig.xml");

            var lightUri = new Uri("pack://application:,,,/Prironor.Plugin.KLines;component/Theme/LightForIUV.xaml");

            var darkUri = new Uri("pack://application:,,,/Prironor.Plugin.KLines;component/Theme/DarkForIUV.xaml");

            var lightTheme = new ResourceDictionary()
            {
                Source = lightUri
            };

            var darkTheme = new ResourceDictionary()
            {
                Source = darkUri
            };

            // MassiveWhite selects the light dictionary and skin, and every other theme value
            // falls through to dark.
            Action<MtTheme> themeAction = tp =>
            {
                if (tp == MtTheme.MassiveWhite)
                {
                    if (!Application.Current.Resources.MergedDictionaries.Contains(lightTheme))
                    {
                        Application.Current.Resources.MergedDictionaries.Add(lightTheme);
                    }

                    ThemesManagerContext.ChangeSkin("Light", lightUri);
                }
                else
                {
                    if (!Application.Current.Resources.MergedDictionaries.Contains(darkTheme))
                    {
                        Application.Current.Resources.MergedDictionaries.Add(darkTheme);
                    }

                    ThemesManagerContext.ChangeSkin("Dark", darkUri);
                }
            };
            // Registers the action under "ThemeIUVAction" so code that looks it up in
            // MtObjectLocator can switch the IUV skin later. The block below applies the
            // configured theme once right away.
            MtObjectLocator.AddExt("ThemeIUVAction", themeAction);
            //处理主题
            if (ConfigManager.GetInstance().SystemConfig.CurrentTheme ==
                Prironor.Common.Utilities.MtTheme.MassiveWhite)
            {
                if (!Application.Current.Resources.MergedDictionaries.Contains(lightTheme))
                {
                    Application.Current.Resources.MergedDictionaries.Add(lightTheme);
                }

                ThemesManagerContext.ChangeSkin("Light", lightUri);
            }
            else
            {
                if (!Application.Current.Resources.MergedDictionaries.Contains(darkTheme))
                {
                    Application.Current.Resources.MergedDictionaries.Add(darkTheme);
                }

                ThemesManagerContext.ChangeSkin("Dark", darkUri);
            }
        }

        /// <summary>
        /// The three handlers are attached before the task starts, so callbacks raised by Init or
        /// Connect are not missed. The task runs on the thread pool and the constructor does not
        /// wait for it. Any exception from loading, Init or Connect is logged as fatal and
        /// swallowed.
        /// </summary>
        private void SetIUVAdapter(string path, string appKey, string appSecret)
        {
            //注册回调
            IuvContext.QuoteAdapter.OnQuoteInitialized += new OnQuoteInitializedEventHandler(QuoteAdapter_OnQuoteInitialized);
            IuvContext.QuoteAdapter.OnConnected += new OnServerStatusChangedEventHandler(OnServerStatusChangedEventHandler);
            IuvContext.QuoteAdapter.OnQuoteDataInitialized += new OnQuoteDataInitializedEventHandler(QuoteAdapter_OnQuoteDataInitialized);

            Task task = new Task(() =>
            {
                try
                {
                    AdapterConfig config = AdapterConfig.Load(path);

                    //设置sdk的应用信息，如果不需要动态设置，则写到配置文件中即可
                    SetSdkAppInfo(config, appKey, appSecret);

                    IuvContext.QuoteAdapter.Init(config);
                    IuvContext.QuoteAdapter.Connect(10);
                }
                catch (Exception e)
                {
                    NLogger.LogSysFatal(e, "SetIUVAdapter");
                }
            });

            task.Start();
        }

        /// <summary>
        /// Runs after InitData finishes loading the market list. The cached requests are replayed
        /// through ReqDepthMarketDataSubscribe, which passes its null check only if GetH5sdkAdapter
        /// found the adapter. If it did not, isMarketDataInited is already true, so the entries are
        /// not cached again, and the Clear call then removes them.
        /// </summary>
        private void QuoteAdapter_OnQuoteDataInitialized(object sender, List<string> marketCodeList)
        {
            try
            {
                //返回获得已经初始化的 H5sdk 适配器
                this.GetH5sdkAdapter();

                //标志已经初始化成功
                isMarketDataInited = true;

                //检测重新订阅情况
                if (!reSubContractDic.IsEmpty)
                {
                    var sublist = reSubContractDic.Values.ToList();
                    this.ReqDepthMarketDataSubscribe(sublist);
                    NLogger.LogBusiInfo("IUV行情适配器没有初始化，进行订阅标，触发重现订阅保护，" + string.Join(",", sublist.Select(x => x.ExchangeID + " " + x.InstrumentID)), "ReqDepthMarketDataCancel");

                    reSubContractDic.Clear();
                }
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e, "OnQuoteDataInitialized");
            }
        }

        /// <summary>
        /// Detaches each handler before attaching it, so repeated data-initialisation callbacks
        /// leave exactly one binding. Without this, each snapshot would be converted and raised
        /// more than once.
        /// </summary>
        private void GetH5sdkAdapter()
        {
            //获取平台需要的service对应的行情 H5sdk adapter
            H5SdkAdapter = IuvContext.QuoteAdapter.ConfigManager.GetQuoteBase("GetH5SdkAdapter", null);
            if (H5SdkAdapter != null)
            {
                //绑定数据推送的回调
                H5SdkAdapter.OnPublished -= H5SdkAdapter_OnPublished;
                H5SdkAdapter.OnPublished += H5SdkAdapter_OnPublished;
                H5SdkAdapter.OnReceiveSubscribeResult -= OnReceiveSubscribeResult;
                H5SdkAdapter.OnReceiveSubscribeResult += OnReceiveSubscribeResult;
            }
        }

        /// <summary>
        /// 设置h5sdk参数
        /// </summary>
        /// <param name="adapterConfig"></param>
        private void SetSdkAppInfo(AdapterConfig adapterConfig, string appKey, string appSecret)
        {
            Adapter adapter = adapterConfig.QuoteAdapters.FirstOrDefault(x =>
                x.ClassName == "IUV.QuoteAdapter.H5SdkImpl.SdkQuoteAdapter");

            if (adapter == null)
                return;

            // If either value is empty, both are replaced with placeholders, so a key supplied
            // without a secret is also discarded.
            if (string.IsNullOrEmpty(appKey) || string.IsNullOrEmpty(appSecret))
            {
                appKey = "YOUR_APP_KEY";
                appSecret = "YOUR_APP_SECRET";
            }
            //********设置sdk的appInfo 可以改到配置文件中配置,适配器配置文件不能修改路径
            if (adapter.CustomData.ContainsKey("appInfo"))
            {
                var dic = adapter.CustomData["appInfo"];

                if (!dic.ContainsKey("appKey"))
                {
                    dic.Add("appKey", appKey);
                }
                else
                {
                    dic["appKey"] = appKey;
                }

                if (!dic.ContainsKey("appSecret"))
                {
                    dic.Add("appSecret", appSecret);
                }
                else
                {
                    dic["appSecret"] = appSecret;
                }
            }
            else
            {
                adapter.CustomData.Add("appInfo",
                    new Dictionary<string, string>() { { "appKey", appKey }, { "appSecret", appSecret } });
            }
        }

        /// <summary>
        /// Market data is loaded only when the session status is Success. InitData runs on a new
        /// dedicated thread so this callback returns without waiting for the load. Its completion
        /// is reported through OnQuoteDataInitialized.
        /// </summary>
        private void QuoteAdapter_OnQuoteInitialized(object sender, Adapter adapter, SessionStatus status)
        {
            if (status == SessionStatus.Success)
            {
                new Thread(() =>
                {
                    var marketCodeList = new List<string>()
                    {
                        "XSGE",
                        "XDCE",
                        "CCFX",
                        "XZCE",
                        "XINE",
                        "XGFE",
                        "XSHO",
                        "XSZO",
                        "XDCE-O",
                        "XZCE-O",
                        "XSGE-O",
                        "CCFX-O", //  中金所期货期权代码修改为 CCFX-O
                        "XGFE-O",
                        "OPTION-IV", //开通沪股通期权权限
                        "OPTION-I", //显示信息采完整
                        "XSHG.EM.ETF",
                        "XSHE.EM.ETF"
                    };


                    IuvContext.QuoteAdapter.InitData(marketCodeList);
                }).Start();
            }
        }

        /// <summary>
        /// Only SessionStatus.Connected maps to ApiStatus.Connected, and every other status marks
        /// the base class's connectInfo as Disconnected.
        /// </summary>
        public void OnServerStatusChangedEventHandler(object sender, ServerInfo serverInfo, SessionStatus status)
        {
            if (status == SessionStatus.Connected)
            {
                connectInfo.Status = ApiStatus.Connected;
            }
            else
            {
                connectInfo.Status = ApiStatus.Disconnected;
            }
        }

        /// <summary>
        /// The lookup key must match the "Mic-ProdCode" form stored by ReqDepthMarketDataSubscribe,
        /// where ProdCode is the upper-cased instrument. Any Mic containing "OPTION-I", which
        /// includes "OPTION-IV", is dropped even when subscribed.
        /// </summary>
        private void H5SdkAdapter_OnPublished(object sender, QuoteSnapshot snapshot)
        {
            if (snapshot == null) return;

            //查询是否订阅过该合约
            if (subscribedContract.ContainsKey($"{snapshot.Mic}-{snapshot.ProdCode}"))
            {
                //过滤 期权个股1 铱星
                if (snapshot.Mic.Contains("OPTION-I"))
                    return;

                var depthMarketData = HqTool.ConvertFromQuoteShot(snapshot);

                OnRtnDepthMarketData?.Invoke(depthMarketData);
            }
        }

        private void OnReceiveSubscribeResult(object sender, SubscribeResultInfo info)
        {
        }

        /// <summary>
        /// Returns -1 only when the sdk adapter is missing, and 0 otherwise, even if every field
        /// was rejected. While data is not yet initialised, each field is cached for replay; after
        /// that, a missing adapter caches nothing. The caller's ExchangeID is overwritten with the
        /// SelfTypeToH5 form. For example, instrument "ab12" on a market that converts to M becomes
        /// QuoteCode("AB12", M) and key "M-AB12".
        /// </summary>
        public override int ReqDepthMarketDataSubscribe(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            int iRet = -1;
            //检测是否已经生成 检测是否已经初始化完成 如果未初始化会 进入未订阅序列
            if (H5SdkAdapter == null)
            {
                //如果没有初始化
                if (!isMarketDataInited)
                {
                    foreach (var reqDepthMarketDataField in pReqDepthMarketDataSubscribe)
                    {
                        //将未订阅的合约 设置合集
                        this.SubData(reqDepthMarketDataField);
                    }
                }

                NLogger.LogSysError("适配器 没有生成，或者IUV 暂未初始化完成,无法订阅", "ReqDepthMarketDataSubscribe");
                return iRet;
            }

            var quoteCodes = new List<QuoteCode>();
            foreach (var field in pReqDepthMarketDataSubscribe)
            {
                field.ExchangeID = field.ExchangeID.SelfTypeToH5();
                if (!string.IsNullOrEmpty(field.ExchangeID) &&
                    !string.IsNullOrEmpty(field.InstrumentID))
                {
                    quoteCodes.Add(new QuoteCode(field.InstrumentID.ToUpper(), field.ExchangeID));
                }
                else
                {
                    NLogger.LogSysError(
                        "合约代码参数不正确，无法订阅  ExchangeID:" + field.ExchangeID + " InstrumentID:" + field.InstrumentID,
                        "ReqDepthMarketDataSubscribe");
                }
            }

            // The codes are recorded in subscribedContract only after Subscribe is called. TryAdd
            // leaves an already-present key unchanged.
            if (quoteCodes.Count > 0)
            {
                H5SdkAdapter.Subscribe(quoteCodes, this, SubscribeType.Subscribe);
                var sb = new StringBuilder();
                var code = string.Empty;
                foreach (var quoteCode in quoteCodes)
                {
                    code = $"{quoteCode.Mic}-{quoteCode.ProdCode}";
                    sb.Append(code);
                    subscribedContract.TryAdd(code, 1);
                }
                NLogger.LogSysInfo("H5sdk发起订阅请求:" + code, "");
            }

            iRet = 0;
            return iRet;
        }

        /// <summary>
        /// Mirrors subscribe. Before data initialisation, it removes matching entries from the
        /// replay cache so they are not subscribed later. Afterwards, it unsubscribes the
        /// upper-cased codes and drops their keys from subscribedContract, so further pushes for
        /// them fail the filter in H5SdkAdapter_OnPublished. It also rewrites the caller's
        /// ExchangeID.
        /// </summary>
        public override int ReqDepthMarketDataCancel(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            int iRet = -1;
            //检测是否已经生成 检测是否已经初始化完成 如果未初始化会进入未取消订阅序列
            if (H5SdkAdapter == null)
            {
                //如果没有初始化
                if (!isMarketDataInited)
                {
                    foreach (var reqDepthMarketDataField in pReqDepthMarketDataSubscribe)
                    {
                        //将未订阅的合约 设置合集
                        this.UnSubData(reqDepthMarketDataField);
                    }
                }
                NLogger.LogSysError("适配器 没有生成，或者IUV 暂未初始化完成,无法取消订阅", "ReqDepthMarketDataCancel");
                return iRet;
            }

            var quoteCodes = new List<QuoteCode>();
            foreach (var field in pReqDepthMarketDataSubscribe)
            {
                field.ExchangeID = field.ExchangeID.SelfTypeToH5();
                if (!string.IsNullOrEmpty(field.ExchangeID) &&
                    !string.IsNullOrEmpty(field.InstrumentID))
                {
                    quoteCodes.Add(new QuoteCode(field.InstrumentID.ToUpper(), field.ExchangeID));
                }
                else
                {
                    NLogger.LogSysError(
                        "合约代码参数不正确，无法取消订阅  ExchangeID:" + field.ExchangeID + " InstrumentID:" + field.InstrumentID,
                        "ReqDepthMarketDataCancel");
                }
            }

            if (quoteCodes.Count > 0)
            {
                H5SdkAdapter.Subscribe(quoteCodes, this, SubscribeType.Unsubscribe);
                var sb = new StringBuilder();
                var code = string.Empty;
                foreach (var quoteCode in quoteCodes)
                {
                    subscribedContract.TryRemove($"{quoteCode.Mic}-{quoteCode.ProdCode}", out int value);
                    code = $"{quoteCode.Mic}-{quoteCode.ProdCode}";
                    sb.Append(code);
                }
                NLogger.LogSysInfo("H5sdk发起取消订阅请求:" + code, "");
            }

            iRet = 0;
            return iRet;
        }

        /// <summary>
        /// Returns -1 if the server info is missing, throws, or is not in Success status. Otherwise
        /// it returns 0 once the range request is issued, and the result arrives later through
        /// callbackAction. The code is upper-cased for the query, but the response echoes the
        /// caller's original Code and HqTypeCode. Prices are requested with
        /// RightRecoveryMode.NonRight.
        /// </summary>
        public override int QryKLines(ReqKLinesStruct req, Action<RspKLines> callbackAction)
        {
            ServerInfo serverInfo = null;
            try
            {
                serverInfo = IuvContext.QuoteAdapter.GetServerInfo();
                if (serverInfo == null)
                    return -1;
            }
            catch
            {
                return -1;
            }

            if (serverInfo.Status == SessionStatus.Success)
            {
                // The candles of the requested period from StartData to EndData (yyyyMMdd).
                IuvContext.QuoteAdapter.GetKLineByRange(req.Code.ToUpper(), req.HqTypeCode.SelfTypeToH5(),
                 req.StartData, req.EndData, KLineExtention.ConverToKLinePeriod(req.CandlePeriod),
                 RightRecoveryMode.NonRight, (arg1, arg2, klineList) => {
                                                                     var resp = new RspKLines();
                                                                     resp.Code = req.Code;
                                                                     resp.ExchangeType = req.HqTypeCode;
                                                                     resp.CandleMode = (byte)req.CandleMode;
                                                                     resp.CandlePeriod = (uint)req.CandlePeriod;
                                                                     foreach (var kline in klineList)
                                                                     {
                                                                         var m = new CandleGrp();
                                                                         m.Amount = kline.Amount;
                                                                         // BusinessAmount takes the kline's traded amount;
                                                                         // the cast to ulong wraps negative values.
                                                                         m.BusinessAmount = (ulong)kline.Amount;
                                                                         // Balance is cast straight to ulong, and the decimal
                                                                         // prices below convert to double.
                                                                         m.BusinessBalance = (ulong)kline.Balance;
                                                                         m.ClosePx = decimal.ToDouble(kline.ClosePrice);
                                                                         m.HighPx = decimal.ToDouble(kline.HighPrice);
                                                                         m.LowPx = decimal.ToDouble(kline.LowPrice);
                                                                         m.OpenPx = decimal.ToDouble(kline.OpenPrice);
                                                                         m.Settlement = decimal.ToDouble(kline.SettlePrice);

                                                                         resp.Candle.Add(m);
                                                                     }
                                                                     callbackAction.Invoke(resp);
                                                                 });
                return 0;
            }

            return -1;
        }

        //--------缓存未订阅合约序列-------
        private void SubData(ReqDepthMarketDataField dataField)
        {
            var item = new ReqDepthMarketDataField { ExchangeID = dataField.ExchangeID, InstrumentID = dataField.InstrumentID };
            var itemkey = item.ExchangeID + "_" + item.InstrumentID;
            if (reSubContractDic.TryAdd(itemkey, item))
            {
                NLogger.LogSysInfo("IUV行情 缓存未订阅合约," + itemkey, "SubData");
            }
            else
            {
                NLogger.LogSysInfo("IUV行情 缓存未订阅合约，添加缓存失败," + itemkey, "SubData");
            }
        }

        /// <summary>
        /// Uses the same unconverted "ExchangeID_InstrumentID" key as SubData, so a cancel matches
        /// the earlier cached subscribe. A key that is not present is only logged.
        /// </summary>
        private void UnSubData(ReqDepthMarketDataField dataField)
        {
            var itemkey = dataField.ExchangeID + "_" + dataField.InstrumentID;

            if (reSubContractDic.TryRemove(itemkey, out var item))
            {
                NLogger.LogSysInfo("IUV行情 缓存未取消订阅," + itemkey, "UnSubData");
            }
            else
            {
                NLogger.LogSysInfo("IUV行情 缓存未取消订阅，添加缓存失败," + itemkey, "UnSubData");
            }
        }
    }
}
