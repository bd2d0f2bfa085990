using System.Collections.Generic;
using Prironor.DataModel.Common;

namespace Prironor.Common.Utilities
{
    /// <summary>
    /// Order references per logged-in account: a rising sequence that starts after the
    /// account's MaxOrderRef, and the map from (account, session, reference) back to the
    /// reference the caller asked for (StpOrderRef), so reports can be matched to their origin.
    /// </summary>
    public class OrderRefMgr
    {
        private static readonly OrderRefMgr instance = new OrderRefMgr();
        private readonly Dictionary<string, int> nextRef = new Dictionary<string, int>();
        private readonly Dictionary<string, string> stpRefs = new Dictionary<string, string>();
        private readonly object sync = new object();

        public static OrderRefMgr GetInstance()
        {
            return instance;
        }

        private static string AccountKey(UserBase user)
        {
            return string.IsNullOrEmpty(user.OperatorNo) ? user.AccountID : user.OperatorNo;
        }

        /// <summary>Starts the account's sequence after the MaxOrderRef the front returned at login.</summary>
        public void Init(UserBase user)
        {
            if (user == null) return;
            int max;
            int.TryParse(user.MaxOrderRef, out max);
            lock (sync)
            {
                nextRef[AccountKey(user)] = max + 1;
            }
        }

        /// <summary>Next reference of the account; returns 0 (success) or -1 for no user.</summary>
        public int GetOrderRef(UserBase user, ref string reference)
        {
            return GetOrderRef(user, ref reference, OrderRefSource.MTOrderRef, null);
        }

        /// <summary>
        /// Next reference of the account. When the caller brings its own reference
        /// (stpOrderRef), it is remembered under (account, session, new reference).
        /// </summary>
        public int GetOrderRef(UserBase user, ref string reference, OrderRefSource refSource, string stpOrderRef)
        {
            if (user == null) return -1;
            string account = AccountKey(user);
            lock (sync)
            {
                int next;
                if (!nextRef.TryGetValue(account, out next) || next <= 0)
                    next = 1;
                nextRef[account] = next + 1;
                reference = next.ToString();
                if (!string.IsNullOrEmpty(stpOrderRef))
                    stpRefs[MatchKey(account, user.SessionID, reference)] = stpOrderRef;
            }
            return 0;
        }

        /// <summary>The caller's reference of an order of this account/session; empty when none was given.</summary>
        public string MatchStpOrderRef(string account, int sessionNo, string orderRef)
        {
            lock (sync)
            {
                string stp;
                return stpRefs.TryGetValue(MatchKey(account, sessionNo, orderRef), out stp) ? stp : string.Empty;
            }
        }

        private static string MatchKey(string account, int session, string orderRef)
        {
            return account + "|" + session + "|" + (orderRef ?? string.Empty).Trim();
        }
    }
}
