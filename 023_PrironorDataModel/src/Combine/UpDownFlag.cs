namespace Prironor.DataModel.Combine
{
    /// <summary>
    /// None is 0, the value an unassigned field holds.
    /// </summary>
    public enum UpDownFlag
    {
        None = 0,
        Up = 1,
        Down = 2,
    }
}
