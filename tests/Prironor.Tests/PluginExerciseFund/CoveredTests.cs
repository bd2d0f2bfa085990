using System;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Tests.OptionLogin;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.PluginExerciseFund
{
    /// <summary>
    /// The covered screen (20080, 050 UCOptionView/CoveredView): its lock button locks shares of
    /// 510050 (ReqLockInsert, as LockPanelTests sends it), its window lists the covered positions
    /// (050 CoveredShortVM: ReqQryCoveredShort), and a covered call is written with hedge '4'.
    /// Option account 90004 / 444444 (HSInsGateway.json: funds and 20000 shares of 510050) on the
    /// shipped "opt"; the call 10008005 (strike 3.20, contract size 10000) is bid at 0.0334.
    /// </summary>
    [Collection("SqlQueueService")]
    public class CoveredTests
    {
        [Fact]
        public void A_covered_call_is_refused_beyond_the_locked_shares_and_its_premium_is_credited()
        {
            new OptionLoginTests();
            UserBase user = OptionLoginTests.LoggedIn("90004", "444444");
            var client = ClientService.GetInstance();
            RspQryCoveredShortField Covered()
            {
                RspQryCoveredShortField row = null;
                client.ReqQryCoveredShort(new ReqQryCoveredShortField(), user, (r, last) => { if (r.UnderlyingInstrID == "510050") row = r; });
                Assert.True(WaitUntil(() => row != null), "510050 is not listed");
                return row;
            }

            Assert.True(LockPanelTests.Lock(user, 10000, '1').ErrorNo == 0);
            var locked = Covered();
            Assert.True(locked.CoveredEstimateShortVolume >= 10000, "free to cover " + locked.CoveredEstimateShortVolume);
            int lots = (int)(locked.CoveredEstimateShortVolume / 10000);
            Assert.Contains("not enough locked shares to cover", Write("10008005", lots + 1, 0.0334, user).ErrorInfo);

            double before = OptionLoginTests.Available(user);
            Assert.True(Write("10008005", 1, 0.0334, user).ErrorNo == 0);
            Assert.True(WaitUntil(() => Math.Abs(OptionLoginTests.Available(user) - (before + 0.0334 * 10000)) < 1e-6), "the premium is not credited");
            var after = Covered();
            Assert.Equal(new[] { locked.CoveredLockVolume, locked.CoveredShortVolume + 10000 }, new[] { after.CoveredLockVolume, after.CoveredShortVolume });
        }

        /// <summary>Writes a covered call (sell to open, hedge '4') and waits for the answer.</summary>
        internal static RspEntrust Write(string code, int lots, double price, UserBase user)
            => OptionLoginTests.Answer(new ReqEntrustField
            {
                FundAccount = user.AccountID, ExchangeType = "10", EntrustCode = code, EntrustBs = '2', EntrustKp = '1', Hedge = '4',
                EntrustAmount = lots, EntrustPrice = price, OrderCommand = OrderCommand.Limit,
            }, user);
    }
}
