/*
 * Indexes order response keys under a model, then a strategy entry, then a trigger entry, creating
 * each missing level on the way down.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace SELLAFEN.DataCenter
{
public    class ModelDatas
    {
        public ModelDatas()
        {
            this.StrategyIDs = new ConcurrentDictionary<string, StrategyDatas>();
        }
        public string ID { get; set; }

        public ConcurrentDictionary<string, StrategyDatas> StrategyIDs { get; set; }

        /// <summary>
        /// GetOrAdd makes the strategy entry on first use, keyed by infos.StrategyID, then passes
        /// the key and infos down.
        /// </summary>
        public void AddData(string responsekey, TriggerInfos infos)
        {
            StrategyDatas aa = this.StrategyIDs.GetOrAdd(infos.StrategyID, id => new StrategyDatas() { ID = id });

            aa.AddData(responsekey, infos);


        }
    }
    
    
    public class StrategyDatas
    {
        public StrategyDatas()
        {
            this.Traggers = new ConcurrentDictionary<string, TriggerDatas>();
        }
        public string ID { get; set; }

        public ConcurrentDictionary<string, TriggerDatas> Traggers { get; set; }

        public void AddData(string responsekey,TriggerInfos infos)
        {
            // The child entry is also keyed by infos.StrategyID, the same value the level above
            // uses.
            TriggerDatas aa = this.Traggers.GetOrAdd(infos.StrategyID, id => new TriggerDatas() { ID = id });

            aa.AddData(responsekey, infos);


        }


    }
    public class TriggerDatas
    {
        public TriggerDatas()
        {
            this.OrderDic = new  HashSet<string>();
        }
        public string ID { get; set; }

        /// <summary>
        /// 新报撤单：context:QueryResponse的Key,根据多态获取QueryResponse的Key，实现不同接口订单的统一下单，直接使用O(1)修改，无需遍历
        /// </summary>
        public HashSet<string> OrderDic { get; set; }
        /// <summary>
        /// Adding a key already present leaves the set unchanged, so repeated calls for one order
        /// record it once.
        /// </summary>
        public void AddData(string responsekey,TriggerInfos infos)
        {
            OrderDic.Add(responsekey);
        }
    }
}
