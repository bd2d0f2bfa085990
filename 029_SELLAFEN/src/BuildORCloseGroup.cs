namespace SELLAFEN
{
    /// <summary>
    /// No Description attributes; Normal is 0, Build is 1 and Close is 2.
    /// </summary>
    public enum BuildORCloseGroup
    {
        Normal,
        Build,
        Close,
        // Names other SELLAFEN parts use for these values.
        None = Normal,
        BUILDGROUP = Build,
    }
}
