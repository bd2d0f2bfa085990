/*
 * Carries one result of a covered-stock available quantity query: exchange type, stock code, name,
 * type and the quantity available for covering. Unlike the other responses, it does not derive
 * from Response, so it has no ErrorInfo or HasError. Each property reads and writes its own
 * private field.
 */
using System;

namespace SELLAFEN
{
    public class StockCoveredAvalibleAmountQueryResponse
    {
        /// <summary>
        /// 交易所类型
        /// </summary>
        private String _exchangeType;
        /// <summary>
        /// 股票代码
        /// </summary>
        private String _stockCode;
        /// <summary>
        /// 股票名称
        /// </summary>
        private String _stockName;
        /// <summary>
        /// 股票类型
        /// </summary>
        private String _stockType;
        /// <summary>
        /// 可用备兑数量
        /// </summary>
        private int _enableAmount;

        /// <summary>
        /// 构造器
        /// </summary> 
        public StockCoveredAvalibleAmountQueryResponse()
        {
        }

        public String ExchangeType
        {
            get { return _exchangeType; }
            set { _exchangeType = value; }
        }

        public String StockCode
        {
            get { return _stockCode; }
            set { _stockCode = value; }
        }

        public String StockName
        {
            get { return _stockName; }
            set { _stockName = value; }
        }

        public String StockType
        {
            get { return _stockType; }
            set { _stockType = value; }
        }

        /// <summary>
        /// Stays 0 until set, so a zero here cannot tell an unset result apart from one with
        /// nothing available.
        /// </summary>
        public int EnableAmount
        {
            get { return _enableAmount; }
            set { _enableAmount = value; }
        }

    }
}
