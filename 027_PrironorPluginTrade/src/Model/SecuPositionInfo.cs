using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// Stock position row: an option position row keyed by exchange, code and account (direction
    /// and hedge are not part of a stock hold).
    /// </summary>
    public class SecuPositionInfo : OptionPositionInfo
    {
        public SecuPositionInfo(RspQryHold hold) : base(hold)
        {
            PositionKey = hold.GetSecuHoldKey();
        }

        public new string PositionKey { get; }
    }
}
