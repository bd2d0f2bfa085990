/*
 * Drives option exercise requests through the ClientService singleton against the gateway and
 * checks the results: an exercise or abandon answer, the pushed and queried exercise rows, a
 * cancel, assignment to another account's short position, the cached free volume, and a call/put
 * pair exercised together. Each test logs an account in, buys the option with
 * OptionLoginTests.Order, then sends the exercise through Exercise, which stamps a fresh RequestID
 * and waits for the answer carrying it. Every handler added to a ClientService event is removed in
 * a finally block, so later tests on the shared singleton do not receive it. Cash effects are
 * checked with OptionLoginTests.Available against a value read after the buys.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Prironor.Common.Converters;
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
    /// The exercise screens (050 ExerciseModel, 060 TradeInterImpl.sendExeciseEntrust) send
    /// ClientService.ReqExerciseOrderInsert with ApplyFlag '1' (exercise) or '0' (abandon); their
    /// view models hold WPF types, so the tests send the calls they make. Option account 90002 /
    /// 222222 (HSInsGateway.json, funds only) logged in on the shipped "opt" after 90001 buys the
    /// call 10008001 (strike 2.80, contract size 10000, offered at 0.2687); 90004 / 444444 (funds
    /// and 20000 shares of 510050) and 90005 / 555555 (funds only) are the accounts of the list,
    /// assignment and pair tests. The gateway holds an exercise until it settles it after the day.
    /// </summary>
    [Collection("SqlQueueService")]
    public class ExerciseTests
    {
        [Fact]
        public void An_exercised_call_is_answered_and_its_strike_leaves_the_available_funds()
        {
            // Constructing OptionLoginTests runs its set-up before the account is looked up.
            new OptionLoginTests();
            UserBase user = OptionLoginTests.LoggedIn("90002", "222222");
            // Two lots are bought: one is used by the abandon and one by the exercise.
            OptionLoginTests.Order("10008001", '1', '1', 0.2687, user);
            OptionLoginTests.Order("10008001", '1', '1', 0.2687, user);
            // Read after both buys, so the premiums are already out of the figure and only the
            // exercise moves it.
            double before = OptionLoginTests.Available(user);

            // An abandon (ExerciseModel.OptDrop) is answered and moves no cash.
            Assert.True(Exercise(new ReqExecOrderInsert { ExchangeType = "10", Code = "10008001", ApplyAmount = 1, ApplyFlag = '0', HedgeType = '0' }, user).ErrorNo == 0);
            // Compared to 6 decimal places.
            Assert.Equal(before, OptionLoginTests.Available(user), 6);
            var answer = Exercise(new ReqExecOrderInsert { ExchangeType = "10", Code = "10008001", ApplyAmount = 1, ApplyFlag = '1', HedgeType = '0' }, user);
            Assert.True(answer.ErrorNo == 0, answer.ErrorInfo);
            Assert.Equal(new object[] { "10008001", 1.0, '2' }, new object[] { answer.InstrumentID, answer.OrderVolume, answer.OrderStatus });
            // The strike leaves the available funds: 2.80 × 1 lot × contract size 10000 = 28000
            // less than before.
            Assert.Equal(before - 2.8 * 1 * 10000, OptionLoginTests.Available(user), 6);
        }

        /// <summary>ExerciseModel's list: the exercise is pushed and queried (QryExercise), and its cancel button (ReqExerciseOrderAction with the row's ids) cancels it once.</summary>
        [Fact]
        public void An_exercise_is_pushed_and_listed_and_cancelled_once()
        {
            new OptionLoginTests();
            UserBase user = OptionLoginTests.LoggedIn("90004", "444444");
            OptionLoginTests.Order("10008002", '1', '1', 0.1854, user);
            double before = OptionLoginTests.Available(user);
            var client = ClientService.GetInstance();
            var pushed = new ConcurrentQueue<RspExpireSerialQry>();
            // The event carries both pushed rows and query rows, for every logged-in account, so
            // only pushes of 90004 are kept. The queue is concurrent because the handler may run
            // on another thread while the test thread reads it.
            Action<RspExpireSerialQry, bool, bool> onRow = (r, push, end) => { if (push && r?.AccountID == "90004") pushed.Enqueue(r); };
            // Subscribed before the exercise is sent, so its push is not missed.
            client.SpeedExerciseFieldNotify += onRow;
            try
            {
                var answer = Exercise(new ReqExecOrderInsert { ExchangeType = "10", Code = "10008002", ApplyAmount = 1, ApplyFlag = '1', HedgeType = '0' }, user);
                Assert.True(answer.ErrorNo == 0, answer.ErrorInfo);
                Assert.True(WaitUntil(() => pushed.Any(r => r.BrokerOrderID == answer.BrokerOrderID && r.OrderStatus == '2')), "the exercise is not pushed");
                // 10008002's strike: 2.90 × 10000 = 29000 is taken from the available funds.
                Assert.Equal(before - 2.9 * 10000, OptionLoginTests.Available(user), 6);

                RspExpireSerialQry listed = null;
                // Only non-push rows with this exercise's BrokerOrderID are taken, so the pushes
                // on the same event are not mistaken for the query answer.
                Action<RspExpireSerialQry, bool, bool> onQuery = (r, push, end) => { if (!push && r?.BrokerOrderID == answer.BrokerOrderID) listed = r; };
                client.SpeedExerciseFieldNotify += onQuery;
                client.QryExercise(new ReqExpireSerialQry { RequestNum = 1000 }, user);
                Assert.True(WaitUntil(() => listed != null), "the exercise is not listed");
                client.SpeedExerciseFieldNotify -= onQuery;
                Assert.Equal(new object[] { "10", "10008002", 1.0, '1', '2' }, new object[] { listed.ExchangeID, listed.InstrumentID, listed.OrderVolume, listed.ExerciseType, listed.OrderStatus });

                // Builds the cancel from the listed row's ids, with a fresh RequestID on each
                // call, so the answer to the second cancel is matched apart from the first.
                RspExerciseOrderActionField Cancel()
                {
                    var req = new ReqExerciseOrderActionField { ExchangeType = listed.ExchangeID, RequestID = PublicDataService.GetInstance().Scaler.RequestID, BrokerOrderID = listed.BrokerOrderID, ExerciseOrderSysID = listed.ExerciseOrderSysID, SessionNo = listed.SessionID };
                    RspExerciseOrderActionField done = null;
                    Action<RspExerciseOrderActionField> onCancel = a => { if (a.RequestID == req.RequestID) done = a; };
                    client.RspExerciseOrderActionFieldNotify += onCancel;
                    try
                    {
                        // A return of 0 only says the request was sent; the answer arrives on
                        // RspExerciseOrderActionFieldNotify.
                        Assert.Equal(0, client.ReqExerciseOrderAction(req, user));
                        Assert.True(WaitUntil(() => done != null), "no answer to the cancel");
                        return done;
                    }
                    finally { client.RspExerciseOrderActionFieldNotify -= onCancel; }
                }
                var cancelled = Cancel();
                Assert.True(cancelled.ErrorNo == 0, cancelled.ErrorInfo);
                // Once the cancel is pushed with status '6', the 29000 taken for the strike is
                // back in the available funds.
                Assert.True(WaitUntil(() => pushed.Any(r => r.BrokerOrderID == answer.BrokerOrderID && r.OrderStatus == '6')), "the cancel is not pushed");
                Assert.Equal(before, OptionLoginTests.Available(user), 6);
                // The same row cancelled again is refused with "order already finished".
                Assert.Contains("order already finished", Cancel().ErrorInfo);
            }
            finally { client.SpeedExerciseFieldNotify -= onRow; }
        }

        /// <summary>050 ExerciseAssignVM's query lists what 90004's covered short of 10008002 (a call no other test writes) is assigned when 90005 exercises it.</summary>
        [Fact]
        public void An_exercise_is_assigned_to_the_short_position_of_another_account()
        {
            new OptionLoginTests();
            UserBase writer = OptionLoginTests.LoggedIn("90004", "444444");
            UserBase holder = OptionLoginTests.LoggedIn("90005", "555555");
            // The writer locks 10000 shares of 510050, enough to cover one lot of contract size
            // 10000, then writes that lot.
            Assert.True(LockPanelTests.Lock(writer, 10000, '1').ErrorNo == 0);
            Assert.True(CoveredTests.Write("10008002", 1, 0.1500, writer).ErrorNo == 0);
            // The holder buys the lot that it then exercises.
            OptionLoginTests.Order("10008002", '1', '1', 0.2500, holder);
            var answer = Exercise(new ReqExecOrderInsert { ExchangeType = "10", Code = "10008002", ApplyAmount = 1, ApplyFlag = '1', HedgeType = '0' }, holder);
            Assert.True(answer.ErrorNo == 0, answer.ErrorInfo);

            var client = ClientService.GetInstance();
            RspQryExerciseAssignField row = null;
            client.ReqQryExerciseAssign(new ReqQryExerciseAssignField(), writer, (r, last) => { if (r.InstrumentID == "10008002") row = r; });
            Assert.True(WaitUntil(() => row != null), "no assignment listed");
            // Expected row: 90004's position of type '2' in the call 'C', strike 2.9, one lot
            // exercised, and 1 × 10000 = 10000 shares to deliver.
            Assert.Equal(new object[] { "90004", "10", "510050", '2', 'C', 2.9, 1.0, 10000.0 }, new object[] { row.AccountID, row.ExchangeID, row.UnderlyingInstrID, row.PositionType, row.OptionsType, row.ExercisePrice, row.ExerciseVolume, row.DeliveryVolume });
        }

        /// <summary>The position cache follows an exercise and its cancel, as the gateway does: 90005's put 10008006 (strike 2.80, offered at 0.0103), which no other test exercises.</summary>
        [Fact]
        public void An_exercise_lowers_the_cached_free_volume_and_its_cancel_restores_it()
        {
            new OptionLoginTests();
            UserBase user = OptionLoginTests.LoggedIn("90005", "555555");
            var client = ClientService.GetInstance();
            // Sums the free buy-side volume of 10008006 from the client's cached holds, without
            // sending a query, so the test sees what the cache makes of the pushes.
            int Free() => client.GetHoldByUserBase(user).Where(h => h.EntrustCode == "10008006" && h.EntrustBs == '1').Sum(h => h.EnableAmount);
            int before = Free();
            OptionLoginTests.Order("10008006", '1', '1', 0.0103, user);
            // The fill arrives asynchronously, so the test waits for the extra lot instead of
            // reading once.
            Assert.True(WaitUntil(() => Free() == before + 1), "the put was not bought");

            var answer = Exercise(new ReqExecOrderInsert { ExchangeType = "10", Code = "10008006", ApplyAmount = 1, ApplyFlag = '1', HedgeType = '0' }, user);
            Assert.True(answer.ErrorNo == 0, answer.ErrorInfo);
            // The exercised lot is no longer free; the cancel below must return it.
            Assert.True(WaitUntil(() => Free() == before), "free after the exercise: " + Free());
            // The cancel takes its ids from the insert answer instead of a listed row.
            var cancel = new ReqExerciseOrderActionField { ExchangeType = "10", RequestID = PublicDataService.GetInstance().Scaler.RequestID, BrokerOrderID = answer.BrokerOrderID, ExerciseOrderSysID = answer.ExerciseOrderSysID, SessionNo = answer.SessionID };
            Assert.Equal(0, client.ReqExerciseOrderAction(cancel, user));
            Assert.True(WaitUntil(() => Free() == before + 1), "free after the cancel: " + Free());
        }

        /// <summary>
        /// 20070 OptimalComboExerciseVM pairs the holds of exchange EntrustConverter.GetExcType('0')
        /// (a call below a put's strike) and sends each pair as "call&amp;put" with ApplyFlag '1'.
        /// </summary>
        [Fact]
        public void A_call_and_put_pair_of_the_shanghai_holds_is_exercised_together()
        {
            new OptionLoginTests();
            UserBase user = OptionLoginTests.LoggedIn("90005", "555555");
            OptionLoginTests.Order("10008001", '1', '1', 0.2687, user);
            OptionLoginTests.Order("10008010", '1', '1', 0.1748, user);
            var client = ClientService.GetInstance();
            // Unlike the cached count above, asks the gateway for the hold with QryHold; -1 stays
            // until a matching buy-side row answers, and the wait fails if none does.
            int Free(string code)
            {
                int free = -1;
                client.QryHold(new ReqQryField { ExchangeType = "10", Code = code }, user, (h, last) => { if (h.EntrustCode == code && h.EntrustBs == '1') free = h.EnableAmount; });
                Assert.True(WaitUntil(() => free >= 0), "no hold of " + code);
                return free;
            }
            // The exchange is taken from the converter, and the wait checks that both legs are
            // cached under that value before the pair is sent.
            string exchange = EntrustConverter.GetExcType('0');
            Assert.True(WaitUntil(() => client.GetHoldByUserBase(user).Count(h => h.ExchangeType == exchange && (h.EntrustCode == "10008001" || h.EntrustCode == "10008010")) == 2), "the legs are not held under exchange " + exchange);
            int call = Free("10008001"), put = Free("10008010");
            double before = OptionLoginTests.Available(user);

            // The two codes are joined with '&', call first, as the pairing screen sends them;
            // HedgeType is left unset here.
            var answer = Exercise(new ReqExecOrderInsert { ExchangeType = exchange, Code = "10008001&10008010", ApplyAmount = 1, ApplyFlag = '1' }, user);
            Assert.True(answer.ErrorNo == 0, answer.ErrorInfo);
            // Each leg loses one free lot to the pair.
            Assert.Equal(new[] { call - 1, put - 1 }, new[] { Free("10008001"), Free("10008010") });
            // The put's strike (3.20) pays in more than the call's (2.80) pays out: nothing is frozen.
            Assert.Equal(before, OptionLoginTests.Available(user), 6);
        }

        /// <summary>Sends the exercise as the screens do and waits for its answer.</summary>
        internal static RspExerciseOrderInsertField Exercise(ReqExecOrderInsert req, UserBase user)
        {
            var client = ClientService.GetInstance();
            // A fresh RequestID per request lets the handler pick this answer out of every answer
            // on the event.
            req.RequestID = PublicDataService.GetInstance().Scaler.RequestID;
            RspExerciseOrderInsertField answer = null;
            Action<RspExerciseOrderInsertField> onExercise = a => { if (a.RequestID == req.RequestID) answer = a; };
            // Subscribed before sending, so an answer that arrives quickly is not missed.
            client.RspExerciseOrderInsertFieldNotify += onExercise;
            try
            {
                Assert.Equal(0, client.ReqExerciseOrderInsert(req, user));
                Assert.True(WaitUntil(() => answer != null), "no answer to the exercise");
                return answer;
            }
            finally { client.RspExerciseOrderInsertFieldNotify -= onExercise; }
        }
    }
}
