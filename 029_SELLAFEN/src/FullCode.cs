/*
 * Stores a product code and a market as bindable properties, and combines them into a QuoteCode. A
 * new QuoteCode is built on every read. Two instances are equal when they have the same runtime
 * type and both strings match.
 */
using HSUCF.WPF.Core;
using IUV.Common.Models;
using Newtonsoft.Json;

namespace SELLAFEN
{
    /// <summary>
    /// 全码表式
    /// </summary>
    public class FullCode : ViewModelBase
    {
        /// <summary>
        /// 合约
        /// </summary>
        public string ProdCode
        {
            get { return GetValue(() => ProdCode); }
            set { SetValue(() => ProdCode, value); }
        }

        /// <summary>
        /// 市场
        /// </summary>
        public string Market
        {
            get { return GetValue(() => Market); }
            set { SetValue(() => Market, value); }
        }

        /// <summary>
        /// 首页合约全码
        /// </summary>
        [JsonIgnore]
        public QuoteCode QuoteCode
        {
            // Each read builds a new QuoteCode from the two properties, so changing the returned
            // object does not change this one. Assigning null throws NullReferenceException,
            // because the setter reads value.ProdCode.
            get { return new QuoteCode( ProdCode, Market); }
            set { ProdCode = value.ProdCode; Market = value.MarketCode; }
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            //Check for null and compare run-time types.
            if (obj == null)
                return false;

            // This compares exact runtime types, so a subclass instance never equals a FullCode,
            // even with identical codes.
            if (obj.GetType() != this.GetType())
                return false;

            FullCode fc = (FullCode)obj;
            if ((fc.ProdCode == this.ProdCode) && (fc.Market == this.Market))
                return true;
            return false;
        }
    }
}
