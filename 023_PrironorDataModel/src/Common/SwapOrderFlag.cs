namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Char codes: '0' marks a normal order and '1' a swap order.
    /// </summary>
    public enum SwapOrderFlag
    {
        SOF_Normal = '0',
        SOF_Swap = '1',
        // Names other callers use; a name that means an existing value shares it.
        Normal = SOF_Normal,
        SWAP_ORDER_False = SOF_Normal,
        SWAP_ORDER_True = SOF_Swap,
        SwapOrder = SOF_Swap,
    }
}
