/*
 * Code-behind for a WPF window that creates a new conditional order or edits an existing one, with
 * a ConditionInfo as the DataContext. Each of the three constructors sets that DataContext and
 * then runs InitView, which fills the account, contract, stop-type and time-type pickers and
 * creates the quote subscriber. Picker choices cascade from trader to account, then product, then
 * strategy, and each step writes its IDs into the ConditionInfo. A contract can come from the code
 * picker or from EntrustHq and ReqEntrustField messages; either path updates code, step price and
 * hedge fields and sets LastCode, whose pushed snapshots feed LastPriceEx. On confirm, CheckData
 * validates the form and the model adds or updates the condition. Closing cancels the quote
 * subscription and removes the TraderInfoNotify and event-aggregator subscriptions.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.External.UserOperateInfoCollect;
using Prironor.Log;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.View
{
	public partial class ConditionView : HsWindow, IHandle<EntrustHq>, IHandle<ReqEntrustField>, IHandle<UserSwitch>
	{
		/// <summary>
		/// Copied from ClientService in InitView only when the business type is Combine; otherwise
		/// they stay empty, so SetUser finds no products and SetProd finds no strategies.
		/// </summary>
		private List<TraderInfo> AllTraderInfos = new List<TraderInfo>();
		private List<RspProduct> AllProds = new List<RspProduct>();
		private List<RspStrategy> sinfos = new List<RspStrategy>();
		public QuoteSubscriber QuoteSubscriber { get; set; }

		/// <summary>
		/// SetTraderInfo clears and refills this instance rather than replacing it, so cbAccount,
		/// bound to it in InitView, sees the narrowed list.
		/// </summary>
		public ObservableCollection<UserBase> BindUserBases = new ObservableCollection<UserBase>();
		public ObservableCollection<RspProduct> Prods = new ObservableCollection<RspProduct>();
		public ObservableCollection<RspStrategy> StrategyInfos = new ObservableCollection<RspStrategy>();

		/// <summary>
		/// Every market code, shown in cmbCode; InitView preselects the entry whose ExchangeType
		/// and Code both match the DataContext.
		/// </summary>
		private ObservableCollection<RspQryHQSnapshot> allCode = new ObservableCollection<RspQryHQSnapshot>();
		private ObservableCollection<CommInfo<StopLossType>> StopLossTypeInfos = new ObservableCollection<CommInfo<StopLossType>>();
		private ObservableCollection<CommInfo<TimeType>> TimeTypeInfos = new ObservableCollection<CommInfo<TimeType>>();

		/// <summary>
		/// A single instance is added to and removed from boxKp, so IndexOf and Remove in BoxAdjust
		/// can find it by reference.
		/// </summary>
		private ComboBoxItem _closeTodayBoxItem;

		/// <summary>
		/// Holds the most recently constructed window; Window_Closed clears it only if it still
		/// points to the closing window, so a newer window keeps its reference.
		/// </summary>
		private static ConditionView instacne;

		/// <summary>
		/// Snapshot of the contract whose quotes this window follows; HQSnapshotRecv filters pushes
		/// by its Code, and Window_Closed cancels its subscription.
		/// </summary>
		private RspQryHQSnapshot LastCode;
		/// <summary>
		/// Set once a matching quote push has been applied; cleared by CheckComboCode and by a new
		/// code selection, so only the first push after each contract change reaches LastPriceEx.
		/// </summary>
		private bool IsUpdate;
		/// <summary>
		/// UIInfo and realinfo are set only by the editing constructor; HsButton_Click uses whether
		/// both are null or both are set to choose between adding and updating.
		/// </summary>
		private ConditionInfo UIInfo;
		private ConditionInfo realinfo;
		/// <summary>
		/// True while InitView preselects cmbCode, so cbCode_SelectionChanged ignores that
		/// programmatic change and subscribes no quotes during setup.
		/// </summary>
		private bool isInitView;
		/// <summary>
		/// Inner text box of the price combo, found on first focus and cached for later focus
		/// events.
		/// </summary>
		private HsTextBox bpEditTextBox;

		/// <summary>
		/// Opens an empty form dated with the current trade date.
		/// </summary>
		public ConditionView()
		{
			InitializeComponent();
			// Removing the handler before adding it keeps this window subscribed once on the
			// shared ClientService instance; Window_Closed removes the subscription.
			ClientService.GetInstance().TraderInfoNotify -= SetTraderInfo;
			ClientService.GetInstance().TraderInfoNotify += SetTraderInfo;
			instacne = this;
			// DataContext must be set before InitView, which reads it as a ConditionInfo
			// throughout.
			DataContext = new ConditionInfo {
				GenerateData = PBoxContext.TradeDate
			};
			InitView();
			UcfContext.EventAggregator.Subscribe(this);
		}

		/// <summary>
		/// Prefills the form from an existing order, carrying over code, direction, amount, account
		/// and a step price looked up for the contract.
		/// </summary>
		public ConditionView(EntrustCondition eninfo)
		{
			InitializeComponent();
			ClientService.GetInstance().TraderInfoNotify -= SetTraderInfo;
			ClientService.GetInstance().TraderInfoNotify += SetTraderInfo;
			string text = "";
			// A PriceType of '0' keeps the numeric order price; any other type shows the localized
			// opponent-price label in the price box instead.
			if (eninfo.PriceType == '0')
			{
				text = eninfo.EntrustPx.ToString();
			}
			else
			{
				text = Application.Current.FindResource("strArbOpponetPrice").ToString();
			}
			ConditionInfo conditionInfo = new ConditionInfo {
				EntrustCode = eninfo.Code,
				ExchangeType = eninfo.ExchangeType,
				LastPriceEx = eninfo.LastPx,
				AddPriceEx = eninfo.LastPx,
				EntrustBs = eninfo.EntrustBs,
				EntrustKp = eninfo.EntrustKp,
				HedgeType = eninfo.HedgeType,
				IsComboShift = eninfo.IsComboShift,
				EntrustAmount = eninfo.EntrustAmount,
				EntrustPrice = text,
				FundAccount = eninfo.FundAccount,
				GenerateData = PBoxContext.TradeDate,
				StepPrice = PublicDataService.GetInstance().GetStepPrice(eninfo.Code, eninfo.ExchangeType)
			};
			DataContext = conditionInfo;
			instacne = this;
			UcfContext.EventAggregator.Subscribe(this);
			// Combination contracts are not supported here, so the prefilled object is swapped for
			// a blank form and a message is shown.
			if (eninfo.ExchangeType == "combcode" || eninfo.ExchangeType == "UserComb")
			{
				DataContext = new ConditionInfo {
					GenerateData = PBoxContext.TradeDate
				};
				HsMessageBox.Show(ResourceUtility.LoadString("strTradeComboNotSupportCondition"), ResourceUtility.LoadString("strInformation"));
			}
			InitView();
			// Runs on the prefilled object even when the DataContext was replaced, setting
			// LastCode from that object's contract snapshot.
			CheckComboCode(conditionInfo);
		}

		/// <summary>
		/// Edits an existing condition; the form binds to a copy from AutoCopy, so the original
		/// stays unchanged until confirm passes both to UpdateConditionInfo.
		/// </summary>
		public ConditionView(ConditionInfo info)
		{
			InitializeComponent();
			ClientService.GetInstance().TraderInfoNotify -= SetTraderInfo;
			ClientService.GetInstance().TraderInfoNotify += SetTraderInfo;
			UcfContext.EventAggregator.Subscribe(this);
			instacne = this;
			realinfo = info;
			UIInfo = info.AutoCopy();
			DataContext = UIInfo;
			// For Arb book types, boxKp and boxBs are disabled so that side and open-close cannot
			// be changed.
			if (info.BookType == BooksType.Arb)
			{
				boxKp.IsEnabled = false;
				boxBs.IsEnabled = false;
			}
			InitView();
		}

		private void InitView()
		{
			ConditionInfo conditionInfo = DataContext as ConditionInfo;
			TraderInfo traderInfo = null;
			// BindUserBases starts as every user; SetTraderInfo may later narrow it to one
			// trader's accounts.
			BindUserBases = new ObservableCollection<UserBase>(ClientService.GetInstance().GetAllUsers());
			cbAccount.ItemsSource = BindUserBases;
			isInitView = true;
			allCode = PublicDataService.GetInstance().GetAllMarketCode();
			cmbCode.ItemsSource = allCode;
			cmbCode.CheckedItem = allCode.FirstOrDefault(delegate(RspQryHQSnapshot x) {
				string exchangeType = x.ExchangeType;
				string exchangeType2 = conditionInfo.ExchangeType;
				if (exchangeType == exchangeType2)
				{
					string code = x.Code;
					string entrustCode = conditionInfo.EntrustCode;
					return code == entrustCode;
				}
				return false;
			});
			isInitView = false;
			// Only the Combine business type shows product, strategy and trader pickers and loads
			// their source lists.
			if (ClientService.GetInstance().CurUserMgrBase.BusiType == BusiType.Combine)
			{
				cbProd.Visibility = Visibility.Visible;
				cbStrategy.Visibility = Visibility.Visible;
				labProd.Visibility = Visibility.Visible;
				labStrategy.Visibility = Visibility.Visible;
				labTrader.Visibility = Visibility.Visible;
				AllTraderInfos = new List<TraderInfo>(ClientService.GetInstance().AllTraderInfos);
				AllProds = new List<RspProduct>(ClientService.GetInstance().AllProducts);
				sinfos = new List<RspStrategy>(ClientService.GetInstance().GetStrategyList());
				StrategyInfos = new ObservableCollection<RspStrategy>(sinfos);
				// With no trader on the form, the session's current trader is used; otherwise the
				// trader is looked up by ID, which yields null if that ID is not in
				// AllTraderInfos.
				if (string.IsNullOrWhiteSpace(conditionInfo.TraderID))
				{
					conditionInfo.TraderID = ClientService.GetInstance().TraderInfo?.TraderID;
					traderInfo = ClientService.GetInstance().TraderInfo;
				}
				else
				{
					traderInfo = AllTraderInfos.FirstOrDefault((TraderInfo p) => p.TraderID == conditionInfo.TraderID);
				}
			}
			else
			{
				cbProd.Visibility = Visibility.Collapsed;
				cbStrategy.Visibility = Visibility.Collapsed;
				labProd.Visibility = Visibility.Collapsed;
				labStrategy.Visibility = Visibility.Collapsed;
				labTrader.Visibility = Visibility.Collapsed;
			}
			// Account choice: with no FundAccount on the form, the first user is picked when there
			// is no current user or the current user's AccountID is "all", else the current user;
			// otherwise the user matching FundAccount is picked.
			if (string.IsNullOrEmpty(conditionInfo.FundAccount))
			{
				if (ClientService.GetInstance().CurUserBase == null || ClientService.GetInstance().CurUserBase.AccountID == "all")
				{
					cbAccount.CheckedItem = BindUserBases.FirstOrDefault();
				}
				else
				{
					cbAccount.CheckedItem = ClientService.GetInstance().CurUserBase;
				}
			}
			else
			{
				cbAccount.CheckedItem = BindUserBases.FirstOrDefault((UserBase x) => x.AccountID == conditionInfo.FundAccount);
			}
			cbProd.ItemsSource = Prods;
			cbStrategy.ItemsSource = StrategyInfos;
			// The order matters: the trader narrows the accounts, the account then filters the
			// products, and the product then filters the strategies.
			SetTraderInfo(traderInfo);
			SetUser(cbAccount.CheckedItem as UserBase);
			SetProd(cbProd.CheckedItem as RspProduct);
			// The None entry is added first, so index 0 of boxSLType is always None, which
			// boxKp_SelectionChanged relies on when it resets the stop type.
			StopLossTypeInfos.Add(new CommInfo<StopLossType> {
				Key = StopLossType.None,
				Name = ResourceUtility.LoadString("strTradeNone")
			});
			StopLossTypeInfos.Add(new CommInfo<StopLossType> {
				Key = StopLossType.StopLossProfitSpread1,
				Name = ResourceUtility.LoadString("strTradeStopLossProfitSpread1")
			});
			StopLossTypeInfos.Add(new CommInfo<StopLossType> {
				Key = StopLossType.StopProfit,
				Name = ResourceUtility.LoadString("strLimitStopProfit")
			});
			StopLossTypeInfos.Add(new CommInfo<StopLossType> {
				Key = StopLossType.StopLoss,
				Name = ResourceUtility.LoadString("strLimitStopLoss")
			});
			StopLossTypeInfos.Add(new CommInfo<StopLossType> {
				Key = StopLossType.StopLossProfitPrice1,
				Name = ResourceUtility.LoadString("strTradeStopLossProfitPrice1")
			});
			StopLossTypeInfos.Add(new CommInfo<StopLossType> {
				Key = StopLossType.SuccessPriceProfit,
				Name = ResourceUtility.LoadString("strSpecifiedPriceProfit")
			});
			StopLossTypeInfos.Add(new CommInfo<StopLossType> {
				Key = StopLossType.SuccessPriceStop,
				Name = ResourceUtility.LoadString("strSpecifiedPriceStop")
			});
			TimeTypeInfos.Add(new CommInfo<TimeType> {
				Key = TimeType.OnlyToday,
				Name = ResourceUtility.LoadString("strTradeOnlyToday")
			});
			TimeTypeInfos.Add(new CommInfo<TimeType> {
				Key = TimeType.Forever,
				Name = ResourceUtility.LoadString("strTradeFoever")
			});
			boxSLType.ItemsSource = StopLossTypeInfos;
			boxTimeType.ItemsSource = TimeTypeInfos;
			boxSLType.CheckedItem = StopLossTypeInfos.FirstOrDefault((CommInfo<StopLossType> x) => x.Key == conditionInfo.SLType);
			boxTimeType.CheckedItem = TimeTypeInfos.FirstOrDefault((CommInfo<TimeType> x) => x.Key == conditionInfo.timetype);
			string text = ResourceUtility.LoadString("strTradeKPCloseToday");
			_closeTodayBoxItem = new ComboBoxItem {
				Content = text
			};
			// Registered with handledEventsToo set to true, so the handler runs even when the
			// combo's inner parts have already handled the focus event.
			boxprice.AddHandler(UIElement.GotFocusEvent, new RoutedEventHandler(boxprice_GotFocus), true);
			BoxAdjust();
			// Created last; cbCode_SelectionChanged and Window_Closed both pass this subscriber to
			// the subscribe and cancel calls.
			QuoteSubscriber = new QuoteSubscriber {
				Subscriber = "ConditionView"
			};
			QuoteSubscriber.QuotePushReceived += HQSnapshotRecv;
		}

		/// <summary>
		/// Undoes what the constructors and cbCode_SelectionChanged set up: the quote subscription
		/// for LastCode, the push handler, TraderInfoNotify and the event aggregator.
		/// </summary>
		private void Window_Closed(object sender, EventArgs e)
		{
			if (instacne == this)
			{
				instacne = null;
			}
			if (LastCode != null)
			{
				ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, LastCode.Code, LastCode.ExchangeType);
			}
			QuoteSubscriber.QuotePushReceived -= HQSnapshotRecv;
			ClientService.GetInstance().TraderInfoNotify -= SetTraderInfo;
			UcfContext.EventAggregator.Unsubscribe(this);
			base.Owner?.Focus();
		}

		/// <summary>
		/// Adds the DescriptionAttribute text of each public field of the given type to the items;
		/// fields without the attribute add nothing.
		/// </summary>
		private void AddEnumItems(ItemCollection items, Type t)
		{
			FieldInfo[] fields = t.GetFields();
			if (fields == null || fields.Length < 1)
			{
				return;
			}
			foreach (FieldInfo memberInfo in fields)
			{
				Attribute customAttribute = Attribute.GetCustomAttribute(memberInfo, typeof(DescriptionAttribute));
				if (customAttribute != null)
				{
					items.Add(((DescriptionAttribute)customAttribute).Description);
				}
			}
		}

		/// <summary>
		/// Syncs boxKp and boxSLType with the contract's exchange; it returns early when code or
		/// exchange is empty, so it must run after those fields are set.
		/// </summary>
		private void BoxAdjust()
		{
			ConditionInfo conditionInfo = DataContext as ConditionInfo;
			if (conditionInfo == null || string.IsNullOrWhiteSpace(conditionInfo.EntrustCode) || string.IsNullOrWhiteSpace(conditionInfo.ExchangeType))
			{
				return;
			}
			string exchange = conditionInfo.ExchangeType;
			// Dispatcher.Invoke runs the change on the controls' thread, since message handlers
			// can call this method.
			boxKp.Items.Dispatcher.Invoke((Action)delegate {
				if (exchange.IsSupportCloseToday())
				{
					// The IndexOf check stops the close-today item from being added twice when the
					// same exchange is set again.
					if (boxKp.Items.IndexOf(_closeTodayBoxItem) < 0)
					{
						boxKp.Items.Add(_closeTodayBoxItem);
					}
				}
				else
				{
					// If close-today is the current choice, selection moves to the plain close
					// label before the item is removed, so boxKp is not left pointing at a removed
					// item.
					if (boxKp.SelectedItem == _closeTodayBoxItem)
					{
						boxKp.SelectedValue = ResourceUtility.LoadString("strTradeKPClose");
					}
					boxKp.Items.Remove(_closeTodayBoxItem);
				}
			});
			boxSLType.Dispatcher.Invoke((Action)delegate {
				// Combination exchange types lock the stop type to the description of None.
				if (exchange == "combcode" || exchange == "UserComb")
				{
					boxSLType.IsEnabled = false;
					boxSLType.SelectedValue = ConditionModel.GetDescriByEnumValue(StopLossType.None);
				}
				else
				{
					boxSLType.IsEnabled = true;
				}
			});
		}

		/// <summary>
		/// Only the Sure button saves; every other button that routes here just closes the window.
		/// </summary>
		private void HsButton_Click(object sender, RoutedEventArgs e)
		{
			if (sender == Sure)
			{
				// An empty account text or no selected account logs an error and returns focus to
				// the account box, keeping the window open.
				if (string.IsNullOrWhiteSpace(cbAccount.InnerText) || cbAccount.SelectedIndex == -1)
				{
					NLogger.LogBusiError("请输入正确的账号", "");
					cbAccount.Focus();
					return;
				}
				if (!CheckData(DataContext as ConditionInfo))
				{
					return;
				}
				// Both null means the blank or prefilled constructor, which adds a new condition;
				// both set means the editing constructor, which applies the copy's changes to the
				// original.
				if (UIInfo == null && realinfo == null)
				{
					UserOperateInfoService.GetInstance().AddOperateRecord("ConditionOrder");
					ConditionInfo conditionInfo = DataContext as ConditionInfo;
					ConditionModel.GetInstance().AddConditionEntrust(conditionInfo, false);
					NLogger.LogBusiBasic(string.Format("[条件单添加]编号:{0},类型:{1},合约:{2},条件:{3},价格:{4},超价:{5},委托价格:{6},买卖:{7},开平:{8},数量:{9}, 账号:{10}", conditionInfo.ConditionID, conditionInfo.CDType.ToString(), conditionInfo.EntrustCode, conditionInfo.LastExpress.ToString(), conditionInfo.LastPriceEx, conditionInfo.OverTick, conditionInfo.EntrustPrice, conditionInfo.EntrustBs, conditionInfo.EntrustKp, conditionInfo.EntrustAmount, conditionInfo.FundAccount) + "\n" + string.Format("止损类型:{0},时效:{1},是否附加:{2},附加:{3},价格:{4},止盈:{5},止损:{6}", conditionInfo.SLType, conditionInfo.timetype, conditionInfo.IsAdditional, conditionInfo.AddPriceExpress, conditionInfo.AddPriceEx, conditionInfo.LProfitPrice, conditionInfo.LLossPrice));
				}
				else if (UIInfo != null && realinfo != null)
				{
					UserOperateInfoService.GetInstance().AddOperateRecord("ConditionModify");
					ConditionModel.GetInstance().UpdateConditionInfo(realinfo, UIInfo);
				}
			}
			Close();
		}

		/// <summary>
		/// Checks run in order and the first failure shows a message and returns false; true means
		/// the form may be saved.
		/// </summary>
		private bool CheckData(ConditionInfo info)
		{
			if (info == null || string.IsNullOrWhiteSpace(info.EntrustCode) || string.IsNullOrWhiteSpace(info.ExchangeType))
			{
				HsMessageBox.Show(ResourceUtility.LoadString("strTradeContractInformWrong"), ResourceUtility.LoadString("strInformation"));
				return false;
			}
			if (string.IsNullOrWhiteSpace(info.FundAccount))
			{
				HsMessageBox.Show(ResourceUtility.LoadString("strSelectAccount"), ResourceUtility.LoadString("strInformation"));
				return false;
			}
			if (info.ExchangeType == "combcode" || info.ExchangeType == "UserComb")
			{
				HsMessageBox.Show(ResourceUtility.LoadString("strTradeComboNotSupportCondition"), ResourceUtility.LoadString("strInformation"));
				return false;
			}
			// For a price trigger with an additional condition, the probe price is the smaller
			// bound plus one step, e.g. bounds 100 and 102 with step 1 give 101; strings made from
			// the probe, each comparison and its bound are evaluated, and both must hold.
			if (info.IsAdditional && info.CDType == CoditionType.Price)
			{
				double price = Math.Min(info.LastPriceEx, info.AddPriceEx) + info.StepPrice;
				string arg = string.Concat(price, info.LastExpress, info.LastPriceEx);
				bool lastExpressHolds = ConditionModel.GetInstance().ExpressCal(arg);
				arg = string.Concat(price, info.AddPriceExpress, info.AddPriceEx);
				bool addExpressHolds = ConditionModel.GetInstance().ExpressCal(arg);
				if (!lastExpressHolds || !addExpressHolds)
				{
					HsMessageBox.Show(ResourceUtility.LoadString("strTradePriceRangeWrong"), ResourceUtility.LoadString("strInformation"));
					return false;
				}
			}
			// A today-only time condition whose trigger time has already passed is rejected.
			if (info.CDType == CoditionType.Time && info.timetype == TimeType.OnlyToday && info.TriggerTime < DateTime.Now)
			{
				HsMessageBox.Show(ResourceUtility.LoadString("strTradeConditionOrderTimeWrong"), ResourceUtility.LoadString("strInformation"));
				return false;
			}
			if (info.SLType == StopLossType.StopLossProfitPrice1)
			{
				// The same EntrustKp check ('2' or '4') is repeated for each stop type that
				// follows.
				if (info.EntrustKp == '2' || info.EntrustKp == '4')
				{
					HsMessageBox.Show(ResourceUtility.LoadString("strTradeClosstopProfit"), ResourceUtility.LoadString("strInformation"));
					return false;
				}
				// With EntrustBs '1' and EntrustKp '1' the profit price must be above the loss
				// price; with EntrustBs '2' and EntrustKp '1' it must be below.
				if (info.EntrustBs == '1' && info.EntrustKp == '1')
				{
					if (info.LProfitPrice <= info.LLossPrice)
					{
						HsMessageBox.Show(ResourceUtility.LoadString("strTradeOpenBStopProfit"), ResourceUtility.LoadString("strInformation"));
						return false;
					}
				}
				else if (info.EntrustBs == '2' && info.EntrustKp == '1' && info.LProfitPrice >= info.LLossPrice)
				{
					HsMessageBox.Show(ResourceUtility.LoadString("strTradeOpenSStopProfit"), ResourceUtility.LoadString("strInformation"));
					return false;
				}
				double entrustPrice = ConditionModel.GetInstance().GetEntrustPrice(PublicDataService.GetInstance().GetLastHQ(info.EntrustCode, info.ExchangeType), info);
				// The product is negative only when the entry price lies strictly between the two
				// stop prices: loss 95, profit 110, entry 100 gives 5 × −10 = −50 and passes;
				// entry 120 gives 25 × 10 = 250 and fails, and entry equal to either bound gives 0
				// and fails.
				if ((entrustPrice - info.LLossPrice) * (entrustPrice - info.LProfitPrice) >= 0.0)
				{
					HsMessageBox.Show(string.Format(ResourceUtility.LoadString("strTradePriceInStopLossProfit"), entrustPrice), ResourceUtility.LoadString("strInformation"));
					return false;
				}
			}
			else if (info.SLType == StopLossType.SuccessPriceProfit)
			{
				if (info.EntrustKp == '2' || info.EntrustKp == '4')
				{
					HsMessageBox.Show(ResourceUtility.LoadString("strTradeClosstopProfit"), ResourceUtility.LoadString("strInformation"));
					return false;
				}
				double result = 0.0;
				// The profit price is compared only when EntrustPrice is numeric; a label such as
				// the opponent price skips the check. Example: order 100 with profit 100 fails for
				// EntrustBs '1'.
				if (double.TryParse(info.EntrustPrice, out result))
				{
					if (info.EntrustBs == '1' && info.EntrustKp == '1')
					{
						if (info.LProfitPrice <= result)
						{
							HsMessageBox.Show(ResourceUtility.LoadString("strTradebkProfitPrice"), ResourceUtility.LoadString("strInformation"));
							return false;
						}
					}
					else if (info.EntrustBs == '2' && info.EntrustKp == '1' && info.LProfitPrice >= result)
					{
						HsMessageBox.Show(ResourceUtility.LoadString("strTradeskProfitPrice"), ResourceUtility.LoadString("strInformation"));
						return false;
					}
				}
			}
			else if (info.SLType == StopLossType.SuccessPriceStop)
			{
				if (info.EntrustKp == '2' || info.EntrustKp == '4')
				{
					HsMessageBox.Show(ResourceUtility.LoadString("strTradeClosstopProfit"), ResourceUtility.LoadString("strInformation"));
					return false;
				}
				double orderPrice = 0.0;
				// Mirror of the profit check: for EntrustBs '1' the loss price must be below a
				// numeric order price, and for EntrustBs '2' above it.
				if (double.TryParse(info.EntrustPrice, out orderPrice))
				{
					if (info.EntrustBs == '1' && info.EntrustKp == '1')
					{
						if (info.LLossPrice >= orderPrice)
						{
							HsMessageBox.Show(ResourceUtility.LoadString("strTradebkLossPrice"), ResourceUtility.LoadString("strInformation"));
							return false;
						}
					}
					else if (info.EntrustBs == '2' && info.EntrustKp == '1' && info.LLossPrice <= orderPrice)
					{
						HsMessageBox.Show(ResourceUtility.LoadString("strTradeskLossPrice"), ResourceUtility.LoadString("strInformation"));
						return false;
					}
				}
			}
			else
			{
				// Any stop type other than the enum's zero value is refused for EntrustKp '2' or
				// '4'.
				if (info.SLType != 0 && (info.EntrustKp == '2' || info.EntrustKp == '4'))
				{
					HsMessageBox.Show(ResourceUtility.LoadString("strTradeClosstopProfit"), ResourceUtility.LoadString("strInformation"));
					return false;
				}
				switch (info.SLType)
				{
				case StopLossType.StopLoss:
					if (info.LLossPrice <= 0.0)
					{
						HsMessageBox.Show(ResourceUtility.LoadString("strTradeStopLossMustPositive"), ResourceUtility.LoadString("strInformation"));
						return false;
					}
					break;
				case StopLossType.StopProfit:
					if (info.LProfitPrice <= 0.0)
					{
						HsMessageBox.Show(ResourceUtility.LoadString("strTradeStopProfitMustPositive"), ResourceUtility.LoadString("strInformation"));
						return false;
					}
					break;
				case StopLossType.StopLossProfitSpread1:
					// A product of zero or below rejects a zero value on either side or values of
					// opposite sign; two positive values, or two negative ones, pass.
					if (info.LProfitPrice * info.LLossPrice <= 0.0)
					{
						HsMessageBox.Show(ResourceUtility.LoadString("strTradeStopLossProfitMustPositive"), ResourceUtility.LoadString("strInformation"));
						return false;
					}
					break;
				}
			}
			double parsedPrice = 0.0;
			// The order price must parse as a number or equal one of three localized labels:
			// latest, opponent or queue price.
			if (!double.TryParse(info.EntrustPrice, out parsedPrice) && info.EntrustPrice != ResourceUtility.LoadString("strLatestPrice") && info.EntrustPrice != ResourceUtility.LoadString("strArbOpponetPrice") && info.EntrustPrice != ResourceUtility.LoadString("strArbQueuePrice"))
			{
				HsMessageBox.Show(ResourceUtility.LoadString("strEntrustPriceIllegal"));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Switches the form to the contract from a quote message; combination contracts from
		/// "UserComb" are ignored.
		/// </summary>
		public void MsgHandle(EntrustHq value, string srcHandleID = null)
		{
			ConditionInfo conditionInfo = DataContext as ConditionInfo;
			if (conditionInfo == null || value.ExchangeType == "UserComb")
			{
				return;
			}
			conditionInfo.EntrustCode = value.Code;
			conditionInfo.ExchangeType = value.ExchangeType;
			conditionInfo.LastPriceEx = value.LastPx;
			conditionInfo.AddPriceEx = value.LastPx;
			// Stop prices are reset to 0 because they were entered for the previous contract.
			conditionInfo.LLossPrice = 0.0;
			conditionInfo.LProfitPrice = 0.0;
			conditionInfo.StepPrice = PublicDataService.GetInstance().GetStepPrice(conditionInfo.EntrustCode, conditionInfo.ExchangeType);
			// Called after ExchangeType is assigned, since BoxAdjust reads it.
			BoxAdjust();
			conditionInfo.HedgeType = ConfigManager.GetInstance().BizConfig.GetDefaultHedg();
			RspQryHQSnapshot rspQryHQSnapshot = PublicDataService.GetInstance().GetLastHQ(conditionInfo.EntrustCode, conditionInfo.ExchangeType);
			conditionInfo.SelectedCode = rspQryHQSnapshot;
			CheckComboCode(conditionInfo);
		}

		/// <summary>
		/// Precondition: EntrustCode must not be null, because Contains is called on it directly.
		/// Codes containing '&amp;', outside "UserComb", show the shift option.
		/// </summary>
		private void CheckComboCode(ConditionInfo info)
		{
			if (info == null)
			{
				return;
			}
			if (info.EntrustCode.Contains('&') && info.ExchangeType != "UserComb")
			{
				info.ShiftVisibility = Visibility.Visible;
			}
			else
			{
				info.ShiftVisibility = Visibility.Collapsed;
			}
			RspQryHQSnapshot rspQryHQSnapshot = PublicDataService.GetInstance().GetLastHQ(info.EntrustCode, info.ExchangeType);
			if (rspQryHQSnapshot != null)
			{
				info.HEBusType = rspQryHQSnapshot.HQHedgeModelType();
			}
			// LastCode becomes the contract's latest snapshot, or null if none is found, and
			// IsUpdate is cleared so the next matching push is applied.
			LastCode = rspQryHQSnapshot;
			IsUpdate = false;
		}

		/// <summary>
		/// Takes code, direction, amount and hedge from an order request; the form fields change
		/// only when a snapshot exists for that code, and the price is set to the opponent-price
		/// label.
		/// </summary>
		public void MsgHandle(ReqEntrustField value, string srcHandleID = null)
		{
			ConditionInfo conditionInfo = DataContext as ConditionInfo;
			if (conditionInfo == null || value.ExchangeType == "UserComb")
			{
				return;
			}
			RspQryHQSnapshot rspQryHQSnapshot = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);
			if (rspQryHQSnapshot != null)
			{
				conditionInfo.EntrustCode = value.EntrustCode;
				conditionInfo.ExchangeType = rspQryHQSnapshot.ExchangeType;
				BoxAdjust();
				conditionInfo.EntrustBs = value.EntrustBs;
				conditionInfo.EntrustKp = value.EntrustKp;
				conditionInfo.EntrustPrice = ResourceUtility.LoadString("strArbOpponetPrice");
				conditionInfo.EntrustAmount = value.EntrustAmount;
				conditionInfo.HedgeType = value.Hedge;
				conditionInfo.SelectedCode = rspQryHQSnapshot;
			}
			CheckComboCode(conditionInfo);
			// HedgeType is assigned even when no snapshot was found, so the request's hedge always
			// replaces the form's.
			conditionInfo.HedgeType = value.Hedge;
		}

		/// <summary>
		/// Pushes are matched on Code alone; setting IsUpdate before dispatching means later pushes
		/// are dropped until a contract change clears it.
		/// </summary>
		public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
		{
			if (LastCode == null)
			{
				return;
			}
			if (LastCode.Code != value.Code)
			{
				return;
			}
			if (IsUpdate)
			{
				return;
			}
			IsUpdate = true;
			// The update is queued on the UI thread, and EntrustCode is checked again there in
			// case the contract changed before the queued update runs.
			Application.Current.Dispatcher.BeginInvoke((Action)delegate {
				ConditionInfo conditionInfo = DataContext as ConditionInfo;
				if (conditionInfo != null && !(value.ExchangeType == "UserComb"))
				{
					if (conditionInfo.EntrustCode == value.Code)
					{
						conditionInfo.LastPriceEx = value.LastPx;
					}
				}
			});
		}

		/// <summary>
		/// Only string items are handled; for the close labels the stop type is disabled and reset
		/// to index 0, which is None.
		/// </summary>
		private void boxKp_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e == null || e.AddedItems == null || e.AddedItems.Count == 0)
			{
				return;
			}
			string text = e.AddedItems[0] as string;
			if (text == null)
			{
				return;
			}
			if (text == ResourceUtility.LoadString("strTradeKPClose") || text == ResourceUtility.LoadString("strTradeKPCloseToday"))
			{
				boxSLType.IsEnabled = false;
				if (boxSLType.Items.Count > 0)
				{
					boxSLType.SelectedIndex = 0;
				}
			}
			else
			{
				boxSLType.IsEnabled = true;
			}
		}

		/// <summary>
		/// Price and time triggers enable the time type and the additional-condition panel;
		/// radtrigopen and radtrigmua hide the panel and lock the time type to the Forever label.
		/// </summary>
		private void RadioButton_Checked(object sender, RoutedEventArgs e)
		{
			if (sender == radtrigprice || sender == radtrigtime)
			{
				boxTimeType.IsEnabled = true;
				boxTimeType.Visibility = Visibility.Visible;
				panaddition.Visibility = Visibility.Visible;
				panaddition.IsEnabled = true;
			}
			else if (sender == radtrigopen)
			{
				panaddition.Visibility = Visibility.Collapsed;
				panaddition.IsEnabled = false;
				boxTimeType.Visibility = Visibility.Visible;
				boxTimeType.IsEnabled = false;
				boxTimeType.SelectedValue = ResourceUtility.LoadString("strTradeFoever");
			}
			else if (sender == radtrigmua)
			{
				boxTimeType.IsEnabled = false;
				boxTimeType.Visibility = Visibility.Visible;
				panaddition.Visibility = Visibility.Collapsed;
				panaddition.IsEnabled = false;
				boxTimeType.SelectedValue = ResourceUtility.LoadString("strTradeFoever");
			}
		}

		private void boxprice_GotFocus(object sender, RoutedEventArgs e)
		{
			HsComboBox hsComboBox = sender as HsComboBox;
			if (hsComboBox == null)
			{
				return;
			}
			if (bpEditTextBox == null)
			{
				bpEditTextBox = TreeHelper.FindChild<HsTextBox>(hsComboBox, "");
			}
			bpEditTextBox?.SelectAll();
		}

		/// <summary>
		/// A numeric price is rounded to the nearest step: 10.07 with step 0.05 gives 201.4 steps,
		/// which rounds to 201 and yields 10.05. With step 0 the value is kept as entered.
		/// </summary>
		private void boxprice_LostFocus(object sender, RoutedEventArgs e)
		{
			double result = 0.0;
			if (double.TryParse((sender as HsComboBox).Text, out result))
			{
				ConditionInfo conditionInfo = DataContext as ConditionInfo;
				if (conditionInfo != null)
				{
					if (conditionInfo.StepPrice != 0.0)
					{
						conditionInfo.EntrustPrice = (Math.Round(result / conditionInfo.StepPrice, 0) * conditionInfo.StepPrice).ToString();
					}
					else
					{
						conditionInfo.EntrustPrice = result.ToString();
					}
					// A typed numeric price turns off add-tick and sets over-tick to zero; a
					// non-numeric entry, such as a price label, enables add-tick again.
					_cbAddTick.IsChecked = false;
					_cbAddTick.IsEnabled = false;
					_overtick.Value = 0m;
				}
			}
			else
			{
				_cbAddTick.IsEnabled = true;
			}
		}

		/// <summary>
		/// Snaps the value down toward zero to a whole number of intervals: 17 with interval 5
		/// gives 3.4, cast to 3, which yields 15; −17 gives −15. A zero interval or an empty value
		/// is skipped.
		/// </summary>
		private void HsNumericUpDown_LostFocus(object sender, RoutedEventArgs e)
		{
			HsNumericUpDown hsNumericUpDown = sender as HsNumericUpDown;
			if (hsNumericUpDown == null || hsNumericUpDown.Interval == 0m || !hsNumericUpDown.Value.HasValue)
			{
				return;
			}
			hsNumericUpDown.Value = (int)(hsNumericUpDown.Value / hsNumericUpDown.Interval) * hsNumericUpDown.Interval;
		}

		/// <summary>
		/// A null trader only clears the label and leaves the account list unchanged. Otherwise the
		/// accounts are narrowed to those of the trader, keeping the form's account if it is among
		/// them, else the first one.
		/// </summary>
		private void SetTraderInfo(TraderInfo f)
		{
			if (f == null)
			{
				labTrader.Text = "";
				return;
			}
			labTrader.Text = ResourceUtility.LoadString("strTraders") + ":" + f.Name;
			// Assumes the DataContext is a ConditionInfo, with no null check.
			ConditionInfo info = DataContext as ConditionInfo;
			info.TraderID = f.TraderID;
			List<UserBase> fundAccountsByTraderID = ClientService.GetInstance().GetFundAccountsByTraderID(f.TraderID);
			BindUserBases.Clear();
			foreach (UserBase item in fundAccountsByTraderID)
			{
				BindUserBases.Add(item);
			}
			UserBase userBase = BindUserBases.FirstOrDefault((UserBase p) => p.GetUserKey() == info.GetUserKey());
			if (userBase != null)
			{
				cbAccount.CheckedItem = userBase;
			}
			else
			{
				cbAccount.CheckedItem = BindUserBases.FirstOrDefault();
			}
		}

		/// <summary>
		/// Writes the account's IDs into the form and refills Prods. Under SystemVersion "3.1",
		/// products are matched by FundAccount against the AccountID; otherwise both sides are
		/// matched by GetUserKey.
		/// </summary>
		private void SetUser(UserBase user)
		{
			if (user == null)
			{
				return;
			}
			ConditionInfo info = DataContext as ConditionInfo;
			info.BrokerID = user.BrokerID;
			info.FundAccount = user.AccountID;
			info.AccessPlatType = user.AccessPlatType;
			IEnumerable<RspProduct> enumerable = AllProds.Where((RspProduct p) => (((!(UserLoginMgr.GetInstance().SystemVersion == "3.1")) ? p.GetUserKey() : p.FundAccount) == (UserLoginMgr.GetInstance().SystemVersion == "3.1" ? user.AccountID : user.GetUserKey())));
			// The product and strategy choices are cleared first, so an earlier product cannot
			// stay checked against a different account.
			cbProd.CheckedItem = null;
			cbStrategy.CheckedItem = null;
			Prods.Clear();
			foreach (RspProduct item in enumerable)
			{
				Prods.Add(item);
			}
			// The form's existing ProdAccount is checked again only if that product is in the new
			// list.
			RspProduct rspProduct = Prods.FirstOrDefault((RspProduct p) => p.ProdAccount == info.ProdAccount);
			if (rspProduct != null)
			{
				cbProd.CheckedItem = rspProduct;
			}
		}

		/// <summary>
		/// Clears the strategies, then refills them for the product and checks the first one, if
		/// any. Under "3.1" strategies are matched by trade account; otherwise they are matched by
		/// the session's current trader, not the form's trader.
		/// </summary>
		public void SetProd(RspProduct rsp)
		{
			cbStrategy.CheckedItem = null;
			StrategyInfos.Clear();
			if (rsp == null)
			{
				return;
			}
			(DataContext as ConditionInfo).ProdAccount = rsp.ProdAccount;
			if (UserLoginMgr.GetInstance().SystemVersion == "3.1")
			{
				UserBase BindUserBase = cbAccount.CheckedItem as UserBase;
				if (BindUserBase != null)
				{
					foreach (RspStrategy item in from p in sinfos
						where p.TradeAccount == BindUserBase.AccountID && p.ProductAccount == rsp.ProdAccount
						select p)
					{
						StrategyInfos.Add(item);
					}
				}
			}
			else
			{
				TraderInfo currTrader = ClientService.GetInstance().TraderInfo;
				if (currTrader != null)
				{
					foreach (RspStrategy strategy in from p in sinfos
						where p.TraderId == currTrader.TraderID && p.ProductAccount == rsp.ProdAccount
						select p)
					{
						StrategyInfos.Add(strategy);
					}
				}
			}
			RspStrategy rspStrategy = StrategyInfos.FirstOrDefault();
			if (rspStrategy != null)
			{
				cbStrategy.CheckedItem = rspStrategy;
			}
		}

		private void ConditionView_OnClosing(object sender, CancelEventArgs e)
		{
			PBoxContext.ConditianWnd = null;
		}

		/// <summary>
		/// Cancels quotes for the previous contract only when the new selection is a different
		/// object, then subscribes to the new one; stop prices are reset and the shift flag is
		/// cleared in both branches.
		/// </summary>
		private void cbCode_SelectionChanged(object sender, HsCheckedEventArgs e)
		{
			if (isInitView)
			{
				return;
			}
			RspQryHQSnapshot value = this.cmbCode.CheckedItem as RspQryHQSnapshot;
			if (value == null)
			{
				return;
			}
			ConditionInfo conditionInfo = DataContext as ConditionInfo;
			if (conditionInfo == null)
			{
				return;
			}
			conditionInfo.LLossPrice = 0.0;
			conditionInfo.LProfitPrice = 0.0;
			conditionInfo.StepPrice = PublicDataService.GetInstance().GetStepPrice(value.Code, value.ExchangeType);
			HedgeModelType hEBusType;
			// ProductType '6' maps to Option; '1', '2' or '3' map to Stock, or to GoldStock on
			// exchange "F4"; '7' with OptionsType 'C' maps to OptionComb; anything else maps to
			// Option.
			if (value.ProductType == '6')
			{
				hEBusType = HedgeModelType.Option;
			}
			else if (value.ProductType == '1' || value.ProductType == '2' || value.ProductType == '3')
			{
				hEBusType = ((!(value.ExchangeType == "F4")) ? HedgeModelType.Stock : HedgeModelType.GoldStock);
			}
			else if (value.ProductType == '7' && value.OptionsType == 'C')
			{
				hEBusType = HedgeModelType.OptionComb;
			}
			else
			{
				hEBusType = HedgeModelType.Option;
			}
			conditionInfo.HEBusType = hEBusType;
			conditionInfo.EntrustCode = value.Code;
			conditionInfo.ExchangeType = value.ExchangeType;
			conditionInfo.HedgeType = ConfigManager.GetInstance().BizConfig.GetDefaultHedg();
			if (value.Code.Contains('&') && value.ExchangeType != "UserComb")
			{
				conditionInfo.ShiftVisibility = Visibility.Visible;
				conditionInfo.IsComboShift = false;
			}
			else
			{
				conditionInfo.ShiftVisibility = Visibility.Collapsed;
				conditionInfo.IsComboShift = false;
			}
			if (LastCode != null && LastCode != value)
			{
				ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, LastCode.Code, LastCode.ExchangeType);
			}
			LastCode = value;
			IsUpdate = false;
			ClientService.GetInstance().ReqSubHq(QuoteSubscriber, value.Code, value.ExchangeType);
		}

		/// <summary>
		/// Follows a session account switch on the UI thread, but only when the new account is in
		/// the current list and not already selected.
		/// </summary>
		public void MsgHandle(UserSwitch value, string srcHandleID = null)
		{
			Application.Current.Dispatcher.BeginInvoke((Action)delegate {
				UserBase user = ClientService.GetInstance().CurUserBase;
				if (user == null || (cbAccount.CheckedItem as UserBase)?.AccountID == user.AccountID)
				{
					return;
				}
				UserBase userBase = BindUserBases.FirstOrDefault((UserBase p) => p.AccountID == user.AccountID);
				if (userBase != null)
				{
					cbAccount.CheckedItem = userBase;
				}
			});
		}

		/// <summary>
		/// cbAccount_Checked and cbProd_Checked move the trader-account-product-strategy cascade
		/// along one step when the user changes a choice.
		/// </summary>
		private void cbAccount_Checked(object sender, HsCheckedEventArgs e)
		{
			SetUser(this.cbAccount.CheckedItem as UserBase);
		}

		private void cbProd_Checked(object sender, HsCheckedEventArgs e)
		{
			SetProd(this.cbProd.CheckedItem as RspProduct);
		}

		private void cbStrategy_Checked(object sender, HsCheckedEventArgs e)
		{
			RspStrategy rspStrategy = cbStrategy.CheckedItem as RspStrategy;
			if (rspStrategy == null)
			{
				return;
			}
			(DataContext as ConditionInfo).CombiNo = rspStrategy.CombiNo;
		}

		/// <summary>
		/// boxTimeType_Checked and boxSLType_Checked copy the chosen entry's Key into the form; a
		/// cleared choice leaves the previous value unchanged.
		/// </summary>
		private void boxTimeType_Checked(object sender, HsCheckedEventArgs e)
		{
			ConditionInfo conditionInfo = DataContext as ConditionInfo;
			if (conditionInfo != null)
			{
				CommInfo<TimeType> commInfo = boxTimeType.CheckedItem as CommInfo<TimeType>;
				if (commInfo != null)
				{
					conditionInfo.timetype = commInfo.Key;
				}
			}
		}

		private void boxSLType_Checked(object sender, HsCheckedEventArgs e)
		{
			ConditionInfo conditionInfo = DataContext as ConditionInfo;
			if (conditionInfo != null)
			{
				CommInfo<StopLossType> commInfo = boxSLType.CheckedItem as CommInfo<StopLossType>;
				if (commInfo != null)
				{
					conditionInfo.SLType = commInfo.Key;
				}
			}
		}
	}
}
