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
        // Names other callers use; a name that means an existing value shares it.
        DOWN = Down,
        EMPTY = None,
        UP = Up,
    }
}
