using System;
using System.Collections.Generic;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Common.Comparer
{
    /// <summary>Orders contracts by code (case ignored), then by exchange, for code lists and suggestions.</summary>
    public class CodeComparer : IComparer<RspQryHQSnapshot>
    {
        public int Compare(RspQryHQSnapshot x, RspQryHQSnapshot y)
        {
            if (ReferenceEquals(x, y)) return 0;
            if (x == null) return -1;
            if (y == null) return 1;
            int c = string.Compare(x.Code, y.Code, StringComparison.OrdinalIgnoreCase);
            return c != 0 ? c : string.CompareOrdinal(x.ExchangeType, y.ExchangeType);
        }
    }
}
