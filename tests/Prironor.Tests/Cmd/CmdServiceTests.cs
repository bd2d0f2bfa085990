using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using Google.Protobuf.Group;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using Prironor.Persistence.Database.SqlLite;
using Xunit;

namespace Prironor.Tests.Cmd
{
    /// <summary>
    /// Trade commands as the program runs them: 70001 / 111111 logs in on the shipped "secu" server
    /// (the T2 stand-in: 600000 quoted 9.99 / 10.01, limits 8.91–10.89, from T2Server.json),
    /// UserLoginMgr.SystemInit (it attaches the shipped "cmd" server only when one account is
    /// logged in, which other test classes of this process may change), CMDCoreDataService.Init
    /// starts the local command engine (020 over its stand-in, orders through 017's adapters to
    /// ClientService). Local commands are kept in the SQLite store (024).
    /// </summary>
    [Collection("SqlQueueService")]
    public class CmdServiceTests
    {
        internal const string Account = "70001";
        private static readonly object InitLock = new object();
        private static bool s_ready;

        public CmdServiceTests()
        {
            Start();
        }

        /// <summary>The program's start, once per test run (shared by the algorithmic order tests).</summary>
        internal static void Start()
        {
            lock (InitLock)
            {
                if (s_ready) return;
                // A database another test class already made is used as it is (CreateDB would empty it).
                if (SqlDef.DbFile == Path.Combine("Config", "PBoxClient.db"))
                {
                    string dir = Path.Combine(Path.GetTempPath(), "prironor-cmd-" + Guid.NewGuid().ToString("N"));
                    SqlDef.DbFile = Path.Combine(dir, "Config", "PBoxClient.db");
                    new CreateDBService().CreateDB();
                }

                BusinessCore.ClientServiceTests.LoginSecu();
                UserLoginMgr.GetInstance().SystemInit();

                // The shipped trading hours would make the result depend on the clock.
                var hours = ConfigManager.GetInstance().TradingTimeConfig.TradingTimeConfigInfos;
                hours.Clear();
                hours.Add(new TradingTimeConfigInfo { BeginTime = 0, EndTime = 235959 });
                CMDCoreDataService.GetInstance().Init();
                s_ready = true;
            }
        }

