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
    /// click, which opens the covered-position window. ILock sends only for a code the panel's
    /// lock-volume list holds, filled from the lock-volume queries the panel sends when it opens.
    /// The view model's commands need WPF (its views and the message box), so the test reads the
    /// panel's button and sends the requests the view model makes for option account 90001
    /// logged in on the shipped "opt" (OptionLoginTests), whose 510050 shares the gateway locks.
    /// </summary>
    [Collection("SqlQueueService")]
    public class LockPanelTests
    {
        [Fact]
        public void The_lock_button_locks_the_typed_510050_with_lock_type_1_and_still_opens_the_window()
        {
            string button = File.ReadLines(Path.Combine(SellafenScreens.ThemeTemplateTests.Root, "050_PrironorPluginExercise", "src", "UCOptionView", "CoveredView.xaml")).Single(l => l.Contains("x:Name=\"btnLock\""));
            Assert.Contains("Command=\"{Binding ILock}\"", button);
            Assert.Contains("Click=\"btnLock_Click\"", button);

            new OptionLoginTests();
            var client = ClientService.GetInstance();
            UserBase user = client.GetUserBaseByStrAcount("90001");
            // The panel's first query (QueryLockData: exchange "20", lock type '1'): the shares of 510050 free to lock.
            double Lockable()
            {
                var req = new ReqQryLockVolumeField { RequestID = PublicDataService.GetInstance().Scaler.RequestID, ExchangeID = "20", LockType = '1' };
                RspQryLockVolumeField row = null;
                Action<RspQryLockVolumeField> onRow = r => { if (r.RequestID == req.RequestID && r.UnderlyingInstrID == "510050") row = r; };
                client.RspQryLockVolumeFieldNotify += onRow;
                try
                {
                    client.ReqQryLockVolume(req, user);
                    Assert.True(WaitUntil(() => row != null), "510050 is not listed");
                    Assert.Equal(new object[] { "90001", "1", '1' }, new object[] { row.AccountID, row.ExchangeID, row.LockType });
                    return row.AvailablePositionVolume;
                }
                finally { client.RspQryLockVolumeFieldNotify -= onRow; }
            }
            double free = Lockable();
            Assert.True(free >= 1000, "lockable " + free);
            var locked = Lock(user, 1000, '1');
            try
            {
                Assert.True(locked.ErrorNo == 0, locked.ErrorInfo);
                Assert.Equal(new object[] { '1', "510050", 1000.0, "90001" }, new object[] { locked.LockType, locked.UnderlyingInstrID, locked.OrderVolume, locked.AccountID });
                Assert.Equal(free - 1000, Lockable());
                // The panel's lock-order query (QueryLockData: every lock order of the account) lists the lock.
                RspQryLockField order = null;
                Action<RspQryLockField> onOrder = r => { if (r.LockOrderSysID == locked.LockOrderSysID) order = r; };
                client.RspQryLockFieldNotify += onOrder;
                client.ReqQryLock(new ReqQryLockField { ExchangeID = string.Empty, LockOrderSysID = string.Empty, UnderlyingInstrID = string.Empty }, user);
                Assert.True(WaitUntil(() => order != null), "the lock order is not listed");
                client.RspQryLockFieldNotify -= onOrder;
                Assert.Equal(new object[] { "90001", "510050", '1', 1000.0, '8' }, new object[] { order.AccountID, order.UnderlyingInstrID, order.LockType, order.LockVolume, order.OrderStatus });
                // The position query answers the same free shares.
                int held = -1;
                client.QryHold(new ReqQryField { ExchangeType = "1", Code = "510050" }, user, (h, last) => { if (h.EntrustCode == "510050") held = h.EnableAmount; });
                Assert.True(WaitUntil(() => held == free - 1000), "free shares in the position answer " + held);

                var refused = Lock(user, free, '1');
                Assert.Contains("not enough shares to lock", refused.ErrorInfo);
            }
            finally { Assert.True(Lock(user, 1000, '2').ErrorNo == 0, "the shares were not unlocked"); }
            Assert.Equal(free, Lockable());
        }

        /// <summary>ILock's (IUnLock's with '2') request for 510050 and the amount typed in the panel.</summary>
        internal static RspLockInsertField Lock(UserBase user, double volume, char type)
        {
            var client = ClientService.GetInstance();
            var req = new ReqLockInsertField { RequestID = PublicDataService.GetInstance().Scaler.RequestID, OrderVolume = volume, ExchangeID = "11", UnderlyingInstrID = "510050", LockType = type };
            RspLockInsertField answer = null;
            Action<RspLockInsertField> onAnswer = a => { if (a.RequestID == req.RequestID) answer = a; };
            client.RspLockInsertFieldNotify += onAnswer;
            try
            {
                client.ReqLockInsert(req, user);
                Assert.True(WaitUntil(() => answer != null), "no answer to the lock");
                return answer;
            }
            finally { client.RspLockInsertFieldNotify -= onAnswer; }
        }
    }
}
