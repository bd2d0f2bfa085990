namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Char codes: '0' marks a normal order and '1' a swap order.
    /// </summary>
    public enum SwapOrderFlag
    {
        SOF_Normal = '0',
        SOF_Swap = '1',
    }
}
