namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Implicit values from 0: StatusInit is 0 and StatusLogining is 5.
    /// </summary>
    public enum UserStatus
    {
        StatusInit,
        StatusLogined,
        StatusError,
        StatusOnline,
        StatusDisconned,
        StatusLogining
    }
}
