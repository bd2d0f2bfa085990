namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 连接信息
    /// </summary>
    public class ConnectInfo
    {
        /// <summary>
        /// Uses public fields, not properties, so tools that bind to properties only will not see
        /// these members.
        /// </summary>
        public ConnectInfo() { }

        /// <summary>
        /// KEY
        /// </summary>
        public string Key;
        /// <summary>
        /// 服务端名字
        /// </summary>
        public string Name;
        /// <summary>
        /// 连接地址
        /// </summary>
        public string IP;

        /// <summary>
        /// 业务类型
        /// </summary>
        public BusiType BusiType;

        /// <summary>
        /// 接口状态
        /// </summary>
        public ApiStatus Status;
    }
}
