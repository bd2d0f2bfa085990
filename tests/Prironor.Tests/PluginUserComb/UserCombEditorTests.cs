/*
 * Exercises the user-combination editor and the expired-combination clean-up against a SQLite
 * store, which the constructor moves to a temporary folder while the default path is still set.
 * CreateSpread fills in an EditUserCombContractViewModel with two IF legs, saves it, and returns
 * what PublicDataService then serves under the product id followed by the expiry. The tests
 * compare that result with the rows read back through UserCombContractSqlLiteDao, with a custom
 * quote page's rows, and with the leg modes set by SetAggressive. The last test checks what
 * ClearExpiredVM leaves after one of two combinations is marked as trading.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Impl;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Plugin.HQ.ViewModel;
using Prironor.Plugin.UserComb.ViewModel;
using Xunit;

namespace Prironor.Tests.PluginUserComb
{
    /// <summary>
    /// The user-combination editor and the expired-combination clean-up over PublicDataService,
    /// which keeps the combinations in the SQLite store (024) through UserCombContractSqlLiteDao.
    /// </summary>
    [Collection("SqlQueueService")]
    public class UserCombEditorTests
    {
        /// <summary>
        /// Guards the check-and-switch of SqlDef.DbFile, so only the first constructor that sees
        /// the default path creates a temporary database; later constructors see the changed path
        /// and reuse that database.
        /// </summary>
        private static readonly object InitLock = new object();

        public UserCombEditorTests()
        {
            lock (InitLock)
            {
                // A database another test class already made is used as it is (CreateDB would empty it).
                if (SqlDef.DbFile == Path.Combine("Config", "PBoxClient.db"))
                {
                    // A folder named by a new GUID under the temp path, so this run's store never
                    // writes to Config/PBoxClient.db.
                    string dir = Path.Combine(Path.GetTempPath(), "prironor-usercomb-" + Guid.NewGuid().ToString("N"));
                    SqlDef.DbFile = Path.Combine(dir, "Config", "PBoxClient.db");
                    new CreateDBService().CreateDB();
                    // The folder is deleted recursively when the process exits, not after each
                    // test, because later tests in the same process keep using the same file.
                    AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(dir, true);
                }
            }
        }

        /// <summary>The stored combinations, as the program loads them at start.</summary>
        private static List<UserCombContractModel> Stored() => new UserCombContractSqlLiteDao().GetUserCombContractList();

        /// <summary>
        /// Polls read every 25 ms until done accepts the value, for at most 200 more reads (about 5
        /// seconds). It returns the last value read even if done never held, so callers must assert
        /// on the result themselves.
        /// </summary>
        private static T WaitFor<T>(Func<T> read, Func<T, bool> done)
        {
            T value = read();
            for (int i = 0; i < 200 && !done(value); i++)
            {
                Thread.Sleep(25);
                value = read();
            }
            return value;
        }

        /// <summary>A product id no other test uses, so the combination codes never clash.</summary>
        private static string NewProduct() => "T" + Guid.NewGuid().ToString("N").Substring(0, 6);

        /// <summary>A new two-leg spread filled in and saved through the advanced editor.</summary>
        private static UserCombContractModel CreateSpread(string product)
        {
            var vm = new EditUserCombContractViewModel(null);
            // With false, the editor starts without leg rows and the legs come from AddLeg below;
            // with true, the simple layout starts with two empty rows.
            vm.InitLegs(false);
            vm.UserCombContract.ProductID = product;
            vm.UserCombContract.ExpireDate = "2606";
            vm.UserCombContract.CombName = "spread";
            vm.UserCombContract.SpreadFormula = "p1 - p2";
            vm.UserCombContract.MinPriceStep = 0.2;
            vm.AddLeg("IF2606", "F4", "IF");
            // Only the second leg's Direction is changed, to '2'; the first leg keeps the
            // direction AddLeg gives it.
            vm.AddLeg("IF2609", "F4", "IF").Direction = '2';
            Assert.True(vm.AddUserComb());
            // The combination code is the product id followed by ExpireDate, so for a product id
            // of T1a2b3c the service key is T1a2b3c2606.
            return PublicDataService.GetInstance().GetUserCombContract(product + "2606");
        }

        [Fact]
        public void CombinationCreatedAndEditedInTheEditorIsStoredAndReadBack()
        {
            string product = NewProduct();
            UserCombContractModel created = CreateSpread(product);

            // Single fails when the saved LocalID appears zero times or more than once, so this
            // also catches a save that duplicated the row.
            UserCombContractModel stored = Stored().Single(c => c.LocalID == created.LocalID);
            Assert.Equal(product + "2606", stored.CombCode);
            Assert.Equal("p1 - p2", stored.SpreadFormula);
            Assert.Equal(new[] { "IF2606", "IF2609" }, stored.GetUserCombLegList().OrderBy(l => l.SequenceID).Select(l => l.Contract));

            var edit = new EditUserCombContractViewModel(created);
            edit.InitLegs(false);
            edit.UserCombContract.CombName = "calendar";
            edit.UserCombContract.SpreadFormula = "p1 - 2 * p2";
            // Removing the second leg and then adding IF2612 leaves IF2606 first; sorted by
            // SequenceID, the stored legs become IF2606 and IF2612.
            edit.RemoveLeg(edit.Legs[1]);
            edit.AddLeg("IF2612", "F4", "IF").Direction = '2';
            // Saving an editor built on an existing combination updates that combination, so the
            // lookup by the same LocalID below still finds exactly one row.
            Assert.True(edit.AddUserComb());

            stored = Stored().Single(c => c.LocalID == created.LocalID);
            Assert.Equal("calendar", stored.CombName);
            Assert.Equal("p1 - 2 * p2", stored.SpreadFormula);
            Assert.Equal(new[] { "IF2606", "IF2612" }, stored.GetUserCombLegList().OrderBy(l => l.SequenceID).Select(l => l.Contract));
            // The service now serves the edited combination under the same code.
            Assert.Equal("calendar", PublicDataService.GetInstance().GetUserCombContract(product + "2606").CombName);
        }

        [Fact]
        public void CombinationSavedOnACustomPageShowsInTheOpenPage()
        {
            // The custom-quote screen (20190) shows a page; the editor is told to put the new
            // combination on that page.
            ClientService.GetInstance().GetCustomCombPages();
            // The page is registered with ClientService before the view shows it, and it is
            // deleted at the end of the test.
            var page = new UserCombPageModel { PageName = "spreads", Source = "CustomCombPages" };
            ClientService.GetInstance().CreateNewUserPage(page);
            var shown = new UserCustomHQViewModel(40) { CurrentUserCombPage = page };
            Assert.Empty(shown.CombHqList);

            string product = NewProduct();
            // SelectedUserPage sends the saved combination to this page, so the open view's
            // CombHqList and the page's UserCustomHqInfos both gain its code without a reload.
            var vm = new EditUserCombContractViewModel(null) { SelectedUserPage = page };
            vm.InitLegs(false);
            vm.UserCombContract.ProductID = product;
            vm.UserCombContract.ExpireDate = "2606";
            vm.UserCombContract.SpreadFormula = "p1 - p2";
            vm.AddLeg("IF2606", "F4", "IF");
            vm.AddLeg("IF2609", "F4", "IF").Direction = '2';
            Assert.True(vm.AddUserComb());

            Assert.Equal(new[] { product + "2606" }, shown.CombHqList.Select(r => r.Code));
            Assert.Equal(new[] { product + "2606" }, page.UserCustomHqInfos.Select(i => i.Code));
            ClientService.GetInstance().DeleteUserPage(page.PageID);
        }

        [Fact]
        public void SimpleEditorMakesTheChosenLegAggressive()
        {
            string product = NewProduct();
            var vm = new EditUserCombContractViewModel(null);
            vm.InitLegs(true);
            // The simple layout starts with two empty leg rows.
            Assert.Equal(2, vm.Legs.Count);
            vm.Legs[0].Contract = "IF2606";
            vm.Legs[0].ExchangeType = "F4";
            vm.Legs[1].Contract = "IF2609";
            vm.Legs[1].ExchangeType = "F4";
            vm.Legs[1].Direction = '2';
            vm.UserCombContract.ProductID = product;
            vm.UserCombContract.ExpireDate = "2609";
            vm.UserCombContract.SpreadFormula = "p1 - p2";
            // Leg index 1 (IF2609) becomes the aggressive leg with a tolerance of 3 ticks;
            // SetAggressive runs before AddUserComb so the saved legs carry these modes.
            vm.AggressiveLegIndex = 1;
            vm.AggressiveTick = 3;

            vm.SetAggressive();
            Assert.True(vm.AddUserComb());

            long id = PublicDataService.GetInstance().GetUserCombContract(product + "2609").LocalID;
            List<UserCombLegModel> legs = Stored().Single(c => c.LocalID == id).GetUserCombLegList().OrderBy(l => l.SequenceID).ToList();
            // In sequence order, the first leg is stored with Mode 2 and the aggressive second leg
            // with Mode 1.
            Assert.Equal(new[] { 2, 1 }, legs.Select(l => l.Mode));
            Assert.Equal(3, legs[1].ToleranceTick);
        }

        [Fact]
        public void ClearingExpiredCombinationsKeepsOneThatIsTrading()
        {
            string expired = NewProduct(), trading = NewProduct();
            long expiredId = CreateSpread(expired).LocalID;
            long tradingId = CreateSpread(trading).LocalID;
            var service = PublicDataService.GetInstance();
            var list = new ObservableCollection<RspQryHQSnapshot> { service.GetLastHQ(expired + "2606", ""), service.GetLastHQ(trading + "2606", "") };
            var vm = new ClearExpiredVM(list);

            // A trade reference on the second combination makes Clear keep it. The finally block
            // releases the reference even if Clear throws.
            UserCombContractTradeStateService.GetInstance().IncCombTradeRef(trading + "2606");
            try
            {
                vm.Clear(null);
            }
            finally
            {
                UserCombContractTradeStateService.GetInstance().DecCombTradeRef(trading + "2606");
            }

            Assert.Equal(new[] { trading + "2606" }, list.Select(c => c.Code));
            Assert.Null(service.GetUserCombContract(expired + "2606"));
            // The stored list can lag behind the service's, which no longer serves the expired
            // code, so this polls until the expired row is gone before asserting.
            List<UserCombContractModel> stored = WaitFor(Stored, s => s.All(c => c.LocalID != expiredId));
            Assert.DoesNotContain(stored, c => c.LocalID == expiredId);
            Assert.Contains(stored, c => c.LocalID == tradingId);
        }
    }
}
