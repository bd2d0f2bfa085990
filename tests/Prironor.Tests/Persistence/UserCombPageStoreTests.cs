using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Prironor.DataModel.Common;
using Prironor.Persistence.Database.SqlLite;
using Xunit;

namespace Prironor.Tests.Persistence
{
    /// <summary>
    /// The quote-page store (UserCombHQSelectionSqlLiteService) on the schema CreateDBService writes:
    /// what one run saves, the next run's page load (SelfHQMgr.LoadAllCombPage at login) reads.
    /// </summary>
    [Collection("SqlQueueService")]
    public class UserCombPageStoreTests
    {
        public UserCombPageStoreTests()
        {
            SqlQueueServiceTests.EnsureDatabase();
        }

        /// <summary>The load as a new run does it: on a connection of its own.</summary>
        private static List<UserCombPageModel> LoadInNewRun(string account, string source)
        {
            List<UserCombPageModel> pages = null;
            var thread = new Thread(() => pages = UserCombHQSelectionSqlLiteService.GetInstance().SelectAllCombPage(account, source));
            thread.Start();
            thread.Join();
            return pages;
        }

        [Fact]
        public void SavedPagesAndTheirCodesLoadInTheNextRun()
        {
            var store = UserCombHQSelectionSqlLiteService.GetInstance();
            string account = "pages" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var custom = new UserCombPageModel { PageName = "spreads", AccountID = account, Source = "CustomCombPages" };
            var watch = new UserCombPageModel { PageName = "watch", AccountID = account, Source = "" };
            Assert.True(store.InsertUserCombPage(custom));
            Assert.True(store.InsertUserCombPage(watch));
            Assert.True(store.AddNewCombPageHQ(new SelfHqInfo { Code = "IF2606", ExchangeType = "F4", DisplayIndex = 1 }, custom.PageID));
            Assert.True(store.AddNewCombPageHQ(new SelfHqInfo { Code = "600000", ExchangeType = "1", DisplayIndex = 0 }, custom.PageID));

            UserCombPageModel loaded = Assert.Single(LoadInNewRun(account, "CustomCombPages"));
            Assert.Equal(custom.PageID, loaded.PageID);
            Assert.Equal("spreads", loaded.PageName);
            // Entries come back in display order.
            Assert.Equal(new[] { "600000", "IF2606" }, loaded.UserCustomHqInfos.Select(i => i.Code));
            // Pages without an origin are the watch list's, apart from the custom pages.
            Assert.Equal(new[] { "watch" }, LoadInNewRun(account, "").Select(p => p.PageName));

            store.DeleteAll(custom.PageID);
            Assert.Empty(LoadInNewRun(account, "CustomCombPages"));
        }
    }
}
