/*
 * Bindable record for one underlying subject: its market, display names and SubjectCode. The
 * user-defined region compares SubjectCode when it rejects duplicates and when it matches product
 * underlyings.
 */
using IUV.Adapter.Quote.Core.Request;
using IUV.Adapter.Quote.Core.Response;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SELLAFEN.MultipleCombRiskManager
{
    public class MarketSubject : HSUCF.WPF.Core.ViewModelBase
    {
        public string Market
        {
            get { return GetValue<string>(() => this.Market); }
            set { SetValue<string>(() => this.Market, value); }
        }

        public string Name
        {
            get { return GetValue<string>(() => this.Name); }
            set { SetValue<string>(() => this.Name, value); }
        }

        public string SubjectCode
        {
            get { return GetValue<string>(() => this.SubjectCode); }
            set { SetValue<string>(() => this.SubjectCode, value); }
        }

        public string SubjectName
        {
            get { return GetValue<string>(() => this.SubjectName); }
            set { SetValue<string>(() => this.SubjectName, value); }
        }


        /// <summary>
        /// Plain field-backed list with no change notification. Because of JsonIgnore it is not
        /// written to JSON or read back, so after deserialization it stays null until code sets it.
        /// </summary>
        private List<ContractCodeQueryResponse> _undlyingCodes;

        [JsonIgnore]
        public List<ContractCodeQueryResponse> UndlyingCodes
        {
            get { return this._undlyingCodes; }
            set { this._undlyingCodes = value; }
        }
    }
}
