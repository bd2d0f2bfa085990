/*
 * Treats two CompositionCodeInfo entries as equal when their Code strings match ordinally,
 * ignoring every other field. A null Code hashes to 0, consistent with two null Codes comparing
 * equal.
 */
using System.Collections.Generic;
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Common
{
    public class CpCodeCompare: IEqualityComparer<CompositionCodeInfo>
    {
        public bool Equals(CompositionCodeInfo x, CompositionCodeInfo y)
        {
            return x.Code == y.Code ? true : false;
        }

        public int GetHashCode(CompositionCodeInfo obj)
        {
            if (obj.Code == null)
                return 0;
            return obj.Code.GetHashCode();
        }
    }
}
