/*
 * Defines two system-notice subscriptions that differ only in topic name and fixed issue type,
 * 10005 and 10006. Both filter on init_date, using InitDate rendered as decimal text.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 初始化通知(改为订阅无效）
    /// </summary>
    public class Sub10005 : ISubscriber
    {
        /// <summary>
        /// 交易类型，固定为10005订阅
        /// </summary>
        public int IssueType { get { return 10005; } }
        /// <summary>
        /// 业务时间
        /// </summary>
        public int InitDate { get; set; }

        #region ISubscriber 成员

        public string TopicName()
        {
            return "ims.system.initdate";
        }

        public void InitFilter(IMC2SubscribeParameter param)
        {
            // InitDate is an int, so an unset value sends "0" and no leading zeros are kept.
            param.SetFilter("init_date", InitDate.ToString());
        }

        #endregion
    }
    /// <summary>
    /// 日切通知
    /// </summary>
    public class Sub10006 : ISubscriber
    {
        /// <summary>
        /// 交易类型，固定为10006订阅
        /// </summary>
        public int IssueType { get { return 10006; } }
        /// <summary>
        /// 业务时间
        /// </summary>
        public int InitDate { get; set; }

        #region ISubscriber 成员

        public string TopicName()
        {
            return "ims.system.initdate_switch";
        }

        public void InitFilter(IMC2SubscribeParameter param)
        {
            // Uses the same filter as Sub10005; only the topic differs.
            param.SetFilter("init_date", InitDate.ToString());
        }

        #endregion
    }
}
