/*
 * Opens two modal settings dialogs, trade preparation and classification, and stores each result
 * per stock account through SELLAFENContext.EntrustData. SetContainer must run first: it reads the
 * stock, futures and option accounts from the container, binds the three info monitors to
 * whichever accounts exist, and starts background queries that fill the contract-code and
 * option-code lists. TradePrepare loads the stored portfolio setting, checks accounts with
 * JudgeAccount, and shows the dialog. On confirmation it fills each portfolio's market, underlying
 * and leg expiry dates, then saves. Classification will not open while any summary monitor item is
 * hedging; it rebuilds the subject list from all underlyings and saves on confirmation.
 */
using SELLAFEN.DataCenter;
using SELLAFEN.MultipleCombRiskManager.Themes;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using IUV.Common.Models;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

namespace SELLAFEN.MultipleCombRiskManager
{
    public class MCombGeneral : Region
    {
        /// <summary>
        /// JsonIgnore keeps the command out of Json.NET serialization, and every read of the
        /// property builds a new RelayCommand bound to TradePrepare.
        /// </summary>
        [JsonIgnore]
        public ICommand TradePrepareCommand => new RelayCommand(TradePrepare);
        private void TradePrepare()
        {
            // The region only works inside a MultipleCombRiskManager; any other container stops
            // here after an error message.
            MultipleCombRiskManager container = Container as MultipleCombRiskManager;
            if (container == null)
            {
                MessageBox.Show("程序异常退出，请重新登录！");
                return;
            }

            // Window options for WindowHelper.ShowDialog, collected in an ExpandoObject: a
            // fixed-size window, centered on screen, with a title.
            dynamic settings = new ExpandoObject();
            settings.ResizeMode = ResizeMode.NoResize;
            settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            settings.Title = "交易准备";
            // LoadPortfolioSetting returns null when there is no stock account, which ends the
            // command without a message. A load that throws yields an empty setting instead.
            var portfolioSetting = LoadPortfolioSetting();
            if (portfolioSetting == null) return;

            // JudgeAccount may show warnings or yes/no prompts; false means the user declined or
            // the required contract data is not loaded yet.
            if (!JudgeAccount(portfolioSetting)) return;

            // The same instance goes to the dialog and is read again after confirmation, so the
            // dialog's edits are applied to it directly.
            portfolioSetting.SetContainer(Container);
            portfolioSetting.LoadInit();
            var result = WindowHelper.ShowDialog(container.WindowType, portfolioSetting, Themes.MultipleCombRiskManagerThemeKeys.MCombPortfolioSettingTemplateKey, settings, container.Owner);
            // ShowDialog returns a nullable bool, and only an explicit true applies and saves the
            // setting.
            if (result == true)
            {
                foreach (var item in portfolioSetting.Portfolios)
                {
                    // The first leg decides the portfolio's market and underlying. If no
                    // MarketTypeList value or underlying matches its codes, the property becomes
                    // null. Portfolios without legs keep their existing values.
                    if (item.Details.Count > 0)
                    {
                        MCombHoldSelectItem i = item.Details.FirstOrDefault();
                        item.OptionMarket = container.MarketTypeList.Where(m => m.Value == i.MarketCode).FirstOrDefault();
                        item.UnderlyingProduct = container.AllUnderlyingProducts.Where(u => u.Underlying == i.OptionUnderlyingType).FirstOrDefault();
                    }

                    foreach (var code in item.Details)
                    {
                        // -1 only serves as the TryParse target; ExpireDate changes only on a
                        // successful parse.
                        int dateResult = -1;
                        // Exchange-option legs look up their expiry in OptionCodeItems. The stored
                        // ContractCode is upper-cased but OptionPutCallCode is not, so a match
                        // needs an upper-case leg code. If OptionCodeItems is empty, these legs
                        // fall through to the ContractCodeResponeses branch.
                        if (code.IUVOptionMarketCode == "交易所期权" && OptionCodeItems != null && OptionCodeItems.Count > 0)
                        {
                            var f = OptionCodeItems.FirstOrDefault(e => e.ContractCode.ToUpper() == code.OptionPutCallCode);
                            if (f?.EndDate != null)
                            {
                                code.ExpireDate = Convert.ToInt32(f.EndDate);
                            }
                        }
                        else if (ContractCodeResponeses != null && ContractCodeResponeses.Count > 0)
                        {
                            // An exact code match is required. A missing contract gives a null
                            // expiry string, TryParse fails, and the leg keeps its previous
                            // ExpireDate.
                            var contractCode = ContractCodeResponeses.FirstOrDefault(e => e.ContractCode == code.OptionPutCallCode);
                            var dates = ContractCodeResponeses.Select(e => e.ContractType).Distinct().ToList();
                            var cmExpireDate = contractCode?.ExpireDate;

                            if (int.TryParse(cmExpireDate, out dateResult))
                            {
                                code.ExpireDate = dateResult;
                            }
                        }
                    }
                }

                // The setting is placed on the container even if savePortfolioSetting stores
                // nothing because there is no stock account.
                container.TradePrepareSetting = portfolioSetting;
                savePortfolioSetting(container.TradePrepareSetting);
            }
        }

