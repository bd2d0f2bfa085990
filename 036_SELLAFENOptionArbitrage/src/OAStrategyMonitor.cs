/*
 * Runs the strategy monitoring panel of the option arbitrage window. It mirrors the strategy
 * templates held by the container's strategy setting region, lists their group trade managers, and
 * keeps a store of order statistics keyed by name, which the managers fill through their
 * OnAddGroupTradeSum events. Setting the container runs InitStrategyMonitor, so the container must
 * already be an OptionArbitrage, with its setting region, when that happens. StartRun starts the
 * checked templates and runs the close check at once; that check then repeats on a one-second
 * timer while some option class is still trading or a stop was declined, and it stops each class's
 * templates as its close nears. Observable collections are changed on the WPF dispatcher, because
 * timer ticks arrive on a pool thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Timers;
using Newtonsoft.Json;
using SELLAFEN.OptionArbitrage.Themes;
using HSUCF.Log;
using HSUCF.WPF.Core;
using IUV.Core;
using IUV.Common.Models.Enums;
using System.Dynamic;
using System.Windows;
using Microsoft.CSharp.RuntimeBinder;
using System.IO;

namespace SELLAFEN.OptionArbitrage
{
    public class OAStrategyMonitor : Region
    {
        /// <summary>
        /// Raises OnTimedEvent every 1000 ms once started; the handler stops it on entry and starts
        /// it again only when its restart flag is set.
        /// </summary>
        private System.Timers.Timer timer;
        /// <summary>
        /// The same dictionary instance as the container's
        /// StrategySettingRegion.StrategyTemplatesDict, and its keys are the names offered in
        /// TemplateNameList; it is reassigned only by InitStrategyMonitor and
        /// UpdateStrategyTemplates, so a replaced setting region is followed only after one of them
        /// runs.
        /// </summary>
        private Dictionary<string, OAStrategyTemplate> _strategyTemplatesDict;
        /// <summary>
        /// Order statistics keyed by TradeSumName; UpdateTradeSumGroup adds to it and
        /// UpdateTradeSums builds DisplayedTradeSums from it.
        /// </summary>
        private Dictionary<string, OAGroupTradeSum> _groupTradeSums;
        /// <summary>
        /// Names of option classes whose close confirmation was cancelled; such classes keep
        /// trading and are not asked again until they are back in trading time or StartRun empties
        /// the set.
        /// </summary>
        private HashSet<string> _declinedClasses = new HashSet<string>();
        [JsonIgnore]
        public ICommand SelecteTemplateCommand
        {
            // Each read builds a new RelayCommand around the handler, as every command property in
            // this class does.
            get { return new RelayCommand(this.OnSelecteTemplate); }
        }
        [JsonIgnore]
        public bool IsStopped
        {
            // Set false by StartRun and true by StopRun and InitStrategyMonitor.
            get { return this.GetValue(() => IsStopped); }
            set { this.SetValue(() => IsStopped, value); }
        }
        [JsonIgnore]
        public bool IsTemplateCheckedALL
        {
            get { return this.GetValue(() => IsTemplateCheckedALL); }
            set { this.SetValue(() => IsTemplateCheckedALL, value); }
        }
        /// <summary>
        /// Carries no JsonIgnore, as GroupTradeSums does not, so a serializer honouring these
        /// attributes keeps it when Save writes the monitor.
        /// </summary>
        public bool IsTradeSumCheckedALL
        {
            get { return this.GetValue(() => IsTradeSumCheckedALL); }
            set { this.SetValue(() => IsTradeSumCheckedALL, value); }
        }
        [JsonIgnore]
        public Dictionary<string, OAStrategyTemplate> StrategyTemplatesDict
        {
            get { return _strategyTemplatesDict; }
            set { _strategyTemplatesDict = value; }
        }
        [JsonIgnore]
        public ObservableCollection<OAStrategyTemplate> DisplayedStrategyTemplates
        {
            get { return this.GetValue(() => DisplayedStrategyTemplates); }
            set { this.SetValue(() => DisplayedStrategyTemplates, value); }
        }
        [JsonIgnore]
        public OAStrategyTemplate SelTemplate
        {
            get { return this.GetValue(() => SelTemplate); }
            set { this.SetValue(() => SelTemplate, value); }
        }
        [JsonIgnore]
        public ObservableCollection<OASubjectCode> SubjectCodeInfos
        {
            get { return this.GetValue(() => SubjectCodeInfos); }
            set { this.SetValue(() => SubjectCodeInfos, value); }
        }
        [JsonIgnore]
        public ObservableCollection<string> TemplateNameList
        {
            get { return this.GetValue(() => TemplateNameList); }
            set { this.SetValue(() => TemplateNameList, value); }
        }
        [JsonIgnore]
        public string SelTemplateName
        {
            get { return this.GetValue(() => SelTemplateName); }
            set { this.SetValue(() => SelTemplateName, value); }
        }
        [JsonIgnore]
        public ObservableCollection<OAGroupTradeManager> DisplayedGroups
        {
            get { return this.GetValue(() => DisplayedGroups); }
            set { this.SetValue(() => DisplayedGroups, value); }
        }
        [JsonIgnore]
        public OAGroupTradeManager SelectedGroup
        {
            get { return this.GetValue(() => SelectedGroup); }
            set { this.SetValue(() => SelectedGroup, value); }
        }
        // 合并后的报单统计数据
        public Dictionary<string, OAGroupTradeSum> GroupTradeSums
        {
            // Reads and replaces the same dictionary as _groupTradeSums, so assigning it swaps the
            // store that UpdateTradeSumGroup and InitStrategyMonitor work on.
            get { return _groupTradeSums; }
            set { _groupTradeSums = value; }
        }
        [JsonIgnore]
        public ObservableCollection<OAGroupTradeSum> DisplayedTradeSums
        {
            get { return this.GetValue(() => DisplayedTradeSums); }
            set { this.SetValue(() => DisplayedTradeSums, value); }
        }

        public OAStrategyMonitor()
        {
            // The collections start empty so that InitStrategyMonitor and UpdateGroups can clear
            // or fill them without null checks.
            this.SubjectCodeInfos = new ObservableCollection<OASubjectCode>();          
            this._groupTradeSums = new Dictionary<string, OAGroupTradeSum>();   
            this.DisplayedTradeSums = new ObservableCollection<OAGroupTradeSum>();
            this._strategyTemplatesDict = new Dictionary<string, OAStrategyTemplate>();
            this.TemplateNameList = new ObservableCollection<string>();
            this.DisplayedGroups = new ObservableCollection<OAGroupTradeManager>();
            this.IsTemplateCheckedALL = false;
            // The timer is created idle; the first start comes from OnTimedEvent after StartRun
            // has called it directly.
            this.timer = new Timer();
            this.timer.Elapsed += OnTimedEvent;
            this.timer.Interval = 1000;
            this.timer.Stop();
        }

        

        private void OnSelecteTemplate()
        {
            this.SetContractInfo();
        }
        #region 生成托管合约
        private void SetContractInfo()
        {
            if (this.SelTemplate != null)
            {
                // Follows the first option code of the selected template to its underlying; a null
                // link anywhere in that chain leaves SubjectCodeInfos unchanged, otherwise the
                // list is reduced to that one subject.
                OASubjectCode temInfo = this.SelTemplate?.OptionTCodes?.FirstOrDefault()?.COptionCode?.Underlying;
                if (temInfo != null)
                {
                    this.SubjectCodeInfos.Clear();
                    this.SubjectCodeInfos.Add(temInfo);
                }
            }
        }
        #endregion

        

        [JsonIgnore]
        public ICommand OptionExpirationSelectedCommand
        {
            get { return new RelayCommand(this.OnOptionExpirationSelected); }
        }

        public void OnExpirationChanged()
        {
            // UpdateGroups clears and refills DisplayedGroups, so it runs synchronously on the
            // dispatcher and a caller on another thread waits until the list is rebuilt.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(this.UpdateGroups));
        }
        private void OnOptionExpirationSelected()
        {
            this.OnExpirationChanged();
        }
        #region Start/Stop
        [JsonIgnore]
        public ICommand StartCommand
        {
            get { return new RelayCommand(this.StartRun); }
        }
        [JsonIgnore]
        public ICommand StopCommand
        {
            get { return new RelayCommand(this.StopRun); }
        }
        [JsonIgnore]
        public ICommand ManualFlushCommand
        {
            get { return new RelayCommand(this.ManualFlush); }
        }
        [JsonIgnore]
        public ICommand ParamSettingCommand
        {
            get { return new RelayCommand(this.OnOpenParamSetting); }
        }
        [JsonIgnore]
        public ICommand GroupHoldSettingCommand
        {
            get { return new RelayCommand(this.OnOpenGroupHoldSetting); }
        }
        [JsonIgnore]
        public ICommand StrategySettingCommand
        {
            get { return new RelayCommand(this.OnOpenStrategySetting); }
        }


        public void StartRun()
        {

            // Nothing starts unless at least one template is checked; otherwise a warning is shown
            // and the run state is left as it was.
            if (!this.StrategyTemplatesDict.Values.Any(q => q.IsChecked))
            {
                (Container as QCControl).MessageBox.Show("请至少勾选一个策略", "警告", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            this.ShowLog("开始运行..." ,HSLogLevel.Info);
            this.IsStopped = false;
            foreach (OAStrategyTemplate template in this.StrategyTemplatesDict.Values)
            {
                if (template.IsChecked)
                {
                    // Only checked templates are started, though StopRun later stops all of them.
                    template.StartStrategy();
                }
            }
            // The declined set is emptied so every class can be asked again in this run, and
            // OnTimedEvent is called directly, with null event args, instead of waiting a second
            // for the first tick.
            this._declinedClasses.Clear();
            this.OnTimedEvent(this, null);
        }
        public void StopRun()
        {
            this.ShowLog("停止运行...", HSLogLevel.Info);
            // Every template is stopped, checked or not, and the timer is halted so no close check
            // runs afterwards; IsTemplateCheckedALL is reset but each template keeps its own
            // IsChecked value.
            this.IsStopped = true;
            this.IsTemplateCheckedALL = false;
            this.timer.Stop();

            foreach (OAStrategyTemplate template in this.StrategyTemplatesDict.Values)
            {
                template.StopStrategy();
            }
        }
        public void ManualFlush()
        {
            // Forwards to the container's ManualOnOpen and does nothing when the container is not
            // an OptionArbitrage.
            OptionArbitrage optionArbitrage = this.Container as OptionArbitrage;
            optionArbitrage?.ManualOnOpen();
        }
        #endregion
        #region 参数设置、组合持仓、规则设置
        public void OnOpenParamSetting()
        {
            try
            {

                // The ExpandoObject passes window options to WindowHelper.ShowDialog by property
                // name; every dialog in this class builds one the same way.
                dynamic settings = new ExpandoObject();
                settings.ResizeMode = ResizeMode.NoResize;
                settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                settings.Title = "参数设置";

                OptionArbitrage optionArbitrage = this.Container as OptionArbitrage;
                // The dialog edits a clone, so cancelling or closing it leaves the live parameter
                // region untouched; a missing container or region gives null and no dialog is
                // shown.
                OAParameterSetting paramcloned = (OAParameterSetting)optionArbitrage?.ParameterSettingRegion?.Clone();

                if (paramcloned == null) return;
                bool? result =
                    WindowHelper.ShowDialog(optionArbitrage.WindowType,
                        paramcloned,
                        OptionArbitrageThemeKeys.OAParameterSettingRegionTemplateKey, settings,
                        optionArbitrage.Owner);
                // Only an explicit true result swaps the edited clone in; false and null both
                // discard it.
                if (result == true)
                {
                    optionArbitrage.ParameterSettingRegion = paramcloned;
                }
            }
            catch (Exception ex)
            {
            }
        }
        public void OnOpenStrategySetting()
        {
            try
            {
                dynamic settings = new ExpandoObject();
                settings.ResizeMode = ResizeMode.NoResize;
                settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                settings.Title = "交易策略设置";

                OptionArbitrage optionArbitrage = this.Container as OptionArbitrage;
                // As with the parameter dialog, the strategy setting region is edited as a clone
                // and replaced only on a true result.
                OAStrategySetting strategycloned = (OAStrategySetting)optionArbitrage?.StrategySettingRegion?.Clone();

                if (strategycloned == null) return;
                bool? result =
                    WindowHelper.ShowDialog(optionArbitrage.WindowType,
                        strategycloned,
                        OptionArbitrageThemeKeys.OAStrategySettingRegionTemplateKey, settings,
                        optionArbitrage.Owner);
                if (result == true)
                {
                    optionArbitrage.StrategySettingRegion = strategycloned;
                    // The accepted region may hold a different template dictionary, so the monitor
                    // rebinds to it and subscribes to its managers.
                    this.UpdateStrategyTemplates();
                }
            }
            catch (Exception ex)
            {
            }
        }
        public void OnOpenGroupHoldSetting()
        {
            try
            {
                dynamic settings = new ExpandoObject();
                settings.ResizeMode = ResizeMode.NoResize;
                settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                settings.Title = "组合持仓设置";
                OptionArbitrage optionArbitrage = this.Container as OptionArbitrage;
                // Holdings are queried before the dialog opens; the dialog receives the managers
                // of all templates, not only checked ones, and its result is not used.
                optionArbitrage.HoldMonitorRegion.QueryHolds();
                List<OAGroupTradeManager> managers = new List<OAGroupTradeManager>();
                foreach(OAStrategyTemplate template in this.StrategyTemplatesDict.Values)
                {
                    managers.AddRange(template.GetTradeManagerDictValues());
                }
                OAGroupHoldSetting groupHoldcloned = new OAGroupHoldSetting(managers);
                groupHoldcloned.SetContainer(this.Container);
                if (groupHoldcloned == null) return;
                bool? result =
                    WindowHelper.ShowDialog(optionArbitrage.WindowType,
                        groupHoldcloned,
                        OptionArbitrageThemeKeys.OAGroupHoldSettingRegionTemplateKey, settings,
                        optionArbitrage.Owner);
            }
            catch (Exception ex)
            {
            }

        }
        public void OnAllTemplatesChecked()
        {
            if(this.IsTemplateCheckedALL)
            {
                // Checking all sets IsChecked only on templates that pass CheckThreshold; failing
                // ones keep their current state, and one warning is shown after the loop however
                // many failed. Unchecking all clears every template without a threshold test.
                bool result = true;
                foreach (OAStrategyTemplate template in this.StrategyTemplatesDict.Values)
                {
                    if (template.CheckThreshold())
                    {
                        template.IsChecked = this.IsTemplateCheckedALL;
                    }
                    else
                    {
                        result = false;
                    }
                }
                if (!result)
                    (this.Container as OptionArbitrage).MessageBox.Show("存在低于阈值的订单组", "警告", MessageBoxButton.OK, MessageBoxImage.Warning);
                
            }
            else
            {
                foreach (OAStrategyTemplate template in this.StrategyTemplatesDict.Values)
                {
                    template.IsChecked = this.IsTemplateCheckedALL;
                }
            }
               
        }
        public void OnAllTradeSumsChecked()
        {
            // Applies the header check state only to the sums in the current view; sums hidden by
            // the Today filter keep their own flag.
            foreach (OAGroupTradeSum sum in this.DisplayedTradeSums)
            {
                sum.IsChecked = this.IsTradeSumCheckedALL;
            }
        }
        #endregion
        #region 成交统计
        public void CalcDiffSum(object sender, RoutedEventArgs e)
        {
            try
            {
                dynamic settings = new ExpandoObject();
                settings.ResizeMode = ResizeMode.NoResize;
                settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                settings.Title = "汇总";

                OADiffSumRegion diffsum = new OADiffSumRegion();
                // Only checked rows of the current view are summed, so the result depends on both
                // the check boxes and the All or Today filter.
                diffsum.CalcSummary(this.DisplayedTradeSums.Where(q => q.IsChecked == true));
                if (diffsum == null) return;
                OptionArbitrage optionArbitrage = this.Container as OptionArbitrage;
                bool? result =
                    WindowHelper.ShowDialog(optionArbitrage.WindowType,
                        diffsum,
                        OptionArbitrageThemeKeys.OADiffSumRegionTemplateKey, settings,
                        optionArbitrage.Owner);
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        #region 策略报单标签页
        [JsonIgnore]
        public ICommand DeleteGroupTradeManagerCommand
        {
            get { return new RelayCommand(this.DeleteGroupTradeMgr); }
        }
        [JsonIgnore]
        public ICommand ClearGroupTradeManagerCommand
        {
            get { return new RelayCommand(this.ClearGroupTradeMgr); }
        }
        public void DeleteGroupTradeMgr()
        {
            // A null selection does nothing; otherwise the manager is removed through its own
            // template and the group list is rebuilt.
            if (this.SelectedGroup == null) return;
            this.SelectedGroup.Template.DeleteGroupTradeManager(this.SelectedGroup);
            this.OnExpirationChanged();
        }
        public void ClearGroupTradeMgr()
        {
            MessageBoxResult isDelTradeMgr = (this.Container as QCControl).MessageBox.Show("确认清空吗?", "提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (MessageBoxResult.Yes == isDelTradeMgr)
            {
                // After a Yes answer, each displayed manager is deleted through its owning
                // template, so with one template selected only that template's managers are
                // cleared.
                foreach (OAGroupTradeManager group in this.DisplayedGroups)
                {
                    group.Template.DeleteGroupTradeManager(group);
                }
                this.OnExpirationChanged();
            }
        }
        #endregion
        #region 报单统计标签页
        [JsonIgnore]
        public ICommand DisplayAllCommand
        {
            get { return new RelayCommand(this.DisplayALL); }
        }
        [JsonIgnore]
        public ICommand DisplayTodayCommand
        {
            get { return new RelayCommand(this.DisplayToday); }
        }
        public void DisplayALL()
        {
            // DateTime.MinValue is the value UpdateTradeSums reads as no date filter.
            this.UpdateTradeSums(DateTime.MinValue);
        }

        public void DisplayToday()
        {
            // Today's date becomes a yyyy-MM-dd text match against each EntrustTime.
            this.UpdateTradeSums(DateTime.Today);
        }
        [JsonIgnore]
        public ICommand ClearCommand
        {
            get { return new RelayCommand(this.Clear); }
        }
        [JsonIgnore]
        public ICommand CheckAllTemplateCommand
        {
            get { return new RelayCommand(this.OnAllTemplatesChecked); }
        }
        [JsonIgnore]
        public ICommand CheckAllTradeSumCommand
        {
            get { return new RelayCommand(this.OnAllTradeSumsChecked); }
        }
        public void Clear()
        {
            this.ClearAllTradeSums();
        }
        #endregion
        #region 开收盘定时器
        // 每日开收盘相关数据初始化
        private void OnTimedEvent(object sender, ElapsedEventArgs e)
        {
            // This serves both as the timer's Elapsed handler and as the first check called from
            // StartRun; when the container is not an OptionArbitrage it returns before touching
            // the timer.
            OptionArbitrage optionArbitrage = Container as OptionArbitrage;
            if (optionArbitrage == null) return;
            bool restart = false;
            // The timer is stopped here and started again only at the end when restart is set, so
            // a pass with nothing left to watch ends the cycle.
            this.timer.Stop();
            // With IsAutoStop off, no class is checked, restart stays false and the timer stays
            // stopped.
            if (optionArbitrage.ParameterSettingRegion.IsAutoStop)
            {
                foreach (OAOptionClass optionClass in optionArbitrage.OptionManager.OptionClassAllInfo.Values)
                {
                    // The first template of a class answers the trading-time question for the
                    // whole class; a class without templates is skipped and does not keep the
                    // timer alive.
                    OAStrategyTemplate firstTemplate = optionClass.StrategyTemplatesDict.Values.FirstOrDefault();
                    if (firstTemplate != null)
                    {
                        // Looks StopMinutes plus one minute ahead: with StopMinutes 5 at 14:54,
                        // the time tested is 15:00. While that time is still trading time, the
                        // class keeps running, any earlier decline is forgotten and the timer
                        // keeps ticking.
                        if (firstTemplate.IsTradeTime(DateTime.Now.AddMinutes(optionArbitrage.ParameterSettingRegion.StopMinutes + 1)))
                        {
                            this._declinedClasses.Remove(optionClass.ClassName);
                            restart = true;
                            continue;
                        }
                        // Asks only while no confirmation is stored and this class has not been
                        // declined; when IsConfirmed is already true, the class is stopped without
                        // asking.
                        if (!optionArbitrage.ParameterSettingRegion.IsConfirmed && !this._declinedClasses.Contains(optionClass.ClassName))
                        {
                            // The dialog is built and shown on the dispatcher thread, and this
                            // check waits until the user answers.
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                dynamic settings = new ExpandoObject();
                                settings.ResizeMode = ResizeMode.NoResize;
                                settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                                settings.Title = "启动确认";

                                OAConfirm confirmRegion = new OAConfirm();
                                confirmRegion.SetContainer(this.Container);
                                confirmRegion.IsConfirm = false;
                                confirmRegion.ConfirmInfo = string.Format("当下为{0}休盘时间{1}分钟,请确认是否收盘?", optionClass.ClassName.ToUpper(), optionArbitrage.ParameterSettingRegion.StopMinutes); 
                                bool? result =
                                    WindowHelper.ShowDialog(optionArbitrage.WindowType,
                                        confirmRegion,
                                        OptionArbitrageThemeKeys.OAConfirmRegionTemplateKey, settings,
                                        optionArbitrage.Owner);
                                // A cancelled or closed dialog records the class so its templates
                                // keep running and it is not asked again before this close; the
                                // return leaves only this lambda.
                                if (!result.GetValueOrDefault())
                                {
                                    this._declinedClasses.Add(optionClass.ClassName);
                                    return;
                                }
                                // An accepted dialog stores the user's choice as IsConfirmed and
                                // saves the parameter region; whether that choice is true or
                                // false, the class is not in the declined set, so its templates
                                // are stopped below.
                                optionArbitrage.ParameterSettingRegion.IsConfirmed = confirmRegion.IsConfirm;
                                optionArbitrage.ParameterSettingRegion.Save();
                            })
                                );
                        }
                        // A declined class keeps the timer running, so it is asked again at its
                        // next close.
                        if (this._declinedClasses.Contains(optionClass.ClassName))
                        {
                            restart = true;
                            continue;
                        }
                        // Reached when the class is near its close and was not declined: every
                        // template of the class is stopped, and the class does not set restart.
                        foreach (OAStrategyTemplate template in optionClass.StrategyTemplatesDict.Values)
                        {
                            template.StopStrategy();
                        }
                    }
                }
            }
            if(restart)
                this.timer.Start();
        }
        // 更新策略报单表格页
        public void UpdateStrategyTemplates()
        {
            // Rebinds to the container's current template dictionary; removing the handler before
            // adding it leaves one subscription per manager however often this runs.
            this._strategyTemplatesDict = (this.Container as OptionArbitrage).StrategySettingRegion.StrategyTemplatesDict;
            foreach (OAStrategyTemplate template in this.StrategyTemplatesDict.Values)
            {
                foreach (OAGroupTradeManager mgr in template.GetTradeManagerDictValues())
                {
                    mgr.OnAddGroupTradeSum -= new OnAddGroupTradeSumEventHandler(this.UpdateTradeSumGroup);
                    mgr.OnAddGroupTradeSum += new OnAddGroupTradeSumEventHandler(this.UpdateTradeSumGroup);
                }
            }
            // Templates are shown sorted by name, while the name list keeps the dictionary's key
            // order with the all entry inserted at index 0 and selected, which UpdateGroups reads
            // as no template filter.
            this.DisplayedStrategyTemplates = new ObservableCollection<OAStrategyTemplate>(this.StrategyTemplatesDict.Values.OrderBy(q => q.TemplateName));
            this.TemplateNameList = new ObservableCollection<string>(this.StrategyTemplatesDict.Keys);
            this.TemplateNameList.Insert(0, "全部");
            this.SelTemplateName = this.TemplateNameList.FirstOrDefault();
        }
        // 报单回调函数，统计数据，并更新统计表格
        public void UpdateTradeSumGroup(OAGroupTradeSum tradeSum)
        {
            // The sum enters the store on the calling thread and is inserted at the top of the
            // displayed list on the dispatcher, so the newest appears first; Dictionary.Add throws
            // when the TradeSumName is already present.
            this._groupTradeSums.Add(tradeSum.TradeSumName, tradeSum);
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.DisplayedTradeSums.Insert(0, tradeSum);
            }));
        }
        
        // 报单统计
        private void UpdateTradeSums(DateTime date)
        {
            // Builds a new collection instead of editing the current one, ordered by EntrustTime
            // descending; MinValue keeps every sum, and any other date keeps only sums whose
            // EntrustTime text contains that date in yyyy-MM-dd form.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (date == DateTime.MinValue)
                    this.DisplayedTradeSums = new ObservableCollection<OAGroupTradeSum>(
                        this._groupTradeSums.Values.OrderByDescending(q => q.EntrustTime));
                else
                    this.DisplayedTradeSums = new ObservableCollection<OAGroupTradeSum>(
                        this._groupTradeSums.Values.OrderByDescending(q => q.EntrustTime).Where(q =>
                            q.EntrustTime.Contains(date.ToString("yyyy-MM-dd")))
                        );
            }));
        }
        private void ClearAllTradeSums()
        {
            // The monitor's store, the displayed list and each template's own sums are all
            // emptied, and each template's ExposureAmount is reset to 0, so both sides start
            // counting from zero together.
            this._groupTradeSums.Clear();
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.DisplayedTradeSums.Clear();
            }));
            foreach (OAStrategyTemplate template in this.StrategyTemplatesDict.Values)
            {
                template.ClearTradeSums();
                template.ExposureAmount = 0;
            }
        }
        public override void SetContainer(IContainer container)
        {
            // The container is set before initialisation runs, because InitStrategyMonitor reads
            // the OptionArbitrage setting region through it.
            base.SetContainer(container);
            this.InitStrategyMonitor();
        }
        // 初始化策略表格页
        public void InitStrategyMonitor()
        {
            // Does the same binding and subscription as UpdateStrategyTemplates, but over
            // TradeManagerDict.Values, and then rebuilds the group list for the selected all
            // entry.
            this._strategyTemplatesDict = (this.Container as OptionArbitrage).StrategySettingRegion.StrategyTemplatesDict;
            foreach (OAStrategyTemplate template in this.StrategyTemplatesDict.Values)
            {
                foreach (OAGroupTradeManager mgr in template.TradeManagerDict.Values)
                {
                    mgr.OnAddGroupTradeSum -= new OnAddGroupTradeSumEventHandler(this.UpdateTradeSumGroup);
                    mgr.OnAddGroupTradeSum += new OnAddGroupTradeSumEventHandler(this.UpdateTradeSumGroup);
                }
            }
            this.DisplayedStrategyTemplates = new ObservableCollection<OAStrategyTemplate>(this.StrategyTemplatesDict.Values.OrderBy(q => q.TemplateName));
            this.TemplateNameList = new ObservableCollection<string>(this.StrategyTemplatesDict.Keys);
            this.TemplateNameList.Insert(0, "全部");
            this.SelTemplateName = this.TemplateNameList.FirstOrDefault();
            this.OnExpirationChanged();
            foreach (OAStrategyTemplate template in this.StrategyTemplatesDict.Values)
            {
                foreach (OAGroupTradeManager groupTradeMgr in template.TradeManagerDict.Values)
                {
                    foreach (OAGroupTradeSum tradeSum in groupTradeMgr.GroupSumInfos)
                    {
                        // Only names already in the store are replaced, so they point at the
                        // instances the managers hold; sums under names the store lacks are not
                        // added here.
                        if (this._groupTradeSums.ContainsKey(tradeSum.TradeSumName))
                        {
                            this._groupTradeSums[tradeSum.TradeSumName] = tradeSum;
                        }
                    }
                }
                // 读取文件后，在加载合约前清除删除列表
                if (template.LastRunDate != DateTime.Now.ToString("yyyyMMdd"))
                {
                    // A template whose LastRunDate text is not today's yyyyMMdd drops its deleted
                    // managers, and their sums are not relinked; only managers deleted on the same
                    // day keep their sums linked in the store.
                    template.DelTradeManagerList.Clear();
                    continue;
                }
                foreach (OAGroupTradeManager delGroup in template.DelTradeManagerList)
                {
                    foreach (OAGroupTradeSum sum in delGroup.GroupSumInfos)
                    {
                        if (this._groupTradeSums.ContainsKey(sum.TradeSumName))
                        {
                            this._groupTradeSums[sum.TradeSumName] = sum;
                        }
                    }
                }
            }
            // The view then shows every stored sum, and the monitor starts in the stopped state.
            this.UpdateTradeSums(DateTime.MinValue);
            this.IsStopped = true;
        }

        #endregion
        #region 优化执行
        private void UpdateGroups()
        {
            this.DisplayedGroups.Clear();
            // A null selection or the all entry lists every template's managers, templates by
            // TemplateName and then managers by ManagerName; any other name must be a key of the
            // template dictionary, or the indexer throws KeyNotFoundException.
            if(this.SelTemplateName == null || this.SelTemplateName == "全部")
            {
                foreach(OAStrategyTemplate template in this.StrategyTemplatesDict.Values.OrderBy(q=>q.TemplateName))
                {
                    foreach (OAGroupTradeManager manager in template.GetTradeManagerDictValues().OrderBy(q=>q.ManagerName))
                    {
                        this.DisplayedGroups.Add(manager);
                    }
                }
            }
            else
            {
                foreach (OAGroupTradeManager manager in this.StrategyTemplatesDict[this.SelTemplateName].GetTradeManagerDictValues().OrderBy(q=>q.ManagerName))
                {
                    this.DisplayedGroups.Add(manager);
                }
            }
        }
        #endregion
        #region 二级报单
        /// <summary>
        /// Region shown by CalcDiffSum; it folds the chosen order statistics into at most four
        /// totals, one for each open or close and buy or sell pair.
        /// </summary>
        public class OADiffSumRegion : Region
        {
            [JsonIgnore]
            public ObservableCollection<OAGroupTradeSum> Summary
            {
                get { return this.GetValue(() => Summary); }
                set { this.SetValue(() => Summary, value); }
            }
            public void CalcSummary(IEnumerable<OAGroupTradeSum> tradeSums)
            {
                // Each bucket adds up GroupAmount and GroupBusinessAmount, and adds AfterThreshold
                // weighted by GroupBusinessAmount, which becomes an average at the end.
                this.Summary = new ObservableCollection<OAGroupTradeSum>();
                OAGroupTradeSum openLongSum = new OAGroupTradeSum()
                {
                    GroupOCDirection = OptionGroupOCDirection.OpenPosition,
                    GroupBSDirection = EntrustBS.Buy
                };
                OAGroupTradeSum closeShortSum = new OAGroupTradeSum()
                {
                    GroupOCDirection = OptionGroupOCDirection.ClosePosition,
                    GroupBSDirection = EntrustBS.Sell
                };
                OAGroupTradeSum openShortSum = new OAGroupTradeSum()
                {
                    GroupOCDirection = OptionGroupOCDirection.OpenPosition,
                    GroupBSDirection = EntrustBS.Sell
                };
                OAGroupTradeSum closeLongSum = new OAGroupTradeSum()
                {
                    GroupOCDirection = OptionGroupOCDirection.ClosePosition,
                    GroupBSDirection = EntrustBS.Buy
                };

                foreach (OAGroupTradeSum sum in tradeSums)
                {
                    // Any GroupOCDirection other than OpenPosition counts as closing, and any
                    // GroupBSDirection other than Buy counts as selling.
                    if (sum.GroupOCDirection == OptionGroupOCDirection.OpenPosition)
                    {
                        if (sum.GroupBSDirection == EntrustBS.Buy)
                        {
                            openLongSum.GroupAmount += sum.GroupAmount;
                            openLongSum.GroupBusinessAmount += sum.GroupBusinessAmount;
                            openLongSum.AfterThreshold += sum.AfterThreshold * sum.GroupBusinessAmount;
                        }
                        else
                        {
                            openShortSum.GroupAmount += sum.GroupAmount;
                            openShortSum.GroupBusinessAmount += sum.GroupBusinessAmount;
                            openShortSum.AfterThreshold += sum.AfterThreshold * sum.GroupBusinessAmount;
                        }
                    }
                    else
                    {
                        if (sum.GroupBSDirection == EntrustBS.Buy)
                        {
                            closeLongSum.GroupAmount += sum.GroupAmount;
                            closeLongSum.GroupBusinessAmount += sum.GroupBusinessAmount;
                            closeLongSum.AfterThreshold += sum.AfterThreshold * sum.GroupBusinessAmount;
                        }
                        else
                        {
                            closeShortSum.GroupAmount += sum.GroupAmount;
                            closeShortSum.GroupBusinessAmount += sum.GroupBusinessAmount;
                            closeShortSum.AfterThreshold += sum.AfterThreshold * sum.GroupBusinessAmount;
                        }
                    }
                }
                // Buckets with no business amount are left out, which also avoids dividing by
                // zero; for example, AfterThreshold 0.2 on 10 and 0.5 on 30 gives (2 + 15) / 40 =
                // 0.425. Rows are added in the order open buy, close sell, open sell, close buy.
                if (openLongSum.GroupBusinessAmount > 0)
                {
                    openLongSum.AfterThreshold = this.Round(openLongSum.AfterThreshold / openLongSum.GroupBusinessAmount);
                    this.Summary.Add(openLongSum);
                }
                if (closeShortSum.GroupBusinessAmount > 0)
                {
                    closeShortSum.AfterThreshold = this.Round(closeShortSum.AfterThreshold / closeShortSum.GroupBusinessAmount);
                    this.Summary.Add(closeShortSum);
                }
                if (openShortSum.GroupBusinessAmount > 0)
                {
                    openShortSum.AfterThreshold = this.Round(openShortSum.AfterThreshold / openShortSum.GroupBusinessAmount);
                    this.Summary.Add(openShortSum);
                }
                if (closeLongSum.GroupBusinessAmount > 0)
                {
                    closeLongSum.AfterThreshold = this.Round(closeLongSum.AfterThreshold / closeLongSum.GroupBusinessAmount);
                    this.Summary.Add(closeLongSum);
                }
            }
            protected double Round(double val)
            {
                // Rounds the magnitude to four decimals with midpoints away from zero and then
                // restores the sign, so 0.123456 becomes 0.1235, -0.123456 becomes -0.1235 and 0
                // stays 0.
                return Math.Sign(val) * (Math.Round(Math.Abs(val), 4, System.MidpointRounding.AwayFromZero));
            }
        }
        #endregion
        #region 托管策略初始化
        /// <summary>
        /// Writes to the container's log region, so the container must be a QCControl.
        /// </summary>
        protected void ShowLog(string info, HSLogLevel loglevel)
        {
            (this.Container as QCControl).LogRegion.AddLog(info, loglevel);
        }
        #endregion
        #region Save
        public void Save()
        {
            string title = this.GetProtectingAccId();
            // StopRun runs first, so saving also halts every template and the timer; the file goes
            // under the root path returned for the account ID of OptionGroupAccountType.三方.
            this.StopRun();
            string sPath = Path.Combine((this.Container as QCControl).GetRootPath(title), string.Format($@"data_strategies.json"));
            JsonHelper.Save(this, sPath);
        }
        private string GetProtectingAccId()
        {
            // Stays empty when the container has no account of that type, and GetRootPath then
            // receives an empty title.
            string title = "";
            if ((this.Container as QCControl).GetAccount(OptionGroupAccountType.三方) != null)
            {
                title = (this.Container as QCControl).GetAccount(OptionGroupAccountType.三方).AccountID;
            }
            return title;
        }
        #endregion
    }
}
