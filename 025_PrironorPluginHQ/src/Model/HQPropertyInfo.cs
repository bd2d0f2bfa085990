using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.HQ.Model
{
    /// <summary>
    /// The public properties of a quote snapshot by name, so a display row can copy the one
    /// property a PropertyChanged notice names from its source snapshot.
    /// </summary>
    public static class HQPropertyInfo
    {
        public static readonly Dictionary<string, PropertyInfo> HQPropertyDic =
            typeof(RspQryHQSnapshot).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0)
                .GroupBy(p => p.Name)
                .ToDictionary(g => g.Key, g => g.First());
    }
}
