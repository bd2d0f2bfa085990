using System;
using System.Linq;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.UserComb;
using Prironor.Tests.Cmd;
using Prironor.Tests.DBAccess;
using Prironor.Tests.OptionLogin;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.Engines
{
    /// <summary>
    /// A user-combination order as the combination order panel (027 OrderInsertUserCombViewModel,
    /// 40010) sends it: CMDClientService.EntrustUserComb on the local command engine (020 over its
    /// stand-in, started by CmdServiceTests.Start), for option account 90001 / 111111 logged in on
    /// the shipped "opt" (HSInsGateway.json: calls 10008004 last 0.0664 and 10008005 last 0.0339).
    /// </summary>
    [Collection("SqlQueueService")]
    public class UserCombCommandTests
    {
        [Fact]
        public void A_user_combination_order_sends_one_order_for_each_leg()
        {
            new OptionLoginTests();
            CmdServiceTests.Start();
            // The client database 060's command answers look up (010's DefaultDB of the app's config).
            ClientStrategyCRUDTests.UseFreshDatabase();
            UserBase user = OptionLoginTests.LoggedIn("90001", "111111");
            var client = ClientService.GetInstance();
            // Buy one call 10008004, sell one call 10008005.
            var comb = new UserCombContractModel { LocalID = 1504, ProductID = "CBS", ExpireDate = "2612", CombName = "call bull spread", MinPriceStep = 0.0001, MaxBatchNum = 10, SpreadFormula = "p1-p2" };
            comb.AddUserCombLeg(new UserCombLegModel { Contract = "10008004", ExchangeType = "10", Direction = '1', BaseSize = 1 });
            comb.AddUserCombLeg(new UserCombLegModel { Contract = "10008005", ExchangeType = "10", Direction = '2', BaseSize = 1 });
            var entrust = new UserCombEntrust
            {
                combContract = comb,
                entrustLegInfo = comb.GetUserCombLegList().Select(l => new CombEntrustLeg { Code = l.Contract, ExchangeType = l.ExchangeType, Direction = '1', Account = user, Hedge = '0', KpFlag = '1', BaseSize = 1 }).ToList(),
                EntrustCode = comb.CombCode, ExchangeType = comb.ExchangeType, EntrustBs = '1', EntrustAmount = 2, EntrustPrice = 0.0325,
            };
            TradeCmd created = null;
            Action<TradeCmd, int, bool> onCreate = (cmd, id, last) => { if (id == 401) created = cmd; };
            CMDService.GetInstance().RspCreateTradeCmdNotify += onCreate;
            try
            {
                Assert.True(CMDClientService.GetInstance().EntrustUserComb(entrust, 401));
                Assert.True(WaitUntil(() => created != null), "no answer to the command");
                Assert.True(WaitUntil(() =>
                    client.GetOrderByUserBase(user).Any(o => o.EntrustCode == "10008004" && o.EntrustBs == '1' && o.EntrustAmount == 2 && o.EntrustPrice == 0.0664)
                    && client.GetOrderByUserBase(user).Any(o => o.EntrustCode == "10008005" && o.EntrustBs == '2' && o.EntrustAmount == 2 && o.EntrustPrice == 0.0339)),
                    "the legs' orders did not reach the account");
                Assert.DoesNotContain(client.GetOrderByUserBase(user), o => o.EntrustCode == comb.CombCode);
            }
            finally
            {
                CMDService.GetInstance().RspCreateTradeCmdNotify -= onCreate;
                // Stopping the command withdraws the resting leg orders, which the later tests of 90001's funds must not see.
                if (created != null) CMDService.GetInstance().Stop(TradeCmdFrameType.Local, ClientService.GetInstance().CurOperatorNo, created.CmdId, 402);
                Assert.True(WaitUntil(() => client.GetOrderByUserBase(user).Where(o => o.EntrustCode == "10008004" || o.EntrustCode == "10008005").All(o => o.IsFinalState)), "the legs' orders were not withdrawn");
            }
        }
    }
}
