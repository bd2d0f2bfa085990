/*
 * Turns order query responses into running totals that the UI binds to through ViewModelBase's
 * GetValue and SetValue. UpdateResponse keeps the last response seen for each entrust key and
 * applies only the difference between it and the new one, so repeated reports for the same order
 * are not counted twice. AddEntrsut raises the pending entrust amount when orders are placed.
 * Update rebuilds the totals from the stored responses. UpdateResponse and AddEntrsut share
 * m_lockObj, but Update does not take it.
 */
using System.Collections.Concurrent;
using HSUCF.WPF.Core;
using IUV.Tool.SimulateTradeTool;
using Newtonsoft.Json;

namespace SELLAFEN
{
    public class ResponseManger:ViewModelBase
    {
        /// <summary>
        /// Guards the read, compute and store sequence in UpdateResponse and the increment in
        /// AddEntrsut.
        /// </summary>
        private object m_lockObj;

        public ResponseManger()
        {
            m_lockObj = new object();
            m_dic = new ConcurrentDictionary<string, QueryResponse>();
        }

       

        public int EntrustAmount
        {
            get
            {
                return GetValue(()=>EntrustAmount);
            }
            set
            {
                SetValue(()=>EntrustAmount,value);
                // Negative values are clamped by assigning 0 back through this setter. For
                // example, setting -3 first stores -3 and then 0.
                if (EntrustAmount<0)
                {
                    EntrustAmount = 0;
                }
            }
        }


        public int TargetAmount
        {
            get
            {
                return GetValue(()=>TargetAmount);
            }
            set
            {
                SetValue(()=>TargetAmount,value);
            }
        }
        
        
        public int ActualEntrustAmount
        {
            get
            {
                return GetValue(()=>ActualEntrustAmount);
            }
            set
            {
                SetValue(()=>ActualEntrustAmount,value);
                if (ActualEntrustAmount<0)
                {
                    ActualEntrustAmount = 0;
                }
            }
        }


        public int BusinessAmount
        {
            get
            {
                return GetValue(()=>BusinessAmount);
            }
            set
            {
                SetValue(()=>BusinessAmount,value);
            }
        }


        public double BusinessBalance
        {
            get
            {
                return GetValue(()=>BusinessBalance);
            }
            set
            {
                SetValue(()=>BusinessBalance,value);
            }
        }


        /// <summary>
        /// Marked for Json.NET, so the private per-order dictionary is serialized along with the
        /// public totals.
        /// </summary>
        [JsonProperty]
        private ConcurrentDictionary<string, QueryResponse> m_dic
        {
            get;
            set;
        }


        
        public void UpdateResponse(QueryResponse after)
        {
            lock (m_lockObj)
            {
                QueryResponse before = null;
                string key = after.GetEntrustKey();

                if (m_dic.ContainsKey(key))
                {
                    before = m_dic[key];
                }
                else
                {
                    // On the first response for a key, a null placeholder is stored and before
                    // stays null, so every difference below is taken against zero.
                    m_dic.TryAdd(key, before);
                }

                // For example, before showed 100 traded and after shows 300, so 200 is added to
                // BusinessAmount and removed from EntrustAmount.
                int tradeAmount = after.BusinessAmount-(before==null ? 0 : before.BusinessAmount);
                BusinessAmount += tradeAmount;
                EntrustAmount -= tradeAmount;
                // Replaces the order's previous traded value with its new one. For example, before
                // was 100 at 10 and after is 300 at 10.5, so 3150 - 1000 = 2150 is added.
                BusinessBalance += after.BusinessPrice*after.BusinessAmount - (before==null ? 0 : before.BusinessAmount*before.BusinessPrice);
                // Replaces the order's old remaining quantity (entrusted minus traded) with its
                // new remaining quantity.
                ActualEntrustAmount = ActualEntrustAmount - (before==null ? 0 : before.EntrustAmount-before.BusinessAmount) + after.EntrustAmount-after.BusinessAmount;
                if (after.EntrustStatus == EntrustStatus.PartWithDrawed || after.EntrustStatus == EntrustStatus.WithDrawed)
                {
                    // The unfilled remainder is subtracted only when the order first enters a
                    // withdrawn state, so repeated withdrawn reports do not subtract it again. For
                    // example, 500 entrusted and 300 traded, then withdrawn, removes 200.
                    if (before == null || (before.EntrustStatus != EntrustStatus.PartWithDrawed && before.EntrustStatus != EntrustStatus.WithDrawed))
                    {
                        int diff = after.EntrustAmount - after.BusinessAmount;
                        EntrustAmount -= diff;
                        ActualEntrustAmount -= diff;
                    }
                }

                // A Clone of the response is stored as the baseline for the next difference. Only
                // these two response types are stored; for any other type the entry stays as it
                // was.
                if (after is StockEntrustQueryResponse)
                {
                    m_dic[key] = (QueryResponse) ((StockEntrustQueryResponse) after).Clone();
                }
                else if (after is FutureEntrustQueryResponse)
                {
                    m_dic[key] = (QueryResponse) ((FutureEntrustQueryResponse) after).Clone();
                }
            }
        }


 


        public void AddEntrsut(int entrustAmount)
        {
            lock (m_lockObj)
            {
                EntrustAmount += entrustAmount;
            }
        }

        /// <summary>
        /// Rebuilds the totals: orders whose status is not on trading add their traded amount to
        /// BusinessAmount, and the rest add their remaining quantity to both entrust totals.
        /// </summary>
        public void Update(IQueryRespones Response)
        {
            int count = 0;
            int amount = 0;
            foreach (var temp in m_dic.Values)
            {
                if (!ArbitrageHelper.IsStockOnTrading(temp.EntrustStatus))
                {
                    amount += temp.BusinessAmount;
                    continue;
                }


                count += temp.EntrustAmount - temp.BusinessAmount;
            }

            ActualEntrustAmount = count;
            BusinessAmount = amount;
            EntrustAmount = count;
        }
    }
}
