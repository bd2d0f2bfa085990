/*
 * Drives the business frame through the host's event aggregator. A MsgUnit carries a request, the
 * subscriber id of the asking screen and an IMsgWork. The frame runs the work's Init, which
 * publishes sub-requests to services, and once their replies return through AddMsgRspData, the
 * work's Ready calls SetRsponse, which publishes the result as MsgInfo. Recorder handlers capture
 * what arrives, and each test unsubscribes its handlers in finally because the aggregator is
 * shared by every test.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using HSUCF.WPF.Core;
using Prironor.DataModel.BusinessFrame;
using Xunit;

namespace Prironor.Tests.HSUCF
{
    /// <summary>
    /// The data model's business frame talks to the screens and services only through the host's
    /// event aggregator: these tests run its requests and replies through it.
    /// </summary>
    public class MessageRoundTripTests
    {
        /// <summary>
        /// The service copies RequestID onto its reply so the frame can match the reply to this
        /// sub-request.
        /// </summary>
        private class QuoteQuery : IRequest { public int RequestID { get; set; } public string Code; }
        private class QuoteReply { public double Price; }
        private class PingRequest : IRequest { public int RequestID { get; set; } }
        /// <summary>
        /// Serves as each unit's top-level request and, in the collecting test, as the result items
        /// themselves.
        /// </summary>
        private class ResultRequest : IRequest { public int RequestID { get; set; } }

        /// <summary>A service that takes QuoteQuery messages and answers them later through the business frame.</summary>
        private class QuoteService : IHandle<QuoteQuery>
        {
            /// <summary>
            /// Lets the test block until the frame has published the query to this service.
            /// </summary>
            public readonly ManualResetEventSlim Got = new ManualResetEventSlim();
            private QuoteQuery _query;

            public void MsgHandle(QuoteQuery value, string srcHandleID = null) { _query = value; Got.Set(); }

            public bool Answer(double price)
            {
                // The reply's RequestID must equal the query's for the frame to attach it. The
                // true result is asserted by the test.
                return BusinessFrameImpl.GetInstance().AddMsgRspData(new MsgInfo<QuoteReply>(new QuoteReply { Price = price }) { RequestID = _query.RequestID });
            }
        }

        /// <summary>A service that answers each QuoteQuery at once, while the query is still being published.</summary>
        private class InstantQuoteService : IHandle<QuoteQuery>
        {
            public void MsgHandle(QuoteQuery value, string srcHandleID = null)
            {
                // The reply is added from inside MsgHandle, while the query is still being
                // published. This covers a reply arriving before Init has returned.
                BusinessFrameImpl.GetInstance().AddMsgRspData(new MsgInfo<QuoteReply>(new QuoteReply { Price = 4.25 }) { RequestID = value.RequestID });
            }
        }

        /// <summary>The work: asks for one quote, then answers its own request with the price.</summary>
        private class QuoteWork : IMsgWork
        {
            public string SubID => "QuoteWork";
            /// <summary>
            /// Adds exactly one sub-request. Ready depends on that, since Single throws on any
            /// other count and Rsps[0] needs at least one reply.
            /// </summary>
            public bool Init(MsgUnit ru) { ru.AddSubReq(new QuoteQuery { Code = "510050" }); return true; }
            public void Ready(MsgUnit ru)
            {
                var reply = (QuoteReply)ru.SubDict.Values.Single().Rsps[0];
                // Publishes the price as MsgInfo<double>. The test sees SubID "QuoteWork" as the
                // sender id.
                ru.SetRsponse(reply.Price);
            }
        }

        private class Recorder<T> : IHandle<T>
        {
            public readonly ManualResetEventSlim Got = new ManualResetEventSlim();
            public T Value;
            public string Source;
            /// <summary>
            /// The sender id is kept so tests can check who published the message.
            /// </summary>
            public void MsgHandle(T value, string srcHandleID = null) { Value = value; Source = srcHandleID; Got.Set(); }
        }

        [Fact]
        public void QueuedWorkAsksAServiceAndItsResultReachesOnlyTheAskingScreen()
        {
            var service = new QuoteService();
            var screen = new Recorder<MsgInfo<double>>();
            var otherScreen = new Recorder<MsgInfo<double>>();
            UcfContext.EventAggregator.Subscribe(service);
            UcfContext.EventAggregator.Subscribe(screen, "RoundTripScreen");
            UcfContext.EventAggregator.Subscribe(otherScreen, "OtherScreen");
            try
            {
                var frame = BusinessFrameImpl.GetInstance();
                var unit = new MsgUnit(new ResultRequest(), "RoundTripScreen", new QuoteWork());
                frame.AddMsgUnit(unit);
                Assert.True(service.Got.Wait(5000));
                // Waits until the frame holds the unit under its WorkID, so the answer is given to
                // a registered unit. The SpinUntil result is not asserted.
                SpinWait.SpinUntil(() => frame.GetMsgUnit(unit.WorkID) != null, 5000);

                Assert.True(service.Answer(3.5));

                // Checked without waiting: the result has already been published by the time
                // Answer returns.
                Assert.True(screen.Got.IsSet);
                Assert.Equal(3.5, screen.Value.DataObj);
                Assert.Equal(unit.Req.RequestID, screen.Value.RequestID);
                Assert.Equal("QuoteWork", screen.Source);
                // A subscriber of the same message type under another id receives nothing.
                Assert.False(otherScreen.Got.IsSet);
            }
            finally
            {
                UcfContext.EventAggregator.Unsubscribe(service);
                UcfContext.EventAggregator.Unsubscribe(screen);
                UcfContext.EventAggregator.Unsubscribe(otherScreen);
            }
        }

        [Fact]
        public void AServiceThatAnswersAtOnceStillCompletesTheWork()
        {
            var service = new InstantQuoteService();
            var screen = new Recorder<MsgInfo<double>>();
            UcfContext.EventAggregator.Subscribe(service);
            UcfContext.EventAggregator.Subscribe(screen, "InstantScreen");
            try
            {
                var unit = new MsgUnit(new ResultRequest(), "InstantScreen", new QuoteWork());
                BusinessFrameImpl.GetInstance().AddMsgUnit(unit);

                // Waits up to 5 seconds here, because the result can arrive after AddMsgUnit
                // returns.
                Assert.True(screen.Got.Wait(5000));
                Assert.Equal(4.25, screen.Value.DataObj);
                Assert.Equal(unit.Req.RequestID, screen.Value.RequestID);
            }
            finally
            {
                UcfContext.EventAggregator.Unsubscribe(service);
                UcfContext.EventAggregator.Unsubscribe(screen);
            }
        }

        [Fact]
        public void SeveralResultsReachTheScreenAsOneMessageWithTheirRequestId()
        {
            var screen = new Recorder<MsgInfo<ObservableCollection<ResultRequest>>>();
            UcfContext.EventAggregator.Subscribe(screen, "CollectScreen");
            try
            {
                var unit = new MsgUnit(new ResultRequest(), "CollectScreen", new QuoteWork());
                // With false the result is only kept; the call with true sends both, so the screen
                // gets one collection of 2 under the unit's RequestID.
                unit.SetRsponse(new ResultRequest { RequestID = 1 }, false);
                unit.SetRsponse(new ResultRequest { RequestID = 2 }, true);

                Assert.True(screen.Got.IsSet);
                Assert.Equal(2, screen.Value.DataObj.Count);
                Assert.Equal(unit.Req.RequestID, screen.Value.RequestID);
            }
            finally
            {
                UcfContext.EventAggregator.Unsubscribe(screen);
            }
        }

        [Fact]
        public void AResultWithoutAnAskingScreenReachesEveryScreenOfItsType()
        {
            var screen = new Recorder<MsgInfo<string>>();
            UcfContext.EventAggregator.Subscribe(screen, "AnyScreen");
            try
            {
                // With no asking screen, the result goes to every subscriber of MsgInfo<string>
                // whatever its id.
                var unit = new MsgUnit(new ResultRequest(), null, new QuoteWork());
                unit.SetRsponse("done");

                Assert.True(screen.Got.IsSet);
                Assert.Equal("done", screen.Value.DataObj);
            }
            finally
            {
                UcfContext.EventAggregator.Unsubscribe(screen);
            }
        }

        [Fact]
        public void ANewRequestIsNumberedAndPublishedUnderItsSubscriberId()
        {
            var handler = new Recorder<PingRequest>();
            UcfContext.EventAggregator.Subscribe(handler);
            try
            {
                // StartNewMsgRequest gives the request a nonzero RequestID and publishes the same
                // instance, with "PingScreen" as the sender id.
                var sent = BusinessFrameImpl.GetInstance().StartNewMsgRequest(new PingRequest(), "PingScreen");

                Assert.True(handler.Got.IsSet);
                Assert.Same(sent, handler.Value);
                Assert.NotEqual(0, sent.RequestID);
                Assert.Equal("PingScreen", handler.Source);
            }
            finally
            {
                UcfContext.EventAggregator.Unsubscribe(handler);
            }
        }
    }
}
