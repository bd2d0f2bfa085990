/*
 * Three selection modes with implicit values 0, 1 and 2; Default is 0.
 */
namespace SELLAFEN.Common
{
    public enum SelectMode
    {
        Default,
        All,
        AfterDot
    }
}
