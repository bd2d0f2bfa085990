/*
 * Keeps the fund figures of a risk manager window current for whichever account type is selected.
 * Stock, futures and stock option balances are queried through SELLAFENContext.EntrustData into
 * separate per-account properties. MonitorToCurrentAccount then copies one account's set into
 * TotalBalance, EnableBalance and RiskRatio, the values that raise change notifications.
 * SetContainer must run first: it attaches the parent window, picks the starting account type and
 * starts a background loop that repeats the fund queries. The query command also refreshes
 * holdings, orders, expirations and exercise data in sibling regions around the fund query.
 */
using SELLAFEN.DataCenter;
using HSUCF.WPF.Core;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using IUV.Adapter.Quote.DataStruct;
using IUV.Adapter.Quote.DataStructs.ResponseModel;
using System.Threading;

namespace SELLAFEN.OptionRiskManager
{
    public class ORFundMonitor : Region
    {
        public OptionGroupAccountType AccountType
        {
            get { return GetValue(() => AccountType); }
            set
            {
                // The new value is stored before the lookups below, so MonitorToCurrentAccount
                // reads the new type. A null Container makes the cast yield null and the setter
                // then only stores the value; a container of another type would make the cast
                // throw.
                SetValue(() => this.AccountType, value);

                var mainRegion = (OptionRiskManager)Container;

                if (mainRegion != null)
                {
                    // Option info is loaded only when an account of the selected kind exists; the
                    // Stock type loads nothing here and only republishes its figures.
                    if (AccountType == OptionGroupAccountType.StockOption)
                    {
                        var stockOptCount = ((QCControl)Container).GetAccount(OptionGroupAccountType.StockOption); ;
                        if (stockOptCount != null)
                        {
                            mainRegion.InitStockOptionInfo();
                        }

                    }
                    else if (AccountType == OptionGroupAccountType.Futu)
                    {
                        var futuAccount = ((QCControl)Container).GetAccount(OptionGroupAccountType.Futu);
                        if (futuAccount != null)
                        {
                            mainRegion.InitFutuOptionInfo();
                        }
                    }

                    MonitorToCurrentAccount();

                }
            }
        }

        /// <summary>
        /// These per-account figures are plain properties without change notification; the view
        /// sees them only after MonitorToCurrentAccount copies one set into the notifying
        /// properties below.
        /// </summary>
        public double StockTotalAsset
        {
            get;
            set;
        }

        public double StockEnableBalance
        {
            get;
            set;
        }

        public double FutuTotalBalance
        {
            get;
            set;
        }

        public double FutuEnableBalance
        {
            get;
            set;
        }

        public double FutuRiskRatio
        {
            get;
            set;
        }

        public double StockOptionTotalBalance
        {
            get;
            set;
        }

        public double StockOptionEnableBalance
        {
            get;
            set;
        }

        public double StockOptionRiskRatio
        {
            get;
            set;
        }

        public double TotalBalance
        {
            get { return GetValue(() => TotalBalance); }
            set { SetValue(() => this.TotalBalance, value); }
        }
        public double EnableBalance
        {
            get { return GetValue(() => EnableBalance); }
            set { SetValue(() => this.EnableBalance, value); }
        }

        public double RiskRatio
        {
            get { return GetValue(() => RiskRatio); }
            set { SetValue(() => this.RiskRatio, value); }
        }

        /// <summary>
        /// Each read builds a new RelayCommand around the handler.
        /// </summary>
        public ICommand SetCommand
        {
            get { return new RelayCommand(OnCommonParamSet); }
        }
        public ICommand QueryCommand
        {
            get { return new RelayCommand(TaskQueryData); }
        }
        
        /// <summary>
        /// Returns without work when no container is attached.
        /// </summary>
        private void TaskQueryData()
        {
            if (Container == null)
            {
                return;
            }
            //解决查显示查询按钮点击后，持仓和委托2个列表空白变成查询之后才有数据的问题。
            var mainRegion = (OptionRiskManager)Container;

            // This call runs synchronously on the calling thread, before the background task
            // starts.
            mainRegion.HoldRiskMonitorRegion.TaskQueryAllData();

          

            // The rest runs on a thread-pool task so the caller is not blocked, in this order:
            // holdings, orders, funds, expirations, then exercise and assignment.
            Task.Factory.StartNew(() =>
                {
                    var i = 0;
                    mainRegion?.HoldRiskMonitorRegion.QueryHolds();

                    mainRegion?.EntrustMonitorRegion?.QueryEntrusts();

                    QueryFund();

                    for (; i < 2; i++) //每次设置两次
                    {
                        // The selected option class is read again on each pass and handed to the
                        // volatility, vega and pressure-test regions.
                        var oOptionClass = (Container as OptionRiskManager)?.OptionManager?.SelOptionClass;
                        (Container as OptionRiskManager)?.PositionVolatilityRegion.UpdateExpirations(oOptionClass);
                        (Container as OptionRiskManager)?.PositionVegaBarsRegion.UpdateExpirations(oOptionClass);
                        (Container as OptionRiskManager)?.PressureTestRegion.UpdateExpirations(oOptionClass);
                    }

                    mainRegion?.HoldHedgingTradeMonitorRegion.QueryExerciseAssign();

                });

        }

