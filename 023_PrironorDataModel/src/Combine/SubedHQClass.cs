/*
 * Pairs an exchange code with an integer flag.
 */
namespace Prironor.DataModel.Combine
{
    public class SubedHQClass
    {
        public int Flag;                                //标识
        public string ExchangeType;     //交易所代码
    }
}
