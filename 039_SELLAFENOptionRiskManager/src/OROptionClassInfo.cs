/*
 * Holds eleven string values describing an option class and its related underlying and main
 * contracts, as a plain container with no logic of its own. Every property reads or writes exactly
 * one private field, with no validation, conversion or change notification. Callers fill it field
 * by field and read the same values back, and no order of calls matters.
 */
namespace SELLAFEN.OptionRiskManager
{
    using System.Runtime.CompilerServices;

    public class OROptionClassInfo
    {
        /// <summary>
        /// All fields start as null because the constructor assigns nothing, so any reader must
        /// allow for null until the matching setter has run.
        /// </summary>
        private string _name;
        private string _iuvMarketCode;
        private string _ctpMarketCode;
        private string _marketType;
        private string _mainName;
        private string _marketCode;
        private string _underlyingMarketCode;
        private string _underlyingMarketType;
        private string _mainMarketCode;
        private string _mainMarketType;
        private string _underlyingCode;

        /// <summary>
        /// NoInlining on the constructor and every accessor only keeps each call from being
        /// inlined; it does not change any stored value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OROptionClassInfo()
        {
        }

        /// <summary>
        /// Setters keep the value exactly as given, so null, empty or repeated codes across
        /// properties are stored unchecked.
        /// </summary>
        public string CTPMarketCode { [MethodImpl(MethodImplOptions.NoInlining)] get { return _ctpMarketCode; } [MethodImpl(MethodImplOptions.NoInlining)] set { _ctpMarketCode = value; } }

        public string IUVMarketCode { [MethodImpl(MethodImplOptions.NoInlining)] get { return _iuvMarketCode; } [MethodImpl(MethodImplOptions.NoInlining)] set { _iuvMarketCode = value; } }

        public string MainMarketCode { [MethodImpl(MethodImplOptions.NoInlining)] get { return _mainMarketCode; } [MethodImpl(MethodImplOptions.NoInlining)] set { _mainMarketCode = value; } }

        public string MainMarketType { [MethodImpl(MethodImplOptions.NoInlining)] get { return _mainMarketType; } [MethodImpl(MethodImplOptions.NoInlining)] set { _mainMarketType = value; } }

        public string MainName { [MethodImpl(MethodImplOptions.NoInlining)] get { return _mainName; } [MethodImpl(MethodImplOptions.NoInlining)] set { _mainName = value; } }

        public string MarketCode { [MethodImpl(MethodImplOptions.NoInlining)] get { return _marketCode; } [MethodImpl(MethodImplOptions.NoInlining)] set { _marketCode = value; } }

        public string MarketType { [MethodImpl(MethodImplOptions.NoInlining)] get { return _marketType; } [MethodImpl(MethodImplOptions.NoInlining)] set { _marketType = value; } }

        public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get { return _name; } [MethodImpl(MethodImplOptions.NoInlining)] set { _name = value; } }

        /// <summary>
        /// UnderlyingCode is independent of UnderlyingMarketCode and UnderlyingMarketType; setting
        /// one never updates the others.
        /// </summary>
        public string UnderlyingCode { [MethodImpl(MethodImplOptions.NoInlining)] get { return _underlyingCode; } [MethodImpl(MethodImplOptions.NoInlining)] set { _underlyingCode = value; } }

        public string UnderlyingMarketCode { [MethodImpl(MethodImplOptions.NoInlining)] get { return _underlyingMarketCode; } [MethodImpl(MethodImplOptions.NoInlining)] set { _underlyingMarketCode = value; } }

        public string UnderlyingMarketType { [MethodImpl(MethodImplOptions.NoInlining)] get { return _underlyingMarketType; } [MethodImpl(MethodImplOptions.NoInlining)] set { _underlyingMarketType = value; } }
    }
}
