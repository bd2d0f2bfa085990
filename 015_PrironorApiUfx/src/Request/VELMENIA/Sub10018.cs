/*
 * Subscribes to topic 10018 ("ims.futu.combiinstr_push") and limits pushes to the trader accounts
 * listed in FundAccounts through the trader_account filter.
 */
using System;
using System.Collections.Generic;


namespace Prironor.Api.Ufx.Request.VELMENIA
{/// <summary>
    /// 期货组合指令推送
    /// </summary>
    public class Sub10018 : T2Conn.ISubscriber 
    {
        /// <summary>
        /// 主题号
        /// </summary>
        public int IssueType { get { return 10018; } }

        /// <summary>
        /// 主题名
        /// </summary>
        public string TopicName() { return "ims.futu.combiinstr_push"; }

        /// <summary>
        /// 初始化过滤条件
        /// </summary>
        /// <param name="param"></param>
        public void InitFilter(Comm.IMC2SubscribeParameter param)
        {
            // With accounts ["A", "B"] the loop builds "A␂B␂", where ␂ is char 2, and TrimEnd
            // leaves "A␂B".
            string content = string.Empty;
            // A null or empty list sets no filter at all.
            if (FundAccounts?.Count > 0)
            {
                char sp = (char)2;
                foreach (var item in FundAccounts)
                {
                    content += item;
                    content += sp.ToString();
                }
                content = content.TrimEnd(sp);
                param.SetFilter("trader_account", content);
            }
        }

        /// <summary>
        /// Starts empty; callers fill it before InitFilter runs.
        /// </summary>
        public List<string> FundAccounts = new List<string>();

    }
}
