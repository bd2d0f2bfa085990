/*
 * Holds a native trade-calculation handle, created through Module1 when an instance is
 * constructed.
 */
namespace CCalcMgrBridge
{
    public class CSTradeCalc
    {
        unsafe W.Vk* bridge = null;
        unsafe W.V5* d_pMargin = null;
        bool d_reloadTradingSessions = false;

        public unsafe CSTradeCalc()
        {
            bridge = Module1.CreateTradeCalc();
        }

    }
}
