/*
 * Drives the securities trading path end to end over a T2 connection to the address of the "secu"
 * trade server entry, with each test opening its own connection. Most tests first log in with
 * 331100, and every later request copies the branch, account and token from that answer. Call
 * wraps RequestHelper so that its asynchronous answer rows become a list the test thread waits
 * for. Order tests send 333002 entrusts, then read them back with 333101, cancel them with 333017,
 * or watch for Push23 pushes through a SubscriberHelper on the same connection. Quote tests
 * subscribe for Push11 snapshots through Mc10Mgr, and the last test packs a combined push with
 * T2Packer and parses it without sending anything.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.Response;
using Prironor.Api.Ufx.T2Conn;
using Xunit;

namespace Prironor.Tests.Ufx
{
    /// <summary>
    /// The securities requests of 015 sent the way the trade layer sends them: RequestHelper packs
    /// the request, the T2 stand-in carries it to its trading server (fund account 70001 / 111111,
    /// 600000 quoted 9.99 / 10.01, from T2Server.json) and the answer comes back unpacked.
    /// </summary>
    public class UfxSecuTradeTests
    {
        /// <summary>
        /// The fund account every login sends; the login test checks that the server returns it as
        /// AccountID.
        /// </summary>
        private const string Account = "70001";
        /// <summary>
        /// The longest each test waits for an answer or a push, so a silent server fails the test
        /// with a message instead of hanging it.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Keeps a connection together with the login answer that was received on it, so order
        /// requests go over the connection that logged in.
        /// </summary>
        private sealed class Session
        {
            public CommunicationHelper Comm;
            public Rsp331100 Login;
        }

        private static CommunicationHelper Connect()
        {
            // Only the IP comes from the "secu" entry; First throws if the configuration has no
            // such entry.
            var cfg = new UfxServerConfig { IP = Prironor.Common.Config.ServerXmlConfig.GetInstance().TradeServer.First(x => x.ServerKey == "secu").IP };
            // The new GUID makes every name distinct, so each call asks the factory for a name no
            // earlier call used.
            var comm = T2Factory.Instance().GetT2Comm("ufx-test-" + Guid.NewGuid().ToString("N"), cfg);
            // When the connection is down, LastErrorInfo becomes the failure message.
            Assert.True(comm.IsConnected(), comm.LastErrorInfo);
            return comm;
        }

        /// <summary>
        /// Sends one request through RequestHelper and returns every row of the answer.
        /// </summary>
        private static List<Rsp> Call<Req, Rsp>(CommunicationHelper comm, Req req)
            where Req : IApiReq
            where Rsp : IApiRsp, new()
        {
            var rows = new List<Rsp>();
            // RunContinuationsAsynchronously keeps waiting code off the callback thread, and
            // TrySetResult does not throw if a second row is also flagged as last.
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Every row, the last one included, is added to the list before the flag completes the
            // wait.
            int ret = new RequestHelper<Req, Rsp>(req, (obj, isLast) =>
            {
                rows.Add((Rsp)obj);
                if (isLast)
                    done.TrySetResult(true);
            }).Execute(comm);
            // A nonzero return means the request was not sent, so no answer would arrive.
            Assert.Equal(0, ret);
            // Task.Wait returns false on timeout instead of throwing, and the assert turns that
            // into a failure that names the function.
            Assert.True(done.Task.Wait(Wait), "no answer to function " + req.FunctionID);
            return rows;
        }

        private static Session Login()
        {
            var comm = Connect();
            // Single requires the login answer to be exactly one row.
            var rsp = Call<Req331100, Rsp331100>(comm, new Req331100
            {
                OpEntrustWay = '7',
                InputContent = '1',
                ContentType = "0",
                AccountContent = Account,
                Password = "111111",
            }).Single();
            return new Session { Comm = comm, Login = rsp };
        }

        /// <summary>
        /// Orders 600000 on exchange type "1" at the caller's amount and price, using the login's
        /// branch, account and token.
        /// </summary>
        private static Rsp333002 Entrust(Session s, int amount, double price)
        {
            return Call<Req333002, Rsp333002>(s.Comm, new Req333002
            {
                OpEntrustWay = '7',
                BranchNo = s.Login.BranchNo,
                TradeUnit = s.Login.AccountID,
                Password = "111111",
                UserToken = s.Login.UserToken,
                ExchangeType = "1",
                StockCode = "600000",
                EntrustAmount = amount,
                EntrustPrice = price,
                EntrustBs = '1',
                EntrustProp = "0",
            }).Single();
        }

        /// <summary>
        /// QueryMode '0' returns the account's order rows; Single picks the row with this entrust
        /// number and fails if none match or several do.
        /// </summary>
        private static Rsp333101 QueryOrder(Session s, int entrustNo)
        {
            return Call<Req333101, Rsp333101>(s.Comm, new Req333101
            {
                OpEntrustWay = '7',
                BranchNo = s.Login.BranchNo,
                TradeUnit = s.Login.AccountID,
                Password = "111111",
                UserToken = s.Login.UserToken,
                QueryMode = '0',
            }).Single(o => o.EntrustNo == entrustNo);
        }

        [Fact]
        public void Login_returns_the_account_and_a_session_token()
        {
            var s = Login();

            Assert.Equal(0, s.Login.ErrorNo);
            Assert.Equal(Account, s.Login.AccountID);
            Assert.False(string.IsNullOrEmpty(s.Login.UserToken));
        }

        [Fact]
        public void Entrust_shows_in_the_order_query_and_is_pushed_to_the_subscriber()
        {
            var s = Login();
            // The BlockingCollection lets the test thread wait, with a timeout, for pushes
            // delivered on another thread.
            var pushes = new BlockingCollection<Push23>();
            var suber = new SubscriberHelper(s.Comm);
            // InitSubscriber binds the helper to this connection's T2 name before the subscription
            // is made.
            suber.InitSubscriber(s.Comm.GetT2Name());
            int index = suber.Subscriber<Push23>(new Sub23 { BranchNo = s.Login.BranchNo, FundAccount = s.Login.AccountID },
                push => pushes.Add((Push23)push));
            // A positive index means the subscription was registered before the entrust was sent.
            Assert.True(index > 0);

            // below the ask, so the order rests on the book
            var rsp = Entrust(s, 100, 9.95);

            Assert.Equal(0, rsp.ErrorNo);
            Assert.True(rsp.EntrustNo > 0);
            Push23 pushed;
            // Pushes for other orders of the account, for example from earlier tests, are skipped
            // until one carries this entrust number, and each take waits up to Wait.
            do
            {
                Assert.True(pushes.TryTake(out pushed, Wait), "no order push");
            } while (pushed.EntrustNo != rsp.EntrustNo);
            Assert.Equal('2', pushed.EntrustStatus);
            Assert.Equal("600000", pushed.StockCode);
            var order = QueryOrder(s, rsp.EntrustNo);
            Assert.Equal('2', order.EntrustStatus);
            Assert.Equal("600000", order.StockCode);
        }

        [Fact]
        public void Push_of_a_filled_order_carries_its_traded_amount()
        {
            var s = Login();
            // A ConcurrentQueue keeps every push so the fill can be found by scanning, whatever
            // order the pushes arrive in.
            var pushes = new ConcurrentQueue<Push23>();
            var suber = new SubscriberHelper(s.Comm);
            suber.InitSubscriber(s.Comm.GetT2Name());
            Assert.True(suber.Subscriber<Push23>(new Sub23 { BranchNo = s.Login.BranchNo, FundAccount = s.Login.AccountID }, push => pushes.Enqueue((Push23)push)) > 0);

            // at the ask, so it fills at once; the command engine counts the push's traded amount
            var rsp = Entrust(s, 100, 10.01);

            // SpinUntil polls until a push for this order with status '8' arrives or Wait runs
            // out.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => pushes.Any(p => p.EntrustNo == rsp.EntrustNo && p.EntrustStatus == '8'), Wait), "no push of the fill");
            // Single also fails if that push arrived twice.
            Assert.Equal(100, pushes.Single(p => p.EntrustNo == rsp.EntrustNo && p.EntrustStatus == '8').BusinessAmount);
        }

        [Fact]
        public void Withdraw_cancels_a_resting_order()
        {
            var s = Login();
            // 9.90 is below the 10.01 ask, so the order stays open and can still be withdrawn.
            var entrust = Entrust(s, 100, 9.90);

            var rsp = Call<Req333017, Rsp333017>(s.Comm, new Req333017
            {
                OpEntrustWay = '7',
                BranchNo = s.Login.BranchNo,
                TradeUnit = s.Login.AccountID,
                Password = "111111",
                UserToken = s.Login.UserToken,
                ExchangeType = "1",
                EntrustNo = entrust.EntrustNo,
            }).Single();

            Assert.Equal(0, rsp.ErrorNo);
            // The answer names the cancelled order as EntrustNoOld, and the query then shows its
            // status as '6'.
            Assert.Equal(entrust.EntrustNo, rsp.EntrustNoOld);
            Assert.Equal('6', QueryOrder(s, entrust.EntrustNo).EntrustStatus);
        }

        [Fact]
        public void Quote_subscription_is_answered_and_pushes_a_snapshot()
        {
            var comm = Connect();
            var acks = new BlockingCollection<RspSubcriber>();
            var quotes = new BlockingCollection<Push11>();
            var req = new ReqSubcriber { IssueType = 11, ExchangeType = "1" };
            req.list.Add("600000");

            // Mc10Mgr takes two callbacks: one for the subscribe answer and one for each quote
            // snapshot.
            int ret = Mc10Mgr.Instance().Subscribe<RspSubcriber, Push11>(comm, req,
                ack => acks.Add((RspSubcriber)ack), push => quotes.Add((Push11)push));

            Assert.Equal(0, ret);
            Assert.True(acks.TryTake(out var rsp, Wait), "no subscribe answer");
            Assert.Equal(0, rsp.ErrorNo);
            Assert.True(quotes.TryTake(out var quote, Wait), "no quote push");
            Assert.Equal("600000", quote.Code);
            Assert.True(quote.LatestPrice > 0);
            // The precision argument rounds both values to six places, so the double ask compares
            // equal to 10.01.
            Assert.Equal(10.01, quote.SellPrice[0], 6);
        }

        [Fact]
        public void A_push_handler_that_throws_does_not_stop_later_pushes()
        {
            var comm = Connect();
            var quotes = new BlockingCollection<Push11>();
            var req = new ReqSubcriber { IssueType = 11, ExchangeType = "1" };
            req.list.Add("600000");
            req.list.Add("510050");
            // Counts deliveries across callback threads; Interlocked makes only the first call
            // throw.
            int pushes = 0;

            // the handler fails on the first snapshot; the second must still be delivered
            int ret = Mc10Mgr.Instance().Subscribe<RspSubcriber, Push11>(comm, req, ack => { }, push =>
            {
                if (System.Threading.Interlocked.Increment(ref pushes) == 1)
                    throw new InvalidOperationException("handler fault");
                quotes.Add((Push11)push);
            });

            Assert.Equal(0, ret);
            Assert.True(quotes.TryTake(out var quote, Wait), "no push after the failing one");
            // The snapshot taken must be 510050's, which means the delivery that threw is expected
            // to be 600000's, the first code in the list.
            Assert.Equal("510050", quote.Code);
        }

        [Fact]
        public void Entrust_beyond_the_enable_balance_comes_back_as_an_error()
        {
            var s = Login();

            // 1,000,000 shares at 10.00 cost ten times the account's balance
            var rsp = Entrust(s, 1000000, 10.00);

            // The rejection comes back in the answer row as a nonzero ErrorNo and no entrust
            // number.
            Assert.NotEqual(0, rsp.ErrorNo);
            Assert.Contains("enable balance", rsp.ErrorInfo);
            Assert.Equal(0, rsp.EntrustNo);
        }

        [Fact]
        public void Login_sent_synchronously_returns_the_servers_answer()
        {
            var comm = Connect();

            // ExecuteSync returns the answer directly, so no callback is passed and the result is
            // cast to the response type.
            var rsp = (Rsp331100)new RequestHelper<Req331100, Rsp331100>(new Req331100
            {
                OpEntrustWay = '7',
                InputContent = '1',
                ContentType = "0",
                AccountContent = Account,
                Password = "111111",
            }, null).ExecuteSync(comm);

            Assert.Equal(0, rsp.ErrorNo);
            Assert.False(string.IsNullOrEmpty(rsp.UserToken));
        }

        [Fact]
        public void Combined_push_keeps_the_entrust_and_the_traded_amount_of_an_order_row()
        {
            // 35 fields; 11 is the entrust amount, 14 the traded amount, 15 the withdrawable amount
            var fields = Enumerable.Repeat("", 35).ToArray();
            // Distinct values in the three positions show whether the parser maps each field to
            // its own property.
            fields[11] = "10";
            fields[14] = "4";
            fields[15] = "6";
            var packer = new T2Packer();
            packer.BeginPack("common_info_return");
            packer.AddField("QH");
            packer.AddValue("F80001\u000193000\u0001");
            packer.NewDataset("entrust_return", 0);
            packer.AddField("QH");
            packer.AddField("entrust_return_type", T2PackerFieldType.TYPE_CHAR);
            packer.AddValue(string.Join('\x01', fields));
            packer.AddValue('O');
            // These datasets get only a QH field and no value, so they hold no rows; this is why
            // orlist can hold the single entrust row.
            foreach (var name in new[] { "trade_return", "trading_account_return", "position_return" })
            {
                packer.NewDataset(name, 0);
                packer.AddField("QH");
            }
            packer.EndPack();

            var push = new Push33115();
            // The packed buffer is parsed through T2UnPacker, the same way a received push would
            // be.
            push.Parser(new T2UnPacker(packer.PackerBuffer));

            var order = push.orlist.Single();
            Assert.Equal(10, order.EntrustAmount);
            Assert.Equal(4, order.BusinessAmount);
            Assert.Equal(6, order.WithdrawAmount);
        }
    }
}
