/*
 * Carries one order's instruction number, session, reference and volume to pre-freeze against an
 * instruction.
 */
namespace Prironor.Business.Core.Services
{
    public class CalcInstructOrderFrozen
    {
        public string InstructNo;
        public int OrderVolume;               // 委托数量 - 撤单数量
        public string OrderRef;
        public int SessionID;
    }
}
