/*
 * Wraps a native subscription-parameter object. Each setter records the value in a managed field
 * and also pushes it to the native object. Getters return the managed copy, except FilterCount and
 * the filter lookups, which query the native object. A wrapper built around an existing native
 * object therefore reports null, false or 0 from those getters until the values are set through
 * it. Subscribers hand the native object to the subscribe call through Suber.
 */
namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// 订阅参数
    /// </summary>
    public class MC2SubscribeParameter : IMC2SubscribeParameter
    {
        internal hundsun.mcapi.CT2SubscribeParamInterface mgrSubscribeParam;
        

        public hundsun.mcapi.CT2SubscribeParamInterface Suber
        {
            get { return this.mgrSubscribeParam; }
        }

        /// <summary>
        /// Public field backing TopicName. Writing it directly bypasses the native object, so only
        /// the property keeps the two in step.
        /// </summary>
        public string topicName;
        /// <summary>
        /// 订阅主题名称
        /// </summary>
        public string TopicName
        {
            get { return topicName; }
            set
            {
                topicName = value;

                this.mgrSubscribeParam.SetTopicName(value);
            }
        }

        bool fromNow;
        /// <summary>
        /// 是否从最新的主题开始接收数据
        /// </summary>
        public bool FromNow
        {
            get { return fromNow; }
            set
            {
                fromNow = value;
                this.mgrSubscribeParam.SetFromNow(value);
            }

        }

        bool replace = false;
        /// <summary>
        /// 是否替换上次订阅
        /// </summary>
        public bool Replace
        {
            get { return replace; }
            set
            {
                replace = value;
                this.mgrSubscribeParam.SetReplace(value);
            }

        }

        int sendInterval = 0;
        /// <summary>
        /// 适用于消息订阅推送
        /// 最小间隔
        /// 如果主题有数据推送，该订阅最少相隔间隔
        /// </summary>
        public int SendInterval
        {
            get { return sendInterval; }
            set
            {
                sendInterval = value;
                this.mgrSubscribeParam.SetSendInterval(value);
            }

        }

        /// <summary>
        /// 订阅过滤条件个数
        /// </summary>
        public int FilterCount
        {
            // Reads the count from the native object, so filters added with SetFilter are included
            // even though no managed copy of them is kept.
            get { return this.mgrSubscribeParam.GetFilterCount(); }
        }

        byte[] appData;
        /// <summary>
        /// 附加数据(拓展数据)
        /// </summary> 
        public byte[] AppendData
        {
            get { return appData; }
            set
            {
                appData = value;
                this.mgrSubscribeParam.SetAppDataEx(value);
            }
        }

        public MC2SubscribeParameter()
        {
            this.mgrSubscribeParam = new hundsun.mcapi.CT2SubscribeParamInterface();
        }

        /// <summary>
        /// Adopts the given native object, and Dispose will dispose it as well.
        /// </summary>
        public MC2SubscribeParameter(hundsun.mcapi.CT2SubscribeParamInterface sub)
        {
            this.mgrSubscribeParam = sub;
        }

        /// <summary>
        /// Disposes the native object and nulls it. After that, any property setter or filter call
        /// throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            if (this.mgrSubscribeParam != null)
            {
                this.mgrSubscribeParam.Dispose();
                this.mgrSubscribeParam = null;
            }
        }

        /// <summary>
        /// Filters are stored only in the native object. The index and name lookups below read them
        /// back from there.
        /// </summary>
        public void SetFilter(string filterName, string filterValue)
        {
            this.mgrSubscribeParam.SetFilter(filterName, filterValue);
        }

        public string GetFilterName(int index)
        {
            return this.mgrSubscribeParam.GetFilterNameByIndex(index);
        }

        public string GetFilterValue(int index)
        {
            return this.mgrSubscribeParam.GetFilterValueByIndex(index);
        }

        public string GetFilterValue(string fieldName)
        {
            return this.mgrSubscribeParam.GetFilterValue(fieldName);
        }

        /// <summary>
        /// Forwards to the native SetReturnFiled method.
        /// </summary>
        public void SetReturnField(string fieldName)
        {
            this.mgrSubscribeParam.SetReturnFiled(fieldName);
        }


    }
}
