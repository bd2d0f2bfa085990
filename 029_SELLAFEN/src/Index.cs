/*
 * Holds the descriptive data of one index contract: code, name, market, contract type, contract
 * multiplier and minimum price tick. Each is a plain get/set property over a private field, with
 * no validation or change notification.
 */
using System;

namespace SELLAFEN
{
    public class Index
    {
        /// <summary>
        /// The string fields stay null until assigned.
        /// </summary>
        private string _IndexCode;
        private string _IndexName;
        private string _MarketCode;
        private string _ContractType;
        /// <summary>
        /// Defaults to 0 until set, and nothing here checks that it is positive.
        /// </summary>
        private int _Multiplier;
        /// <summary>
        /// Defaults to 0.0 until set. Because it is a double, comparing computed prices against
        /// multiples of it needs a tolerance such as SELLAFENConstant.EPSILON_VALUE.
        /// </summary>
        private double _PriceTick;

        /// <summary>
        /// 指数代码
        /// </summary>
        public string IndexCode
        {
            get { return _IndexCode; }
            set { _IndexCode = value; }
        }
        /// <summary>
        /// 指数名称
        /// </summary>
        public string IndexName
        {
            get { return _IndexName; }
            set { _IndexName = value; }
        }
        /// <summary>
        /// 存放市场代码
        /// </summary>
        public string MarketCode
        {
            get { return _MarketCode; }
            set { _MarketCode = value; }
        }
        /// <summary>
        /// 指数合约品种
        /// </summary>
        public string ContractType
        {
            get { return _ContractType; }
            set { _ContractType = value; }
        }
        /// <summary>
        /// 指数合约乘数
        /// </summary>
        public int Multiplier
        {
            get { return _Multiplier; }
            set { _Multiplier = value; }
        }
        /// <summary>
        /// 最小变动单位
        /// </summary>
        public double PriceTick
        {
            get { return _PriceTick; }
            set { _PriceTick = value; }
        }
    }
}
