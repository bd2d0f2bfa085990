using System;
using System.Collections.Concurrent;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Tests.BusinessCore;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.PluginOptComb
{
    /// <summary>
    /// The futures combination screens (20100, 026 FutuCombViewModel and FutuSplitViewModel; their
    /// view models hold WPF types) send these ClientService calls for the futures operator 8001
    /// logged in on the shipped "futu" server. T2Server.json: its account F80001 holds m2701 long 2
    /// and m2705 short 2, the legs of the combination "SP m2701&amp;m2705".
    /// </summary>
    [Collection("SqlQueueService")]
    public class FutuCombTests
    {
        private const string Code = "SP m2701&m2705";

        [Fact]
        public void A_futures_combination_is_listed_made_and_held()
        {
            new FuturesLoginTests();
            var client = ClientService.GetInstance();
            UserBase user = client.GetUserBaseByStrAcount("8001");
            int Combined() => (client.GetCombHoldByUserBase(user) ?? new System.Collections.Generic.List<RspCombHold>()).Where(h => h.EntrustCode == Code).Sum(h => h.HoldAmount);

            var previews = new ConcurrentQueue<RspQryCombActionInstrumentField>();
            var answers = new ConcurrentQueue<RspCombActionInsertField>();
            Action<RspQryCombActionInstrumentField> onPreview = previews.Enqueue;
            Action<RspCombActionInsertField> onAnswer = answers.Enqueue;
            client.RspQryCombActionInstrumentFieldNotify += onPreview;
            client.RspCombActionInsertFieldNotify += onAnswer;
            try
            {
                // FutuCombViewModel.QryCombPreviews: the combinations the account may make.
                client.ReqCombActionInstrument(new ReqCombActionInstrumentField { RequestID = 9000105, AccountID = user.AccountID }, user);
                RspQryCombActionInstrumentField preview = null;
                Assert.True(WaitUntil(() => (preview = previews.FirstOrDefault(p => p.RequestID == 9000105 && p.InstrumentID == Code)) != null), "the combination is not listed");
                Assert.Equal(("F2", '1'), (preview.ExchangeID, preview.Direction));

                client.ReqQryHoldComb(new ReqCombHold());
                Assert.True(WaitUntil(() => client.GetCombHoldByUserBase(user) != null), "no combined holds answer");
                int before = Combined();

                // FutuCombViewModel.ReqComb: one lot of the chosen preview.
                client.ReqCombActionInsert(new ReqCombActionInsertField
                {
                    ExchangeID = preview.ExchangeID, InstrumentID = preview.InstrumentID, CombStrategyID = preview.CombStrategyID, CombDirection = '0',
                    Direction = preview.Direction, OrderVolume = 1, HedgeType = '0', SecondHedgeType = '0', RequestID = -10115,
                }, user);
                RspCombActionInsertField answer = null;
                Assert.True(WaitUntil(() => (answer = answers.FirstOrDefault(a => a.RequestID == -10115)) != null), "no answer to the combination");
                Assert.True(answer.ErrorNo == 0, answer.ErrorInfo);

                // FutuSplitViewModel lists the combined holds of the comb-hold cache.
                client.ReqQryHoldComb(new ReqCombHold());
                Assert.True(WaitUntil(() => Combined() == before + 1), "combined: " + Combined());
            }
            finally
            {
                client.RspQryCombActionInstrumentFieldNotify -= onPreview;
                client.RspCombActionInsertFieldNotify -= onAnswer;
            }
        }
    }
}
