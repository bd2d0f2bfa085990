namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Exchange trading phases coded as characters '0' to '7', with 'X' for unknown.
    /// </summary>
    public enum ExchStatus
    {
        Disconnected = '0',
        PreOpen = '1',
        CollectiveQuoting = '2',
        BidEquilibrium = '3',
        BidMatch = '4',
        Trading = '5',
        SuspendTrade = '6',
        Close = '7',
        UnKnow = 'X',
    }
}
