using System.Collections.Generic;
using System.Linq;
using HSUCF.WPF.Core;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.Shell;
using Xunit;

namespace Prironor.Tests.Shell
{
    /// <summary>
    /// The main window's DataContext as 054 reaches it: TradeTools, UCUnilityOption and UCUnilitySecu
    /// look its methods up by name and call them without arguments; the screens open by the id the
    /// main window handles.
    /// </summary>
    public class ShellViewModelTests : IHandle<OpenPlugined>
    {
        private readonly List<int> opened = new List<int>();

        public void MsgHandle(OpenPlugined value, string srcHandleID = null)
        {
            lock (opened) opened.Add(value.Id);
        }

        [Fact]
        public void The_password_and_end_of_day_items_open_their_screens_by_id()
        {
            object dataContext = new ShellViewModel();
            UcfContext.EventAggregator.Subscribe(this);
            try
            {
                foreach (string name in new[] { "ShowChangePassword", "SettingEndDay" })
                    dataContext.GetType().GetMethod(name).Invoke(dataContext, null);
            }
            finally
            {
                UcfContext.EventAggregator.Unsubscribe(this);
            }
            Assert.NotNull(dataContext.GetType().GetMethod("ChangeSkin"));
            int[] ids = { (int)ConstPluginID.PLUGIN_ACCOUNT_CHANGE_PWD, (int)ConstPluginID.PLUGIN_ACCOUNT_CONFIRM };
            Assert.Equal(ids, opened.Where(ids.Contains));
        }
    }
}
