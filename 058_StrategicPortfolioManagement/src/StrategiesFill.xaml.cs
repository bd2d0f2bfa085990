/*
 * Builds a one-click order window for a strategy. The constructor turns each data row of the given
 * StrategicModel into a stock or option order row, fills in cached quotes and the user's current
 * holdings, then subscribes those codes to live market updates. Quote callbacks and the order-type
 * combo box share compitPriceDic, lastPriceDic and refreashMarketInfoFlag on the view model to
 * decide which price each option row shows. Checkbox and quantity handlers keep per-row totals and
 * the stock and option sums in step. OneKey_Click sends option and securities orders through the
 * view model, and closing the window unsubscribes under the same handle id.
 */
using StrategicPortfolioTrading;
namespace StrategicPortfolioManagement
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.Windows.Media.Animation;
	using CommonDataInterfaceCenter;
	using GALRONOR.DBAccess;
	using HSUCF.WPF.Controls;
	using HSUCF.WPF.Core;

	/// <summary>
	/// StrategiesFill.xaml 的交互逻辑
	/// </summary>
	public partial class StrategiesFill : HsWindow, IHandle<Dictionary<string, object>>
	{




		public StrategiesFillViewModel strategiesFillViewModel;



		/// <summary>
		/// Shared key for this window: the event aggregator subscription, the src_page_id filter in
		/// MsgHandle, the market filter Id, T2Uint on close, and the prefix of the id passed to
		/// sendT2Strategy.
		/// </summary>
		private string currentHandleId = "StrategiesFill";

		public String strategyName = "";

		/// <summary>
		/// Stays -1 until initData copies StrategicNo; OneKey_Click passes it to UpdateStrategies
		/// and appends it to the order id.
		/// </summary>
		public int strategyNo = -1 ;


		/// <summary>
		/// Codes sent with the market filter; updateCodeList clears and refills this one instance
		/// rather than creating a new list.
		/// </summary>
		private List<string> currentCodeList = new List<string>();

		/// <summary>
		/// Normally 1; OneDataCheck_Unchecked sets 2 while it unticks AllCheckBox, so that
		/// AllCheckBox_Unchecked returns instead of unticking every row.
		/// </summary>
		private int checkFlag = 1;

		public StrategiesFill(StrategicModel strategicModel)
		{
			InitializeComponent();


			// Order matters: the view model, OneKeyTotalNumInfo and RefreashMarketInfo must exist
			// before initData writes rows and totals into them, and updateCodeList reads the rows
			// that initData built.
			strategiesFillViewModel = new StrategiesFillViewModel();
			this.DataContext = strategiesFillViewModel;
			UcfContext.EventAggregator.Subscribe(this, currentHandleId);
			strategiesFillViewModel.OneKeyTotalNumInfo = new TotalNum();

			strategiesFillViewModel.RefreashMarketInfo = new RefreashMarketInfo();
			// Starts in the same state that OneKeyOrderType_SelectionChanged sets for index 0,
			// with panel one visible.
			strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = System.Windows.Visibility.Visible;
			strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = System.Windows.Visibility.Collapsed;
			strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = System.Windows.Visibility.Collapsed;

			initData(strategicModel);

			updateCodeList();

		}




		/// <summary>
		/// Converts the strategy rows into order rows, looks up holdings by code, and sums the
		/// initial option and stock totals that the footer shows.
		/// </summary>
		private void initData(StrategicModel strategicModel)
		{

			//如果期权登录不为空
			CommonOptionHoldTableFilter optionContainer = null;
			// Without an option login the option dictionary below stays empty, so every option row
			// keeps HoldAmount and FrozenHold at 0.
			if (CommonFields.currentTradeLoginOperator() != null)
			{
				//当前用户期权持仓
				optionContainer = TradeUtility.getInstance().GetOptionTradeHoldList("Strategies_fill_Click");
			}

			List<CommonHoldTable> optionHoldTables = null;

			if (CommonFields.currentTradeLoginOperator() != null)
			{
				optionHoldTables = optionContainer.HoldTables;
			}

			Dictionary<string, CommonHoldTable> optionHoldTableDic = new Dictionary<string, CommonHoldTable>();

			//当前用户持仓
			if (optionHoldTables != null && optionHoldTables.Count > 0)
			{
				foreach (CommonHoldTable commonHoldTable in optionHoldTables)
				{
					// Keyed by code plus hold type; if the same code and type appear twice, the
					// later entry replaces the earlier one.
					if (optionHoldTableDic.ContainsKey(commonHoldTable.OptionCode + "-" + commonHoldTable.OptholdType))
					{
						optionHoldTableDic[commonHoldTable.OptionCode + "-" + commonHoldTable.OptholdType] = commonHoldTable;
					}
					else
					{
						optionHoldTableDic.Add(commonHoldTable.OptionCode + "-" + commonHoldTable.OptholdType, commonHoldTable);
					}
				}
			}




			CommonOptionHoldTableFilter stockContainer = null;
			//如果登录不为空
			if (CommonFields.currentSecTradeLoginOperator() != null)
			{
				//当前用户证券持仓
				stockContainer = TradeUtility.getStockInstance().GetStockTradeHoldList("Strategies_fill_Click");
			}

			List<CommonHoldTable> stockHoldTables = null;

			if (CommonFields.currentSecTradeLoginOperator() != null)
			{
				stockHoldTables = stockContainer.HoldTables;
			}

			Dictionary<string, CommonHoldTable> stockHoldTableDic = new Dictionary<string, CommonHoldTable>();

			//当前用户持仓
			if (stockHoldTables != null && stockHoldTables.Count > 0)
			{
				foreach (CommonHoldTable commonHoldTable in stockHoldTables)
				{
					// Keyed by code alone; a repeated code keeps the last entry.
					if (stockHoldTableDic.ContainsKey(commonHoldTable.OptionCode))
					{
						stockHoldTableDic[commonHoldTable.OptionCode] = commonHoldTable;
					}
					else
					{
						stockHoldTableDic.Add(commonHoldTable.OptionCode, commonHoldTable);
					}
				}
			}

			double etfTotalAmount = 0.0;
			double stockTotalAmount = 0.0;

			var et = TradeUtility.getInstance().GetMarketData();
			var stocks = TradeUtility.getInstance().GetMarketSecData();
			ObservableCollection<OneKeyStrategyModel> oneKeyETFDataColletcion = new ObservableCollection<OneKeyStrategyModel>();
			// Total and blank rows are skipped. CollapsedTextBlock marks a stock row, otherwise
			// the row is an option row. Stock rows set CategoryCode and OptionCode to the same
			// contract code, which is how refreashMarketInfo and updateColletcionTotalAmount tell
			// the two kinds apart later.
			foreach (OpenInterestModel openInterestModel in strategicModel.OpenInterests)
			{
				if (!openInterestModel.IsTotalRow && !openInterestModel.IsBlankRow)
				{
					if (openInterestModel.CollapsedTextBlock)
					{
						OneKeyStrategyModel etfModel = new OneKeyStrategyModel();
						etfModel.CategoryName = openInterestModel.FuturesContractName;
						etfModel.CategoryCode = openInterestModel.FuturesContractCode;
						etfModel.DirectionType = int.Parse(openInterestModel.DirectionType);
						if (openInterestModel.NewPrice.Equals("--"))
						{
							etfModel.NowPrice = "0";
						}
						else
						{
							etfModel.NowPrice = openInterestModel.NewPrice;
						}

						etfModel.AmountPerHand = "1";
						etfModel.OrderTotalAmount = openInterestModel.TheoryHoldAmount;
						etfModel.OrderAmount = openInterestModel.TheoryHoldAmount;

						etfModel.TheoryHoldAmount = openInterestModel.TheoryHoldAmount;
						etfModel.ChooseHoldAmount = openInterestModel.ChooseHoldAmount;
						etfModel.OrderAmountStrategy = openInterestModel.ChooseHoldAmount;
						etfModel.PreSquarePrice = openInterestModel.PreSquarePrice;
						etfModel.StrikePrice = "0";
						etfModel.OptionType = openInterestModel.OptionType;
						etfModel.OptionCode = openInterestModel.FuturesContractCode;
						etfModel.OptionName = openInterestModel.FuturesContractName;
						if (openInterestModel.SellOnePrice == null || openInterestModel.SellOnePrice.Equals("--"))
						{
							etfModel.SellOnePrice = "0";
						}
						else
						{
							etfModel.SellOnePrice = openInterestModel.SellOnePrice;
						}

						if (openInterestModel.BuyOnePrice == null || openInterestModel.BuyOnePrice.Equals("--"))
						{
							etfModel.BuyOnePrice = "0";
						}
						else
						{
							etfModel.BuyOnePrice = openInterestModel.BuyOnePrice;
						}


						// DirectionType 1 takes the sell side of the securities quote and any
						// other value the buy side; NowPrice is then replaced by the quote's last
						// price.
						if (etfModel.DirectionType == 1)
						{
							//卖行情
							etfModel.CompetitorsOnePrice = stocks[etfModel.OptionCode].sale_price1;
							etfModel.CompetitorsOneAmount = stocks[etfModel.OptionCode].sale_amount1.ToString();
						}
						else
						{
							//表示买行情
							etfModel.CompetitorsOnePrice = stocks[etfModel.OptionCode].buy_price1;
							etfModel.CompetitorsOneAmount = stocks[etfModel.OptionCode].buy_amount1.ToString();
						}

						etfModel.NowPrice = stocks[etfModel.OptionCode].last_price;

						etfModel.ModelType = openInterestModel.ModelType;
						etfModel.StockType = "股票";

						etfModel.IsCheck = true;
						etfModel.FrozenHold = "0";
						etfModel.HoldAmount = "0";
						// Stock rows step by 100 and fall back to a price step of 0.001 when the
						// source has none.
						etfModel.IntervalNum = 100;
						etfModel.OptPriceStep = openInterestModel.OptPriceStep == 0 ? "0.001" : openInterestModel.OptPriceStep.ToString();
						// Frozen quantity is held minus available, e.g. 500 held with 300
						// available gives 200 frozen.
						if (stockHoldTableDic.ContainsKey(etfModel.OptionCode))
						{
							CommonHoldTable commonHoldTable = stockHoldTableDic[etfModel.OptionCode];
							//持有
							etfModel.HoldAmount = commonHoldTable.HoldAmount.ToString();
							//冻结
							etfModel.FrozenHold = (commonHoldTable.HoldAmount - commonHoldTable.EnableAmount).ToString();
						}
						oneKeyETFDataColletcion.Add(etfModel);
						// Initial totals use TheoryHoldAmount, which matches the multiplier of 1
						// set at the end.
						stockTotalAmount += etfModel.OrderTotalAmount;
					}
					else
					{
						OneKeyStrategyModel etfModel = new OneKeyStrategyModel();
						etfModel.CategoryName = openInterestModel.CategoryName;
						etfModel.CategoryCode = openInterestModel.CategoryCode;
						etfModel.OptionMonth = openInterestModel.OptionMonth;
						etfModel.DirectionType = int.Parse(openInterestModel.DirectionType);
						if (openInterestModel.NewPrice.Equals("--"))
						{
							etfModel.NowPrice = "0";
						}
						else
						{
							etfModel.NowPrice = openInterestModel.NewPrice;
						}
						etfModel.AmountPerHand = openInterestModel.AmountPerHand.ToString();
						etfModel.OrderTotalAmount = openInterestModel.TheoryHoldAmount;
						etfModel.OrderAmount = openInterestModel.TheoryHoldAmount;


						etfModel.TheoryHoldAmount = openInterestModel.TheoryHoldAmount;
						etfModel.ChooseHoldAmount = openInterestModel.ChooseHoldAmount;
						etfModel.OrderAmountStrategy = openInterestModel.ChooseHoldAmount;
						etfModel.PreSquarePrice = openInterestModel.PreSquarePrice;
						etfModel.StrikePrice = openInterestModel.StrikePrice;
						etfModel.OptionType = openInterestModel.OptionType;
						etfModel.OptionCode = openInterestModel.FuturesContractCode;
						etfModel.OptionName = openInterestModel.FuturesContractName;
						if (openInterestModel.SellOnePrice.Equals("--"))
						{
							etfModel.SellOnePrice = "0";
						}
						else
						{
							etfModel.SellOnePrice = openInterestModel.SellOnePrice;
						}

						if (openInterestModel.BuyOnePrice.Equals("--"))
						{
							etfModel.BuyOnePrice = "0";
						}
						else
						{
							etfModel.BuyOnePrice = openInterestModel.BuyOnePrice;
						}

						// Option rows take the counterparty price from the row's own sell or buy
						// price, but the quantity and last price come from the option market
						// snapshot, keyed by contract code.
						if (etfModel.DirectionType == 1)
						{
							etfModel.CompetitorsOnePrice = etfModel.SellOnePrice;
							etfModel.CompetitorsOneAmount = et[etfModel.OptionCode].SaleAmount1.ToString();
						}
						else
						{
							etfModel.CompetitorsOnePrice = etfModel.BuyOnePrice;
							etfModel.CompetitorsOneAmount = et[etfModel.OptionCode].BuyAmount1.ToString();
						}
						etfModel.NowPrice = et[etfModel.OptionCode].LastPrice.ToString("0.0000");
						etfModel.ModelType = openInterestModel.ModelType;
						etfModel.StockType = "期权";

						etfModel.IsCheck = true;
						etfModel.FrozenHold = "0";
						etfModel.HoldAmount = "0";
						// Option rows step by 1 and fall back to a price step of 0.0001.
						etfModel.IntervalNum = 1;
						etfModel.OptPriceStep = openInterestModel.OptPriceStep == 0 ? "0.0001" : openInterestModel.OptPriceStep.ToString();
						// Hold type is DirectionType minus 1, so direction 1 looks up the key
						// code-0 and direction 2 looks up code-1 in optionHoldTableDic.
						var type = (etfModel.DirectionType - 1).ToString();
						if (optionHoldTableDic.ContainsKey(etfModel.OptionCode + "-" + type))
						{
							CommonHoldTable commonHoldTable = optionHoldTableDic[etfModel.OptionCode + "-" + type];
							//持有
							etfModel.HoldAmount = commonHoldTable.HoldAmount.ToString();
							//冻结
							etfModel.FrozenHold = (commonHoldTable.HoldAmount - commonHoldTable.EnableAmount).ToString();
						}
						oneKeyETFDataColletcion.Add(etfModel);
						etfTotalAmount += etfModel.OrderTotalAmount;
					}
				}
			}



			StrategyName.Text = strategicModel.StrategicName;
			strategyName = strategicModel.StrategicName;
			strategyNo = strategicModel.StrategicNo;

			strategiesFillViewModel.oneKeyETFDataColletcion = oneKeyETFDataColletcion;

			// The multiplier starts at 1, so each row's OrderTotalAmount equals its
			// TheoryHoldAmount until OneKeyTotal changes.
			strategiesFillViewModel.OneKeyTotalNumInfo.OneKeyTotalNum = 1;
			strategyName = strategicModel.StrategicName;
			strategiesFillViewModel.OneKeyTotalNumInfo.OrderETFTotalAmount = etfTotalAmount;
			strategiesFillViewModel.OneKeyTotalNumInfo.OrderStockTotalAmount = stockTotalAmount;
		}


		//查询订阅行情列表
		private void updateCodeList()
		{
			// Runs on the UI dispatcher. It seeds both price caches from the rows built by
			// initData, keyed by code and DirectionType joined with an underscore, so that
			// switching order type before any quote arrives still has prices to restore.
			System.Windows.Application.Current.Dispatcher.BeginInvoke(
	(Action)(() =>
	{
		currentCodeList.Clear();
		foreach (OneKeyStrategyModel model in strategiesFillViewModel.OneKeyETFDataColletcion)
		{
			currentCodeList.Add(model.OptionCode);

			if (!strategiesFillViewModel.compitPriceDic.ContainsKey(model.OptionCode + "_" + model.DirectionType))
			{
				strategiesFillViewModel.compitPriceDic.Add(model.OptionCode + "_" + model.DirectionType, model.CompetitorsOnePrice);
			}
			else
			{
				strategiesFillViewModel.compitPriceDic[model.OptionCode + "_" + model.DirectionType] = model.CompetitorsOnePrice;
			}

			if (!strategiesFillViewModel.lastPriceDic.ContainsKey(model.OptionCode + "_" + model.DirectionType))
			{
				strategiesFillViewModel.lastPriceDic.Add(model.OptionCode + "_" + model.DirectionType, model.NowPrice);
			}
			else
			{
				strategiesFillViewModel.lastPriceDic[model.OptionCode + "_" + model.DirectionType] = model.NowPrice;
			}
		}
		// The filter carries this window's handle id and the shared code list; refreashMarketInfo
		// is attached as the callback for quotes on those codes.
		CommonOptionMarketFilter container = new CommonDataInterfaceCenter.CommonOptionMarketFilter() { Id = currentHandleId, Optionlist = currentCodeList };

		container.EventName -= refreashMarketInfo;
		container.EventName += refreashMarketInfo;

		TradeUtility.getInstance().GetAllOptionMarketByFilter(container);
	}));
		}


		/// <summary>
		/// Applies a live quote to matching option rows on the UI dispatcher; stock rows are
		/// skipped because their OptionCode equals CategoryCode. refreashMarketInfoFlag picks the
		/// displayed price: 0 shows the counterparty price (the sell price for direction 1, the buy
		/// price otherwise), 1 shows the last price, and 2 leaves the price untouched. The caches
		/// are updated whatever the flag, so compitPriceDic holds the latest counterparty price and
		/// lastPriceDic the latest last price.
		/// </summary>
		public void refreashMarketInfo(CommonMarketInfo value)
		{
			System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
			{
			if (strategiesFillViewModel.OneKeyETFDataColletcion == null)
			{
				//表示订阅已取消
				return;
			}
			foreach (OneKeyStrategyModel model in strategiesFillViewModel.OneKeyETFDataColletcion)
			{
				if (!model.OptionCode.Equals(model.CategoryCode) && model.OptionCode.Equals(value.OptionCode))
				{
					if (model.DirectionType == 1)
					{
						if (strategiesFillViewModel.refreashMarketInfoFlag == 0)
						{
							model.CompetitorsOnePrice = value.SalePrice1.ToString("0.0000");
						}
						else if (strategiesFillViewModel.refreashMarketInfoFlag == 1)
						{
							model.CompetitorsOnePrice = value.LastPrice.ToString("0.0000");
						}
						if (!strategiesFillViewModel.compitPriceDic.ContainsKey(model.OptionCode + "_" + model.DirectionType))
						{
							strategiesFillViewModel.compitPriceDic.Add(model.OptionCode + "_" + model.DirectionType, value.SalePrice1.ToString("0.0000"));
						}
						else
						{
							strategiesFillViewModel.compitPriceDic[model.OptionCode + "_" + model.DirectionType] = value.SalePrice1.ToString("0.0000");
						}
					}
					else
					{
						if (strategiesFillViewModel.refreashMarketInfoFlag == 0)
						{
							model.CompetitorsOnePrice = value.BuyPrice1.ToString("0.0000");
						}
						else if (strategiesFillViewModel.refreashMarketInfoFlag == 1)
						{
							model.CompetitorsOnePrice = value.LastPrice.ToString("0.0000");
						}
						if (!strategiesFillViewModel.compitPriceDic.ContainsKey(model.OptionCode + "_" + model.DirectionType))
						{
							strategiesFillViewModel.compitPriceDic.Add(model.OptionCode + "_" + model.DirectionType, value.BuyPrice1.ToString("0.0000"));
						}
						else
						{
							strategiesFillViewModel.compitPriceDic[model.OptionCode + "_" + model.DirectionType] = value.BuyPrice1.ToString("0.0000");
						}
					}

					if (!strategiesFillViewModel.lastPriceDic.ContainsKey(model.OptionCode + "_" + model.DirectionType))
					{
						strategiesFillViewModel.lastPriceDic.Add(model.OptionCode + "_" + model.DirectionType, value.LastPrice.ToString("0.0000"));
					}
					else
					{
						strategiesFillViewModel.lastPriceDic[model.OptionCode + "_" + model.DirectionType] = value.LastPrice.ToString("0.0000");
					}
				}
			}
			}));
		}






		/// <summary>
		/// 接收一键下单处理状态
		/// </summary>
		/// <param name="value"></param>
		/// <param name="srcHandleID"></param>
		public void MsgHandle(Dictionary<string, object> value, string srcHandleID = null)
		{
			// Messages for other pages are ignored. For this page, a cmdEntrustRel entry makes the
			// view model record that entrust code with ErroNo -1, a non-zero code like the
			// failures OneKey_Click reports. The update runs on a background task.
			if (value["src_page_id"].ToString() != currentHandleId)
			{
				return;
			}
			System.Windows.Application.Current.Dispatcher.BeginInvoke(
(Action)(() =>
{
	if (value.ContainsKey("cmdEntrustRel"))
	{
		CmdEntrustRel cmdEntrustRel = (CmdEntrustRel)value["cmdEntrustRel"];
		System.Threading.Tasks.Task.Factory.StartNew(() =>
		{
			Dictionary<string, CommonEntrustReturn> entrustInfo = new Dictionary<string, CommonEntrustReturn>();
			entrustInfo.Add(cmdEntrustRel.entrust_code, new CommonEntrustReturn() { ErroNo = -1 });
			strategiesFillViewModel.UpdateBackStrategies(entrustInfo);
		});
	}
}));
		}




		/// <summary>
		/// Validates the ticked rows, updates the strategy, sends the option and securities orders,
		/// and closes the window only if every order result is accepted.
		/// </summary>
		private void OneKey_Click(object sender, RoutedEventArgs e)
		{
			bool anyChecked = false;
			List<string> codeList = new List<string>();
			foreach (OneKeyStrategyModel model in strategiesFillViewModel.OneKeyETFDataColletcion)

			{
				if (model.IsCheck)
				{
					// A code may be ticked only once, so a buy row and a sell row for the same
					// contract cannot go out together; the first repeat found aborts with a
					// message.
					if (codeList.Contains(model.OptionCode))
					{
						HsMessageBox.Show(CommonFields.currentMainWindow(), model.OptionName + "(" + model.OptionCode + "),同一合约不能买卖同时操作！");
						return;
					}
					codeList.Add(model.OptionCode);
					anyChecked = true;
				}
			}

			if (!anyChecked)
			{
				HsMessageBox.Show(CommonFields.currentMainWindow(), "请勾选内容！");
				return;
			}

			// Only the option login is checked. Without it the login dialog opens and the click
			// ends, so the user must press the button again after logging in.
			if (CommonFields.currentTradeLoginOperator() == null)
			{
				//期权登录
				LoginOption loginOption = new LoginOption(2);
				loginOption.ShowDialog();
				return;
			}



			//更新策略状态
			this.strategiesFillViewModel.UpdateStrategies(strategyNo);


			//期权委托
			var t2Info = strategiesFillViewModel.sendT2Strategy(this.currentHandleId + "_" + strategyNo);

			//证券委托
			var secEntrustInfo = strategiesFillViewModel.sendT2SecStrategy();
			// Securities results are merged into the option result dictionary, so the one loop
			// below judges both.
			if (secEntrustInfo.Count > 0)
			{
				foreach (var secEntrust in secEntrustInfo)
				{
					t2Info.Add(secEntrust.Key, secEntrust.Value);
				}
			}


			// The first entry with a non-zero ErroNo stops the loop: the whole dictionary goes to
			// UpdateBackStrategies on a background task, that entry's error text is shown, and the
			// window stays open. Success is shown and the window closed only when every entry is
			// zero; an empty result shows nothing and leaves the window open.
			if (t2Info != null && t2Info.Count > 0)
			{
				foreach (var key in t2Info.Keys)
				{
					if (t2Info[key].ErroNo != 0)
					{
						System.Threading.Tasks.Task.Factory.StartNew(() =>
						{
							this.strategiesFillViewModel.UpdateBackStrategies(t2Info);
						});

						HsMessageBox.Show(CommonFields.currentMainWindow(), "一键下单申请提交失败:" + t2Info[key].T2ErroInfo);
						return;
					}
				}
				HsMessage.Show(CommonFields.currentMainWindow(), "一键下单申请已提交！", HSUCF.WPF.Controls.MessageTypes.Success);

				this.Close();
			}
		}

		/// <summary>
		/// While any row is still unticked, only the totals are refreshed. Once every row is
		/// ticked, AllCheckBox is set, which raises AllCheckBox_Checked to tick all rows and
		/// re-sum.
		/// </summary>
		private void OneDataCheck_Checked(object sender, RoutedEventArgs e)
		{
			bool totaoFlag = true;
			foreach (var model in this.strategiesFillViewModel.OneKeyETFDataColletcion)
			{
				if (!model.IsCheck)
				{
					this.updateColletcionTotalAmount(0);
					return;
				}
			}

			if (totaoFlag)
			{
				this.AllCheckBox.IsChecked = true;
			}
			else
			{
				this.AllCheckBox.IsChecked = false;
			}
			this.updateColletcionTotalAmount(0);

		}

		/// <summary>
		/// Unticking one row clears AllCheckBox without unticking the other rows. checkFlag holds 2
		/// only for the synchronous Unchecked event this raises, then goes back to 1.
		/// </summary>
		private void OneDataCheck_Unchecked(object sender, RoutedEventArgs e)
		{
			this.checkFlag = 2;
			this.AllCheckBox.IsChecked = false;
			this.updateColletcionTotalAmount(0);
			this.checkFlag = 1;
		}


		private void AllCheckBox_Checked(object sender, RoutedEventArgs e)
		{
			// The guard lets this run harmlessly if the box is checked before the constructor has
			// set up the view model and its rows.
			if (strategiesFillViewModel == null || strategiesFillViewModel.OneKeyETFDataColletcion == null)
			{
				return;
			}

			foreach (var model in strategiesFillViewModel.OneKeyETFDataColletcion)
			{
				model.IsCheck = true;
			}

			updateColletcionTotalAmount(0);
		}

		private void AllCheckBox_Unchecked(object sender, RoutedEventArgs e)
		{
			// Returns when the untick came from OneDataCheck_Unchecked; a user untick clears every
			// row instead, and the totals drop to zero.
			if (checkFlag == 2)
			{
				return;
			}

			foreach (var model in strategiesFillViewModel.OneKeyETFDataColletcion)
			{
				model.IsCheck = false;
			}
			updateColletcionTotalAmount(0);
		}

		private void OneKeyTotal_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
		{
			// A cleared up-down reads as 0, which only re-sums; the cast truncates any
			// fraction. Passing the multiplier here rescales every ticked row from its per-set
			// OrderAmount, e.g. OrderAmount 3 with multiplier 4 gives OrderTotalAmount 12.
			int value = (int)OneKeyTotal.Value.GetValueOrDefault();

			updateColletcionTotalAmount(value);
		}


		/// <summary>
		/// Recomputes the option and stock sums over ticked rows only. A positive value first
		/// rescales each ticked row to OrderAmount times value, while 0 keeps the existing
		/// OrderTotalAmount. For example, ticked option rows of 12 and 6 and an unticked stock row
		/// of 200 give an option total of 18 and a stock total of 0.
		/// </summary>
		private void updateColletcionTotalAmount(int value)
		{
			// OneKeyTotalNumInfo is null until the constructor assigns it, so events raised during
			// InitializeComponent return here.
			if (strategiesFillViewModel == null || strategiesFillViewModel.OneKeyTotalNumInfo == null)
			{
				return;
			}
			double etfTotalAmount = 0.0;
			double stockTotalAmount = 0.0;

			foreach (var model in strategiesFillViewModel.OneKeyETFDataColletcion)
			{
				if (model.IsCheck)
				{
					if (value > 0)
					{
						model.OrderTotalAmount = model.OrderAmount * value;
					}

					// Equal codes mark a stock row, as set up in initData.
					if (model.OptionCode == model.CategoryCode)
					{
						//证券
						stockTotalAmount += model.OrderTotalAmount;
					}
					else
					{
						//期权
						etfTotalAmount += model.OrderTotalAmount;
					}
				}
			}
			strategiesFillViewModel.OneKeyTotalNumInfo.OrderETFTotalAmount = etfTotalAmount;
			strategiesFillViewModel.OneKeyTotalNumInfo.OrderStockTotalAmount = stockTotalAmount;
		}

		/// <summary>
		/// Undoes the constructor's subscription and calls T2Uint with the same handle id that the
		/// market filter used.
		/// </summary>
		private void StrategyOneKeyOrder_Closed(object sender, EventArgs e)
		{
			UcfContext.EventAggregator.Unsubscribe(this);
			TradeUtility.getInstance().T2Uint(this.currentHandleId);
		}

		/// <summary>
		/// Uses the window-wide multiplier, not the sender's value, so a changed row becomes
		/// OrderAmount times OneKeyTotal, e.g. 5 times 2 gives 10; a cleared or zero multiplier
		/// only re-sums.
		/// </summary>
		private void OrderAmount_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
		{
			int value = (int)OneKeyTotal.Value.GetValueOrDefault();

			updateColletcionTotalAmount(value);
		}

		/// <summary>
		/// Index 0 shows panel one and restores counterparty prices from compitPriceDic. Index 1
		/// shows panel three and restores last prices from lastPriceDic. Index 2 shows panel two
		/// and leaves prices as they are. The flag set here tells refreashMarketInfo which price
		/// later quotes write, and OrderTypeModels is indexed directly by the combo position.
		/// </summary>
		private void OneKeyOrderType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// The view model is null until the constructor builds it, so selection events raised
			// during InitializeComponent return here.
			if (strategiesFillViewModel == null)
			{
				return;
			}

			if (OneKeyOrderType.SelectedIndex == 0)
			{
				strategiesFillViewModel.SelectedOrderTypeModel = strategiesFillViewModel.OrderTypeModels[0];

				strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = System.Windows.Visibility.Visible;
				strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = System.Windows.Visibility.Collapsed;
				strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = System.Windows.Visibility.Collapsed;
				strategiesFillViewModel.refreashMarketInfoFlag = 0;

				if (strategiesFillViewModel != null)
				{
					foreach (OneKeyStrategyModel model in strategiesFillViewModel.OneKeyETFDataColletcion)
					{
						if (strategiesFillViewModel.compitPriceDic.ContainsKey(model.OptionCode + "_" + model.DirectionType))
						{
							model.CompetitorsOnePrice = strategiesFillViewModel.compitPriceDic[model.OptionCode + "_" + model.DirectionType];
						}
					}
				}
			}
			else if (OneKeyOrderType.SelectedIndex == 1)
			{
				strategiesFillViewModel.SelectedOrderTypeModel = strategiesFillViewModel.OrderTypeModels[1];
				strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = System.Windows.Visibility.Collapsed;
				strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = System.Windows.Visibility.Collapsed;
				strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = System.Windows.Visibility.Visible;
				strategiesFillViewModel.refreashMarketInfoFlag = 1;
				if (strategiesFillViewModel != null)
				{
					foreach (OneKeyStrategyModel model in strategiesFillViewModel.OneKeyETFDataColletcion)
					{
						if (strategiesFillViewModel.lastPriceDic.ContainsKey(model.OptionCode + "_" + model.DirectionType))
						{
							model.CompetitorsOnePrice = strategiesFillViewModel.lastPriceDic[model.OptionCode + "_" + model.DirectionType];
						}
					}
				}
			}
			else if (OneKeyOrderType.SelectedIndex == 2)
			{
				strategiesFillViewModel.SelectedOrderTypeModel = strategiesFillViewModel.OrderTypeModels[2];

				strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = System.Windows.Visibility.Collapsed;
				strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = System.Windows.Visibility.Visible;
				strategiesFillViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = System.Windows.Visibility.Collapsed;
				strategiesFillViewModel.refreashMarketInfoFlag = 2;
			}
		}
	}
}
