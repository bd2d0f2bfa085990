namespace SELLAFEN
{
    /// <summary>
    /// No Description attributes.
    /// </summary>
    public enum OptionStyle
    {
        EUROPEAN,
        AMERICAN
    }
}
