/*
 * Caches user-defined combination contracts by CombCode and by LocalID, and maps each leg contract
 * to the market-data objects of the combinations that contain it. Adding builds a market-data
 * object, registers the model in both dictionaries, lets the object take the model's data, and
 * then appends it to the list of every leg. Deleting removes the registrations and takes the
 * object out of each leg list. Only the leg map is guarded by a lock.
 */
using System.Collections.Generic;
using Prironor.DataModel.Common;
using System;
using Prironor.DataModel.UserComb;

namespace Prironor.Business.Core.Services.Detail
{
    /// <summary>
    /// 保存用户自定义组合合约数据到缓存
    /// </summary>
    public class UserCombContractCache
    {
        Dictionary<string, List<UserCombContractMarketData>> combMddict;
        Dictionary<string, UserCombContractModel> combContractDict;
        Dictionary<long, UserCombContractModel> localIDCombDict;

        public UserCombContractCache()
        {
            combMddict = new Dictionary<string, List<UserCombContractMarketData>>();
            combContractDict = new Dictionary<string, UserCombContractModel>();
            localIDCombDict = new Dictionary<long, UserCombContractModel>();
        }

        /// <summary>
        /// Returns null when the CombCode is already cached. LocalID is not checked here, so a
        /// duplicate LocalID only shows up in AddCombMarketData.
        /// </summary>
        public UserCombContractMarketData AddUserCombContract(UserCombContractModel userComb, bool bCheckFormulaValidity)
        {
            if (combContractDict.ContainsKey(userComb.CombCode))
                return null;

            return (this.CreateCombMarketData(userComb, bCheckFormulaValidity));
        }

        /// <summary>
        /// 创建新组合合约
        /// </summary>
        /// <param name="userComb"></param>
        /// <returns></returns>
        UserCombContractMarketData CreateCombMarketData(UserCombContractModel userComb,bool bCheckFormulaValidity)
        {
            UserCombContractMarketData combMd = new UserCombContractMarketData();
            this.AddCombMarketData(combMd, userComb, bCheckFormulaValidity);
            return combMd;
        }

        public void AddCombMarketData(UserCombContractMarketData combMd, UserCombContractModel userComb, bool bCheckFormulaValidity)
        {
            //保存到缓存列表
            combContractDict.Add(userComb.CombCode, userComb);
            localIDCombDict.Add(userComb.LocalID, userComb);
            combMd.UserCombContractUpdated(userComb,bCheckFormulaValidity);

            lock(combMddict)
            {
                //更新合约和行情合约映射关系
                foreach (UserCombLegModel leg in userComb.GetUserCombLegList())
                {
                    List<UserCombContractMarketData> l = null;
                    // Example: legs on contracts A and B give combMddict[A] and combMddict[B] an
                    // entry each for combMd; a contract listed in two legs gets combMd twice.
                    if (!combMddict.ContainsKey(leg.Contract))
                    {
                        l = new List<UserCombContractMarketData>();
                        combMddict[leg.Contract] = l;
                    }
                    else
                    {
                        l = combMddict[leg.Contract];
                    }
                    l.Add(combMd);
                }
            }

            
        }

        public bool DeleteUserCombContract(string userCombName)
        {
            if (!combContractDict.ContainsKey(userCombName))
                return false;

            UserCombContractModel userComb = combContractDict[userCombName];
            combContractDict.Remove(userCombName);
            localIDCombDict.Remove(userComb.LocalID);

            //清空行情映射
            this.RemoveCombMarketData(userComb);

            return true;
        }

        void RemoveCombMarketData(UserCombContractModel userComb)
        {
            lock(combMddict)
            {
                foreach (UserCombLegModel leg in userComb.GetUserCombLegList())
                {
                    // Relies on AddCombMarketData having created a list for every leg contract,
                    // since the indexer throws KeyNotFoundException otherwise. For each leg, only
                    // the first entry whose Code equals CombCode is removed, and emptied lists
                    // stay in the map.
                    List<UserCombContractMarketData> l = combMddict[leg.Contract];
                    for (int i = 0; i < l.Count; i++)
                    {
                        if (l[i].Code.CompareTo(userComb.CombCode) == 0)
                        {
                            l.RemoveAt(i);
                            break;
                        }
                    }
                }
            }

            

        }

        public UserCombContractModel GetUserCombContract(string name)
        {
            if (!combContractDict.ContainsKey(name))
                return null;

            return combContractDict[name];
        }
        public UserCombContractModel GetUserCombContract(long localID)
        {
            if (!localIDCombDict.ContainsKey(localID))
                return null;

            return localIDCombDict[localID];
        }

        public List<UserCombContractModel> GetUserCombContractList()
        {
			// Returns a new list, so callers can change it without touching the cache.
			return new List<UserCombContractModel>(this.combContractDict.Values);
        }
    }
}
