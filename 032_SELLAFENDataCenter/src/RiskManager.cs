/*
 * Tracks, per contract code, the keys of orders whose status still counts as trading, and answers
 * whether a new future order may be placed. UpdateResponse is fed query responses and adds or
 * removes each order's key as its status changes. CanOrder returns a Response with HasError false
 * and an empty ErrorInfo. isOrderEnale compares a request with one existing order by side, status,
 * direction and price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HSUCF.Adapter;
using IUV.Component.Quote.Model;
using IUV.Core;
using IUV.Core.MessageService;
using IUV.Core.MessageService.Model;
using HSUCF.Log;

namespace SELLAFEN.DataCenter
{
    public class RiskManager : DataCenterHandlers.IOrderHandler
    {
        /// <summary>
        /// Stays null until SetDataCenter is called, which is the case CanOrder checks first.
        /// </summary>
        private DataCenter m_dataCenter;        

        //code, entrustno, key is stock code
        private Dictionary<string, HashSet<string>> ongoingOrderInfo;

        public RiskManager()
        {
            ongoingOrderInfo = new Dictionary<string, HashSet<string>>();
        }

        public void UpdateResponse(FutureEntrustQueryResponse response)
        {
            // The key identifies the order within its contract's set, so the same order seen twice
            // maps to one entry.
            string entrustKey = response.GetEntrustKey();

            // A trading status adds the key; any other status removes it, so the set holds only
            // orders still in progress.
            if (ArbitrageHelper.IsStockOnTrading(response.EntrustStatus))
            {
                if (!this.ongoingOrderInfo.ContainsKey(response.ContractCode))
                {
                    this.ongoingOrderInfo.Add(response.ContractCode, new HashSet<string>());
                }

                if (!this.ongoingOrderInfo[response.ContractCode].Contains(entrustKey))
                {
                    this.ongoingOrderInfo[response.ContractCode].Add(entrustKey);
                }
            }
            else
            {
                // A finished order whose contract or key was never recorded is ignored, so such a
                // response changes nothing.
                if (this.ongoingOrderInfo.ContainsKey(response.ContractCode))
                {
                    if (this.ongoingOrderInfo[response.ContractCode].Contains(entrustKey))
                    {
                        this.ongoingOrderInfo[response.ContractCode].Remove(entrustKey);
                    }
                }
            }
        }

        /// <summary>
        /// 是否可以挂单
        /// </summary>
        public Response CanOrder(FutureEntrustRequest futureEntrust, string account)
        {
            if (m_dataCenter == null)
                return new Response() { ErrorInfo = "", HasError = false };

            return new Response() { ErrorInfo = "", HasError = false };
        }

        /// <summary>
        /// 是否可以挂单
        /// </summary>
        private bool isOrderEnale(FutureEntrustRequest a, FutureEntrustQueryResponse e)
        {
            if (e == null)
                return false;

            // An existing order on the same buy/sell side never allows the request.
            if (e.EntrustBS == a.EntrustBS)
                return false;

            //2、未完成状态
            if (!ArbitrageHelper.IsStockOnTrading(e.EntrustStatus))
                return false;

            //3、方向+价格 检查
            if (a.FuturesDirection == FuturesDirection.Long)//做多
            {
                if (e.FuturesDirection != FuturesDirection.Long)
                {
                    if (a.EntrustBS == EntrustBS.Buy)
                    {
                        if (a.EntrustPrice >= e.EntrustPrice)
                        {
                            return true;
                        }
                    }
                    else
                    { 
                        if (a.EntrustPrice <= e.EntrustPrice)
                        {
                            return true;
                        }
                    }
                }
            }
            else //做空
            {
                // For a short request the existing order must be long; a buy passes at or below
                // the existing price and a sell at or above it, so equal prices pass in every
                // branch.
                if (e.FuturesDirection == FuturesDirection.Long)
                {
                    if (a.EntrustBS == EntrustBS.Buy)
                    {
                        if (a.EntrustPrice <= e.EntrustPrice)//买开是否可以挂单
                        {
                            return true;
                        }
                    }
                    else
                    { 
                        if (a.EntrustPrice >= e.EntrustPrice)//卖平是否可以挂单
                        {
                            return true;
                        }
                    }
                }
            }

            // Every other combination, such as a long request against a long order, returns false.
            return false;
        }

        /// <summary>
        /// Replaces any earlier DataCenter without checking for null.
        /// </summary>
        public void SetDataCenter(DataCenter dataCenter)
        {
            m_dataCenter = dataCenter;
        }
    }
}
