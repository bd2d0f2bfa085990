/*
 * Supplies code suggestions for an input box. The constructor loads and sorts every market
 * snapshot once. GetSuggestions then filters that sorted list by the typed text, first by prefix
 * and then by substring.
 */
namespace Prironor.Plugin.UserComb.Providers
{
    using Prironor.Business.Core.Services;
    using Prironor.Common.Comparer;
    using Prironor.CustomControls.MTControl;
    using Prironor.DataModel.Hq.Rsponse;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>
    /// 联想代码提供者
    /// </summary>
    class CodeSuggestionProvider : ISuggestionProvider
    {
        public ObservableCollection<RspQryHQSnapshot> AllCode { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public CodeSuggestionProvider()
        {
            // The codes are read only here, so codes the service adds later do not appear until a
            // new provider is created.
            List<RspQryHQSnapshot> codes = PublicDataService.GetInstance().GetAllMarketCode().ToList();
            codes.Sort(new CodeComparer());
            this.AllCode = new ObservableCollection<RspQryHQSnapshot>(codes);
        }

        /// <summary>
        /// 获取联想列表
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public System.Collections.IEnumerable GetSuggestions(string filter)
        {
            // The filter is test-parsed as a regex because the prefix pass builds a pattern from
            // it; a filter such as "(" fails to parse and gets the default list.
            bool v = true;
            try
            {
                new Regex("^" + filter + ".*", RegexOptions.IgnoreCase);
            }
            catch
            {
                v = false;
            }
            if (string.IsNullOrWhiteSpace(filter) || (!v))
            {
                // Blank or unparsable input shows the first ten codes in sorted order.
                return this.AllCode.Take(10).ToList();
            }

            // Prefix hits are preferred, and the filter is matched anywhere in the code only when
            // there are none; each pass stops at fifteen results. Regex characters act as pattern
            // syntax in the prefix pass but are literal in the substring pass.
            List<RspQryHQSnapshot> Res01 = this.AllCode.Where(x => this.Contains(x.Code, filter, MatchMethod.Head)).Take(15).ToList();
            if (Res01.Count == 0)
            {
                Res01 = this.AllCode.Where(x => this.Contains(x.Code, filter, MatchMethod.Normal)).Take(15).ToList();
            }
            return Res01;
        }

        /// <summary>
        /// 匹配选项
        /// </summary>
        private enum MatchMethod
        {
            Normal = 0,
            Head,
        }

        bool Contains(string source, string value, MatchMethod match = MatchMethod.Normal)
        {
            // A null code or filter never matches.
            if (source == null || value == null)
            {
                return false;
            }
            if (match == MatchMethod.Head)
            {
                Regex reg = new Regex("^" + value + ".*", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                return reg.IsMatch(source);
            }
            return source.IndexOf(value, System.StringComparison.CurrentCultureIgnoreCase) > -1;
        }
    }
}
