namespace Prironor.DataModel.Common
{

    /// <summary>
    /// Char codes: front registration is '0' and direct subscription is '1'.
    /// </summary>
    public enum RegisterType
    {
        /// <summary>
        /// 前置注册
        /// </summary>
        RegisterFront = '0',
        /// <summary>
        /// 直连订阅
        /// </summary>
        RegisterFens = '1',
        // Names other callers use; a name that means an existing value shares it.
        FENS = RegisterFens,
        FensServer = RegisterFens,
    }
}