        [JsonIgnore]
        public ICommand ClassificationCommand => new RelayCommand(Classification);

        private void Classification()
        {
            MultipleCombRiskManager container = (MultipleCombRiskManager)Container;
            // Any summary monitor item with HedgingStatus true blocks the dialog; a null status
            // does not.
            foreach (var monitor in container.PortfolioMonitorRegion.HuiZongMonitorItems)
            {
                if (monitor.HedgingStatus == true)
                {
                    container.MessageBox.Show("有组合正在执行预设交易指令中，不能更改分类设置，请确认", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
            }

            dynamic settings = new ExpandoObject();
            settings.ResizeMode = ResizeMode.NoResize;
            settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            settings.Title = "分类设置";

            // Null here means there is no stock account, and the command ends without changing the
            // container.
            var loadedSetting = LoadClassificationSetting();
            if (loadedSetting == null) return;
            container.ClassificationSetting = loadedSetting;
            // When more than one interval item was loaded, the first one is removed; for example,
            // three stored items become two. InitLoadClassification applies the same trim.
            if (container.ClassificationSetting.CorrelationDefinedSetting.IntervalItems.Count > 1)
            {
                container.ClassificationSetting.CorrelationDefinedSetting.IntervalItems.Remove(container.ClassificationSetting.CorrelationDefinedSetting.IntervalItems.First());
            }

            var setting = container.ClassificationSetting;
            // The left-hand subject list is rebuilt from every underlying product each time the
            // dialog opens, replacing whatever LeftMonitors was loaded.
            ObservableCollection<MarketSubject> leftMonitors = new ObservableCollection<MarketSubject>();
            foreach (var s in container.AllUnderlyingProducts)
            {
                var monitor = new MarketSubject();
                monitor.Name = s.Name;
                monitor.Market = s.IUVMarketCode;
                monitor.SubjectName = s.MarketName;
                monitor.SubjectCode = s.Underlying;
                leftMonitors.Add(monitor);
            }

            container.ClassificationSetting.UserDefinedSetting.LeftMonitors = leftMonitors;
            // The container is attached and Init runs before the dialog is shown.
            container.ClassificationSetting.SetContainer(container);
            container.ClassificationSetting.Init();

            var result = WindowHelper.ShowDialog(container.WindowType, setting, Themes.MultipleCombRiskManagerThemeKeys.MCombClassificationSettingTemplateKey, settings, container.Owner);
            if (result == true)
            {
                // After confirmation the manual-order response handler is cleared and the first
                // monitor item becomes current, or null if the list is empty. Underlyings are then
                // re-initialised before the setting is saved.
                container.ClassificationSetting = setting;
                ((MultipleCombRiskManager)Container).ManualOrderRegion.UpdateOrderResponseHandler = null;
                ((MultipleCombRiskManager)Container).PortfolioMonitorRegion.MonitorItem = ((MultipleCombRiskManager)Container).PortfolioMonitorRegion.MonitorItems
                    .FirstOrDefault();
                ((MultipleCombRiskManager)Container).PortfolioMonitorRegion.InitUnderlying();
                saveClassificationSetting(container.ClassificationSetting);
            }
        }

        /// <summary>
        /// Requires at least one of the option-group account and the option account, then checks
        /// each kind of portfolio. Example: with a futures-underlying portfolio, an option account
        /// present and OptionCodeItems still empty, the method shows an error and returns false.
        /// </summary>
        private bool JudgeAccount(MCombPortfolioSetting setting)
        {
            MultipleCombRiskManager container = Container as MultipleCombRiskManager;
            bool judgeOption = !(Container.GetAccount(OptionGroupAccountType.期权组合账户) == null);
            bool judgeSeat = !(Container.GetAccount(OptionGroupAccountType.期权账户) == null);
            if (!judgeOption && !judgeSeat)
            {
                container.MessageBox.Show("没有可供交易的期权仓位账户，至少填写一个仓位账户，否则无法交易。", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            // With an account present, an empty or missing portfolio list passes without further
            // checks.
            if (setting == null || setting.Portfolios == null || setting.Portfolios.Count == 0)
            {
                return true;
            }

            bool judgeStock = false;
            bool judgeFuture = false;
            foreach (var portfolioSetting in setting.Portfolios)
            {
                // Portfolios without an underlying count as neither kind. MarketType "期货" marks a
                // commodity portfolio; any other value counts as stock or index.
                if (portfolioSetting.UnderlyingProduct == null) continue;
                if (portfolioSetting.UnderlyingProduct.MarketType == "期货")
                    judgeFuture = true;
                else
                    judgeStock = true;
            }

            // Whenever the option-group account exists, ContractCodeResponeses must be non-empty,
            // even if there is no stock portfolio. Without that account and with a stock
            // portfolio, the user chooses whether to continue.
            if (judgeStock && !judgeOption)
            {
                if (container.MessageBox.Show("期权组合账户为空，将无法交易股票、指数期权组合，继续打开吗？", "提示", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                {
                    return false;
                }
            }
            else if (judgeOption)
            {
                if (ContractCodeResponeses == null || ContractCodeResponeses.Count == 0)
                {
                    container.MessageBox.Show("加载期权合约信息有误，无法交易股票、指数期权组合。", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return false;
                }
            }

            // The same rule applies to commodity portfolios, using the option account and
            // OptionCodeItems.
            if (judgeFuture && !judgeSeat)
            {
                if (container.MessageBox.Show("期权仓位账户为空，将无法交易商品期权组合，继续打开吗？", "提示", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                {
                    return false;
                }
            }
            else if (judgeSeat)
            {
                if (OptionCodeItems == null || OptionCodeItems.Count == 0)
                {
                    container.MessageBox.Show("加载期权合约信息有误，无法交易商品期权组合。", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Loads both settings into the container at start-up without showing dialogs. Without a
        /// stock account both settings become null, and the null-conditional calls skip the trim
        /// and SetContainer.
        /// </summary>
        public void InitLoadClassification()
        {
            ((MultipleCombRiskManager)Container).TradePrepareSetting = LoadPortfolioSetting();
            ((MultipleCombRiskManager)Container).TradePrepareSetting?.SetContainer((MultipleCombRiskManager)Container);
            ((MultipleCombRiskManager)Container).ClassificationSetting = LoadClassificationSetting();
            if (((MultipleCombRiskManager)Container).ClassificationSetting?.CorrelationDefinedSetting.IntervalItems.Count > 1)
            {
                ((MultipleCombRiskManager)Container).ClassificationSetting.CorrelationDefinedSetting.IntervalItems.Remove(((MultipleCombRiskManager)Container).ClassificationSetting.CorrelationDefinedSetting.IntervalItems.First());
            }

            ((MultipleCombRiskManager)Container).ClassificationSetting?.SetContainer((MultipleCombRiskManager)Container);
        }

        /// <summary>
        /// A stored setting is addressed by the account ID, this module ID and one of the two key
        /// constants.
        /// </summary>
        private const string MODULE_ID = ModuleId.MULTIPLE_COMB_RISK_MANAGER;
        private const string PORTFOLIO_SETTING_KEY = "PORTFOLIO_SETTING_KEY";
        private const string CLASSIFICATION_SETTING_KEY = "CLASSIFICATION_SETTING_KEY";
        /// <summary>
        /// Writes only when a stock account is present, keyed by its AccountID.
        /// </summary>
        public void savePortfolioSetting(MCombPortfolioSetting setting)
        {
            if (StockAccount != null)
            {
                SELLAFENContext.EntrustData.Save(StockAccount.AccountID, MODULE_ID, PORTFOLIO_SETTING_KEY, setting);
            }
            else if (StockAccount != null && FutureAccount != null)
            {
                SELLAFENContext.EntrustData.Save(StockAccount.AccountID + "_" + FutureAccount.AccountID, MODULE_ID, PORTFOLIO_SETTING_KEY, setting);
            }
        }

        /// <summary>
        /// Returns null when there is no stock account, a new empty setting when nothing is stored,
        /// and a new empty setting when loading throws. Callers can therefore tell "no account"
        /// apart from "nothing saved".
        /// </summary>
        public MCombPortfolioSetting LoadPortfolioSetting()
        {
            try
            {
                if (StockAccount != null)
                {
                    var result = SELLAFENContext.EntrustData.Load<MCombPortfolioSetting>(StockAccount.AccountID, MODULE_ID, PORTFOLIO_SETTING_KEY);
                    if (result == null)
                    {
                        result = new MCombPortfolioSetting();
                    }
                    return result;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return new MCombPortfolioSetting();
            }
        }

        /// <summary>
        /// Follows the same keying rule as savePortfolioSetting, under the classification key.
        /// </summary>
        public void saveClassificationSetting(MCombClassificationSetting setting)
        {
            if (StockAccount != null)
            {
            SELLAFENContext.EntrustData.Save(StockAccount.AccountID, MODULE_ID, CLASSIFICATION_SETTING_KEY, setting);

            }
            else if (StockAccount != null && FutureAccount != null)
            {
                SELLAFENContext.EntrustData.Save(StockAccount.AccountID + "_" + FutureAccount.AccountID, MODULE_ID, CLASSIFICATION_SETTING_KEY, setting);
            }
        }

        /// <summary>
        /// Follows the same null, empty and exception rules as LoadPortfolioSetting.
        /// </summary>
        public MCombClassificationSetting LoadClassificationSetting()
        {
            try
            {
                if (StockAccount != null)
                {
                    var result = SELLAFENContext.EntrustData.Load<MCombClassificationSetting>(StockAccount.AccountID, MODULE_ID, CLASSIFICATION_SETTING_KEY);
                    if (result == null)
                    {
                        result = new MCombClassificationSetting();
                    }
                    return result;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return new MCombClassificationSetting();
            }
        }

        /// <summary>
        /// Set in SetContainer; each stays null when the container has no account of that type.
        /// </summary>
        Account StockAccount;
        Account FutureAccount;
        Account OptionAccount;
        /// <summary>
        /// The base call comes first so that Container is available for the GetAccount lookups
        /// below. Each monitor is bound only when its account exists.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            StockAccount = Container.GetAccount(OptionGroupAccountType.股票账户);
            FutureAccount = Container.GetAccount(OptionGroupAccountType.期货账户);
            OptionAccount = Container.GetAccount(OptionGroupAccountType.期权账户);

            if (StockAccount != null)
            {
                this.StockInfoMonitor.SetAccount(StockAccount);
                this.StockInfoMonitor.SetContainer(this.Container);
            }

            if (FutureAccount != null)
            {
                this.FutureInfoMonitor.SetAccount(FutureAccount);
                this.FutureInfoMonitor.SetContainer(this.Container);

                // Queries on a background task, repeating until a non-empty contract list comes
                // back. JudgeAccount and TradePrepare read that list later.
                Task.Factory.StartNew(new Action(() =>
                {
                    while (ContractCodeResponeses == null || ContractCodeResponeses.Count == 0)
                    {
                        ContractCodeResponeses = SELLAFENContext.EntrustData.QueryAllContractCode();
                    }
                }));
            }

            if (OptionAccount != null)
            {
                this.OptionInfoMonitor.SetAccount(OptionAccount);
                this.OptionInfoMonitor.SetContainer(this.Container);
                // Fills OptionCodeItems the same way, repeating until the query returns a
                // non-empty list.
                Task.Factory.StartNew(new Action(() =>
                {
                    while (OptionCodeItems == null || OptionCodeItems.Count == 0)
                    {
                        OptionCodeItems = SELLAFENContext.EntrustData.QueryOptionCodes();
                    }
                }));
            }
           
        }

        #region 构造方法

        /// <summary>
        /// The monitors exist from construction so that SetContainer can bind them to accounts.
        /// </summary>
        public MCombGeneral()
        {
            StockInfoMonitor = new StockInfoMonitor();
            FutureInfoMonitor = new FutureInfoMonitor();
            OptionInfoMonitor = new OptionInfoMonitor();
        }

        #endregion 构造方法

        #region 属性

        public StockInfoMonitor StockInfoMonitor
        {
            get { return GetValue(() => StockInfoMonitor); }
            set { SetValue(() => StockInfoMonitor, value); }
        }

        public FutureInfoMonitor FutureInfoMonitor
        {
            get { return GetValue(() => FutureInfoMonitor); }
            set { SetValue(() => FutureInfoMonitor, value); }
        }

        public OptionInfoMonitor OptionInfoMonitor
        {
            get { return GetValue(() => OptionInfoMonitor); }
            set { SetValue(() => OptionInfoMonitor, value); }
        }

        /// <summary>
        /// Written by the background tasks started in SetContainer and read by the command
        /// handlers; both lists stay null until a query returns.
        /// </summary>
        private List<ContractCodeQueryResponse> ContractCodeResponeses { get; set; }
        private List<OptionCodeItem> OptionCodeItems { get; set; }
        #endregion 属性
    }
}
