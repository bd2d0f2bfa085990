/*
 * Builds lookups over contract query results. Futures contract codes are grouped by contract type,
 * and the resulting dictionary is what GetTypeFromCode searches for the type whose list holds a
 * code's underlying contract code. A four-character trade status is split into single characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELLAFEN
{
    public class OptionHelper
    {
        public static Dictionary<string, List<string>> GetUnderlyingTypeDict(List<ContractCodeQueryResponse> ContractCodes)
        {
            Dictionary<string, List<string>> underlyingTypeDict = new Dictionary<string, List<string>>();
            foreach (ContractCodeQueryResponse code in ContractCodes.Where(c => c.ProductClass == ProductClassType.Futures).ToList())
            {
                // The first code of a type creates its list, and later codes are added only if
                // they are new, so each list holds distinct codes in first-seen order; types A, A,
                // B with codes X, X, Y give {A:[X], B:[Y]}.
                if (!underlyingTypeDict.ContainsKey(code.ContractType))
                {
                    List<string> codeList = new List<string>();
                    codeList.Add(code.ContractCode);
                    underlyingTypeDict.Add(code.ContractType, codeList);
                }
                else
                {
                    if (!underlyingTypeDict[code.ContractType].Contains(code.ContractCode))
                    {
                        underlyingTypeDict[code.ContractType].Add(code.ContractCode);
                    }
                }
            }
            return underlyingTypeDict;
        }

        public static string GetTypeFromCode(ContractCodeQueryResponse code, Dictionary<string, List<string>> UnderlyingTypeDict)
        {
            // If no list holds the underlying code, FirstOrDefault yields a default pair whose Key
            // is null, so null is returned rather than an exception.
            return UnderlyingTypeDict.Where(q => q.Value.Contains(code.UnderlyingContractCode)).FirstOrDefault().Key;
        }

        public static List<string> GetOptionTradeStatus(string tradeStatus)
        {
            List<string> results = new List<string>();
            // Null or any length but four gives an empty list; "1010" gives ["1","0","1","0"].
            if (tradeStatus == null || tradeStatus.Length != 4)
            {
                return results;
            }
            if (!string.IsNullOrWhiteSpace(tradeStatus))
            {
                results.Add(tradeStatus.Substring(0, 1));
                results.Add(tradeStatus.Substring(1, 1));
                results.Add(tradeStatus.Substring(2, 1));
                results.Add(tradeStatus.Substring(3, 1));
            }
            return results;
        }

        public static List<string> GetOptionContractCodeType(List<ContractCodeQueryResponse> ContractCodes)
        {
            List<string> typeList = new List<string>();
            foreach (ContractCodeQueryResponse code in ContractCodes.Where(c => c.ProductClass == ProductClassType.Option).ToList())
            {

            }
            return typeList;
        }
    }
}
