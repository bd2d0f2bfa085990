using System.Collections.Generic;

namespace Prironor.Plugin.UserComb.ViewModel
{
    /// <summary>
    /// Orders products by their saved rank; a product without a rank goes after all ranked ones.
    /// The rank dictionary is held by reference, so a later change to it changes the order.
    /// </summary>
    public class ProductSortComparer : IComparer<string>
    {
        private readonly Dictionary<string, int> sort;

        public ProductSortComparer(Dictionary<string, int> sort)
        {
            this.sort = sort;
        }

        public int Compare(string x, string y)
        {
            return Rank(x).CompareTo(Rank(y));
        }

        private int Rank(string product)
        {
            int index;
            return product != null && sort.TryGetValue(product, out index) ? index : int.MaxValue;
        }
    }

    /// <summary>
    /// Orders combinations (by LocalID) by their saved rank within the product; an unranked one
    /// goes last. The rank dictionary is held by reference.
    /// </summary>
    public class CodeSortComparer : IComparer<long>
    {
        private readonly Dictionary<long, int> sort;

        public CodeSortComparer(Dictionary<long, int> sort)
        {
            this.sort = sort;
        }

        public int Compare(long x, long y)
        {
            return Rank(x).CompareTo(Rank(y));
        }

        private int Rank(long localId)
        {
            int index;
            return sort.TryGetValue(localId, out index) ? index : int.MaxValue;
        }
    }
}
