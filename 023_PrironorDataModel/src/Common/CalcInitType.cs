/*
 * Character-valued like CalcDataType: Complete is '0', Market is '1'.
 */
namespace Prironor.DataModel.Common
{
    public enum CalcInitType
    {
        Complete = '0',
        Market = '1',
    }
}
