/*
 * Places and cancels orders through a trade api chosen per user, and passes each asynchronous
 * reply on to the client layer. Entrust looks up the latest cached quote for the code and rewrites
 * combination orders by splitting the leg codes and choosing the weave type, order property and
 * time/volume conditions by exchange type. It then sends the request. Orders that carry an
 * OrderCommandExt go to EntrustByOrderCommand, which takes those fields from the command table
 * instead. Each reply callback fills the response from the request, notifies ClientService, logs
 * any risk-control record and raises a trade-triggered refresh for the user. Withdraw refuses
 * cancels over the per-contract cancel limit, except orders that IsWithdrawFromArbitrage accepts.
 */
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Mgr;
using System.Collections.Concurrent;
using Prironor.Common.Converters;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Linq;
using Prironor.Common.Extend;

namespace Prironor.Business.Core.Services.Detail
{
    /// <summary>
    /// Process-wide singleton with no per-order fields; all state lives in the request objects and
    /// the shared services it calls.
    /// </summary>
    public class EntrustMgr
    {
        #region 单例
        /// <summary>
        /// Created eagerly by the static initializer, so GetInstance never returns null, and the
        /// private constructor keeps this the only instance.
        /// </summary>
        private static EntrustMgr _EntrustMgr = new EntrustMgr();

        public static EntrustMgr GetInstance()
        {
            return _EntrustMgr;
        }

        private EntrustMgr() { }
        #endregion

