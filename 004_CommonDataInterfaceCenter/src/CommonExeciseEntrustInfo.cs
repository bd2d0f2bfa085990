/*
 * Carries one exercise order: two contract codes, an amount, the exchange and a reference, all
 * supplied through the constructor.
 */
namespace CommonDataInterfaceCenter
{
    public class CommonExeciseEntrustInfo
    {

        /// <summary>
        /// 合约编码
        /// </summary>
        public string FirstOptionCode
        {
            get;
            set;
        }

        /// <summary>
        /// 合约编码
        /// </summary>
        public string SecondOptionCode
        {
            get;
            set;
        }

        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount
        {
            get;
            set;
        }

        /// <summary>
        /// 委托参考
        /// </summary>
        public string EntrustReference
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType
        {
            get;
            set;
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="firstOptionCode"></param>
        /// <param name="secondOptionCode"></param>
        /// <param name="entrustAmount"></param>
        /// <param name="exchangeType"></param>
        /// <param name="entrustRefernece"></param>
        public CommonExeciseEntrustInfo(string firstOptionCode, string secondOptionCode, int entrustAmount, string exchangeType, string entrustRefernece)
        {
            // Copies the five arguments straight into the properties with no checks, and
            // entrustRefernece fills EntrustReference. Only this constructor is declared, so C#
            // gives no parameterless one, and every instance must be built with all five values. A
            // list of these instances is what sendExeciseEntrust takes.
            this.FirstOptionCode = firstOptionCode;
            this.SecondOptionCode = secondOptionCode;
            this.EntrustAmount = entrustAmount;
            this.ExchangeType = exchangeType;
            this.EntrustReference = entrustRefernece;
        }


    }
}
