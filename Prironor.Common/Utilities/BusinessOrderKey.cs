/*
 * Sort and identity keys for orders and fills. Each key class compares its fields in a fixed
 * order, treats two keys as equal exactly when that comparison gives zero, and hashes the same
 * fields. Because equality, hashing and ordering all use the same fields, a key behaves the same
 * in sorted and hashed collections.
 */
using System;

namespace Prironor.Common.Utilities
{
    /// <summary>
    /// Sort key of an order: trading day, order time, order number, then fund account, so a
    /// SortedDictionary keeps orders in the order they were placed.
    /// </summary>
    public class BusinessOrderKey : IComparable<BusinessOrderKey>, IEquatable<BusinessOrderKey>
    {
        public string FundAccount { get; private set; }
        public int EntrustTime { get; private set; }
        public int EntrustNo { get; private set; }
        public int InitDate { get; private set; }

        public BusinessOrderKey(string fundAccount, int entrustTime, int entrustNo, int initDate)
        {
            // A null fund account becomes empty, so the ordinal comparison and GetOrderKey never
            // see null, and null and "" give equal keys.
            FundAccount = fundAccount ?? string.Empty;
            EntrustTime = entrustTime;
            EntrustNo = entrustNo;
            InitDate = initDate;
        }

        /// <summary>The order's key in the order caches; the same text as RspQryOrder.GetOrderKey().</summary>
        public string GetOrderKey()
        {
            // Only account and order number go into the text, so keys that differ only in InitDate
            // or EntrustTime, such as two "A" orders numbered 5, both give "A-5".
            return string.Format("{0}-{1}", FundAccount, EntrustNo);
        }

        public int CompareTo(BusinessOrderKey other)
        {
            // Any key sorts after null, matching Compare below, which puts null first.
            if (other == null) return 1;
            int c = InitDate.CompareTo(other.InitDate);
            if (c == 0) c = EntrustTime.CompareTo(other.EntrustTime);
            if (c == 0) c = EntrustNo.CompareTo(other.EntrustNo);
            // Ordinal comparison does not depend on culture, so "B" sorts before "a".
            if (c == 0) c = string.CompareOrdinal(FundAccount, other.FundAccount);
            return c;
        }

        public bool Equals(BusinessOrderKey other)
        {
            // Equality means a comparison result of zero over the same four fields that
            // GetHashCode combines.
            return CompareTo(other) == 0;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BusinessOrderKey);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(FundAccount, EntrustTime, EntrustNo, InitDate);
        }

        /// <summary>
        /// These operators go through Compare, so either side may be null.
        /// </summary>
        public static bool operator >(BusinessOrderKey a, BusinessOrderKey b) { return Compare(a, b) > 0; }
        public static bool operator <(BusinessOrderKey a, BusinessOrderKey b) { return Compare(a, b) < 0; }
        public static bool operator >=(BusinessOrderKey a, BusinessOrderKey b) { return Compare(a, b) >= 0; }
        public static bool operator <=(BusinessOrderKey a, BusinessOrderKey b) { return Compare(a, b) <= 0; }

        private static int Compare(BusinessOrderKey a, BusinessOrderKey b)
        {
            // Two nulls compare equal, and null is less than any key.
            if (a == null) return b == null ? 0 : -1;
            return a.CompareTo(b);
        }
    }

    /// <summary>
    /// Sort key of a fill: fill time, fill id, then order number.
    /// </summary>
    public class BusinessTradeKey : IComparable<BusinessTradeKey>, IEquatable<BusinessTradeKey>
    {
        public int BusinessTime { get; private set; }
        public string BusinessId { get; private set; }
        public int EntrustNo { get; private set; }

        public BusinessTradeKey(int businessTime, string businessId, int entrustNo)
        {
            BusinessTime = businessTime;
            // As in BusinessOrderKey, null becomes empty for the ordinal comparison.
            BusinessId = businessId ?? string.Empty;
            EntrustNo = entrustNo;
        }

        public int CompareTo(BusinessTradeKey other)
        {
            if (other == null) return 1;
            int c = BusinessTime.CompareTo(other.BusinessTime);
            // The fill id is compared as text, so "10" sorts before "9".
            if (c == 0) c = string.CompareOrdinal(BusinessId, other.BusinessId);
            if (c == 0) c = EntrustNo.CompareTo(other.EntrustNo);
            return c;
        }

        public bool Equals(BusinessTradeKey other)
        {
            return CompareTo(other) == 0;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BusinessTradeKey);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(BusinessTime, BusinessId, EntrustNo);
        }
    }
}
