/*
 * Holds one expiration month of a spread type as plain settable properties. It is built from an
 * OptionBreadMonthInfo, which flattens the underlying's product and market codes, or copied from
 * another instance. Equality and hashing use only Bread and ExpireDate, so two instances that
 * differ only in month text or underlying compare equal in sets, dictionaries and Equals lookups.
 */
namespace SELLAFEN.OptionCompositeBuildMonitor
{
    public class BreadMonthInfoViewModel
    {
        public BreadMonthInfoViewModel()
        { }

        /// <summary>
        /// Reads expiration.Underlying directly, so a null Underlying throws NullReferenceException
        /// here.
        /// </summary>
        public BreadMonthInfoViewModel(SELLAFEN.OptionBase.OptionBreadMonthInfo expiration)
        {
            ExpireDate = expiration.ExpireDate;
            ExpireMonth = expiration.ExpireMonth;
            Bread = expiration.Bread;
            UnderlyingCode = expiration.Underlying.ProdCode;
            UnderlyingMarketCode = expiration.Underlying.MarketCode;

        }

        /// <summary>
        /// Copies all five values, giving an independent instance that Equals treats as equal to
        /// the source.
        /// </summary>
        public BreadMonthInfoViewModel(BreadMonthInfoViewModel expiration)
        {
            ExpireDate = expiration.ExpireDate;
            ExpireMonth = expiration.ExpireMonth;
            Bread = expiration.Bread;
            UnderlyingCode = expiration.UnderlyingCode;
            UnderlyingMarketCode = expiration.UnderlyingMarketCode;
        }


        /// <summary>
        /// 到期月份时间
        /// </summary>
        public int ExpireDate
        {
            get;
            set;
        }

        /// <summary>
        /// 到期月份
        /// </summary>
        public string ExpireMonth
        {
            get;
            set;
        }


        /// <summary>
        /// 价差类型
        /// </summary>
        public string Bread
        {
            get;
            set;
        }

        public string UnderlyingCode
        {
            get;
            set;
        }

        public string UnderlyingMarketCode
        {
            get;
            set;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is BreadMonthInfoViewModel))
            {
                return false;
            }

            var target = (BreadMonthInfoViewModel)obj;

            // Example: two instances with the same Bread and ExpireDate but different
            // UnderlyingCode return true.
            return target.Bread == Bread && target.ExpireDate == ExpireDate;
        }

        public override int GetHashCode()
        {
            // A null Bread hashes as 0, which matches Equals, where two null Breads are equal. The
            // two hashes are combined with XOR.
            return (Bread == null ? 0 : Bread.GetHashCode()) ^ ExpireDate.GetHashCode();
        }
    }
}
