/*
 * Keeps exercise serial records from expiry queries for each account user, keyed by broker order
 * ID. SetExpireSerial resolves the record's account to a UserBase through ClientService. It then
 * creates that user's inner map, adds a new record, or copies the changing fields onto the record
 * already stored. GetExpireSerial reads one user's records back as a list.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace Prironor.Business.Core.Services.Detail
{
    /// <summary> 权利仓行权管理 </summary>
    internal class ExerciseMgr
    {
        private ConcurrentDictionary<UserBase, ConcurrentDictionary<string, RspExpireSerialQry>> expireSerialDict;
        public ExerciseMgr()
        {
            expireSerialDict = new ConcurrentDictionary<UserBase, ConcurrentDictionary<string, RspExpireSerialQry>>();
        }
        public void SetExpireSerial(RspExpireSerialQry expireSerial)
        {
            var data = ClientService.GetInstance().GetUserBaseByStrAcount(expireSerial.AccountID, "", '\0');
            // Records whose account ClientService cannot resolve to a user are dropped.
            if (data != null)
            {
                ConcurrentDictionary<string, RspExpireSerialQry> currentDict;
                if (expireSerialDict.TryGetValue(data, out currentDict))
                {
                    RspExpireSerialQry item;
                    if (currentDict.TryGetValue(expireSerial.BrokerOrderID, out item))
                    {
                        item.ErrorMsg = expireSerial.ErrorMsg;
                        item.BrokerOrderID = expireSerial.BrokerOrderID;
                        item.ExerciseOrderSysID = expireSerial.ExerciseOrderSysID;
                        item.OrderStatus = expireSerial.OrderStatus;
                        item.FrozenMargin = expireSerial.FrozenMargin;
                        item.FrozenCommission = expireSerial.FrozenCommission;
                    }
                    else
                    {
                        currentDict.TryAdd(expireSerial.BrokerOrderID, expireSerial);
                    }
                }
                else
                {
                    currentDict = new ConcurrentDictionary<string, RspExpireSerialQry>();
                    currentDict.TryAdd(expireSerial.BrokerOrderID, expireSerial);
                    expireSerialDict.TryAdd(data, currentDict);
                }
            }
        }
        public List<RspExpireSerialQry> GetExpireSerial(UserBase fundAccount)
        {
            ConcurrentDictionary<string, RspExpireSerialQry> currentDict;
            if (expireSerialDict.TryGetValue(fundAccount, out currentDict))
            {
                // Returns a snapshot list. An unknown user gets an empty list, never null.
                return currentDict.Values.ToList();
            }
            return new List<RspExpireSerialQry>();
        }
    }
}
