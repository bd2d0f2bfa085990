namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// One row of the fund-transfer query (the callback type of ClientTradeApi.ReqQryFundTrans;
    /// no caller reads a field of it yet).
    /// </summary>
    public class RspQryFundTransField
    {
    }
}
