/*
 * Filters a list of quote snapshots by their Code for a suggestion drop-down. Init copies the
 * given items into AllCode and sorts them with CodeComparer. DataSuggestions treats the filter as
 * the start of a case-insensitive regular expression and falls back to a plain substring search
 * when no code starts with it. It returns at most 15 matches, and an empty, blank or unparsable
 * filter yields the first 10 sorted codes instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Prironor.DataModel.Hq.Rsponse;
using Prironor.Common.Comparer;
using System.Collections;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.CustomControls.MTControl;

namespace Prironor.Plugin.Trade.UcExtend
{
    class CodeSuggestionFilter : IFilterProvider
    {
        public List<RspQryHQSnapshot> AllCode { get; private set; }

        public CodeSuggestionFilter()
        {
            AllCode = new List<RspQryHQSnapshot>();
        }

        /// <summary>
        /// A null source returns before sorting. A source that is not a sequence of
        /// RspQryHQSnapshot also leaves AllCode empty.
        /// </summary>
        public void Init(IEnumerable src)
        {
            if (src == null)
            {
                AllCode = new List<RspQryHQSnapshot>();
                return;
            }
            var lst = src as IEnumerable<RspQryHQSnapshot>;
            if (lst != null)
            {
                AllCode = new List<RspQryHQSnapshot>(lst);
            }
            else
            {
                AllCode = new List<RspQryHQSnapshot>();
            }
            AllCode.Sort(new CodeComparer());
        }

        /// <summary>
        /// Example: filter "if" gives up to 15 codes starting with IF in any case, or codes
        /// containing it anywhere if none start with it. The discarded Regex only tests that the
        /// filter is a valid pattern, so "IF(" gets the first 10.
        /// </summary>
        public IEnumerable DataSuggestions(string filter)
        {
            bool valid = true;
            try
            {
                new Regex(string.Format("^{0}.*", filter), RegexOptions.IgnoreCase);
            }
            catch
            {
                valid = false;
            }
            if (string.IsNullOrWhiteSpace(filter) || !valid)
            {
                return AllCode.Take(10).ToList();
            }

            var res = AllCode.Where(x => Contains(x.Code, filter, MatchMethod.Head)).Take(15).ToList();
            if (res.Count == 0)
            {
                res = AllCode.Where(x => Contains(x.Code, filter, MatchMethod.Normal)).Take(15).ToList();
            }
            return res;
        }

        /// <summary>
        /// A null source or value never matches. Head builds a new Regex for each call, so pattern
        /// characters in the value act as syntax, while Normal compares literally.
        /// </summary>
        private bool Contains(string source, string value, MatchMethod match = MatchMethod.Normal)
        {
            if (source == null || value == null)
            {
                return false;
            }
            if (match == MatchMethod.Head)
            {
                var m = new Regex(string.Format("^{0}.*", value), RegexOptions.IgnoreCase);
                return m.IsMatch(source);
            }

            return source.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) > -1;
        }

        private enum MatchMethod
        {
            Normal,
            Head,
        }
    }
}
