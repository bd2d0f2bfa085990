/*
 * Builds the display state for a combination-grid trade command from protobuf payloads carried on
 * a TradeCmd. The constructor decodes the grid settings and the combined-contract definition into
 * a multi-line tip, fills the fund account and hedge columns from the contract's legs, and turns
 * the message payload into a collection of GridStatus rows. Update later refreshes those rows from
 * a newer message payload. It edits the existing row objects in place when the grid count matches
 * and replaces the whole collection otherwise. StatusView hands this object to a GridStatusView,
 * which reads GridInfo.
 */
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows.Controls;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Business.Core.Services;
using Prironor.Common.Converters;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.Plugin.TradeCmd.CmdView;
using Prironor.StrategyOrder.Official.Grid;
using GridStatus = Prironor.Plugin.TradeCmd.Model.GridStatus;

namespace Prironor.Plugin.TradeCmd.Commands
{
	public class ComboGridCmd : ICmd
	{
		/// <summary>
		/// Backing field for GridInfo; stays null until a message payload has been parsed
		/// successfully.
		/// </summary>
		private ObservableCollection<GridStatus> gridInfo;

		public ComboGridCmd(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd) : base(tradeCmd)
		{
			base.StrategyName = ResourceUtility.LoadString("LOC_CMDTRADECMD_TYPE_Combo_GRID");
			ObservableCollection<GridStatus> observableCollection = new ObservableCollection<GridStatus>();
			// A parse failure in the trigger or contract payload lands in the outer catch and is
			// logged as a warning, so HasStatusView is then left unset.
			try
			{
				StringBuilder stringBuilder = new StringBuilder();
				// Each payload is optional, and a null one only skips its section of the tip.
				if (tradeCmd.TriggerExtraParam != null)
				{
					GridOrderModelProto gridOrderModelProto = GridOrderModelProto.Parser.ParseFrom(tradeCmd.TriggerExtraParam);
					stringBuilder.Append(ResourceUtility.LoadString("LOC_CMDTRADECMD_TYPE_GRID_COUNT") + ":" + gridOrderModelProto.GridCount.ToString() + "\n\n");
					stringBuilder.Append(ResourceUtility.LoadString("LOC_CMDTRADECMD_TYPE_GRID_INTERVAL") + ":" + gridOrderModelProto.Interval.ToString() + "\n\n");
					// The long volume is shown as LongTick times PriceStep, so 4 ticks with a step
					// of 0.5 shows 2.
					stringBuilder.Append(ResourceUtility.LoadString("LOC_CMDTRADECMD_TYPE_GRID_LONGVOL") + ":" + (gridOrderModelProto.LongTick * gridOrderModelProto.PriceStep).ToString() + "\n\n");
					if (gridOrderModelProto.EnableLoss)
					{
						stringBuilder.Append(ResourceUtility.LoadString("LOC_CMDTRADECMD_LOSS_PRICE") + ":" + gridOrderModelProto.LossPrice.ToString() + "\n\n");
					}
				}
				// Tip is assigned only inside this block, so without ExtraParam the grid lines
				// built above are never shown.
				if (tradeCmd.ExtraParam != null)
				{
					UserCombContractModelProto userCombContractModelProto = UserCombContractModelProto.Parser.ParseFrom(tradeCmd.ExtraParam);
					stringBuilder.Append(ResourceUtility.LoadString("LOC_CMDTRADECMD_ACCU_CONDCONTRACT") + ":" + userCombContractModelProto.Name);
					stringBuilder.Append("\n\n" + ResourceUtility.LoadString("LOC_CMDTRADECMD_FORMULA") + ":" + userCombContractModelProto.SpreadFormula);
					// The legs are copied to a list because they are walked three times: for the
					// tip, the fund accounts and the hedge flags.
					List<UserCombLegModelProto> list = global::System.Linq.Enumerable.ToList<UserCombLegModelProto>(userCombContractModelProto.CombLegs);
					foreach (UserCombLegModelProto item in list)
					{
						// Mode 1 legs are joined with a single newline and all others with a blank
						// line; Direction[0] throws on an empty Direction, which the outer catch
						// logs.
						if (item.Mode == 1)
						{
							stringBuilder.Append("\n" + item.Contract + "(" + EntrustConverter.GeDirection(item.Direction[0]) + ")" + ResourceUtility.LoadString("LOC_MAINTRADE_TIP_POSWAR") + ",\u951b\u6771ase \u952f\"" + item.BaseSize + "\";");
						}
						else
						{
							stringBuilder.Append("\n\n" + item.Contract + "(" + EntrustConverter.GeDirection(item.Direction[0]) + ")" + ResourceUtility.LoadString("LOC_MAINTRADE_TIP_POSWAR") + ",\u951b\u6771ase \u952f\"" + item.BaseSize + "\";");
						}
					}
					// Account names are joined in leg order, so two legs give "A,B"; this replaces
					// whatever GetFundAccountName wrote to FundAccount along the way.
					base.FundAccount = string.Join(",", global::System.Linq.Enumerable.Select(list, new global::System.Func<UserCombLegModelProto, string>(GetFundAccountName)));
					// The first character of each leg's HedgeFlag is looked up in the hedge-type
					// dictionary.
					base.SpeculativeHedging = string.Join(",", global::System.Linq.Enumerable.Select(list, (UserCombLegModelProto l) => DataDictionary.GetInstance().GetDisp(DataDictionary.DictNoHedgeType, l.HedgeFlag[0])));
					base.Tip = stringBuilder.ToString();
				}
				// The grid payload has its own try, so a bad grid payload is logged as an error
				// and HasStatusView is still set.
				if (tradeCmd.MessageExtraParam != null)
				{
					try
					{
						foreach (Prironor.StrategyOrder.Official.Grid.GridStatus grid in GridInfoProto.Parser.ParseFrom(tradeCmd.MessageExtraParam).Grids)
						{
							GridStatus gridStatus = new GridStatus();
							gridStatus.Index = grid.Index;
							gridStatus.Price = grid.Price;
							gridStatus.LimitedPrice = grid.LimitedPrice;
							gridStatus.Volume = grid.Volume;
							gridStatus.PositionVol = grid.PositionVol;
							gridStatus.OrderVol = grid.OrderVol;
							gridStatus.LimitedOrderVol = grid.LimitedOrderVol;
							gridStatus.TotalTradedVol = grid.TotalTradedVol;
							gridStatus.TotalLimitedTradedVol = grid.TotalLimitedTradedVol;
							gridStatus.AveragePrice = grid.AveragePrice;
							gridStatus.LimitedAveragePrice = grid.LimitedAveragePrice;
							observableCollection.Add(gridStatus);
						}
						GridInfo = observableCollection;
					}
					catch (Exception ex)
					{
						NLogger.LogSysError("ComboGridCmd \u009e\u009e\u0098\u009e\u009f\u0094\u009b\u009e\u0093\u009e\u009e\u0097\u009b\u0098:" + ex.Message, "");
					}
				}
				base.HasStatusView = true;
			}
			catch (Exception ex2)
			{
				NLogger.LogSysWarn(ex2.Message, "");
			}
		}

