using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Persistence.Database.SqlLite;
using Xunit;

namespace Prironor.Tests.Cmd
{
    /// <summary>
    /// Local trade commands through CMDService: the command engine (020 over its stand-in) keeps
    /// the command in the SQLite store (024) and sends its order through ClientService to the
    /// trade API (014 over the T2 stand-in server: fund account 70001 / 111111, 600000 quoted
    /// 9.99 / 10.01, from T2Server.json).
    /// </summary>
    [Collection("SqlQueueService")]
    public class CmdServiceTests
    {
        private const string Account = "70001";
        private static readonly object InitLock = new object();
        private static bool s_ready;

        public CmdServiceTests()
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

                var server = new ServerConfig { ServerKey = "secu", Name = "secu", IP = "127.0.0.1:9100" };
                server.AddParams("SystemType", "3");
                ServerXmlConfig.GetInstance().TradeServer.Add(server);
                ClientService.GetInstance().Login(new ReqLoginField { AccountContent = Account, Password = "111111", ServerKey = "secu", InputContent = '1' });
                Assert.True(WaitUntil(() => !string.IsNullOrEmpty(ClientService.GetInstance().GetUserBaseByStrAcount(Account)?.UserToken)), "login to the trade server");

                // The shipped trading hours would make the result depend on the clock.
                var hours = ConfigManager.GetInstance().TradingTimeConfig.TradingTimeConfigInfos;
                hours.Clear();
                hours.Add(new TradingTimeConfigInfo { BeginTime = 0, EndTime = 235959 });
                // What the program's start does after UserLoginMgr.SystemInit (the only start of the
                // local command engine).
                CMDCoreDataService.GetInstance().Init();
                s_ready = true;
            }
        }

        private static bool WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 400 && !done(); i++) Thread.Sleep(25);
            return done();
        }

        private static TradeCmdParam BuyParam(double amount, double price) => new TradeCmdParam
        {
            AccountID = Account, ExchangeType = "1", EntrustCode = "600000", EntrustBs = '1', EntrustKp = '1',
            HedgeType = '0', EntrustAmount = amount, EntrustPrice = price
        };

        private static TradeCmd Create(TradeCmdParam param, bool run, int requestId)
        {
            TradeCmd created = null;
            Action<TradeCmd, int, bool> onCreate = (cmd, id, last) => { if (id == requestId) created = cmd; };
            CMDService.GetInstance().RspCreateTradeCmdNotify += onCreate;
            try
            {
                CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local, Account, param, run, requestId);
                Assert.True(WaitUntil(() => created != null), "no answer to the command insert");
            }
            finally
            {
                CMDService.GetInstance().RspCreateTradeCmdNotify -= onCreate;
            }
            Assert.Equal(0, created.ErrorNo);
            return created;
        }

        [Fact]
        public void LocalCommandIsStoredAndItsOrderReachesTheTradeApi()
        {
            var answers = new List<RspEntrust>();
            Action<RspEntrust> onEntrust = rsp => { lock (answers) answers.Add(rsp); };
            ClientService.GetInstance().RspEntrustNotice += onEntrust;
            try
            {
                TradeCmd cmd = Create(BuyParam(200, 10.01), true, 101);

                Assert.True(WaitUntil(() =>
                    (SqlQueueService.GetInstance().Select(ClientService.GetInstance().CurOperatorNo, (int)TableType.TRADERCMD,
                        new QryCmdAddition { CmdId = "", PositionStr = "", ReqNum = 100 }) as List<TradeCmd>)?.Any(c => c.CmdId == cmd.CmdId) == true),
                    "command not in the store");
                Assert.True(WaitUntil(() => { lock (answers) return answers.Any(a => a.EntrustCode == "600000" && a.ErrorNo == 0); }),
                    "the command's order did not reach the trade server");
            }
            finally
            {
                ClientService.GetInstance().RspEntrustNotice -= onEntrust;
            }
        }

        [Fact]
        public void PausingACommandComesBackToTheSubscriber()
        {
            TradeCmd cmd = Create(BuyParam(100, 9.00), false, 102);
            TradeCmd changed = null;
            Action<TradeCmd, int, string> onStatus = (c, err, msg) => { if (c.CmdId == cmd.CmdId && c.RunStatus == (char)enSTCmdRunStatus.PAUSE) changed = c; };
            CMDService.GetInstance().RspCmdRunStautsNotify += onStatus;
            try
            {
                CMDService.GetInstance().Run(TradeCmdFrameType.Local, Account, cmd.CmdId, 103);
                CMDService.GetInstance().Pause(TradeCmdFrameType.Local, Account, cmd.CmdId, 104);
                Assert.True(WaitUntil(() => changed != null), "the pause did not come back");
                Assert.Equal((char)enSTCmdRunStatus.PAUSE, CMDCoreDataService.GetInstance().GetTradeCmd(cmd.CmdId)?.RunStatus);
            }
            finally
            {
                CMDService.GetInstance().RspCmdRunStautsNotify -= onStatus;
            }
        }
    }
}
