using System;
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
    /// ClientService.ReqExerciseOrderInsert; their view models hold WPF types, so the test sends
    /// that call for option account 90002 / 222222 (HSInsGateway.json, funds only) logged in on the
    /// shipped "opt" after 90001, which first buys the call 10008001 (strike 2.80, contract size
    /// 10000, offered at 0.2687) through ClientService.
    /// </summary>
    [Collection("SqlQueueService")]
    public class ExerciseTests
    {
        [Fact]
        public void An_exercised_call_is_answered_and_its_strike_leaves_the_available_funds()
        {
            new OptionLoginTests();
            UserBase user = OptionLoginTests.LoggedIn("90002", "222222");
            OptionLoginTests.Order("10008001", '1', '1', 0.2687, user);
            double before = OptionLoginTests.Available(user);

            var client = ClientService.GetInstance();
            RspExerciseOrderInsertField answer = null;
            Action<RspExerciseOrderInsertField> onExercise = a => answer = a;
            client.RspExerciseOrderInsertFieldNotify += onExercise;
            try
            {
                Assert.Equal(0, client.ReqExerciseOrderInsert(new ReqExecOrderInsert { ExchangeType = "10", Code = "10008001", ApplyAmount = 1, ApplyFlag = '1', HedgeType = '0' }, user));
                Assert.True(WaitUntil(() => answer != null), "no answer to the exercise");
                Assert.True(answer.ErrorNo == 0, answer.ErrorInfo);
            }
            finally { client.RspExerciseOrderInsertFieldNotify -= onExercise; }
            Assert.Equal(before - 2.8 * 1 * 10000, OptionLoginTests.Available(user), 6);
        }
    }
}
