/*
 * Keeps ConditionInfo objects in a two-level concurrent map: the outer key is the condition's
 * CDType as text, and the inner key is its ConditionID. AddCondition creates the inner map the
 * first time a type is seen. It refuses a second condition with an ID already present under that
 * type. Removal and lookup by type use the same text key, and a lookup by order reference scans
 * every entry. The getters return the live maps rather than copies, so callers see and share later
 * changes.
 */
namespace ConditionCaching
{
    internal class ConditionRegistry
    {
        /// <summary>
        /// Type-keyed lookups turn their argument into text with ToString, so a condition is found
        /// only when that text equals the text of its CDType.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentDictionary<string, System.Collections.Concurrent.ConcurrentDictionary<string, Prironor.DataModel.Common.ConditionInfo>> _conditionsByType;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ConditionRegistry()
        {
            _conditionsByType = new
            System.Collections.Concurrent.ConcurrentDictionary<string,
            System.Collections.Concurrent.ConcurrentDictionary<string, Prironor.DataModel.Common.ConditionInfo>>();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddCondition(Prironor.DataModel.Common.ConditionInfo condition)
        {
            if ((object)condition == null)
            {
                return;
            }

            string typeKey = condition.CDType.ToString();
            System.Collections.Concurrent.ConcurrentDictionary<string, Prironor.DataModel.Common.ConditionInfo> existing;
            // A duplicate ID is logged and dropped, and the stored condition stays. The same ID
            // under a different type is accepted.
            if (_conditionsByType.TryGetValue(typeKey, out existing) && existing.ContainsKey(condition.ConditionID))
            {
                Prironor.Log.NLogger.LogBusiError(StringTable.QXaL4RlRHY(19896)
                + condition.ConditionID, "");
                return;
            }

            if (!_conditionsByType.ContainsKey(typeKey))
            {
                _conditionsByType[typeKey] = new
                System.Collections.Concurrent.ConcurrentDictionary<string, Prironor.DataModel.Common.ConditionInfo>();
            }

            // Writing through the indexer also covers the case where the inner map was just
            // created above.
            _conditionsByType[typeKey][condition.ConditionID] = condition;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveCondition(Prironor.DataModel.Common.ConditionInfo condition)
        {
            // This does nothing when the type key or the ID is absent. An emptied inner map is
            // kept, so later type lookups return it empty rather than null.
            string typeKey = condition.CDType.ToString();
            Prironor.DataModel.Common.ConditionInfo removed;
            if (_conditionsByType.ContainsKey(typeKey))
            {
                _conditionsByType[typeKey].TryRemove(condition.ConditionID, out removed);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Concurrent.ConcurrentDictionary<string, Prironor.DataModel.Common.ConditionInfo
        >
GetConditionsByType(Prironor.DataModel.Common.CoditionType type)
        {
            // This returns null only for a type that has never had a condition added since the
            // last Clear.
            if (_conditionsByType.ContainsKey(type.ToString()))
            {
                return _conditionsByType[type.ToString()];
            }

            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Concurrent.ConcurrentDictionary<string,
        System.Collections.Concurrent.ConcurrentDictionary<string, Prironor.DataModel.Common.ConditionInfo>>
            GetAllConditions()
        {
            return _conditionsByType;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public
        Prironor.DataModel.Common.ConditionInfo FindConditionByOrderRef(string orderRef)
        {
            // Every type is scanned linearly, and the first match is returned. Dictionary
            // enumeration order is not defined, so when several conditions share an order
            // reference, which one is returned is unspecified.
            foreach (System.Collections.Generic.KeyValuePair<string,
            System.Collections.Concurrent.ConcurrentDictionary<string, Prironor.DataModel.Common.ConditionInfo>>
                typeEntry
            in _conditionsByType)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, Prironor.DataModel.Common.ConditionInfo>
                conditionEntry
                in typeEntry.Value)
                {
                    if (conditionEntry.Value.ConditionOrderRef == orderRef)
                    {
                        return conditionEntry.Value;
                    }
                }
            }

            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Clear()
        {
            // Inner maps handed out earlier keep their contents but are no longer reachable from
            // the registry.
            _conditionsByType.Clear();
        }
    }
}
