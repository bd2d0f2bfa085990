/*
 * Numeric event identifiers start at 1, so the value 0 matches no member.
 */
namespace SELLAFEN.CalculateModule
{
    public enum OptionManagerEventNo
    {
        EVENTNO_OPTIONMANAGER_SNAPSHOT = 1,
        EVENTNO_OPTIONMANAGER_HOLD = 2,
    }
}
