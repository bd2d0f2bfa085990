using System;
using System.IO;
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
    /// The lock panel (050 UCOptionView/CoveredView, DataContext Trading.LockVolume.LockViewModel):
    /// its 锁定 button runs ILock, which locks the code and amount typed in the panel, beside its
    /// click, which opens the covered-position window. The view model's commands need WPF (its
    /// views and the message box), so the test reads the panel's button and sends the request
    /// ILock makes for option account 90001 logged in on the shipped "opt" (OptionLoginTests).
    /// </summary>
    [Collection("SqlQueueService")]
    public class LockPanelTests
    {
        [Fact]
        public void The_lock_button_locks_the_typed_510050_with_lock_type_1_and_still_opens_the_window()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Prironor.sln"))) dir = dir.Parent;
            string button = File.ReadLines(Path.Combine(dir.FullName, "050_PrironorPluginExercise", "src", "UCOptionView", "CoveredView.xaml")).Single(l => l.Contains("x:Name=\"btnLock\""));
            Assert.Contains("Command=\"{Binding ILock}\"", button);
            Assert.Contains("Click=\"btnLock_Click\"", button);

            new OptionLoginTests();
            var client = ClientService.GetInstance();
            UserBase user = client.GetUserBaseByStrAcount("90001");
            // ILock's request for 510050 and 1000 typed in the panel.
            var req = new ReqLockInsertField { RequestID = PublicDataService.GetInstance().Scaler.RequestID, OrderVolume = 1000, ExchangeID = "11", UnderlyingInstrID = "510050", LockType = '1' };
            RspLockInsertField answer = null;
            Action<RspLockInsertField> onAnswer = a => { if (a.RequestID == req.RequestID) answer = a; };
            client.RspLockInsertFieldNotify += onAnswer;
            try
            {
                client.ReqLockInsert(req, user);
                Assert.True(WaitUntil(() => answer != null), "no answer to the lock");
                Assert.True(answer.ErrorNo == 0, answer.ErrorInfo);
                Assert.Equal(new object[] { '1', "510050", 1000.0 }, new object[] { answer.LockType, answer.UnderlyingInstrID, answer.OrderVolume });
            }
            finally { client.RspLockInsertFieldNotify -= onAnswer; }
        }
    }
}
