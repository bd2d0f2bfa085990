namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// A price edited in an order row: NewValue is the new price; a handler that takes care of the
    /// change sets Handled.
    /// </summary>
    public class EntrustPriceChangedArgs
    {
        public EntrustPriceChangedArgs(double newValue)
        {
            NewValue = newValue;
        }

        public double NewValue { get; }
        public bool Handled { get; set; }
    }
}
