/*
 * Coordinates the application and the calculation bridge for the whole process. Init wires the
 * bridge to the quote adapter and the SPI, then listens for user-combination subscribe,
 * unsubscribe and update events and for K-line and trend calculation requests. Combination
 * lifecycles are reference counted by LocalID text, so create and delete reach the bridge only
 * when the counter's results call for them. Calculation requests park their callback in the SPI
 * under a fresh request ID before the bridge is asked. Computed quotes return through
 * OnRtnExpDepthMarketDataReceived to PublicDataService.
 */
using System;
using System.Collections.Generic;
using Prironor.DataModel.Common;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq;
using Prironor.DataModel.KLines;
using Prironor.Log;
using Prironor.Common.Extend;
using Prironor.DataModel.UserComb;
using CExpCalcMgrBridge;
using Prironor.Business.ExpCalc.Common;

namespace Prironor.Business.ExpCalc.Service
{
    /// <summary>
    /// 外部计算服务
    /// </summary>
    public class CMDExpCalcService
    {

        private static CMDExpCalcService _cmdExpCalcService;

        /// <summary>
        /// One counter is shared by every bridge request. Each request increments it first, so the
        /// first ID sent is 1, and the SPI finds K-line and trend callbacks again by this number.
        /// </summary>
        private static int _requestID;
        private CCLRExpCalcApi _expCalcApi;
        private CMDCalcAdapterService _calcAdapter;
        private CMDExpCalcSpiService _expCalcSpi;
        /// <summary>
        /// Builds the single instance on first use. After Dispose clears it, the next call builds a
        /// fresh instance, which needs Init again.
        /// </summary>
        public static CMDExpCalcService GetInstance()
        {
            if (_cmdExpCalcService == null)
            {
                _cmdExpCalcService = new CMDExpCalcService();
            }

            return _cmdExpCalcService;
        }

        /// <summary>
        /// 订阅计数器
        /// </summary>
        private RefCounterMgr SubCounter = new RefCounterMgr();

        /// <summary>
        /// Creating the three parts does not connect them; Init does that.
        /// </summary>
        private CMDExpCalcService()
        {
            _expCalcApi = new CCLRExpCalcApi();
            _calcAdapter = new CMDCalcAdapterService();
            _expCalcSpi = new CMDExpCalcSpiService();
        }

        /// <summary>
        /// Must run once before any events are handled. The bridge gets its adapter and SPI before
        /// any handler added below can send it a request.
        /// </summary>
        public void Init() {
            _expCalcApi.Init();
            _expCalcApi.RegisterAdapter(_calcAdapter);
            _expCalcApi.RegisterSpi(_expCalcSpi);

            //向交易注册回调接口
            //用户组合订阅请求
            PublicDataService.GetInstance().SubUserCombContractEvent += new Action<UserCombContractModel>(ReqSubUserCombContract);
            //用户组合解订阅
            PublicDataService.GetInstance().UnSubUserCombContractEvent += new Action<UserCombContractModel>(ReqUnSubUserCombContract);
            //用户组合修改请求
            PublicDataService.GetInstance().UserCombUpdateEvent += new Action<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot, Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot>(ReqModifyUserCombContract);
            //用户组合合约K线计算
            ClientService.GetInstance().CalcUserCombKLinesRequest += new Action<UserCombContractModel, System.Collections.Concurrent.ConcurrentDictionary<string, List<DataModel.KLines.KLineData>>, Action<List<DataModel.KLines.KLineData>>>(CMDExpCalcService_CalcUserCombKLinesRequest); ;

            //用户组合合约走势计算
            ClientService.GetInstance().CalcUserCombTrendsRequest += new Action<UserCombContractModel, System.Collections.Concurrent.ConcurrentDictionary<string, List<TrendData>>, Action<List<TrendData>>>(CMDExpCalcService_CalcUserCombTrendsRequest);
        }

        /// <summary>
        /// 用户组合计算请求
        /// </summary>
        /// <param name="userComb"></param>
        /// <param name="legTrends"></param>
        /// <param name="combTrendsAction"></param>
        private void CMDExpCalcService_CalcUserCombTrendsRequest(UserCombContractModel userComb, System.Collections.Concurrent.ConcurrentDictionary<string, List<TrendData>> legTrends, Action<List<TrendData>> combTrendsAction)
        {
            // The callback is stored under the new ID before the request is sent, so even an
            // immediate response finds it. TryAdd leaves any existing entry under the same ID
            // untouched.
            if (_expCalcApi != null)
            {
                _requestID++;
                var CSExpTrendAPI = CMDMarketDataConvert.ConvertToCSExpReqCalcTrendField(userComb, legTrends);
                _expCalcSpi.DepthTrendDataReceivedDic.TryAdd(_requestID, combTrendsAction);
                _expCalcApi.ReqCalcUserInstrumentTrend(CSExpTrendAPI, _requestID);
            }
        }

        /// <summary>
        /// 用户组合合约K线计算
        /// </summary>
        /// <param name="usercomb"></param>
        /// <param name="legKLines"></param>
        /// <param name="combKlinesAction"></param>
        private void CMDExpCalcService_CalcUserCombKLinesRequest(UserCombContractModel usercomb, System.Collections.Concurrent.ConcurrentDictionary<string, List<KLineData>> legKLines, Action<List<KLineData>> combKlinesAction)
        {
            if (_expCalcApi != null)
            {
                // Same sequence as the trend request: new ID, per-leg request, parked callback,
                // then the bridge call.
                _requestID++;
                var CSExpKLineAPI = CMDMarketDataConvert.ConvertToCSExpReqCalcKLineField(usercomb, legKLines);
                _expCalcSpi.DepthKlineDataReceivedDic.TryAdd(_requestID, combKlinesAction);
                _expCalcApi.ReqCalcUserInstrumentKLine(CSExpKLineAPI, _requestID);
            }
        }

