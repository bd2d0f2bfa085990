/*
 * Runs server-mode trade commands against the "cmd" server, with each test opening its own
 * ClientCmdApi through Connect and always calling Release in a finally block. Connect logs in and
 * waits for the first status callback, whether it reports success or failure. Create, the status
 * action and the query each wait through WaitUntil for their answer callbacks. Barrier relies on
 * the server answering in order: once the answer to a later request has come, the pushes and
 * answers sent before it have come too, so a test can then check what was collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Prironor.Api.CmdApi.Api;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Xunit;

namespace Prironor.Tests.Cmd
{
    /// <summary>
    /// Server-mode trade commands: a ClientCmdApi of its own (the program's one, held by
    /// ClientCmdApiMgr, stays with the other tests) on the shipped "cmd" server, the T2 stand-in's
    /// command server (338510–338514, pushes on "stg.cmd"; futures operator 8001 / 111111 from
    /// T2Server.json).
    /// </summary>
    public class ClientCmdApiTests
    {
        /// <summary>
        /// Polls the condition every 25 ms, at most 400 times (about 10 s), then checks once more
        /// so a condition that turns true during the last sleep still counts.
        /// </summary>
        private static bool WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 400 && !done(); i++) Thread.Sleep(25);
            return done();
        }

        /// <summary>Logs in; atInit runs right after Init, before the login answer (as SystemInit subscribes).</summary>
        private static ClientCmdApi Connect(string operatorNo, string password, out ConnectStatus connected, Action<ClientCmdApi> atInit = null)
        {
            // The Guid in "N" format adds 32 hex digits to "cmd-test-", so every Connect call gets
            // a map key of its own.
            var user = new UserBase { OperatorNo = operatorNo, Password = password, ServerMapKey = "cmd-test-" + Guid.NewGuid().ToString("N") };
            ConnectStatus status = null;
            var api = new ClientCmdApi(user, ServerXmlConfig.GetInstance().CmdServer.First(s => s.ServerKey == "cmd"));
            api.Init(s => status = s);
            // atInit runs after Init and before the wait for the status, so a subscription made
            // here is in place before the pushes that follow the login.
            atInit?.Invoke(api);
            Assert.True(WaitUntil(() => status != null), "no login answer");
            connected = status;
            return api;
        }

        private static TradeCmd Create(ClientCmdApi api, double price)
        {
            TradeCmd created = null;
            // One lot of IF2612 to buy on F80001; the callback keeps the command from the answer,
            // and its ErrorNo must be 0.
            api.ReqCreateTradeCmd(new TradeCmdParam { AccountID = "F80001", ExchangeType = "F4", EntrustCode = "IF2612", EntrustBs = '1', EntrustAmount = 1, EntrustPrice = price },
                (cmd, last) => created = cmd);
            Assert.True(WaitUntil(() => created != null), "no answer to the create");
            Assert.Equal(0, created.ErrorNo);
            return created;
        }

        /// <summary>Waits for the answer of a later request: what the server sent before it has come.</summary>
        private static void Barrier(ClientCmdApi api)
        {
            RspCmdStatusActionField answer = null;
            // Only the arrival of this answer matters; its contents are never checked.
            api.ReqCmdStatusAction(new ReqCmdStatusActionField { CmdID = "no such command", CmdRunStatus = '1' }, (rsp, last) => answer = rsp);
            Assert.True(WaitUntil(() => answer != null), "no answer to the status action");
        }

        [Fact]
        public void StatusChangeOfAServerCommandIsPushedOnceToTheSubscriber()
        {
            var pushes = new List<TradeCmd>();
            // pushes is locked both where the callback adds and where the test reads, because the
            // two can run at the same time.
            var api = Connect("8001", "111111", out var connected, a => a.Subscribe(cmd => { lock (pushes) pushes.Add(cmd); }, order => { }, (cmd, risk, text) => { }));
            try
            {
                Assert.Equal(ApiStatus.Online, connected.ApiStatus);
                TradeCmd created = Create(api, 3990);
                RspCmdStatusActionField answer = null;
                api.ReqCmdStatusAction(new ReqCmdStatusActionField { CmdID = created.CmdId, CmdRunStatus = '1' }, (rsp, last) => answer = rsp);
                Assert.True(WaitUntil(() => answer != null), "no answer to the status action");
                Assert.Equal(0, answer.ErrorNo);
                // Without this wait, the push for run status '1' could still be on its way when
                // the checks below run.
                Barrier(api);
                lock (pushes)
                {
                    // Assert.Single also fails on a duplicate, so each status must be pushed
                    // exactly once: '0' from the create and '1' from the status action.
                    Assert.Single(pushes, p => p.CmdId == created.CmdId && p.RunStatus == '0');
                    Assert.Single(pushes, p => p.CmdId == created.CmdId && p.RunStatus == '1');
                }
            }
            finally
            {
                api.Release();
            }
        }

        [Fact]
        public void ModifiedServerCommandIsFoundByQuery()
        {
            var api = Connect("8001", "111111", out _);
            try
            {
                TradeCmd created = Create(api, 3990);
                // A second command gives the query by CmdID something to filter out, so
                // Assert.Single shows that the query matched on the id.
                Create(api, 3980);

                RspActionTradeCmdFeild changed = null;
                api.ReqActionTradeCmd(new ReqActionTradeCmdFeild { CmdID = created.CmdId, OrderVolume = 2, OrderPrice = 3995 }, (rsp, last) => changed = rsp);
                Assert.True(WaitUntil(() => changed != null), "no answer to the change");
                Assert.Equal(3995, changed.OrderPrice);

                var found = new List<TradeCmd>();
                bool end = false;
                // end takes the last flag under the same lock as the list, so the wait stops only
                // after the final row has been added.
                api.ReqQryTradeCmd(new ReqQryTradeCmdFeild { CmdID = created.CmdId }, (cmd, last) => { lock (found) { found.Add(cmd); end = last; } });
                Assert.True(WaitUntil(() => end), "no answer to the query");
                var cmdFound = Assert.Single(found);
                Assert.Equal(3995, cmdFound.EntrustPrice);
                Assert.Equal(2, cmdFound.EntrustAmount);
            }
            finally
            {
                api.Release();
            }
        }

        /// <summary>The start's query of a user without commands: its answer holds no command.</summary>
        [Fact]
        public void QueryOfAUserWithoutCommandsGivesNoCommand()
        {
            var api = Connect("8002", "111111", out _);
            try
            {
                var found = new List<TradeCmd>();
                // A return of 0 or more only means the request was sent, so Barrier, not the last
                // flag, decides when the empty list is checked.
                Assert.True(api.ReqQryTradeCmd(new ReqQryTradeCmdFeild(), (cmd, last) => { lock (found) found.Add(cmd); }) >= 0);
                Barrier(api);
                lock (found) Assert.Empty(found);
            }
            finally
            {
                api.Release();
            }
        }

        [Fact]
        public void RefusedLoginIsReportedAsFailed()
        {
            // Connect waits for any status, so a refused login still returns here with
            // ApiStatus.Failed.
            var api = Connect("8001", "wrong", out var status);
            try
            {
                Assert.Equal(ApiStatus.Failed, status.ApiStatus);
                Assert.NotEqual(0, status.ErrorNo);
            }
            finally
            {
                api.Release();
            }
        }
    }
}
