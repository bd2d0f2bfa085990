/*
 * Maps an instrument code to a contract type by checking whether it contains one of three index
 * codes held in public static fields. Returns null when none matches.
 */
using System;
using System.Linq;

namespace SELLAFEN.Common
{
    public class FutureIndexTypeConvert
    {
        public static String 上证50 = "000016";
        public static String 中证500 = "000905";
        public static String 沪深300 = "000300";

        public static ContractTypeQueryResponse GetContractTypeQueryResponse(String code)
        {
            // The tests run in order 上证50, 沪深300, 中证500, so the first contained code wins. A null
            // code throws when Contains is called on it.
            if (code.Contains(上证50))
            {
                return new ContractTypeQueryResponse() { ContractType = "Item0202", ContractTypeName = "50ETF期权 " };
            }
            else if (code.Contains(沪深300))
            {
                return new ContractTypeQueryResponse() { ContractType = "Item0102", ContractTypeName = "股指期货(沪深300)" };
            }
            else if (code.Contains(中证500))
            {
                return new ContractTypeQueryResponse() { ContractType = "Item0103", ContractTypeName = "股指期货(中证500) " };
            }
            else
                return null;
        }
    }
}
