/*
 * Character-valued; casting a member to char gives its one-digit code.
 */
namespace Prironor.DataModel.Common
{
    public enum CalcDataType
    {
        Push = '0',
        Query = '1',
        Cache = '2',
    }
}
