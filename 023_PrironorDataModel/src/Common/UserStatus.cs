/*
 * Login and connection states with implicit values 0 to 5 from StatusInit to StatusLogining, plus
 * DataInited at 7; every other member is an alias of one of these.
 */
namespace Prironor.DataModel.Common
{
    public enum UserStatus
    {
        StatusInit,
        StatusLogined,
        StatusError,
        StatusOnline,
        StatusDisconned,
        StatusLogining,
        // Names other callers use; a name that means an existing value shares it.
        CONFIRM = DataInited,
        ConnectSuccess = StatusOnline,
        /// <summary>
        /// Value 6 has no name, so (UserStatus)6 prints as "6".
        /// </summary>
        DataInited = 7,
        Disconnected = StatusDisconned,
        Disconnection = StatusDisconned,
        Line = StatusOnline,
        Login = StatusLogined,
        LOGIN_FAIL = StatusError,
        LOGIN_SUCCESS = StatusLogined,
        Logined = StatusLogined,
        LoginFail = StatusError,
        LoginFailed = StatusError,
        Logining = StatusLogining,
        LoginSuccess = StatusLogined,
        LoginSucess = StatusLogined,
        Logoned = StatusLogined,
        Logoning = StatusLogining,
        LogonSuccess = StatusLogined,
        NameOrPasswordError = StatusError,
        NoLogin = StatusInit,
        Normal = DataInited,
        OffLine = StatusDisconned,
        ReConnectFailed = StatusError,
        SUCCEED = StatusLogined,
        Un_Login = StatusInit,
    }
}
