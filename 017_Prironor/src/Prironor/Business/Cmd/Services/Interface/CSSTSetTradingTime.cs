/*
 * Holds a begin and an end time as two unchecked public ints.
 */
namespace Prironor.Business.Cmd.Services.Interface
{
    public class CSSTSetTradingTime
    {
        public int BeginTime;
        public int EndTime;
    }
}
