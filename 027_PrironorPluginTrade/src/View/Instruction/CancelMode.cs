/*
 * Two ways an instruction can be cancelled: Cancel or Reject.
 */
namespace Prironor.Plugin.Trade.View.Instruction
{
    public enum CancelMode
    {
        Cancel,//作废
        Reject//退回
    }
}
