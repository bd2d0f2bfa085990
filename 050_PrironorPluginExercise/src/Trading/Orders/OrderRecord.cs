/*
 * Holds one order's fields as a plain data object that only stores values.
 */
namespace Trading.Orders
{
    internal class OrderRecord
    {
        /// <summary>
        /// Private, so it is read and written solely through GetContractCode and SetContractCode.
        /// </summary>
        private string contractCode;

        public string ExchangeType { get; set; }

        public string UnderlyingInstrID { get; set; }

        public double Amount { get; set; }

        public double NewAmount { get; set; }

        public string GetContractCode()
        {
            return contractCode;
        }

        public void SetContractCode(string value)
        {
            contractCode = value;
        }

        public string AccountID { get; set; }

        public char LockType { get; set; }
    }
}
