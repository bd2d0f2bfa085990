/*
 * Keeps in-memory indexes of conditional orders and of trade fills so they can be looked up by
 * whatever a trigger check has at hand. Each new condition goes into a master map by condition ID.
 * Stop orders are also filed by entrust code, by trigger time of day or by code type, according to
 * their condition type. Non-stop orders always go under entrust code. RemoveCondition clears the
 * ID from the master map and from every secondary index it could sit in, while the narrower Remove
 * methods touch one index only. The getters hand back the live inner dictionaries rather than
 * copies.
 */
using IUV.Common.Keys;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace Prironor.Plugin.Trade.TradeBusiness
{
    /// <summary>
    /// 条件单缓存容器
    /// </summary>
    internal class ConditionEventContext
    {
        /// <summary>
        /// 价格条件单容器
        /// </summary>
        ConcurrentDictionary<string, ConcurrentDictionary<string, ConditionInfo>> _priceCondition;

        /// <summary>
        /// 品种和合约ID对应的条件单容器
        /// </summary>
        ConcurrentDictionary<string, ConcurrentDictionary<string, ConditionInfo>> _codeTypeConditionDict;

        /// <summary>
        /// 时间条件单容器：eg:08:06:18
        /// </summary>
        ConcurrentDictionary<string, ConcurrentDictionary<string, ConditionInfo>> _timeCondition;
        /// <summary>
        /// Master map from condition ID to condition. AddCondition uses it to reject duplicates,
        /// and GetConditionByOrderRef and GetAllCondition read it.
        /// </summary>
        ConcurrentDictionary<string, ConditionInfo> _orRefCond;

        /// <summary>
        /// Fills are grouped first by entrust number, then by business ID, so a repeated fill
        /// overwrites the earlier one instead of being counted twice.
        /// </summary>
        ConcurrentDictionary<int, ConcurrentDictionary<string, RspQryBusiness>> _bussinessCache_EntrustNo;


        public ConditionEventContext()
        {
            _priceCondition = new ConcurrentDictionary<string, ConcurrentDictionary<string, ConditionInfo>>();
            _codeTypeConditionDict = new ConcurrentDictionary<string, ConcurrentDictionary<string, ConditionInfo>>();
            _timeCondition = new ConcurrentDictionary<string, ConcurrentDictionary<string, ConditionInfo>>();
            _orRefCond = new ConcurrentDictionary<string, ConditionInfo>();
            _bussinessCache_EntrustNo = new ConcurrentDictionary<int, ConcurrentDictionary<string, RspQryBusiness>>();
        }

        /// <summary>
        /// 新增条件单
        /// </summary>
        /// <param name="e"></param>
        public void AddCondition(ConditionInfo e)
        {
            if (e == null)
            {
                return;
            }
            // A duplicate ID is logged and dropped before any subscription or indexing happens, so
            // the first registration wins.
            if (_orRefCond.ContainsKey(e.ConditionID))
            {
                NLogger.LogBusiError("已存在记录：" + e.ConditionID, "");
                return;
            }
            // Requests a quote subscription for the condition's exchange type and entrust code
            // before the condition is filed. This runs for every accepted condition, whatever its
            // type.
            ClientService.GetInstance().ReqSubHq(e.ExchangeType, e.EntrustCode);
            _orRefCond[e.ConditionID] = e;

            // Only stop orders are split by condition type. A stop order of any other type stays
            // only in the master map.
            if (e.BookType == BooksType.Stop)
            {
                if (e.CDType == CoditionType.Price_cond)
                {
                    if (!_priceCondition.ContainsKey(e.EntrustCode))
                    {
                        _priceCondition[e.EntrustCode] = new ConcurrentDictionary<string, ConditionInfo>();
                    }
                    _priceCondition[e.EntrustCode][e.ConditionID] = e;
                }
                else if (e.CDType == CoditionType.Time_cond)
                {
                    // The key holds the time of day only, so a trigger at 08:06:18 on any date
                    // lands in bucket "08:06:18". GetTimeCondition must use the same format to
                    // find it.
                    string time = e.TriggerTime.ToString("HH:mm:ss");
                    if (!_timeCondition.ContainsKey(time))
                    {
                        _timeCondition[time] = new ConcurrentDictionary<string, ConditionInfo>();
                    }
                    _timeCondition[time][e.ConditionID] = e;
                }
                else if (e.CDType == CoditionType.CodeType_cond)
                {
                    // A code-type condition without a CodeType is kept only in the master map.
                    if (e.CodeType != null)
                    {
                        if (!_codeTypeConditionDict.ContainsKey(e.CodeType))
                        {
                            _codeTypeConditionDict[e.CodeType] = new ConcurrentDictionary<string, ConditionInfo>();
                        }
                        _codeTypeConditionDict[e.CodeType][e.ConditionID] = e;
                    }
                }
            }
            else
            {
                //非止损条件单
                if (!_priceCondition.ContainsKey(e.EntrustCode))
                {
                    // Every non-stop order goes into the price index, whatever its CDType.
                    _priceCondition[e.EntrustCode] = new ConcurrentDictionary<string, ConditionInfo>();
                }
                _priceCondition[e.EntrustCode][e.ConditionID] = e;
            }

        }

        /// <summary>
        /// 移除条件单
        /// </summary>
        /// <param name="e"></param>
        public void RemoveCondition(ConditionInfo e)
        {
            ConditionInfo info;
            // Removal does not look at the condition type. It tries every index the condition
            // could be in, and a miss in any of them has no effect.
            _orRefCond.TryRemove(e.ConditionID, out info);
            if (_priceCondition.ContainsKey(e.EntrustCode))
            {
                _priceCondition[e.EntrustCode].TryRemove(e.ConditionID, out info);
            }

            // The bucket key is rebuilt from the current TriggerTime with the same pattern used
            // when adding. It only finds the entry if TriggerTime is unchanged since then.
            string time = e.TriggerTime.ToString("HH:mm:ss");
            if (_timeCondition.ContainsKey(time))
            {
                _timeCondition[time].TryRemove(e.ConditionID, out info);
            }

            if (e.CodeType != null)
            {
                if (_codeTypeConditionDict.ContainsKey(e.CodeType))
                {
                    _codeTypeConditionDict[e.CodeType].TryRemove(e.ConditionID, out info);
                }
            }
        }

        /// <summary>
        /// 新增成交记录到内存容器中
        /// </summary>
        /// <param name="e"></param>
        public void AddBusiness(RspQryBusiness e)
        {
            if (!_bussinessCache_EntrustNo.ContainsKey(e.EntrustNo))
            {
                _bussinessCache_EntrustNo[e.EntrustNo] = new ConcurrentDictionary<string, RspQryBusiness>();
            }
            // The same business ID under one entrust number replaces the earlier record.
            _bussinessCache_EntrustNo[e.EntrustNo][e.BusinessId] = e;
        }

        /// <summary>
        /// 获取成交记录
        /// </summary>
        /// <param name="e"></param>
        public ConcurrentDictionary<string, RspQryBusiness> GetBusiness(int e)
        {
            if (_bussinessCache_EntrustNo.ContainsKey(e))
            {
                // This is the cached dictionary itself, so anything a caller changes in it changes
                // the cache.
                return _bussinessCache_EntrustNo[e];
            }
            // Null means no fill has been recorded for that entrust number.
            return null;
        }

        /// <summary>
        /// 获取条件单
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public ConditionInfo GetCondition(string e)
        {
            if (_orRefCond.ContainsKey(e))
            {
                return _orRefCond[e];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 根据委托编号====OrderRef====获取条件单信息
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public ConditionInfo GetConditionByOrderRef(string e)
        {
            // Scans every condition. If nothing matches, FirstOrDefault yields a default pair
            // whose Value is null, which the next check relies on. If several conditions share the
            // ref, enumeration order decides which one comes back.
            var firstPair = _orRefCond.FirstOrDefault(x => x.Value.ConditionOrderRef == e);
            if (firstPair.Value != null)
            {
                return firstPair.Value;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the price cond信息.
        /// </summary>
        /// <param name="e">委托代码</param>
        /// <returns></returns>
        public ConcurrentDictionary<string, ConditionInfo> GetPriceCondition(string e)
        {
            if (_priceCondition.ContainsKey(e))
            {
                return _priceCondition[e];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        ///获取时间条件单
        /// </summary>
        public ConcurrentDictionary<string, ConditionInfo> GetTimeCondition(DateTime e)
        {
            // Precision is to the second and the date is ignored: 08:06:18.900 on any day matches
            // bucket "08:06:18".
            string time = e.ToString("HH:mm:ss");
            if (_timeCondition.ContainsKey(time))
            {
                return _timeCondition[time];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        ///获取品种+合约类型条件单
        /// </summary>
        public ConcurrentDictionary<string, ConditionInfo> GetCodeTypeCondition(string e)
        {
            // A null code returns null here instead of reaching ContainsKey.
            if (e != null && _codeTypeConditionDict.ContainsKey(e))
            {
                return _codeTypeConditionDict[e];
            }
            {
                // This unlabelled block runs only when the if above did not return, so it acts as
                // the else branch.
                return null;
            }
        }

        /// <summary>
        /// 从条件单池中移除价格条件单
        /// </summary>
        /// <param name="e"></param>
        public void RemovePriceCondition(ConditionInfo e)
        {
            // This and the other narrow removals leave the master map untouched, so GetCondition
            // still finds the condition afterwards.
            if (e == null)
            {
                return;
            }
            if (_priceCondition.ContainsKey(e.EntrustCode))
            {
                ConditionInfo info;
                _priceCondition[e.EntrustCode].TryRemove(e.ConditionID, out info);
            }
        }

        /// <summary>
        /// 从条件单池中移除时间条件单
        /// </summary>
        /// <param name="e"></param>
        public void RemoveTimeCondition(ConditionInfo e)
        {
            if (e == null) return;
            string time = e.TriggerTime.ToString("HH:mm:ss");
            ConditionInfo info;
            if (_timeCondition.ContainsKey(time))
            {
                _timeCondition[time].TryRemove(e.ConditionID, out info);
            }
        }

        /// <summary>
        /// 从条件单池中品种+合约代码条件单
        /// </summary>
        /// <param name="e"></param>
        public void RemoveCodeTypeCondition(ConditionInfo e)
        {
            if (e == null)
            {
                return;
            }
            if (e.CodeType != null)
            {
                if (_codeTypeConditionDict.ContainsKey(e.CodeType))
                {
                    ConditionInfo info;
                    _codeTypeConditionDict[e.CodeType].TryRemove(e.ConditionID, out info);
                }
            }
        }

        /// <summary>
        /// 获取所有的条件单
        /// </summary>
        /// <returns></returns>
        public ConcurrentDictionary<string, ConditionInfo> GetAllCondition()
        {
            // Returns the master map itself, not a snapshot.
            return _orRefCond;
        }


        /// <summary>
        /// 清空数据
        /// </summary>
        public void Clear()
        {
            // Empties all five maps. Inner dictionaries that getters handed out earlier stay with
            // their callers but are no longer reachable from here.
            _orRefCond.Clear();
            _priceCondition.Clear();
            _timeCondition.Clear();
            _codeTypeConditionDict.Clear();
            _bussinessCache_EntrustNo.Clear();
        }
    }
}
