namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Connected is 2 and no member is 1, so do not treat this as a bool.
    /// </summary>
    public enum ApiStatus
    {
        Disconnected = 0,
        Connected = 2,
    }
}
