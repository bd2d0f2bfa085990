namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Connected is 2 and no member is 1, so do not treat this as a bool.
    /// </summary>
    public enum ApiStatus
    {
        Disconnected = 0,
        Connected = 2,
        // Names other callers use; a name that means an existing value shares it.
        CONNECT = Connected,
        Disconnect = Disconnected,
        DisConnect = Disconnected,
        DisConnected = Disconnected,
        Failed = Disconnected,
        Logined = Connected,
        Offline = Disconnected,
        Online = Connected,
        Quoting = 5,
        Success = Connected,
    }
}
