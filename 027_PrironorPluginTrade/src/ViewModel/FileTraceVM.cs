/*
 * Runs one shared follower that reads net positions from a text file and keeps each configured
 * account in step with them. Refresh parses the file into contract-to-volume pairs and publishes
 * the contracts to the UI. It then feeds each volume to one PositionDriver per account and
 * contract, created on first sight and reused afterwards. StartSync flags the tracers, resets
 * SyncCmdManager with the logged-in ones and may start a timer that calls Refresh off the UI
 * thread. Load and Save keep the file name, settings and tracers in an XML file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.View;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 文本文件跟单: each tracer (an account with a multiplier and filters) follows the net
    /// positions listed in a text file. A line of the file is "code,exchange,volume" (blank or
    /// whitespace separators also do; a negative volume is a net short); other lines are skipped.
    /// Every refresh hands each contract's volume to the tracer's PositionDriver, which sends the
    /// sync order through SyncCmdManager. The tracers, the file and the settings are kept in
    /// Config/FileTrace.xml.
    /// </summary>
    public class FileTraceVM : ViewModelBase
    {
        private static readonly Lazy<FileTraceVM> instance = new Lazy<FileTraceVM>(() => new FileTraceVM());
        /// <summary>
        /// A relative path, so it resolves against the process's current directory.
        /// </summary>
        public static string DataFile = Path.Combine("Config", "FileTrace.xml");

        /// <summary>Drivers by account + code + exchange.</summary>
        private readonly Dictionary<string, PositionDriver> drivers = new Dictionary<string, PositionDriver>();
        /// <summary>
        /// A thread-pool timer whose Refresh calls run off the UI thread; this is why Refresh
        /// marshals collection updates through RunOnUi and why the driver map is locked.
        /// </summary>
        private Timer refreshTimer;

        public static FileTraceVM GetInstance()
        {
            return instance.Value;
        }

        private FileTraceVM()
        {
            Setting = new FileTraceSetting();
            Tracers = new ObservableCollection<Tracer>();
            Contracts = new ObservableCollection<RspQryHQSnapshot>();
            Drivers = new ObservableCollection<PositionDriver>();
        }

        /// <summary>The position file followed.</summary>
        public string FileName
        {
            get { return GetValue(() => FileName); }
            set { SetValue(() => FileName, value); }
        }

        public FileTraceSetting Setting
        {
            get { return GetValue(() => Setting); }
            set { SetValue(() => Setting, value); }
        }

        public ObservableCollection<Tracer> Tracers { get; private set; }

        public Tracer CurTracer
        {
            get { return GetValue(() => CurTracer); }
            set { SetValue(() => CurTracer, value); }
        }

        /// <summary>The contracts of the last file read.</summary>
        public ObservableCollection<RspQryHQSnapshot> Contracts { get; private set; }

        /// <summary>The contract whose drivers are shown (null: all); choosing one shows its drivers.</summary>
        public RspQryHQSnapshot CurHQ
        {
            get { return GetValue(() => CurHQ); }
            set
            {
                SetValue(() => CurHQ, value);
                ShowDrivers();
            }
        }

        /// <summary>The drivers of CurHQ, one per tracer.</summary>
        public ObservableCollection<PositionDriver> Drivers { get; private set; }

        public ICommand CurHQChangedCmd
        {
            get { return new RelayCommand(ShowDrivers); }
        }

        public ICommand BrowseCmd
        {
            get
            {
                return new RelayCommand(() =>
                {
                    var dlg = new Microsoft.Win32.OpenFileDialog { Filter = "*.txt;*.csv|*.txt;*.csv|*.*|*.*" };
                    if (dlg.ShowDialog() == true)
                    {
                        FileName = dlg.FileName;
                        Refresh();
                    }
                });
            }
        }

        public ICommand RefreshCmd
        {
            get { return new RelayCommand(Refresh); }
        }

        public ICommand AddTracerCmd
        {
            get { return new RelayCommand<UIElement>(AddTracer); }
        }

        public ICommand RemoveTracerCmd
        {
            get { return new RelayCommand(RemoveTracer, () => CurTracer != null); }
        }

        /// <summary>Starts following: every tracer gets its sync order, and the file is read (again every RefreshTime seconds when IsAutoRefresh).</summary>
        public ICommand StartSyncCmd
        {
            get { return new RelayCommand(StartSync); }
        }

        public ICommand StopSyncCmd
        {
            get { return new RelayCommand(StopSync); }
        }

        /// <summary>Reads Config/FileTrace.xml; a tracer whose account is not logged in stays without a user.</summary>
        public void Load()
        {
            FileTraceData data = Util.XmlSerializerLoad<FileTraceData>(DataFile);
            // A null result leaves the current file name, settings and tracers as they are.
            if (data == null)
            {
                return;
            }
            FileName = data.FileName;
            Setting = data.Setting ?? new FileTraceSetting();
            Tracers.Clear();
            foreach (Tracer tracer in data.Tracers ?? new List<Tracer>())
            {
                // Matches the saved account and broker to a logged-in user. Only a matched tracer
                // is initialised; an unmatched one is still listed but is left out by StartSync's
                // reset and by Refresh.
                tracer.User = ClientService.GetInstance().GetUserBaseByStrAcount(tracer.AccountID, tracer.BrokerID);
                if (tracer.User != null)
                {
                    tracer.Init();
                }
                Tracers.Add(tracer);
            }
        }

        public void Save()
        {
            Util.XmlSerializerSave(DataFile, new FileTraceData { FileName = FileName, Setting = Setting, Tracers = Tracers.ToList() });
        }

        public void StartSync()
        {
            // Every tracer is flagged, even one without a user, but only tracers with a user are
            // handed to SyncCmdManager.
            foreach (Tracer tracer in Tracers)
            {
                tracer.IsSync = true;
            }
            SyncCmdManager.GetInstance().Reset(Tracers.Where(t => t.User != null).ToList());
            // Reads the file at once, so following starts without waiting for the first timer
            // tick.
            Refresh();
            // Drops any earlier timer, so a repeated StartSync never leaves two timers running.
            StopTimer();
            if (Setting.IsAutoRefresh && Setting.RefreshTime > 0)
            {
                // Both the first delay and the period are RefreshTime seconds in milliseconds; for
                // example, 5 gives a read after 5000 ms and then every 5000 ms, each on a pool
                // thread.
                refreshTimer = new Timer(s => Refresh(), null, Setting.RefreshTime * 1000, Setting.RefreshTime * 1000);
            }
        }

        /// <summary>Stops following: no more file reads, and the drivers send no orders.</summary>
        public void StopSync()
        {
            StopTimer();
            foreach (Tracer tracer in Tracers)
            {
                tracer.IsSync = false;
            }
        }

        /// <summary>Reads the file and hands each listed contract's volume to every tracer's driver.</summary>
        public void Refresh()
        {
            // A missing or unset file makes the refresh a no-op: the contracts and drivers keep
            // their last state.
            if (string.IsNullOrWhiteSpace(FileName) || !File.Exists(FileName))
            {
                return;
            }
            Dictionary<RspQryHQSnapshot, int> positions = ReadPositions(FileName);
            // Contracts is bound to the view, so it is replaced on the UI thread even when Refresh
            // runs from the timer.
            RunOnUi(() =>
            {
                Contracts.Clear();
                foreach (RspQryHQSnapshot contract in positions.Keys)
                {
                    Contracts.Add(contract);
                }
            });
            // Works on a snapshot list of tracers that have a user. Each tracer is paired with
            // every contract in the file, so 2 tracers and 3 contracts make 6 Sync calls.
            foreach (Tracer tracer in Tracers.Where(t => t.User != null).ToList())
            {
                foreach (KeyValuePair<RspQryHQSnapshot, int> position in positions)
                {
                    // The volume is passed twice: as the starting volume of a driver created now,
                    // and as the target of this sync. A driver that already exists ignores the
                    // first.
                    GetDriver(tracer, position.Key, position.Value).Sync(position.Value);
                }
            }
            RunOnUi(ShowDrivers);
        }

        /// <summary>The file's lines as contract → net volume; a code without a quote is skipped.</summary>
        public static Dictionary<RspQryHQSnapshot, int> ReadPositions(string path)
        {
            var positions = new Dictionary<RspQryHQSnapshot, int>();
            // Util.GetType(path) supplies the encoding used to read the lines.
            foreach (string line in File.ReadAllLines(path, Util.GetType(path)))
            {
                // Commas, spaces, tabs and semicolons all split the line, and empty pieces are
                // dropped. So "c1, ex1, -3" and "c1 ex1 -3" both give [c1, ex1, -3] and a volume
                // of -3; pieces after the third are ignored.
                string[] parts = line.Split(new[] { ',', ' ', '\t', ';' }, StringSplitOptions.RemoveEmptyEntries);
                int volume;
                // A line with fewer than three pieces or a non-integer third piece, such as a
                // header or "c1,ex1,2.5", is skipped without a log.
                if (parts.Length < 3 || !int.TryParse(parts[2], out volume))
                {
                    continue;
                }
                RspQryHQSnapshot contract = PublicDataService.GetInstance().GetLastHQ(parts[0], parts[1]);
                if (contract == null)
                {
                    NLogger.LogSysWarn("文件跟单: 无此合约 " + parts[0] + " " + parts[1], "");
                    continue;
                }
                // Uses the indexer, so when two lines resolve to an equal contract key the later
                // line's volume replaces the earlier one instead of throwing.
                positions[contract] = volume;
            }
            return positions;
        }

        private PositionDriver GetDriver(Tracer tracer, RspQryHQSnapshot contract, int volume)
        {
            // The key joins account, code and exchange with no separator; for example, account
            // 1001, code ab and exchange 1 give 1001ab1.
            string key = tracer.AccountID + contract.Code + contract.ExchangeType;
            PositionDriver driver;
            // Locked because Refresh may run on the timer thread while RemoveTracer or ShowDrivers
            // read or change the map on the UI thread.
            lock (drivers)
            {
                if (!drivers.TryGetValue(key, out driver))
                {
                    driver = new PositionDriver(tracer, contract, volume);
                    drivers.Add(key, driver);
                }
            }
            return driver;
        }

        private void ShowDrivers()
        {
            List<PositionDriver> shown;
            lock (drivers)
            {
                // Copies under the lock so the bound collection is filled outside it. With no
                // contract chosen, every driver is shown.
                shown = drivers.Values.Where(d => CurHQ == null || d.Contract == CurHQ).ToList();
            }
            Drivers.Clear();
            foreach (PositionDriver driver in shown)
            {
                Drivers.Add(driver);
            }
        }

        private void AddTracer(UIElement owner)
        {
            var vm = new ConfigTracerVM { IsNew = true };
            var view = new AddTracerView { DataContext = vm, Owner = owner == null ? null : Window.GetWindow(owner) };
            // A cancelled dialog, or one closed without a chosen account, adds nothing.
            if (view.ShowDialog() != true || vm.User == null)
            {
                return;
            }
            // One tracer per account: adding an account that is already listed updates that
            // tracer's multiplier and filters instead of adding a second tracer.
            var tracer = Tracers.FirstOrDefault(t => t.AccountID == vm.User.AccountID);
            if (tracer == null)
            {
                tracer = new Tracer(vm.User);
                Tracers.Add(tracer);
            }
            tracer.Multiple = vm.Multiple;
            tracer.ExchangeFilters = vm.ExchangeFilters;
            tracer.ProductFilters = vm.ProductFilters;
            tracer.ContractFilters = vm.ContractFilters;
            tracer.DisableOtherExchanges = vm.DisableOtherExchanges;
            tracer.DisableOtherProducts = vm.DisableOtherProducts;
            tracer.DisableOtherContracts = vm.DisableOtherContracts;
            CurTracer = tracer;
            Save();
        }

        private void RemoveTracer()
        {
            Tracer tracer = CurTracer;
            // Clears the flag first, then drops the tracer's drivers from the map by matching
            // their Tracer, so the displayed list and the saved file both lose it.
            tracer.IsSync = false;
            Tracers.Remove(tracer);
            lock (drivers)
            {
                foreach (string key in drivers.Where(d => d.Value.Tracer == tracer).Select(d => d.Key).ToList())
                {
                    drivers.Remove(key);
                }
            }
            ShowDrivers();
            Save();
        }

        private void StopTimer()
        {
            if (refreshTimer != null)
            {
                refreshTimer.Dispose();
                refreshTimer = null;
            }
        }

        private static void RunOnUi(Action action)
        {
            // With no WPF application the action runs inline, and on the UI thread it runs
            // directly. Otherwise it is invoked synchronously on the dispatcher, blocking the
            // caller until it finishes.
            if (Application.Current == null || Application.Current.Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                Application.Current.Dispatcher.Invoke(action);
            }
        }
    }
}