        /// <summary>
        /// 发起委托
        /// 委托过程中需发出两个通知:
        ///  先发出请求成功/失败的通知
        ///  再发出委托返回的通知
        /// </summary>
        /// <param name="req">委托请求数据结构体 </param>
        /// <param name="user">账号信息</param>
        /// <returns>true-成功请求委托下单 false-请求失败</returns>
        public bool Entrust(ReqEntrustField req, UserBase user)
        {
            if (req == null) return false;

            // The snapshot is null when no quote is cached, and each branch below checks it before
            // reading the product type.
            RspQryHQSnapshot snapshot = PublicDataService.GetInstance().GetLastHQ(req.EntrustCode, req.ExchangeType);
            // With a snapshot, a "UserComb" order goes to CombinEntrust and is reported as
            // successful without calling the trade api. Without one, execution falls through and
            // the request is sent as it is.
            if (req.ExchangeType == "UserComb")
            {
                if (snapshot != null && req.ExchangeType == "UserComb")
                {
                    CombinEntrust(req);
                    return true;
                }
            }
            else
            {
                if (req.OrderCommandExt != null)
                {
                    // A missing snapshot passes the default ProductType, so EntrustByOrderCommand
                    // takes its combination path only if that default compares equal to
                    // Combination.
                    return EntrustByOrderCommand(req, snapshot != null ? (ProductType)snapshot.ProductType : default(ProductType), user);
                }
                //新增对组合的创建
                if (snapshot != null && snapshot.ProductType==(char)ProductType.Combination)
                {
                    // The full combined code is kept in ArbitCode before EntrustCode is
                    // overwritten with the first leg, and the response built below reports this
                    // full code. For example, "A&B" leaves ArbitCode as "A&B", with EntrustCode
                    // and SecondCode set to the first two parts from SplitCombCode.
                    req.ArbitCode = req.EntrustCode;
                    if (req.EntrustCode.Contains('&'))
                    {
                        string[] arrs = req.ArbitCode.SplitCombCode();
                        req.EntrustCode = arrs[0];
                        req.SecondCode = arrs[1];
                    }
                    // Read before any branch reassigns Weave_type, so the caller's open/close
                    // choice decides the new value.
                    bool isOpen = req.Weave_type.Equals((char)WeaveType.OpenCombin);
                    // "F1" orders get order property "F7" with GFD and AV conditions. A closing
                    // order becomes ClosedCombin, or SpanClosedCombin when both legs have cached
                    // quotes with different HqTypeCode.
                    if(req.ExchangeType == "F1")
                    {
                        req.EntrustProp = "F7";
                        req.Weave_type = isOpen ? (char)WeaveType.OpenCombin : (char)WeaveType.ClosedCombin;
                        req.Time_condition = TimeCondition.GFD.ToChar();
                        req.Volume_condition = VolumeCondition.AV.ToChar();
                        var k1 = PublicDataService.GetInstance().GetLastHQ(req.EntrustCode, req.ExchangeType);
                        var k2 = PublicDataService.GetInstance().GetLastHQ(req.SecondCode, req.ExchangeType);
                        // If either leg has no cached quote, a closing order stays ClosedCombin.
                        if (k1 != null && k2 != null && k1.HqTypeCode != k2.HqTypeCode)
                        {
                            req.Weave_type = isOpen ? (char)WeaveType.OpenCombin : (char)WeaveType.SpanClosedCombin;
                        }
                    }
                    else if(req.ExchangeType == "F2" || req.ExchangeType == "F6")
                    {
                        // "F2" and "F6" close with VarietyCombin and use order property "F0".
                        req.EntrustProp = "F0";
                        req.Weave_type = isOpen ? (char)WeaveType.OpenCombin : (char)WeaveType.VarietyCombin;
                        req.Time_condition = TimeCondition.GFD.ToChar();
                        req.Volume_condition = VolumeCondition.AV.ToChar();
                    }
                    else {
                        // Any other exchange type always gets VarietyCombin, even for an opening
                        // order.
                        req.EntrustProp = "F0";
                        req.Weave_type = (char)WeaveType.VarietyCombin;
                        req.Time_condition = TimeCondition.GFD.ToChar();
                        req.Volume_condition = VolumeCondition.AV.ToChar();
                    }
                }
            }
            // A request with no command is sent as a buy.
            if (req.OrderCommand == OrderCommand.None)
            {
                req.OrderCommand = OrderCommand.Buy;
            }
            // With no api for the user, nothing is sent and no notification is raised.
            var api = Prironor.Api.TradeApi.Mgr.ClientTradeApiMgr.GetIntance().TradeApi(user);
            if (api == null) return false;

            // These values are copied into locals, so the callback reports the request fields as
            // they were when it was sent, whatever happens to req before the trade api replies.
            string OperatorNo = req.OperatorNo;
            string FundAccount = req.FundAccount;
            string ExchangeType = req.ExchangeType;
            // Combination orders report the full combined code rather than only the first leg.
            string EntrustCode = string.IsNullOrWhiteSpace(req.ArbitCode) ? req.EntrustCode : req.ArbitCode;
            int EntrustAmount = req.EntrustAmount;
            double EntrustPrice = req.EntrustPrice;
            char EntrustBs = req.EntrustBs;
            char EntrustKp = req.EntrustKp;
            char HedgeType = req.Hedge;

            // Session number and order reference are fallbacks: the callback keeps values the
            // reply already carries and fills only zero or blank ones. StpOrderRef is always taken
            // from the request.
            int nSessionNo = req.SessionNo;
            string szOrderRef = req.EntrustReference;
            string szStpOrderRef = req.StpOrderRef;
            // A return of 0 from ReqEntrust counts as success; the reply itself is handled later
            // in the callback.
            return api.ReqEntrust(req, (rsp, isEnd) =>
             {
                 rsp.OperatorNo = OperatorNo;
                 rsp.FundAccount = FundAccount;
                 rsp.ExchangeType = ExchangeType;
                 rsp.EntrustCode = EntrustCode;
                 rsp.EntrustAmount = EntrustAmount;
                 rsp.EntrustPrice = EntrustPrice;
                 rsp.EntrustBs = EntrustBs;
                 rsp.EntrustKp = EntrustKp;
                 rsp.HedgeType = HedgeType;
                 rsp.SessionNo = (rsp.SessionNo == 0 ? nSessionNo : rsp.SessionNo);
                 rsp.EntrustReference = string.IsNullOrWhiteSpace(rsp.EntrustReference) ? szOrderRef : rsp.EntrustReference;
                 rsp.StpOrderRef = szStpOrderRef;
                 // The client is notified before the risk record is logged and before the refresh
                 // signal.
                 ClientService.GetInstance().NoticeRspEntrust(rsp, user);

                 #region 风控提醒
                 // Risk-control details attached to the reply are only logged as a warning; the
                 // order notification has already gone out either way.
                 if (rsp.RiskEntrust != null)
                 {
                     string sKp = EntrustConverter.GetKp(rsp.RiskEntrust.FuturesDirection);
                     string sBS = EntrustConverter.GetBs(rsp.RiskEntrust.EntrustBs);
                     string sHedge = EntrustConverter.GetHedge(rsp.RiskEntrust.HedgeType);
                     string strExchangeName = ExchangeConvert.GetExchangeTypeAbbrName(rsp.RiskEntrust.ExchangeType);
                     NLogger.LogBusiWarn(string.Format("风控提醒>>指标类别:{0},指标编号:{1},风控指标触发值:{2},阈值编号:{3},委托编号:{4},交易类别:{5},合约代码:{6},类型:{7},买卖{8},开平:{9},操作员:{10},交易员{11},交易账户:{12},经纪公司代码:{13},接入平台类型:{14}",
                        rsp.RiskEntrust.PtriskindexKind, rsp.RiskEntrust.PtriskindexId, rsp.RiskEntrust.PtRisktriggerValue, rsp.RiskEntrust.ThresholdId, rsp.RiskEntrust.EntrustNo, strExchangeName,
                       rsp.RiskEntrust.FutuCode, sHedge, sBS, sKp, rsp.RiskEntrust.OperatorNo, rsp.RiskEntrust.TraderId, rsp.RiskEntrust.TradeAccount, rsp.RiskEntrust.BrokerId, rsp.RiskEntrust.AccessPlatType), "");
                 }
                 #endregion
                 // Asks the core data service to refresh the user's trading data after every
                 // reply.
                 CoreDataService.GetCoreDataInstance().SetHFQrySignal(user, RefreshTriggerFlag.TradeTrigger);
             }) == 0;
        }
        /// <summary>
        /// 按照委托指令最新委托
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        private bool EntrustByOrderCommand(ReqEntrustField req, ProductType product, UserBase user)
        {
            // An unparseable command returns false before anything is sent. Item1, Item2, Item4
            // and Item5 become the command, order property, volume condition and time condition;
            // Item3 is not read here.
            var op = OrderCommandExtTable.ParseOrderCommandExt(req.OrderCommandExt.Value);
            if (op == null) return false;
            req.OrderCommand = op.Item1;
            req.EntrustProp = op.Item2;
            req.Volume_condition = (char)op.Item4;
            req.Time_condition = (char)op.Item5;
            // Same leg split and weave-type choice as in Entrust, but order property and
            // conditions keep the values from the command table.
            if (product == ProductType.Combination)
            {
                req.ArbitCode = req.EntrustCode;
                if (req.EntrustCode.Contains('&'))
                {
                    string[] arrs = req.ArbitCode.SplitCombCode();
                    req.EntrustCode = arrs[0];
                    req.SecondCode = arrs[1];
                }
                bool isOpen = req.Weave_type.Equals((char)WeaveType.OpenCombin);
                if (req.ExchangeType == "F1")
                {
                    req.Weave_type = isOpen ? (char)WeaveType.OpenCombin : (char)WeaveType.ClosedCombin;
                    var k1 = PublicDataService.GetInstance().GetLastHQ(req.EntrustCode, req.ExchangeType);
                    var k2 = PublicDataService.GetInstance().GetLastHQ(req.SecondCode, req.ExchangeType);
                    if (k1 != null && k2 != null && k1.HqTypeCode != k2.HqTypeCode)
                    {
                        req.Weave_type = isOpen ? (char)WeaveType.OpenCombin : (char)WeaveType.SpanClosedCombin;
                    }
                }
                else if (req.ExchangeType == "F2" || req.ExchangeType == "F6")
                {
                    req.Weave_type = isOpen ? (char)WeaveType.OpenCombin : (char)WeaveType.VarietyCombin;
                }
                else {
                    req.Weave_type = (char)WeaveType.VarietyCombin;
                }
            }
            // With no api for the user, the fields set above stay on req, but nothing is sent.
            var api = Prironor.Api.TradeApi.Mgr.ClientTradeApiMgr.GetIntance().TradeApi(user);
            if (api == null) return false;
            // This callback reads req directly, so it reports the fields req holds when the reply
            // arrives. For a combination that includes EntrustCode as the first leg. It also sets
            // EntrustReference from the request without checking the reply.
            return api.ReqEntrust(req, (rsp, isEnd) =>
            {
                rsp.OperatorNo = req.OperatorNo;
                rsp.FundAccount = req.FundAccount;
                rsp.ExchangeType = req.ExchangeType;
                rsp.EntrustCode = req.EntrustCode;
                rsp.EntrustAmount = req.EntrustAmount;
                rsp.EntrustPrice = req.EntrustPrice;
                rsp.EntrustBs = req.EntrustBs;
                rsp.EntrustKp = req.EntrustKp;
                rsp.HedgeType = req.Hedge;
                rsp.EntrustReference = req.EntrustReference;
                rsp.SessionNo = (rsp.SessionNo == 0 ? req.SessionNo : rsp.SessionNo);
                ClientService.GetInstance().NoticeRspEntrust(rsp, user);

                #region 风控提醒
                if (rsp.RiskEntrust != null)
                {
                    string sKp = EntrustConverter.GetKp(rsp.RiskEntrust.FuturesDirection);
                    string sBS = EntrustConverter.GetBs(rsp.RiskEntrust.EntrustBs);
                    string sHedge = EntrustConverter.GetHedge(rsp.RiskEntrust.HedgeType);
                    string strExchangeName = ExchangeConvert.GetExchangeTypeAbbrName(rsp.RiskEntrust.ExchangeType);
                    NLogger.LogBusiWarn(string.Format("风控提醒>>指标类别:{0},指标编号:{1},风控指标触发值:{2},阈值编号:{3},委托编号:{4},交易类别:{5},合约代码:{6},类型:{7},买卖{8},开平:{9},操作员:{10},交易员{11},交易账户:{12},经纪公司代码:{13},接入平台类型:{14}",
                       rsp.RiskEntrust.PtriskindexKind, rsp.RiskEntrust.PtriskindexId, rsp.RiskEntrust.PtRisktriggerValue, rsp.RiskEntrust.ThresholdId, rsp.RiskEntrust.EntrustNo, strExchangeName,
                      rsp.RiskEntrust.FutuCode, sHedge, sBS, sKp, rsp.RiskEntrust.OperatorNo, rsp.RiskEntrust.TraderId, rsp.RiskEntrust.TradeAccount, rsp.RiskEntrust.BrokerId, rsp.RiskEntrust.AccessPlatType), "");
                }
                #endregion
                CoreDataService.GetCoreDataInstance().SetHFQrySignal(user, RefreshTriggerFlag.TradeTrigger);
            }) == 0;
        }
        /// <summary>
        /// 组合委托
        /// </summary>
        /// <param name="req"></param>
        private void CombinEntrust(ReqEntrustField req)
        {
        }

