/*
 * Shows one account's funds at a time, out of the stock, futures and option accounts held by the
 * container. Each Query method caches one account's figures in plain properties. TransferFund then
 * copies the set for the selected AccountType into the three notifying properties that the view
 * shows. SetContainer starts the work: it picks a default account type, then starts a background
 * loop that queries all funds every ten minutes. QueryCommand asks the container to refresh on a
 * worker task.
 */
using SELLAFEN;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;
using HSUCF.WPF.Core;
using IUV.Core;
using System.Threading.Tasks;

namespace SELLAFEN.OptionCombTrade
{
    public class OTFundMonitor : Region
    {

        #region Property

        public OptionGroupAccountType AccountType
        {
            get { return GetValue(() => AccountType); }
            // Switching the type only republishes figures already cached by the last query; it
            // does not fetch new data.
            set { SetValue(() => AccountType, value); TransferFund(); }
        }

        /// <summary>
        /// These cache properties raise no change notification; the view sees them only after
        /// TransferFund copies them into the three properties below.
        /// </summary>
        public double StockTotalAsset { get; set; }
        public double StockEnableBalance { get; set; }

        public double FutuTotalBalance { get; set; }
        public double FutuEnableBalance { get; set; }
        public double FutuRiskRatio { get; set; }

        public double StockOptionTotalBalance { get; set; }
        public double StockOptionEnableBalance { get; set; }
        public double StockOptionRiskRatio { get; set; }


        public double TotalBalance
        {
            get { return GetValue(() => TotalBalance); }
            set { SetValue(() => TotalBalance, value); }
        }

        public double EnableBalance
        {
            get { return GetValue(() => EnableBalance); }
            set { SetValue(() => EnableBalance, value); }
        }

        public double RiskRatio
        {
            get { return GetValue(() => RiskRatio); }
            set { SetValue(() => RiskRatio, value); }
        }

        #endregion
        #region Command
        /// <summary>
        /// A new RelayCommand is built on every get; its action runs the refresh, despite the
        /// method's name.
        /// </summary>
        public ICommand QueryCommand { get { return new RelayCommand(QueryCommand_CanExecute); } }
        #endregion
        private void QueryCommand_CanExecute()
        {
            Task.Factory.StartNew(RefreshFundMonitor);
        }

        /// <summary>
        /// If the container is not an OptionGroupTrade, nothing is refreshed.
        /// </summary>
        private void RefreshFundMonitor()
        {
            OptionGroupTrade c = this.Container as OptionGroupTrade;
            if (c != null)
            {
                c.RefreshControl();
            }
        }

        /// <summary>
        /// The three queries only fill the caches, so TransferFund must run last to publish them. A
        /// missing account or a null response keeps that account's previous figures.
        /// </summary>
        public void QueryFund()
        {
            QueryStockFund();
            QueryFutuFund();
            QueryOptionFund();
            TransferFund();
        }

        void TransferFund()
        {
            switch (this.AccountType)
            {
                case OptionGroupAccountType.Futu:
                    TotalBalance = FutuTotalBalance;
                    EnableBalance = FutuEnableBalance;
                    RiskRatio = FutuRiskRatio;
                    break;
                case OptionGroupAccountType.Stock:
                    TotalBalance = StockTotalAsset;
                    EnableBalance = StockEnableBalance;
                    // The stock account has no risk figure, so zero is shown.
                    RiskRatio = 0;
                    break;
                // Covers Option and any other type value.
                default:
                    TotalBalance = StockOptionTotalBalance;
                    EnableBalance = StockOptionEnableBalance;
                    RiskRatio = StockOptionRiskRatio;
                    break;
            }

        }


        /// <summary>
        /// Later checks overwrite earlier ones, so the priority is Stock, then Option, then Futu.
        /// If no check passes, the Futu value set by SetContainer stays.
        /// </summary>
        void LoadDefaultAccountType()
        {

            IDataApi d = (this.Container as OptionGroupTrade).DataApi;

            if (d.CheckAccount(OptionGroupAccountType.Futu, false))
                this.AccountType = OptionGroupAccountType.Futu;
            if (d.CheckAccount(OptionGroupAccountType.Option, false))
                this.AccountType = OptionGroupAccountType.Option;
            if (d.CheckAccount(OptionGroupAccountType.Stock, false))
                this.AccountType = OptionGroupAccountType.Stock;

            Thread.CurrentThread.IsBackground = true;
            Task.Factory.StartNew(QueryAcctFound);
        }

        /// <summary>
        /// Never returns; it queries at once, then every 600,000 ms (ten minutes).
        /// </summary>
        void QueryAcctFound()
        {
            while (true)
            {
                QueryFund();
                Thread.Sleep(10 * 60 * 1000);
            }
        }



        #region Query
        public void QueryFutuFund()
        {
            if (((QCControl)this.Container).GetAccount(OptionGroupAccountType.Futu) != null)
            {
                FutureQryBalanceResponse resp = DataCenter.SELLAFENContext.EntrustData.QueryFutureBalance(((QCControl)this.Container).GetAccount(OptionGroupAccountType.Futu));
                if (resp != null)
                {
                    FutuTotalBalance = resp.TotalBalance;
                    FutuEnableBalance = resp.EnableBalance;

                    // The zero check avoids a division by zero. Otherwise the ratio is holdings
                    // over total, e.g. 30,000 / 120,000 gives 0.25.
                    if (FutuTotalBalance == 0)
                        FutuRiskRatio = 0;
                    else
                        FutuRiskRatio = resp.HoldBanlance / FutuTotalBalance;
                }
            }

        }
        public void QueryStockFund()
        {
            if (((QCControl)this.Container).GetAccount(OptionGroupAccountType.Stock) != null)
            {
                StockQryBalanceResponse resp = DataCenter.SELLAFENContext.EntrustData.QueryStockBalance(((QCControl)this.Container).GetAccount(OptionGroupAccountType.Stock));
                if (resp != null)
                {
                    // The stock total is taken from FundBalance.
                    StockTotalAsset = resp.FundBalance;
                    StockEnableBalance = resp.EnableBalance;
                }
            }
        }
        public void QueryOptionFund()
        {
            IDataApi d = (this.Container as OptionGroupTrade).DataApi;
            Account a = ((QCControl)this.Container).GetAccount(OptionGroupAccountType.Option);
            if (a != null)
            {
                // Unlike the stock and futures queries, this one goes through the container's
                // DataApi, by account ID, and takes RiskDegree as returned.
                OptionAssetItem info = d.QueryOptionAsset(a.AccountID);
                if (info != null)
                {
                    StockOptionTotalBalance = info.TotalAsset;
                    StockOptionEnableBalance = info.EnableBalance;
                    StockOptionRiskRatio = info.RiskDegree;
                }
            }
        }

        #endregion

        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            // This setter also runs TransferFund, which publishes the still-empty caches before a
            // default type is chosen and the first query runs.
            this.AccountType = OptionGroupAccountType.Futu;

            LoadDefaultAccountType();
        }

    }
}
