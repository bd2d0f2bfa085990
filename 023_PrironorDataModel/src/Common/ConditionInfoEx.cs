/*
 * Builds a condition's user key from FundAccount alone; a null account formats as an empty string.
 */
namespace Prironor.DataModel.Common
{
    public static class ConditionInfoEx
    {
        public static string GetUserKey(this ConditionInfo info)
        {
            return string.Format("{0}", info.FundAccount);
        }
    }
}
