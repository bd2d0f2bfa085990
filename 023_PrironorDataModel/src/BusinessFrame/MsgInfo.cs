namespace Prironor.DataModel.BusinessFrame
{
    /// <summary>
    /// 调用功能IMsgWork的Working返回结果。
    /// 通过IEventAggregator.Publish发送返回结果
    /// </summary>
    public class MsgInfo<T> : IRequest
    {
        /// <summary>
        /// 通过业务框架请求时的请求id
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 返回结果数据对象
        /// </summary>
        public T DataObj;

        /// <summary>
        /// RequestID stays 0 here. MsgUnit.Push sets it to the originating request's ID after
        /// construction.
        /// </summary>
        public MsgInfo(T obj)
        {
            DataObj = obj;
        }
    }


}