		/// <summary>
		/// The setter raises PropertyChanged so bound views pick up a replaced collection; in-place
		/// row edits in Update do not raise it here.
		/// </summary>
		public ObservableCollection<GridStatus> GridInfo
		{
			get
			{
				return gridInfo;
			}
			set
			{
				gridInfo = value;
				RaisePropertyChanged(() => GridInfo);
			}
		}

		public override UserControl StatusView
		{
			get
			{
				// Each read creates a new view bound to this command.
				return new GridStatusView(this);
			}
		}

		public override void Update(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd)
		{
			// The base update always runs; without a message payload GridInfo is left as it was.
			base.Update(tradeCmd);
			ObservableCollection<GridStatus> observableCollection = new ObservableCollection<GridStatus>();
			if (tradeCmd.MessageExtraParam == null)
			{
				return;
			}
			try
			{
				global::Google.Protobuf.Collections.RepeatedField<Prironor.StrategyOrder.Official.Grid.GridStatus> grids = GridInfoProto.Parser.ParseFrom(tradeCmd.MessageExtraParam).Grids;
				// The in-place path needs equal counts and uses each grid's Index as its row
				// position, so indices must run from 0 to count minus 1. With 5 rows and 5 grids
				// the rows are edited; with 5 rows and 6 grids a new collection is built. An
				// out-of-range Index throws mid-loop, and the rows already edited stay changed.
				if (GridInfo != null && GridInfo.Count == grids.Count)
				{
					{
						foreach (Prironor.StrategyOrder.Official.Grid.GridStatus item in grids)
						{
							GridStatus gridStatus = GridInfo[item.Index];
							gridStatus.Index = item.Index;
							gridStatus.Price = item.Price;
							gridStatus.LimitedPrice = item.LimitedPrice;
							gridStatus.Volume = item.Volume;
							gridStatus.PositionVol = item.PositionVol;
							gridStatus.OrderVol = item.OrderVol;
							gridStatus.LimitedOrderVol = item.LimitedOrderVol;
							gridStatus.TotalTradedVol = item.TotalTradedVol;
							gridStatus.TotalLimitedTradedVol = item.TotalLimitedTradedVol;
							gridStatus.AveragePrice = item.AveragePrice;
							gridStatus.LimitedAveragePrice = item.LimitedAveragePrice;
						}
						return;
					}
				}
				// Rebuild path, taken when GridInfo is null or its count differs from the payload.
				foreach (Prironor.StrategyOrder.Official.Grid.GridStatus item in grids)
				{
					GridStatus gridStatus = new GridStatus();
					gridStatus.Index = item.Index;
					gridStatus.Price = item.Price;
					gridStatus.LimitedPrice = item.LimitedPrice;
					gridStatus.Volume = item.Volume;
					gridStatus.PositionVol = item.PositionVol;
					gridStatus.OrderVol = item.OrderVol;
					gridStatus.LimitedOrderVol = item.LimitedOrderVol;
					gridStatus.TotalTradedVol = item.TotalTradedVol;
					gridStatus.TotalLimitedTradedVol = item.TotalLimitedTradedVol;
					gridStatus.AveragePrice = item.AveragePrice;
					gridStatus.LimitedAveragePrice = item.LimitedAveragePrice;
					observableCollection.Add(gridStatus);
				}
				GridInfo = observableCollection;
			}
			catch (Exception ex)
			{
				NLogger.LogSysError("ComboGridCmd \u009e\u009e\u0098\u009e\u009f\u0094\u009b\u009e\u0093\u009e\u009e\u0097\u009b\u0098:" + ex.Message, "");
			}
		}

		/// <summary>
		/// Resolves a leg's fund account to the user's business name, or falls back to the raw
		/// account string when no user is found, and also writes that value to FundAccount.
		/// </summary>
		private string GetFundAccountName(UserCombLegModelProto leg)
		{
			UserBase userBase = ClientService.GetInstance().GetUserBaseByStrAcount(leg.FundAccount, "");
			return base.FundAccount = ((userBase != null) ? userBase.BusiName : leg.FundAccount);
		}
	}
}
