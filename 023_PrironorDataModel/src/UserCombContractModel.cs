/*
 * Describes a user-defined combination contract: ids, its code, spread and batch settings, and its
 * legs. Legs live in legsDict, keyed by contract and direction. AddUserCombLeg and
 * GetUserCombLegList both lock the dictionary, so writes and snapshots made through them do not
 * overlap; direct use of the public field takes no lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.DataModel.Common
{
    public class UserCombContractModel
    {
        public UserCombContractModel()
        {
            LocalID = 0;
            ServerID = 0;
            // New instances get ExchangeType "UserComb" and zero local and server ids.
            ExchangeType = "UserComb";
            legsDict = new Dictionary<string, UserCombLegModel>();
        }
        public long LocalID { get; set; }
        public string CombStrategyNo { get; set; }
        public string CombProductNo { get; set; }
        public int ServerID { get; set; }
        public string ExchangeType { get; set; }
        public string CombName { get; set; }
        private string _combCode;
        public string CombCode
        {
            get
            {
                // An unset or empty code is built from ProductID followed by ExpireDate and then
                // kept, so "AB" and "01" give "AB01". Later changes to either part do not alter
                // the code unless CombCode is set to null or "" again.
                if (String.IsNullOrEmpty(_combCode))
                {
                    {
                        _combCode = ProductID + ExpireDate;
                    }
                }
                return _combCode;
            }
            set
            {
                _combCode = value;
            }
        }

        /// <summary>
        /// 产品代码
        /// </summary>
        public string ProductID { set; get; }

        /// <summary>
        /// 到期日
        /// </summary>
        public string ExpireDate { set; get; }

        /// <summary>
        /// 比例组合
        /// </summary>
        public Dictionary<string, UserCombLegModel> legsDict;

        /// <summary>
        /// 价差公式
        /// </summary>
        public string SpreadFormula { set; get; }

        /// <summary>
        /// 最小变动价位
        /// </summary>
        public double MinPriceStep { set; get; }

        /// <summary>
        /// 最小批量
        /// </summary>
        public double MinBatchNum { set; get; }

        /// <summary>
        /// 最大批量
        /// </summary>
        public double MaxBatchNum { set; get; }


        /// <summary>
        /// 主动腿市价量
        /// </summary>
        public double AggressiveBatchNum { set; get; }

        /// <summary>
        /// 主动腿是否改善
        /// </summary>
        public bool ImproveAggressiveLeg { set; get; }
        /// <summary>
        /// 执行改善腿的排序是否优先进行改善
        /// </summary>
        public bool ImproveActionOrder { set; get; }

        /// <summary>
        /// 是否拆分委托
        /// </summary>
        public bool IsSplitOrder { set; get; }

        /// <summary>
        /// 获取组合腿数组
        /// </summary>
        /// <returns></returns>
        public List<UserCombLegModel> GetUserCombLegList()
        {
            List<UserCombLegModel> combLegList = null;
            lock (legsDict)
            {
                // The list is a copy taken under the lock, so callers can iterate it while other
                // threads add legs.
                combLegList = legsDict.Values.ToList();
            }
            return combLegList;
        }

        /// <summary>
        /// 添加组合腿
        /// </summary>
        /// <param name="leg"></param>
        public void AddUserCombLeg(UserCombLegModel leg)
        {
            lock (legsDict)
            {
                // The key joins Contract and Direction with a dash, so contract "AB01" with
                // direction '1' gives "AB01-1". Adding a second leg with the same pair throws
                // ArgumentException.
                legsDict.Add(string.Format("{0}-{1}", leg.Contract, leg.Direction), leg);
            }
        }
    }

}
