namespace Prironor.Api.Ufx.T2Conn
{
    /// <summary>
    /// 连接状态
    /// </summary>
    public enum ConnectionStatus
    {
        /// <summary>
        /// 断开
        /// </summary>
        Disconnected = 0x00000000,

        /// <summary>
        /// 连接中
        /// </summary>
        Connecting = 0x00000001,

        /// <summary>
        /// 已连接
        /// </summary>
        Connected = 0x00000002,

        /// <summary>
        /// 安全连接中
        /// </summary>
        SafeConnecting = 0x00000004,

        /// <summary>
        /// 安全已连接
        /// </summary>
        SafeConnected = 0x00000008,

        /// <summary>
        /// 注册中
        /// </summary>
        Registering = 0x00000010,

        /// <summary>
        /// 已注册
        /// </summary>
        Registered = 0x00000020,

        /// <summary>
        /// 已拒绝
        /// </summary>
        Rejected = 0x00000040,

        /// <summary>
        /// 无效
        /// </summary>
        None = 0x00000080
    }
}
