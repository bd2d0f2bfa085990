using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.HQ.Model
{
    /// <summary>
    /// One line of a T-quote board: the call and the put of one strike (either may be missing).
    /// </summary>
    public class TQuoteStrikeRow
    {
        public double ExePrice;
        public RspQryHQSnapshot Call;
        public RspQryHQSnapshot Put;

        /// <summary>
        /// Pairs the calls and puts of one month by strike, lowest strike first. Contracts of
        /// another size (ContractUnit) than the first of the strike get a line of their own.
        /// </summary>
        public static List<TQuoteStrikeRow> Pair(IEnumerable<RspQryHQSnapshot> calls, IEnumerable<RspQryHQSnapshot> puts)
        {
            var rows = new List<TQuoteStrikeRow>();
            foreach (RspQryHQSnapshot call in calls)
            {
                rows.Add(new TQuoteStrikeRow() { ExePrice = call.ExePrice, Call = call });
            }
            foreach (RspQryHQSnapshot put in puts)
            {
                TQuoteStrikeRow row = rows.FirstOrDefault(r => r.Put == null && r.Call != null
                    && r.Call.ExePrice == put.ExePrice && r.Call.ContractUnit == put.ContractUnit);
                if (row == null)
                {
                    rows.Add(new TQuoteStrikeRow() { ExePrice = put.ExePrice, Put = put });
                }
                else
                {
                    row.Put = put;
                }
            }
            if (rows.Count == 0)
            {
                return rows;
            }
            double firstUnit = (rows[0].Call ?? rows[0].Put).ContractUnit;
            return rows.OrderBy(r => (r.Call ?? r.Put).ContractUnit != firstUnit).ThenBy(r => r.ExePrice).ToList();
        }
    }
}
