/*
 * Bundles one connection's status: the user, an untyped api object, the system function, the
 * interface state, an error number and a message.
 */
namespace Prironor.DataModel.Common
{
    public class ConnectStatus
    {
        public UserBase User;

        public object api;

        /// <summary>
        /// 系统功能
        /// </summary>
        public ConstDefine.SystemEffect SysEffect;

        /// <summary>
        /// 接口的状态
        /// </summary>
        public ApiStatus ApiStatus;

        public int ErrorNo;

        public string Message;
    }
}
