/*
 * Order states coded as characters, not in workflow order: Reporting is 'C' while Reported is '2',
 * so compare members, not values.
 */
namespace Prironor.DataModel.Common
{
    public enum EntrustStatus
    {
        Pending = '0',
        Sending = '1',
        Reported = '2',
        Reporting = 'C',
        CancelPending = '3',
        PartFilledCancelPending = '4',
        PartFilledAndCancelled = '5',
        Cancelled = '6',
        PartFilled = '7',
        Filled = '8',
        Rejected = '9',
        CancelRejected = 'D',
        Changing = 'S',
        PartFilledChanging = 'T',
    }
}