        private void OnCommonParamSet()
        {
            (Container as OptionRiskManager).OnCommonParamSet();
        }

        /// <summary>
        /// Queries all three account kinds, then publishes the selected one; a kind with no
        /// configured account keeps its earlier values.
        /// </summary>
        public void QueryFund()
        {
            QueryStockFund();

            QueryFutuFund();

            QueryOptionFund();

            MonitorToCurrentAccount();
        }

        /// <summary>
        /// The stock query yields no risk figure, so its ratio is shown as 0. A type not listed
        /// leaves the displayed values unchanged.
        /// </summary>
        private void MonitorToCurrentAccount()
        {
            //仓位风控面板监控
            switch (AccountType)
            {
                case OptionGroupAccountType.Futu:
                    TotalBalance = FutuTotalBalance;
                    EnableBalance = FutuEnableBalance;
                    RiskRatio = FutuRiskRatio;
                    break;
                case OptionGroupAccountType.Stock:
                    TotalBalance = StockTotalAsset;
                    EnableBalance = StockEnableBalance;
                    RiskRatio = 0;
                    break;
                case OptionGroupAccountType.StockOption:
                    TotalBalance = StockOptionTotalBalance;
                    EnableBalance = StockOptionEnableBalance;
                    RiskRatio = StockOptionRiskRatio;
                    break;
            }
        }

        /// <summary>
        /// 初始化设置刷新资金
        /// </summary>
        private void InitSetRefreshFund()
        {
            Thread.CurrentThread.IsBackground = true;

            // Same sequence as QueryFund, repeated on a thread-pool task. The loop has no exit
            // condition, and each call of this method starts its own loop.
            Task.Factory.StartNew(() =>
                                      {
                                          while (true)
                                          {
                                              QueryStockFund();

                                              QueryFutuFund();

                                              QueryOptionFund();

                                              MonitorToCurrentAccount();

                                              // 600000  ---10分钟

                                              Thread.Sleep(600000);
                                          }
                                      });
        }

        public void QueryFutuFund()
        {
            if (((QCControl)Container).GetAccount(OptionGroupAccountType.Futu) !=
                null)
            {
                // A null response returns early and keeps the previous futures figures.
                FutureQryBalanceResponse response = SELLAFENContext.EntrustData
                    .QueryFutureBalance(((QCControl)Container).GetAccount(OptionGroupAccountType.Futu));
                if (response == null)
                {
                    return;
                }

                FutuTotalBalance = response.TotalBalance;
                FutuEnableBalance = response.EnableBalance;
                // The ratio is held balance over total balance, e.g. 30000 held of 100000 total
                // gives 0.3; a zero total would divide by zero, so the ratio is set to 0 instead.
                if (FutuTotalBalance != 0)
                {
                    FutuRiskRatio = response.HoldBanlance / FutuTotalBalance;
                }
                else
                {
                    FutuRiskRatio = 0;
                }
            }
        }

        public void QueryStockFund()
        {
            if (((QCControl)Container).GetAccount(OptionGroupAccountType.Stock) !=
                null)
            {
                StockQryBalanceResponse response = SELLAFENContext.EntrustData.QueryStockBalance(((QCControl)Container).GetAccount(OptionGroupAccountType.Stock));
                if (response == null)
                {
                    return;
                }

                // Total asset is taken from FundBalance; a null response keeps the earlier values.
                StockTotalAsset = response.FundBalance;
                StockEnableBalance = response.EnableBalance;
            }
        }

        public void QueryOptionFund()
        {
            if (((QCControl)Container).GetAccount(OptionGroupAccountType.StockOption) !=
                null)
            {
                // A null response keeps old values; the risk ratio is RiskDegree as returned, not
                // computed here.
                OptionAssetItem response = SELLAFENContext.EntrustData.GetOptionBalance(((QCControl)Container).GetAccount(OptionGroupAccountType.StockOption));
                if (response != null)
                {
                    StockOptionTotalBalance = response.TotalAsset;
                    StockOptionEnableBalance = response.EnableBalance;
                    StockOptionRiskRatio = response.RiskDegree;
                }
            }
        }

        public override void SetContainer(IContainer container)
        {
            // base.SetContainer runs first because the account lookups below and the AccountType
            // setter both read Container.
            base.SetContainer(container);
            
            // Starting type priority: futures if present, else stock option, else stock, even when
            // no stock account exists. Assigning AccountType runs its setter, which loads option
            // info and publishes the figures.
            if(((QCControl)Container).GetAccount(OptionGroupAccountType.Futu)!=null)
            {
                AccountType = OptionGroupAccountType.Futu;
            }
            else
                if(((QCControl)Container).GetAccount(OptionGroupAccountType.StockOption)!=null)
                {
                    AccountType = OptionGroupAccountType.StockOption;
                }
            else
            {
                AccountType = OptionGroupAccountType.Stock;
            }

            // Each SetContainer call starts another periodic refresh loop.
            this.InitSetRefreshFund();
        }

        public ORFundMonitor()
        {
        }
    }
}