        internal static bool WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 600 && !done(); i++) Thread.Sleep(25);
            return done();
        }

        internal static TradeCmdParam BuyParam(double amount, double price) => new TradeCmdParam
        {
            AccountID = Account, ExchangeType = "1", EntrustCode = "600000", EntrustBs = '1', EntrustKp = '1',
            HedgeType = '0', EntrustAmount = amount, EntrustPrice = price
        };

        /// <summary>Creates a command and returns the answer to it (the one with the caller's request id).</summary>
        internal static TradeCmd Create(TradeCmdFrameType type, string user, TradeCmdParam param, bool run, int requestId)
        {
            TradeCmd created = null;
            Action<TradeCmd, int, bool> onCreate = (cmd, id, last) => { if (id == requestId) created = cmd; };
            CMDService.GetInstance().RspCreateTradeCmdNotify += onCreate;
            try
            {
                Assert.Equal(0, CMDService.GetInstance().CreateTradeCmd(type, user, param, run, requestId));
                Assert.True(WaitUntil(() => created != null), "no answer to the command insert");
            }
            finally
            {
                CMDService.GetInstance().RspCreateTradeCmdNotify -= onCreate;
            }
            Assert.Equal(0, created.ErrorNo);
            return created;
        }

        /// <summary>The orders the command has sent (one entry per child order, latest report).</summary>
        internal static List<CmdEntrustInfo> Orders(string cmdId) =>
            CMDCoreDataService.GetInstance().GetCmdEntrusts(cmdId).GroupBy(o => o.ChildCmdId).Select(g => g.Last()).ToList();

        internal static TradeCmd Held(string cmdId) => CMDCoreDataService.GetInstance().GetTradeCmd(cmdId);

        [Fact]
        public void LocalCommandFilledAtTheServerIsStoredWithItsTradeAmount()
        {
            // 10.01 meets the ask: the server fills the order at once.
            TradeCmd cmd = Create(TradeCmdFrameType.Local, Account, BuyParam(200, 10.01), true, 101);

            Assert.True(WaitUntil(() => Held(cmd.CmdId)?.TradeAmount == 200), "the fill did not reach the command");
            Assert.Equal((char)enSTCmdRunStatus.TERMINATE, Held(cmd.CmdId).RunStatus);
            Assert.Equal(10.01, Held(cmd.CmdId).TradePrice, 6);
            Assert.True(WaitUntil(() =>
                (SqlQueueService.GetInstance().Select(ClientService.GetInstance().CurOperatorNo, (int)TableType.TRADERCMD,
                    new QryCmdAddition { CmdId = "", PositionStr = "", ReqNum = 1000 }) as List<TradeCmd>)?.Any(c => c.CmdId == cmd.CmdId && c.TradeAmount == 200) == true),
                "the filled command is not in the store");
        }

        [Fact]
        public void WithdrawnCommandShowsItsCancelAmount()
        {
            // 9.00 is below the ask: the order waits at the server.
            TradeCmd cmd = Create(TradeCmdFrameType.Local, Account, BuyParam(100, 9.00), true, 105);
            Assert.True(WaitUntil(() => Orders(cmd.CmdId).Any(o => o.EntrustNo != 0)), "the command's order did not reach the server");

            CMDService.GetInstance().Withdraw(TradeCmdFrameType.Local, Account, cmd.CmdId, 106);

            Assert.True(WaitUntil(() => Held(cmd.CmdId)?.CancelAmount == 100), "the cancel did not reach the command");
            Assert.Equal((char)enSTCmdRunStatus.TERMINATE, Held(cmd.CmdId).RunStatus);
            Assert.Equal(0, Held(cmd.CmdId).TradeAmount);

            // A new run reads the legs back from the store as CMDCoreDataService.Init asks for them:
            // the leg's latest row carries what was withdrawn.
            var stored = new List<CmdEntrustInfo>();
            Action<CmdEntrustInfo, int, string, int, bool> onLeg = (leg, err, msg, id, last) => { if (leg?.CmdId == cmd.CmdId) stored.Add(leg); };
            CMDService.GetInstance().RspQryCmdOrderNotify += onLeg;
            try
            {
                Assert.True(WaitUntil(() =>
                {
                    stored.Clear();
                    CMDService.GetInstance().QryEntrusts(TradeCmdFrameType.Local, Account, cmd.CmdId, "", 1000);
                    return stored.LastOrDefault()?.WithdrawAmount == 100;
                }), "the stored leg has no withdrawn amount");
            }
            finally
            {
                CMDService.GetInstance().RspQryCmdOrderNotify -= onLeg;
            }
        }

        [Fact]
        public void GroupCommandCarriesEachUsersOperatorAndPlainPassword()
        {
            // CMDClientService.EntrustGroup (the group order window): the users' logins go into the
            // command's GroupEntrustProto; the password the client keeps encrypted is sent decrypted.
            UserBase user = ClientService.GetInstance().GetUserBaseByStrAcount(Account);
            var group = new GroupUser("G1", new ObservableCollection<UserBase> { user });
            group.Users.Add(new GroupUserBase(user));
            TradeCmd created = null;
            Action<TradeCmd, int, bool> onCreate = (c, id, last) => { if (id == 108) created = c; };
            CMDService.GetInstance().RspCreateTradeCmdNotify += onCreate;
            try
            {
                Assert.True(CMDClientService.GetInstance().EntrustGroup(new GroupEntrust
                {
                    GroupUser = group, Exchange = "1", Code = "600000", Direction = "1", Offset = "1", Hedge = "0", Volume = 100, Price = 9.00, Weave_type = ""
                }, false, 108));
                Assert.True(WaitUntil(() => created != null), "no answer to the group command");
            }
            finally
            {
                CMDService.GetInstance().RspCreateTradeCmdNotify -= onCreate;
                if (created != null) CMDService.GetInstance().Stop(TradeCmdFrameType.Local, Account, created.CmdId, 109);
            }
            var sent = Assert.Single(GroupEntrustProto.Parser.ParseFrom(created.ExtraParam).Users);
            Assert.Equal((user.OperatorNo, "111111", Account), (sent.OperatorNo, sent.Password, sent.FundAccount));
        }

        [Fact]
        public void PausingACommandComesBackToTheSubscriber()
        {
            TradeCmd cmd = Create(TradeCmdFrameType.Local, Account, BuyParam(100, 9.00), false, 102);
            TradeCmd changed = null;
            Action<TradeCmd, int, string> onStatus = (c, err, msg) => { if (c.CmdId == cmd.CmdId && c.RunStatus == (char)enSTCmdRunStatus.PAUSE) changed = c; };
            CMDService.GetInstance().RspCmdRunStautsNotify += onStatus;
            try
            {
                CMDService.GetInstance().Run(TradeCmdFrameType.Local, Account, cmd.CmdId, 103);
                CMDService.GetInstance().Pause(TradeCmdFrameType.Local, Account, cmd.CmdId, 104);
                Assert.True(WaitUntil(() => changed != null), "the pause did not come back");
                Assert.Equal((char)enSTCmdRunStatus.PAUSE, Held(cmd.CmdId)?.RunStatus);
            }
            finally
            {
                CMDService.GetInstance().RspCmdRunStautsNotify -= onStatus;
                CMDService.GetInstance().Stop(TradeCmdFrameType.Local, Account, cmd.CmdId, 107);
            }
        }
    }
}
