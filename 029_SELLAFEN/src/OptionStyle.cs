namespace SELLAFEN
{
    /// <summary>
    /// No Description attributes.
    /// </summary>
    public enum OptionStyle
    {
        EUROPEAN,
        AMERICAN,
        // Names other SELLAFEN parts use for these values.
        European = EUROPEAN,
        欧式 = EUROPEAN,
        E = EUROPEAN,
        American = AMERICAN,
        A = AMERICAN,
    }
}
