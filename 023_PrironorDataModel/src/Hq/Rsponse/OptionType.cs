namespace Prironor.DataModel.Hq.Rsponse
{
    /// <summary>
    /// None is 0, for instruments that are neither call nor put.
    /// </summary>
    public enum OptionType
    {
        None = 0,

        Call = 1,

        Put = 2,
        // Names other callers use; a name that means an existing value shares it.
        CALL = Call,
        optionCall = Call,
        OptionType_CALL = Call,
        OptionType_PUT = Put,
        PUT = Put,
        未知 = None,
    }
}
