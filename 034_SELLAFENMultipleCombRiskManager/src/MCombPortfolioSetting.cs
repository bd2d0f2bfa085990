using System.Xml.Serialization;
using System.IO;
using System.Windows.Input;
using System.Windows;
using SELLAFEN.DataCenter;
using System.Collections.ObjectModel;
using SELLAFEN.MultipleCombRiskManager.Themes;
using SELLAFEN;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace SELLAFEN.MultipleCombRiskManager
{
    public class MCombPortfolioSetting : Editor
    {
        #region 构造
        public MCombPortfolioSetting()
            : base()
        {
            Portfolios = new ObservableCollection<MCombPortfolio>();
            OptionHoldDetail = new MCombOptionHoldDetail();
            AllSelectOptionLists = new List<MCombHoldSelectItem>();
            DeleteFlag = false;
        }
        private object _objectSettingSaveLock = new object();
        #endregion

        [JsonIgnore]
        private MultipleCombRiskManager RiskContainer;

        /// <summary>
        /// 对话框拥有者
        /// </summary>
        [JsonIgnore]
        public object Owner { get; set; }

        [JsonIgnore]
        public bool DeleteFlag
        {
            get;
            set;
        }
        public ObservableCollection<MCombPortfolio> Portfolios
        {
            get { return GetValue(() => Portfolios); }
            set { SetValue(() => Portfolios, value); }
        }

        [JsonIgnore]
        public List<MCombHoldSelectItem> AllSelectOptionLists
        {
            get { return GetValue(() => AllSelectOptionLists); }
            set { SetValue(() => AllSelectOptionLists, value); }
        }

        [JsonIgnore]
        public MCombPortfolio Portfolio
        {
            get { return GetValue(() => Portfolio); }
            set
            {
                SetValue(() => Portfolio, value);
                OptionFuZhi();
            }
        }

        [JsonIgnore]
        public MCombOptionHoldDetail OptionHoldDetail
        {
            get { return GetValue(() => OptionHoldDetail); }
            set { SetValue(() => OptionHoldDetail, value); }
        }

        [JsonIgnore]
        public ICommand AddCommand
        {
            get
            {
                return new RelayCommand(AddExcute);
            }
        }
        [JsonIgnore]
        public ICommand ModifyCommand
        {
            get
            {
                return new RelayCommand<MCombPortfolio>(ModifyExcute, (detail) => detail != null);
            }
        }
        [JsonIgnore]
        public ICommand DeleteCommand{
            get 
            { 
                return new RelayCommand<MCombPortfolio>(DeleteExcute, (detail) =>detail != null); 
            }
        }

        private void AddExcute()
        {
            dynamic templateDesignerDialog = new System.Dynamic.ExpandoObject();
            templateDesignerDialog.ResizeMode = ResizeMode.NoResize;
            templateDesignerDialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            templateDesignerDialog.Title = "保证组合设置";
            MultipleCombRiskManager container = (MultipleCombRiskManager)Container;
            MCombPortfolioDetailEditor queryEditor = new MCombPortfolioDetailEditor();
            queryEditor.SetContainer(Container);
            if (true == WindowHelper.ShowDialog(container.WindowType, queryEditor, MultipleCombRiskManagerThemeKeys.MCombPortfolioDetailEditorTemplateKey, templateDesignerDialog, Owner))
            {
                queryEditor.Name = Adddelstr(queryEditor.Name);
                foreach (var item in Portfolios)
                {
                    if (item.Name == queryEditor.Name)
                    {
                        container.MessageBox.Show("记录已经存在!", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                }
                MCombPortfolio portfolio = new MCombPortfolio();
                portfolio.Name = queryEditor.Name;
                portfolio.SetContainer(Container);
                portfolio.OptionMarket = OptionHoldDetail.OptionMarket;
                portfolio.UnderlyingProduct = (Container as MultipleCombRiskManager)?.AllUnderlyingProducts.Where(p => p.MarketType == portfolio.OptionMarket.Value).FirstOrDefault();
                portfolio.Owner = this;
                Portfolios.Add(portfolio);
                Portfolio = portfolio;
                OptionHoldDetail.OptionHoldItems.Clear();
                OptionHoldDetail.ChangeOptionClass();
            }
        }

        /// <summary>
        /// 删除字符串中的"_"
        /// </summary>
        /// <param name="tx"></param>
        /// <returns></returns>
        private string Adddelstr(string tx)
        {
            return tx.Replace("_", "");
        }

        private void ModifyExcute(MCombPortfolio portfolio)
        {
            dynamic templateDesignerDialog = new System.Dynamic.ExpandoObject();
            templateDesignerDialog.ResizeMode = ResizeMode.NoResize;
            templateDesignerDialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            templateDesignerDialog.Title = "修改保证金组合";

            MultipleCombRiskManager container = (MultipleCombRiskManager)Container;
            MCombPortfolioDetailEditor queryEditor = new MCombPortfolioDetailEditor();
            queryEditor.SetContainer(Container);
            queryEditor.IsModify = true;
            queryEditor.Name = portfolio.Name;
            if (true == WindowHelper.ShowDialog(container.WindowType, queryEditor, MultipleCombRiskManagerThemeKeys.MCombPortfolioDetailEditorTemplateKey, templateDesignerDialog, Owner))
            {
                foreach (var item in container.TradePrepareSetting.Portfolios)
                {
                    if (queryEditor.Name != portfolio.Name && item.Name == queryEditor.Name)
                    {
                        container.MessageBox.Show("记录已经存在!", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                }
                portfolio.Name = queryEditor.Name;
            }
        }

        private void DeleteExcute(MCombPortfolio portfolio)
        {
            OptionHoldDetail.OptionHoldItems.Clear();
            foreach (var item in portfolio.Details)
            {
                AllSelectOptionLists.Remove(item);
            }
            portfolio.Details.Clear();
            Portfolios.Remove(portfolio);
            var tempPortfolio = Portfolios.FirstOrDefault();
            Portfolio = tempPortfolio;
            if (Portfolios.Count > 0)
            {
                OptionFuZhi();
            }
            else
            {
                ObservableCollection<MarketTranslate> markets = IUVMarketHelper.GetIuvMarketType();
                OptionHoldDetail.OptionMarket = markets.First();
                OptionHoldDetail.UnderlyingProducts = OptionHoldDetail.AllUnderlyingProducts.Where(p => p.MarketType == OptionHoldDetail.OptionMarket.Value).ToList();
                OptionHoldDetail.UnderlyingProduct = OptionHoldDetail.AllUnderlyingProducts.First();
            }
            
        }

       
        /// <summary>
        /// 当OptionHoldDetoilq期权选择发生变化是，执行该函数，更改保证组合中的期权选择
        /// </summary>
        public void OptionFuZhi()
        {
            if (Portfolio == null)
                return;
            OptionHoldDetail.SelOptionTCode = null;
            MCombHoldSelectItem marketcode = Portfolio.Details.FirstOrDefault();

            ObservableCollection<MCombHoldSelectItem> currPSDetail = new ObservableCollection<MCombHoldSelectItem>();
            foreach (var temp in Portfolio.Details)
            {
                currPSDetail.Add((MCombHoldSelectItem)temp.Clone());
            }

            OptionHoldDetail.NeedChanging = false;
            if (marketcode != null)
            {
                OptionHoldDetail.UnderlyingProductCode = Portfolio.UnderlyingProduct?.Underlying;

                OptionHoldDetail.OptionMarket = OptionHoldDetail.OptionMarkets.Where(o => o.Value == marketcode.MarketCode).FirstOrDefault();
                OptionHoldDetail.UnderlyingProducts = OptionHoldDetail.AllUnderlyingProducts.Where(o => o.MarketType == marketcode.MarketCode).ToList();
                OptionHoldDetail.UnderlyingProduct = OptionHoldDetail.UnderlyingProducts.Where(o => o.Underlying == marketcode.OptionUnderlyingType).FirstOrDefault();
            }
            else
            {
                if (Portfolio == null)
                {
                    OptionHoldDetail.OptionMarket = OptionHoldDetail.OptionMarkets.FirstOrDefault();
                    OptionHoldDetail.UnderlyingProducts = OptionHoldDetail.AllUnderlyingProducts.Where(o => o.MarketType == OptionHoldDetail.OptionMarket.Value).ToList();
                    OptionHoldDetail.UnderlyingProduct = OptionHoldDetail.UnderlyingProducts.Where(o => o.Underlying == OptionHoldDetail.UnderlyingProducts.FirstOrDefault()?.Underlying).FirstOrDefault();
                    //refresh MCombTradePrepare Current Parpare UnderlyingProducts
                    RiskContainer.TradePrepareSetting.Portfolio.UnderlyingProduct = OptionHoldDetail.UnderlyingProduct;
                    OptionHoldDetail.OptionHoldItems = CheckRepeatItems(OptionHoldDetail.OptionHoldItems);
                    OptionHoldDetail.Sorted();
                    foreach (var temp in OptionHoldDetail.OptionHoldItems)
                    {
                        temp.CallBuyChecked = false;
                        temp.CallSellChecked = false;
                        temp.PutBuyChecked = false;
                        temp.PutSellChecked = false;
                    }
                    OptionHoldDetail.NeedChanging = true;
                    return;
                }
                Portfolio.OptionMarket = OptionHoldDetail.OptionMarket;
                Portfolio.UnderlyingProduct = OptionHoldDetail.UnderlyingProduct;
            }

            OptionHoldDetail.NeedChanging = true;
            OptionHoldDetail.ChangeOptionClass();

            ObservableCollection<MCombOptionHoldItem> itemsList = OptionHoldDetail.OptionHoldItems;
            foreach (var detail in currPSDetail)
            {
                var item = OptionHoldDetail.OptionHoldItems.Where(o => { return (o.CallCode != null && o.CallCode.OptionCode == detail.OptionCode) || (o.PutCode != null && o.PutCode.OptionCode == detail.OptionCode); }).FirstOrDefault();
                if (item != null)
                {
                    if (detail.EntrustBS == EntrustBS.Buy && detail.IsCall)
                    {
                        item.CallBuyChecked = GetTrue(item.CallBuyChecked);
                        item.CallBuyEnabled = GetTrue(item.CallBuyEnabled);
                    }
                    else if (detail.EntrustBS == EntrustBS.Buy && !detail.IsCall)
                    {
                        item.PutBuyChecked = GetTrue(item.PutBuyChecked);
                        item.PutBuyEnabled = GetTrue(item.PutBuyEnabled);
                    }
                    else if (detail.EntrustBS == EntrustBS.Sell && detail.IsCall)
                    {
                        item.CallSellChecked = GetTrue(item.CallSellChecked);
                        item.CallSellEnabled = GetTrue(item.CallSellEnabled);
                    }
                    else
                    {
                        item.PutSellChecked = GetTrue(item.PutSellChecked);
                        item.PutSellEnabled = GetTrue(item.PutSellEnabled);
                    }
                    detail.Multiplier = item.Multiplier;
                }
            }
            OptionHoldDetail.OptionHoldItems = itemsList;
            Portfolio.Details = currPSDetail;
        }

        public bool GetTrue(bool InitTrade)
        {
            return true;
        }
        private void Init(MCombOptionHoldItem o)
        {
            o.CheckAction = null;
            o.CallBuyChecked = false;
            o.CallSellChecked = false;
            o.PutBuyChecked = false;
            o.PutSellChecked = false;
            o.CallBuyEnabled = true;
            o.CallSellEnabled = true;
            o.PutBuyEnabled = true;
            o.PutSellEnabled = true;
            if (o.CallCode == null)
            {
                o.CallBuyEnabled = false;
                o.CallSellEnabled = false;
            }
            else
            {
                if (o.CallCode.Position < 0)
                {
                    o.CallBuyEnabled = false;
                }
                if (o.CallCode.SellPosition < 0)
                {
                    o.CallSellEnabled = false;
                }
            }
            if (o.PutCode == null)
            {
                o.PutBuyEnabled = false;
                o.PutSellEnabled = false;
            }
            else
            {
                if (o.PutCode.Position < 0)
                {
                    o.PutBuyEnabled = false;
                }
                if (o.PutCode.SellPosition < 0)
                {
                    o.PutSellEnabled = false;
                }
            }
        }

        public ObservableCollection<MCombOptionHoldItem> CheckRepeatItems(ObservableCollection<MCombOptionHoldItem> OptionHoldItems)
        {
            foreach (var item in OptionHoldItems)
            {
                Init(item);
            }
            ObservableCollection<MCombOptionHoldItem> CurrItems = new ObservableCollection<MCombOptionHoldItem>(OptionHoldItems);
            if (Portfolio != null)
            {
                foreach (var portfolio in Portfolios)
                {
                    if (portfolio.UnderlyingProduct != null && portfolio.UnderlyingProduct.Underlying == Portfolio.UnderlyingProduct?.Underlying)
                    {
                        if (portfolio.Id != Portfolio.Id)
                        {
                            foreach (var detail in portfolio.Details)
                            {
                                var item = OptionHoldItems.Where(o => (o.CallCode != null && o.CallCode.OptionCode == detail.OptionCode) || (o.PutCode != null && o.PutCode.OptionCode == detail.OptionCode)).FirstOrDefault();
                                if (item != null)
                                {
                                    if (item.CallCode != null && item.CallCode.OptionCode == detail.OptionCode)
                                    {
                                        if (detail.EntrustBS == EntrustBS.Buy)
                                            item.CallBuyEnabled = false;
                                        else
                                            item.CallSellEnabled = false;
                                    }
                                    else
                                    {
                                        if (detail.EntrustBS == EntrustBS.Buy)
                                            item.PutBuyEnabled = false;
                                        else
                                            item.PutSellEnabled = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (var detail in portfolio.Details)
                            {
                                var item = CurrItems.Where(o => (o.CallCode != null && o.CallCode.OptionCode == detail.OptionCode) || (o.PutCode != null && o.PutCode.OptionCode == detail.OptionCode)).FirstOrDefault();
                                if (item != null)
                                {
                                    if (detail.IsCall)
                                    {
                                        if (detail.EntrustBS == EntrustBS.Buy)
                                            item.CallBuyChecked = true;
                                        else
                                            item.CallSellChecked = true;
                                    }
                                    else
                                    {
                                        if (detail.EntrustBS == EntrustBS.Buy)
                                            item.PutBuyChecked = true;
                                        else
                                            item.PutSellChecked = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            List<MCombOptionHoldItem> RemoveInitItems = new List<MCombOptionHoldItem>();
            foreach (var item in CurrItems)
            {
                if (item.CallSellEnabled == false && item.CallBuyEnabled == false && item.PutBuyEnabled == false && item.PutSellEnabled == false)
                    RemoveInitItems.Add(item);
            }
            foreach (var item in RemoveInitItems)
            {
                CurrItems.Remove(item);
            }
            OptionHoldDetail.InitFinished();
            return CurrItems;
        }

        protected override void OnOK()
        {
#if !DEBUG
            try
            {
#endif
                if (Validate())
                {
                    DialogResult = true;
                }
#if !DEBUG
            }
            catch (System.Exception ex)
            {
                Container.MessageBox.Show(ex.Message, MultipleCombRiskManagerInitializeModule.GetString("MultipleCombRiskManagerCaption_Error"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
#endif
        }

        public override bool Validate()
        {
            MultipleCombRiskManager container = (MultipleCombRiskManager)Container;

            foreach (var item1 in Portfolios)
            {
                foreach (var item in item1.Details)
                {
                    if (item.MarketCode == OptionGroupMarketType.Option)
                    {
                        if ((container.StockOptionCodes.Where(s => { return s.OptionCode == item.OptionCode; }).FirstOrDefault()) == null)
                        {
                            container.MessageBox.Show(item1.Name + "中的标的" + item.OptionCode + "的" + item.OptionPutCallCode + "期权合约不存在，无法运行", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return false;
                        }
                    }
                    else
                    {
                        if ((container.ContractCodes.Where(s => { return s.ContractCode == item.OptionCode; }).FirstOrDefault()) == null)
                        {
                            container.MessageBox.Show(item1.Name + "中的标的" + item.OptionCode + "期权合约不存在，无法运行", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        public override void Save()
        {
            base.Save();
            lock (_objectSettingSaveLock)
            {
                string accKey = GetAccountKey();
                string dir = Container.GetRootPath(accKey);
                string fileName = Path.Combine(dir, MultipleCombRiskManagerData.MCombPortfolioFileName);
            }
        }
        private string GetAccountKey()
        {
            string accKey = "";
            var spotAcc = Container.GetAccount(OptionGroupAccountType.SPOT_ACCOUNT);
            if (spotAcc != null)
            {
                accKey = spotAcc.AccountID;
            }
            return accKey;
        }
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            RiskContainer = (MultipleCombRiskManager)container;
            ExceCheckpreviousContract();
        }

        /// <summary>
        /// 保存每次加载界面初始化引用强引用
        /// </summary>
        public void LoadInit()
        {
            OptionHoldDetail.SetSettting(this);
            OptionHoldDetail.SetContainer(Container);
            InitHold();
            Portfolio = Portfolios.FirstOrDefault();
            OptionHoldDetail.Sorted();
        }

        /// <summary>
        /// 移除保证金组合中已过期的合约
        /// </summary>
        private void ExceCheckpreviousContract()
        {
            if (Portfolios != null)
            {
                int date = int.Parse(DateTime.Now.ToString("yyyyMMdd"));

                foreach (var item in Portfolios)
                {
                    item.Details.Where(e => e.ExpireDate < date).ToList().ForEach(e => item.Details.Remove(e));
                }
            }
        }
        public void InitHold()
        {
            bool isHasFutCount = !(Container.GetAccount(OptionGroupAccountType.SPOTFUTURE_ACCOUNT) == null);
            bool isHasOptionCount = !(Container.GetAccount(OptionGroupAccountType.OPTION_ACCOUNT) == null);

           List<FutureHoldInfoQueryResponse> fuResult = SELLAFENContext.EntrustData.GetFutuHoldInfos(Container.GetAccount(OptionGroupAccountType.SPOTFUTURE_ACCOUNT), null);
            List<OptionHoldItem> opResult = SELLAFENContext.EntrustData.GetOptionHoldInfos(Container.GetAccount(OptionGroupAccountType.OPTION_ACCOUNT), null);
        
            List<MCombPortfolio> removedItems = new List<MCombPortfolio>();
            foreach (MCombPortfolio portfolio in Portfolios)
            {
                if (portfolio.UnderlyingProduct == null) continue;
                if (portfolio.UnderlyingProduct.MarketType == OptionGroupMarketType.Option)
                {
                    if (!isHasOptionCount)
                    {
                        removedItems.Add(portfolio);
                        continue;
                    }
                    foreach (MCombHoldSelectItem detial in portfolio.Details)
                    {
                        OptionHoldDirection direction = detial.EntrustBS == EntrustBS.Buy ? OptionHoldDirection.Buy : OptionHoldDirection.Sell;
                        OptionHoldItem hasPosition = opResult.Where(o => { return detial.OptionCode == o.OptionCode && direction == o.HoldType; }).FirstOrDefault();

                        if (hasPosition != null)
                        {
                            detial.Position = hasPosition.HoldAmount;
                            opResult.Remove(hasPosition);
                        }
                        else
                        {
                            detial.Position = 0;
                        }
                    }
                }
                else
                {
                    if (!isHasFutCount)
                    {
                        removedItems.Add(portfolio);
                        continue;
                    }
                    foreach (MCombHoldSelectItem detial in portfolio.Details)
                    {
                        FutureHoldInfoQueryResponse hasPosition = fuResult.Where(o => { return detial.OptionCode == o.ContractCode && detial.EntrustBS == o.EntrustBS; }).FirstOrDefault();
                        if (hasPosition != null)
                        {
                            detial.Position = hasPosition.HoldAmount;
                            fuResult.Remove(hasPosition);
                        }
                        else
                        {
                            detial.Position = 0;
                        }
                    }
                }
            }

            removedItems.ForEach(r => Portfolios.Remove(r));
        }
    }
}
