/*
 * Shows a loop (grid) command. The constructor reads the grid settings from TriggerExtraParam into
 * the account, hedge and tip fields and turns on a status view. Update decodes per-grid progress
 * from MessageExtraParam into GridInfo, which backs the view returned by StatusView. The
 * constructor's work runs once, while Update can run many times, each time replacing GridInfo with
 * a freshly built collection. Errors in either step are logged and leave earlier values in place.
 */
using Prironor.Log;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Plugin.TradeCmd.CmdView;
using Prironor.StrategyOrder.Official.Grid;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.TradeCmd.Commands
{
    public class LoopCmd : ICmd
    {
        public LoopCmd(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd)
            : base(tradeCmd)
        {
            StrategyName = ResourceUtility.LoadString("cmd_loop_name");
            try
            {
                if (tradeCmd.TriggerExtraParam != null)
                {
                    Prironor.StrategyOrder.Official.Grid.GridOrderModelProto extraParamInfo = Prironor.StrategyOrder.Official.Grid.GridOrderModelProto.Parser.ParseFrom(tradeCmd.TriggerExtraParam);
                    // When no quote is returned, hqModel is null and the stop-loss step is left
                    // out of the tip.
                    RspQryHQSnapshot hqModel = Prironor.Business.Core.Services.ClientService.GetInstance().GetLastHQ(tradeCmd.EntrustCode, tradeCmd.ExchangeType);
                    Prironor.DataModel.Common.UserBase user = Prironor.Business.Core.Services.ClientService.GetInstance().GetUserBaseByStrAcount(extraParamInfo.FundAccount, "");
                    FundAccount = (user == null ? extraParamInfo.FundAccount : user.BusiName);
                    SpeculativeHedging = Prironor.DataModel.Common.DataDictionary.GetInstance().GetDisp<Char>(DataDictionary.DictNoHedgeType, extraParamInfo.HedgeFlag[0]);
                    // The mode part of the tip is chosen by whether Trigger equals
                    // TriggerType.Order.
                    string tip = ResourceUtility.LoadString("cmd_loop_mode") + ":" + (extraParamInfo.Trigger == TriggerType.Order ? "trade_cmd_stop" : "trade_cmd_touch") + ";";
                    tip = tip + ResourceUtility.LoadString("cmd_loop_long") + ":" + extraParamInfo.LongTick + ";";
                    tip = tip + ResourceUtility.LoadString("cmd_loop_short") + ":" + extraParamInfo.ShortTick + ";";
                    // diff is the distance from the entrust price to the stop-loss price and is
                    // used only when loss is enabled.
                    double diff = tradeCmd.EntrustPrice - extraParamInfo.LossPrice;
                    // A LoopCount of int.MaxValue is shown as 0.
                    tip = tip + ResourceUtility.LoadString("cmd_loop_count") + ":" + (extraParamInfo.LoopCount == int.MaxValue ? 0L : extraParamInfo.LoopCount);
                    if (extraParamInfo.EnableLoss && hqModel != null)
                    {
                        // The sign follows the side: for EntrustBs '1' diff is used, otherwise
                        // -diff, then divided by the price step and rounded. For example, price
                        // 100, loss 98, step 0.5, side '1' gives 2 / 0.5 = 4; price 100, loss 102
                        // on the other side gives -(-2) / 0.5 = 4.
                        int offset = (int)Math.Round((tradeCmd.EntrustBs == '1' ? diff : -diff) / hqModel.PriceStep);
                        tip = tip + ";" + ResourceUtility.LoadString("cmd_loop_lossstep") + ":" + offset;
                    }
                    Tip = tip;
                }
                // HasStatusView is set only when nothing above threw, so a failed parse leaves it
                // unset.
                this.HasStatusView = true;
            }
            catch (Exception ex)
            {
                NLogger.LogSysWarn(ex.Message, "");
            }
        }

        ObservableCollection<GridStatus> _GridInfo;
        public ObservableCollection<GridStatus> GridInfo
        {
            get { return _GridInfo; }
            set
            {
                _GridInfo = value;
                this.RaisePropertyChanged(() => this.GridInfo);
            }
        }
        public override UserControl StatusView
        {
            get
            {
                // A new status view is created on each read and given this command.
                return new GridStatusView(this);
            }
        }

        public override void Update(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd)
        {
            // The base update runs first. Grid rows are rebuilt only when MessageExtraParam is
            // present; otherwise GridInfo keeps its previous rows.
            base.Update(tradeCmd);
            ObservableCollection<GridStatus> gridInfo = new ObservableCollection<GridStatus>();
            if (tradeCmd.MessageExtraParam != null)
            {
                try
                {
                    GridInfoProto loopInfo = Prironor.StrategyOrder.Official.Grid.GridInfoProto.Parser.ParseFrom(tradeCmd.MessageExtraParam);
                    // Each grid is copied field by field into a new GridStatus instead of being
                    // added directly.
                    foreach (GridStatus grid in loopInfo.Grids)
                    {

                        GridStatus status = new GridStatus();
                        // The index is shifted by one for display, so grid 0 shows as 1.
                        status.Index = grid.Index + 1;
                        status.Price = grid.Price;
                        status.LimitedPrice = grid.LimitedPrice;
                        status.Volume = grid.Volume;
                        status.PositionVol = grid.PositionVol;
                        status.OrderVol = grid.OrderVol;
                        status.LimitedOrderVol = grid.LimitedOrderVol;
                        status.TotalTradedVol = grid.TotalTradedVol;
                        status.TotalLimitedTradedVol = grid.TotalLimitedTradedVol;
                        status.AveragePrice = grid.AveragePrice;
                        status.LimitedAveragePrice = grid.LimitedAveragePrice;
                        gridInfo.Add(status);
                    }
                    // Replacing the whole collection raises a single notification; on a parse
                    // error this line is skipped and the old rows stay.
                    GridInfo = gridInfo;
                }
                catch (Exception ex)
                {
                    NLogger.LogSysError("解析地楼阶加载委托失败。原因:" + ex.Message, "");
                }
            }
        }

    }
}
