/*
 * Filters UserBase entries by BusiName for a suggestion list. Init copies a sequence of UserBase
 * and leaves the list empty for null or any other element type. DataSuggestions returns every
 * entry for a blank or unparsable filter; otherwise it returns entries whose name contains the
 * filter, falling back to a prefix pattern when none do. Unlike the code filters, results are
 * neither sorted nor capped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Prironor.CustomControls.MTControl;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.UcExtend
{
    public class UserBaseFilter : IFilterProvider
    {
        List<UserBase> datas;
        public void Init(IEnumerable src)
        {
            if (src == null)
            {
                datas = new List<UserBase>();
                return;
            }
            var lst = src as IEnumerable<UserBase>;
            if (lst != null)
            {
                datas = new List<UserBase>(lst);
            }
            else
            {
                datas = new List<UserBase>();
            }
        }


        public IEnumerable DataSuggestions(string filter)
        {
            // Before Init runs, datas is null and null is returned.
            if (datas != null)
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
                    return datas;
                }

                // The first pass is a case-insensitive substring search. The second, reached only
                // when the first finds nothing, treats the filter as a prefix pattern, so "a.c"
                // can then match "abc".
                var res = datas.Where(x => Contains(x.BusiName, filter)).ToList();
                if (res.Count <= 0)
                {
                    res = datas.Where(x => Contains(x.BusiName, filter, true)).ToList();
                }
                return res;
            }

            return datas;
        }

        /// <summary>
        /// isIgnoreCase only selects the prefix regex over the substring search; both paths ignore
        /// case.
        /// </summary>
        private bool Contains(string source, string value, bool isIgnoreCase = false)
        {
            if (source == null || value == null)
            {
                return false;
            }
            if (isIgnoreCase)
            {
                var m = new Regex(string.Format("^{0}.*", value), RegexOptions.IgnoreCase);
                return m.IsMatch(source);
            }

            return source.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) > -1;
        }
    }
}
