/*
 * Holds two manual probes against the entrust service in SELLAFENContext. Test takes the method at
 * index 0 of GetMethods on the EntrustData object by reflection and fills TestObjects, with any
 * exception swallowed by the empty catch. StockEntrsutTest reads a quote snapshot and places a buy
 * of amount 100, passing a TriggerInfos built from offsetbuyaccount.
 */
using System;
using System.Collections.Generic;
using IUV.Common.Models;
using IUV.Core.Http;


namespace SELLAFEN.DataCenter
{
    /// <summary>
    /// 采集工具API
    /// </summary>
    public class TestApi
    {
        /// <summary>
        /// 可用接口
        /// </summary>
        public List<string> Interface { get; set; }

        /// <summary>
        /// 预留
        /// </summary>
        public List<object >TestObjects { get; set; }


        public void Test()
        {
            try
            {
                object a = new object();

                var method= SELLAFENContext.EntrustData.GetType().GetMethods()[0];
                var param = method.GetParameters()[0].GetType();
                var  paramfeilid= param.GetProperties();
                int d=0;
                TestObjects.Add(a);
                TestObjects.Add(d);
                TestObjects.Add(this);
                TestObjects[0] = TestObjects[2];
            }
            catch { }
        }

        private Account offsetbuyaccount { get; set; }
        private Account offsetselltaccount { get; set; }
        private Account offsettheoryaccount { get; set; }


        public void StockEntrsutTest()
        {
            var q = QuoteHelper.GetSnapshot("000001.SZ", "SZSE");
            
            // EntrustPrice is the snapshot's LastPrice converted to double, and the order is sent
            // for the SZSE exchange.
            SELLAFENContext.EntrustData.StockEntrust(new SELLAFEN.StockEntrustRequest()
            {
                EntrustAmount=100,
              EntrustBS= SELLAFEN.EntrustBS.Buy,
              EntrustPrice=Convert.ToDouble(q.LastPrice),
              ExchangeType="SZSE",
              EntrustProp= "000001.SZ"

            }, new TriggerInfos(offsetbuyaccount), true);

        }

    }
}
