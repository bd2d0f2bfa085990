/*
 * Turns a stored grid-strategy trade command into a view model that screens bind to. The
 * constructor decodes two protobuf payloads on the command. The trigger payload supplies the
 * account, the hedge flag, a one-line summary tip and the grid parameters. The message payload
 * supplies the per-level grid status rows. Update rebuilds those rows whenever a newer copy of the
 * command arrives. CheckRestart depends on the user that the constructor resolved: it copies that
 * user's credentials onto the command before a restart.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Prironor.Common;
using Prironor.DataModel.Attributes;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using Prironor.Plugin.TradeCmd.CmdView;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Prironor.StrategyOrder.Official.Grid;
using Prironor.Common.Utilities;
using Prironor.Common.Extend;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.TradeCmd.Commands
{
    /// <summary>
    /// Each property setter raises a change notification so bound views refresh. The status and
    /// restart views are created on demand from this instance.
    /// </summary>
    public class GridCmd:ICmd
    {
        /// <summary>
        /// The user found from the trigger payload's fund account. It stays null when there is no
        /// trigger payload or the lookup fails, and CheckRestart then refuses the restart.
        /// </summary>
        private UserBase mUser;
        /// <summary>
        /// Replaced as a whole collection, never edited in place. It stays null until a message
        /// payload has been parsed successfully.
        /// </summary>
        private ObservableCollection<GridStatus> _gridInfo;
        private int _gridCount;
        private double _interval;
        private double _profitPrice;
        private double _prePrice;
        private double _priceStep;
        private bool _enableLoss;
        private double _lossPrice;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GridCmd(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd):base(tradeCmd)
        {

            StrategyName = Prironor.Common.Utilities.ResourceUtility.LoadString("StrNameGridProfit");
            HasRestartView = true;
            try
            {
                // Cleared before anything can throw, so a failed parse below leaves the command
                // non-restartable rather than holding a stale user.
                this.mUser = null;
                if (tradeCmd.TriggerExtraParam != null)
                {
                    var triggerGrid = GridOrderModelProto.Parser.ParseFrom(tradeCmd.TriggerExtraParam);
                    mUser = ClientService.GetInstance().GetUserBaseByStrAcount(triggerGrid.FundAccount, "");
                    // Shows the user's business name when the account resolves and falls back to
                    // the raw account string otherwise.
                    this.FundAccount = mUser == null ? triggerGrid.FundAccount : mUser.BusiName;
                    // Only the first character of HedgeFlag is looked up. An empty flag throws
                    // here, so the catch below skips the tip and HasStatusView.
                    this.SpeculativeHedging = DataDictionary.GetInstance().GetDisp<char>(DataDictionary.DictNoHedgeType, triggerGrid.HedgeFlag[0]);
                    string tip = Prironor.Common.Utilities.ResourceUtility.LoadString("lbGridCount") + " : " + triggerGrid.GridCount.ToString() + "  " + Prironor.Common.Utilities.ResourceUtility.LoadString("lbInterval") + " : " + triggerGrid.Interval.ToString();
                    // Prices travel as tick counts and are shown as prices by multiplying by the
                    // tick size. For example, LongTick 4 with PriceStep 0.5 shows a profit price
                    // of 2.
                    tip =tip +  "  " + Prironor.Common.Utilities.ResourceUtility.LoadString("StrProfitPrice") + " : " + (triggerGrid.LongTick * triggerGrid.PriceStep).ToString();
                    tip = tip + "  " + Prironor.Common.Utilities.ResourceUtility.LoadString("lbPrePrice") + " : " + (triggerGrid.PreTick * triggerGrid.PriceStep).ToString();
                    // The loss price is added to the tip only when loss control is enabled.
                    if (triggerGrid.EnableLoss)
                    {
                        tip = tip + "  " + Prironor.Common.Utilities.ResourceUtility.LoadString("WarningPrice") + " : " + triggerGrid.LossPrice.ToString();
                    }
                    this.Tip = tip;
                }

                // Reached only if everything above succeeded, so a decode or lookup failure leaves
                // the status view flag unset.
                HasStatusView = true;
            }
            catch (Exception ex)
            {
                NLogger.LogSysWarn(ex.Message, "");
            }
            // Filled off to the side and assigned only after every row has copied. A parse failure
            // therefore leaves GridInfo as it was, which is null in the constructor.
            var temp = new ObservableCollection<GridStatus>();
            if (tradeCmd.MessageExtraParam != null)
            {
                try
                {
                    var gridInfo = GridInfoProto.Parser.ParseFrom(tradeCmd.MessageExtraParam);
                    foreach (var model in gridInfo.Grids)
                    {
                        var grid = new GridStatus();
                        // Converts the payload's zero-based level index to a one-based display
                        // number, so level 0 shows as 1.
                        grid.Index = model.Index + 1;
                        grid.Price = model.Price;
                        grid.LimitedPrice = model.LimitedPrice;
                        grid.Volume = model.Volume;
                        grid.PositionVol = model.PositionVol;
                        grid.OrderVol = model.OrderVol;
                        grid.LimitedOrderVol = model.LimitedOrderVol;
                        grid.TotalTradedVol = model.TotalTradedVol;
                        grid.TotalLimitedTradedVol = model.TotalLimitedTradedVol;
                        grid.AveragePrice = model.AveragePrice;
                        grid.LimitedAveragePrice = model.LimitedAveragePrice;
                        temp.Add(grid);
                    }
                    this.GridInfo = temp;
                }
                catch (Exception ex)
                {
                    NLogger.LogSysError("#GridCmd #Constructor#" + ex.Message, "");
                }
            }
            // Decodes the trigger payload a second time, now outside any try block, so a parse
            // exception here leaves the constructor.
            if (tradeCmd.TriggerExtraParam != null)
            {
                var triggerGrid = GridOrderModelProto.Parser.ParseFrom(tradeCmd.TriggerExtraParam);
                this.GridCount = triggerGrid.GridCount;
                this.Interval = triggerGrid.Interval;
                // Uses the same tick-count-times-tick-size conversion as the tip, so the displayed
                // fields and the tip agree.
                this.PrePrice = triggerGrid.PreTick * triggerGrid.PriceStep;
                this.PriceStep = triggerGrid.PriceStep;
                this.ProfitPrice = triggerGrid.LongTick * triggerGrid.PriceStep;
                this.EnableLoss = triggerGrid.EnableLoss;
                // LossPrice keeps its default of 0 when loss control is off.
                if (this.EnableLoss)
                {
                    this.LossPrice = triggerGrid.LossPrice;
                }

            }

        }

        /// <summary>
        /// Assigning a new collection raises the notification, which lets bound lists pick up a
        /// fully rebuilt set of rows.
        /// </summary>
        public ObservableCollection<GridStatus> GridInfo 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _gridInfo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _gridInfo = value; RaisePropertyChanged(() => GridInfo); }
        }

        /// <summary>
        /// Every read builds a new view bound to this command rather than reusing one.
        /// </summary>
        public override UserControl StatusView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new GridStatusView(this);
            }
        }
        public override UserControl RestartView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new GridRestartView(this);
            }
        }

        public int GridCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._gridCount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._gridCount = value;
                RaisePropertyChanged("GridCount");
            }
        }
        /// <summary>
        /// Only Interval and ProfitPrice carry this attribute among the grid parameters.
        /// </summary>
        [AlgoParamAttribute]
        public double Interval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._interval; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._interval = value;
                RaisePropertyChanged("Interval");
            }
        }
        [AlgoParamAttribute]
        public double ProfitPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._profitPrice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._profitPrice = value;
                RaisePropertyChanged("ProfitPrice");
            }
        }

        public double PrePrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._prePrice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._prePrice = value;
                RaisePropertyChanged("PrePrice");
            }
        }

        public double PriceStep 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._priceStep; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{
                this._priceStep = value;
                RaisePropertyChanged("PriceStep");
            }
        }

        public bool EnableLoss
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._enableLoss; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{
                this._enableLoss = value;
                RaisePropertyChanged("EnableLoss");
            }
        }

        public double LossPrice 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._lossPrice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._lossPrice = value;
                RaisePropertyChanged("LossPrice");
            }

        }
        /// <summary>
        /// Refreshes only the grid rows. The trigger-derived parameters, the tip and the resolved
        /// user keep their constructor values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Update(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd)
        {
            base.Update(tradeCmd);
            var temp = new ObservableCollection<GridStatus>();
            // With no message payload, the existing rows are left untouched rather than cleared.
            if ( tradeCmd.MessageExtraParam != null)
            {
                try
                {
                    var gridInfo = GridInfoProto.Parser.ParseFrom(tradeCmd.MessageExtraParam);
                    foreach (var model in gridInfo.Grids)
                    {
                        var grid = new GridStatus();
                        grid.Index = model.Index + 1;
                        grid.Price = model.Price;
                        grid.LimitedPrice = model.LimitedPrice;
                        grid.Volume = model.Volume;
                        grid.PositionVol = model.PositionVol;
                        grid.OrderVol = model.OrderVol;
                        grid.LimitedOrderVol = model.LimitedOrderVol;
                        grid.TotalTradedVol = model.TotalTradedVol;
                        grid.TotalLimitedTradedVol = model.TotalLimitedTradedVol;
                        grid.AveragePrice = model.AveragePrice;
                        grid.LimitedAveragePrice = model.LimitedAveragePrice;
                        temp.Add(grid);
                    }
                    this.GridInfo = temp;
                }
                catch (Exception ex)
                {
                    NLogger.LogSysError("#GridCmd #Constructor#" + ex.Message, "");
                }
            }            
        }
        /// <summary>
        /// Returns false with a reason naming the fund account when no user was resolved. Otherwise
        /// it writes that user's account ID and decrypted password onto the command and returns
        /// true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CheckRestart(out string nReason)
        {
            nReason = "";
            
            if (this.mUser == null)
            {
                nReason = string.Format("资金账号{0}不存在", this.FundAccount);
                return false;
            }
            this.OriginCmd.AccountID = mUser.AccountID;
            this.OriginCmd.Password = Prironor.Common.Extend.Util.Decrypt(mUser.Password);
            return true;
        }
    }
}