        /// <summary>
        /// 发起撤单
        /// </summary>
        /// <param name="req">撤单请求数据结构体 </param>
        /// <param name="user">账号信息</param>
        /// <param name="OprUser">被操作账号信息</param>
        /// <returns>true-成功请求撤单 false-请求失败</returns>
        public bool Withdraw(Prironor.DataModel.Request.ReqWithdrawField req, UserBase user, UserBase OprUser = null)
        {
            if (req == null) return false;
            // Filled by IsWithdrawLimit; prompt is written into the error log when the limit is
            // hit.
            string prompt = "";
            int nErrorID = 0; 
            RspQryHQSnapshot snapshot = PublicDataService.GetInstance().GetLastHQ(req.EntrustCode, req.ExchangeType);

            // Arbitrage orders skip the cancel-limit check, and so does any code with no cached
            // quote. The order lookup runs first, and the limit check runs only when it is needed.
            if (!IsWithdrawFromArbitrage(user, req.EntrustNo) && snapshot != null && PublicDataService.GetInstance().IsWithdrawLimit(snapshot.ExchangeType, snapshot.HqTypeCode, snapshot.Code, out prompt, out nErrorID, user))
            {
                NLogger.LogBusiError(string.Format("合约{0}撤单超过最大次数限制,{1}", snapshot.Code, prompt), "EntrustMgr.Withdraw");
                return false;
            }
            // The api and the refresh signal use the operated account when one is given, otherwise
            // the caller. The arbitrage and limit checks above use the caller's account.
            var api = Prironor.Api.TradeApi.Mgr.ClientTradeApiMgr.GetIntance().TradeApi(OprUser ?? user);
            if (api == null) return false;
            return api.ReqWithdraw(req, (rsp, isEnd) =>
            {
                // Cancel replies are passed on without the risk-control logging done for orders.
                ClientService.GetInstance().NoticeRspWithdraw(rsp);
                CoreDataService.GetCoreDataInstance().SetHFQrySignal(OprUser ?? user, RefreshTriggerFlag.TradeTrigger);
            }) == 0;
        }

        /// <summary>
        /// 判断是否为套利撤单
        /// </summary>
        /// <param name="user">账户名</param>
        /// <param name="entrustno">委托编号</param>
        /// <returns>true:为套利撤单，false:不为套利撤单</returns>
        public bool IsWithdrawFromArbitrage(UserBase user, int entrustno)
        {
            // The order is found by its entrust number as a string, and an unknown order counts as
            // not arbitrage.
            RspQryOrder rsporder = ClientService.GetInstance().GetOrderByUserBaseAndNo(user, entrustno.ToString());
            // Only an order whose Hedge is '1' counts as arbitrage.
            if (rsporder != null && rsporder.Hedge == '1')
            {
                return true;
            }

            return false;
        }
    }
}
