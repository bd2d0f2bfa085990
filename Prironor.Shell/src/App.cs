using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using System.Windows;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;
using IUV.Core;
using Prironor.Adapter;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Business.ExpCalc.Service;
using Prironor.Common.Public;
using Prironor.DataModel.Common;
using SELLAFEN;
using SELLAFEN.DataCenter;

namespace Prironor.Shell
{
    /// <summary>
    /// The program's start: business context, login window, the services after login, then the main window.
    /// </summary>
    public class App : Application, IHandle<string>
    {
        /// <summary>The id the login window sends "loginInSuccess" to.</summary>
        private const string MainWindowId = "MainWndForHorizontalMenus";

        private UserBase loginUser;
        private ShellWindow shell;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // The parts read their files (Config/..., Schema/...) relative to the program's folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            ShutdownMode = ShutdownMode.OnExplicitShutdown;

            CreateStrategyDb();
            BusinessContext.GetInstance().InitBusinessContext();

            // The login window closes itself and sends "loginInSuccess" here when it is handed the
            // logged-in UserBase on the event aggregator, which OnLogin does once the account is loaded.
            UcfContext.EventAggregator.Subscribe(this, MainWindowId);
            ClientService.GetInstance().RspLoginNotify += OnLogin;
            var login = new LoginOption((int)BusiType.OPTION_T);
            // Closing it without a login ends the program (checked after the close's own publish).
            login.Closed += (s, a) => Dispatcher.BeginInvoke(new Action(() => { if (shell == null) Shutdown(); }));
            login.Show();
        }

        /// <summary>The strategy store (010) from Schema/strategy.sql, at App.config's DefaultDB; its tables are made only when missing.</summary>
        private static void CreateStrategyDb()
        {
            using (var cnn = new SQLiteConnection(ConfigurationManager.ConnectionStrings["DefaultDB"].ConnectionString))
            {
                cnn.Open();
                using (var cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = File.ReadAllText(Path.Combine("Schema", "strategy.sql"));
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>The login's task chain has loaded the account (the window shows "loading" until then).</summary>
        private void OnLogin(UserBase user, TaskPoolNotice notice, UserStatus status)
        {
            if (status != UserStatus.DataInited)
                return;
            ClientService.GetInstance().RspLoginNotify -= OnLogin;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                loginUser = user;
                UcfContext.EventAggregator.Publish(user);
            }));
        }

        /// <summary>"loginInSuccess" from the login window: the services that need a logged-in user, then the main window.</summary>
        public void MsgHandle(string value, string srcHandleID = null)
        {
            if (value != "loginInSuccess" || shell != null)
                return;
            UserLoginMgr.GetInstance().SystemInit();
            CMDCoreDataService.GetInstance().Init();
            CMDExpCalcService.GetInstance().Init();
            IuvContext.QuoteAdapter.Register(new IUVHQAdapter());
            PublicDataService.GetInstance().LoadUserCustomHQInfos();

            UserBase user = loginUser ?? TradeUtility.getInstance().getCurrentOptionOrStockUserBase(BusiType.OPTION_T);
            ClientService.GetInstance().SetCurUserBase(user);
            // The SELLAFEN screens' data center, as the option strategy windows (053) set it.
            SELLAFENContext.EntrustData.SetDataApi(new OptionAdapter(user));
            OptionGroupAccountType? accountType = AccountTypeOf(user.BusiType);
            if (accountType != null)
                SELLAFENContext.EntrustData.AddAccount(new Account { AccountType = accountType.Value, AccountID = user.AccountID, AcountName = user.AccountName });

            shell = new ShellWindow(new PluginCatalog(Path.Combine("Config", "Plugins.xml")));
            shell.Closed += (s, a) => Shutdown();
            MainWindow = shell;
            PBoxContext.MainWindow = shell;
            shell.Show();
        }

        /// <summary>The risk-room business types and their group account types (as 053's view models add them); an option login is the room's client, an option account.</summary>
        private static OptionGroupAccountType? AccountTypeOf(BusiType busiType)
        {
            switch (busiType)
            {
                case BusiType.OptionRiskRoom_Firm: return OptionGroupAccountType.Head;
                case BusiType.OptionRiskRoom_Firm_Security: return OptionGroupAccountType.Isolation;
                case BusiType.OptionRiskRoom_Client: return OptionGroupAccountType.General;
                default: return null;
            }
        }
    }
}
