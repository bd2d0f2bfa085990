/*
 * Values are the characters '0' and '1', so casting to char yields the code.
 */
namespace Prironor.DataModel.Common
{
    public enum BillFlag
    {
        NotConfirm = '0',
        Confirmed = '1',
    }
}