        /// <summary>
        /// 自由组合合约订阅与创建
        /// </summary>
        /// <param name="userComb"></param>
        private void ReqSubUserCombContract(UserCombContractModel userComb)
        {
            // A null combination or a released API makes the event do nothing.
            if (_expCalcApi != null&&userComb!=null)
            {
                //引用计数加1
                if (!SubCounter.Increment(userComb.LocalID.ToString()))
                {
                    //创建或修改自有组合合约计算环境
                    NLogger.LogSysInfo(string.Format("订阅>>类型:{0}, ExchangeType:{1}, Code:{2}", userComb.ExchangeType, userComb.ExchangeType, userComb.CombCode), "CMDExpCalcService.ReqCreateUserInstrument");
                    // Create is sent only when Increment returns false. Flag '0' has character
                    // code 48, the value of ReqActionType.Create.
                    _requestID++;
                    var csUserInsAPI = CMDMarketDataConvert.ConvertFromUserCombContrast(userComb);
                    csUserInsAPI.ActionFlagType = '0';
                    _expCalcApi.ReqCreateUserInstrument(csUserInsAPI, _requestID);
                }
            }
        }

        /// <summary>
        /// 自由组合合约修改
        /// </summary>
        /// <param name="orgCode"></param>
        /// <param name="code"></param>
        private void ReqModifyUserCombContract(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot orgCode, Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot code)
        {
            // The second snapshot must be a UserCombContractMarketData, or the cast throws
            // InvalidCastException. The change is forwarded only for combinations the counter
            // already tracks.
            UserCombContractModel userComb = ((UserCombContractMarketData)code).GetUserCombContract();
            if (userComb != null && SubCounter.IsAlreadyUsed(userComb.LocalID.ToString()) && _expCalcApi != null)
            {

                NLogger.LogSysInfo(string.Format("修改>>类型:{0}, ExchangeType:{1}, Code:{2}", userComb.ExchangeType, userComb.ExchangeType, userComb.CombCode), "CMDExpCalcService.ReqModifyUserCombContract");

                _requestID++;
                var csUserInsAPI = CMDMarketDataConvert.ConvertFromUserCombContrast(userComb);
                // Flag '2' has code 50, ReqActionType.Modify. Modification goes through
                // ReqActionUserInstrument, the same call that deletion uses.
                csUserInsAPI.ActionFlagType = '2';
                _expCalcApi.ReqActionUserInstrument(csUserInsAPI, _requestID);
            }
        }

        /// <summary>
        /// 自有组合合约解订阅与删除
        /// </summary>
        /// <param name="userComb"></param>
        private void ReqUnSubUserCombContract(UserCombContractModel userComb)
        {
            // Nothing happens unless the counter already tracks this LocalID, so an unsubscribe
            // with no earlier subscribe sends nothing.
            if (userComb != null && SubCounter.IsAlreadyUsed(userComb.LocalID.ToString()) && _expCalcApi != null)
            {
                //引用计数减1
                if (SubCounter.Decrement(userComb.LocalID.ToString()))
                {
                    //销毁自有组合合约计算环境
                    NLogger.LogSysInfo(string.Format("取消订阅>>类型:{0}, ExchangeType:{1}, Code:{2}", userComb.ExchangeType, userComb.ExchangeType, userComb.CombCode), "CMDExpCalcService.ReqUnSubUserCombContract");
                    _requestID++;
                    var csUserInsAPI = CMDMarketDataConvert.ConvertFromUserCombContrast(userComb);
                    // Delete is sent only when Decrement returns true. Flag '1' has code 49,
                    // ReqActionType.Delete.
                    csUserInsAPI.ActionFlagType = '1';
                    _expCalcApi.ReqActionUserInstrument(csUserInsAPI, _requestID);
                }
            }
        }

        /// <summary>
        /// Detaches the adapter, releases the bridge, removes the PublicDataService handlers, then
        /// clears every field and the singleton.
        /// </summary>
        public void Dispose()
        {
            if (_calcAdapter != null)
            {
                _calcAdapter.Dispose();
            }

            //向交易注销回调接口
            if (_expCalcApi != null)
            {
                _expCalcApi.Release();
                PublicDataService.GetInstance().SubUserCombContractEvent -= new Action<UserCombContractModel>(ReqSubUserCombContract);
                PublicDataService.GetInstance().UnSubUserCombContractEvent -= new Action<UserCombContractModel>(ReqUnSubUserCombContract);
                PublicDataService.GetInstance().UserCombUpdateEvent -= new Action<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot, Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot>(ReqModifyUserCombContract);
            }

            //清除静态变量
            _calcAdapter = null;
            _expCalcSpi = null;
            _expCalcApi = null;
            _cmdExpCalcService = null;
        }

        /// <summary>
        /// Called from the SPI's OnRtnMarketData with a snapshot already converted back from the
        /// bridge record.
        /// </summary>
        public void OnRtnExpDepthMarketDataReceived(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot calcedMarketData)
        {
            //更新到交易数据服务中，让其去推送组合商品行情和自有组合行情
            PublicDataService.GetInstance().UpdateUserCombMarketData(calcedMarketData);
        }
    }
}
