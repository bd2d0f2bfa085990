namespace Prironor.DataModel.BusinessFrame
{
    /// <summary>
    /// 业务接口
    /// </summary>
    public interface IMsgWork
    {
        /// <summary>
        /// The dispatcher reads IsOk on the unit after Init, not the bool returned by Init.
        /// </summary>
        string SubID { get; }

        /// <summary>
        /// 根据消息标识和请求标识请求数据
        /// </summary>
        /// <param name="ru"></param>
        /// <returns></returns>
        bool Init(MsgUnit ru);

        /// <summary>
        /// 数据都已经准备好，发消息通知业务核心处理
        /// </summary>
        /// <param name="ru"></param>
        void Ready(MsgUnit ru);
    }
}
