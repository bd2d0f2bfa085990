// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace T2SDKStandard
{
    /// <summary>
    /// The margin monitoring center's login key of a futures account (330855): the company's
    /// monitoring-center number from the data file (cfmmcCompanyId), and a new key for each query,
    /// numbered from 1 for each trader account, as the center issues them.
    /// </summary>
    public sealed partial class TradingServer
    {
        private readonly Dictionary<string, int> cfmmcKeyNos = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        private void RegisterCfmmcHandlers()
        {
            handlers[330855] = CfmmcKey;
        }

        private List<Row> CfmmcKey(Call c)
        {
            var acc = AccountOf(c);
            if (c.R.Has("password") && c.R.Password("password") != acc.Password)
                throw new ServerError(Err.BadPassword, "password does not match");
            if (string.IsNullOrWhiteSpace(data.CfmmcCompanyId))
                throw new ServerError(Err.NotServed, "the data file names no monitoring-center company (cfmmcCompanyId)");
            int keyNo;
            cfmmcKeyNos.TryGetValue(acc.Id, out keyNo);
            cfmmcKeyNos[acc.Id] = ++keyNo;
            string key = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
            return One(new Row().Set("error_no", 0).Set("error_info", "").Set("fund_account", acc.Id)
                .Set("company_id", data.CfmmcCompanyId.Trim()).Set("cfmmc_key_no", keyNo).Set("cfmmc_key", key));
        }
    }
}
