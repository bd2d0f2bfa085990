/*
 * Holds the settings behind the option arbitrage strategy dialog: the chosen market, option class
 * and expiration month, plus per-month thresholds, strike choices and strategy switches. Per-month
 * choices live in SelectedOptionTCodesDict as MonthSelection objects keyed by class prefix plus
 * upper-case month. SelectMonth copies one of them into the bound properties, and the check and
 * threshold commands copy edits back into it. UpdateTemplates turns those selections into
 * OAStrategyTemplate objects, held both in StrategyTemplatesDict and in each option class's own
 * dictionary, and creates, updates or ends them as needed. SetContainer has to run first, because
 * most methods cast the container to the arbitrage host to reach its option manager and accounts;
 * Validate and Save then apply the result and store it as JSON.
 */
using SELLAFEN.OptionArbitrage;
using HSUCF.Log;
using HSUCF.WPF.Core;
using IUV.Common.Models;
using IUV.Quote.DataModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Runtime.CompilerServices;

namespace SELLAFEN.OptionArbitrage
{
	
    /// <summary>
    /// Besides the edit logic, the class implements ICloneable so that a dialog can work on a copy;
    /// Clone shares the templates and lookup lists but gets its own month selections.
    /// </summary>
    public class OAStrategySetting : Editor, ICloneable
	{
		/// <summary>
		/// Gate for writing bound values back into CurMonth. SelectMonth clears it while it loads a
		/// month into the properties, and SetThreshold, CheckBox, CheckParity and CheckAutoStop
		/// write only while it is set.
		/// </summary>
		private bool needSave;

		/// <summary>
		/// Set in SetContainer to the market chosen there when option codes are already loaded.
		/// </summary>
		private string preMarketType;

		/// <summary>
		/// Serialized, together with CurOptionClassName and the two dictionaries below. Every
		/// [JsonIgnore] member is rebuilt after loading, from the container or from the month
		/// selections.
		/// </summary>
		public string MarketType
		{
			get { return base.GetValue<string>(() => this.MarketType); }
			set { base.SetValue<string>(() => this.MarketType, value); }
		}

		[JsonIgnore]
		public List<OAOptionClass> OptionClasss
		{
			get { return base.GetValue<List<OAOptionClass>>(() => this.OptionClasss); }
			set { base.SetValue<List<OAOptionClass>>(() => this.OptionClasss, value); }
		}

		[JsonIgnore]
		public OAOptionClass CurOptionClass
		{
			get { return base.GetValue<OAOptionClass>(() => this.CurOptionClass); }
			set { base.SetValue<OAOptionClass>(() => this.CurOptionClass, value); }
		}

		/// <summary>
		/// Serialized name of the selected class. SelectMarketType uses it once to pick that class
		/// again after a reload and then clears it; Save fills it in again.
		/// </summary>
		public string CurOptionClassName { get; set; }

		[JsonIgnore]
		public ObservableCollection<OAOptionExpiration> OptionExpirations
		{
			get { return base.GetValue<ObservableCollection<OAOptionExpiration>>(() => this.OptionExpirations); }
			set { base.SetValue<ObservableCollection<OAOptionExpiration>>(() => this.OptionExpirations, value); }
		}

		[JsonIgnore]
		public OAOptionExpiration SelectedExpiration
		{
			get { return base.GetValue<OAOptionExpiration>(() => this.SelectedExpiration); }
			set { base.SetValue<OAOptionExpiration>(() => this.SelectedExpiration, value); }
		}

		[JsonIgnore]
		public ObservableCollection<StrikePriceParam> OptionTCodes
		{
			get { return base.GetValue<ObservableCollection<StrikePriceParam>>(() => this.OptionTCodes); }
			set { base.SetValue<ObservableCollection<StrikePriceParam>>(() => this.OptionTCodes, value); }
		}

		[JsonIgnore]
		public StrikePriceParam SelOptionTCode
		{
			get { return base.GetValue<StrikePriceParam>(() => this.SelOptionTCode); }
			set { base.SetValue<StrikePriceParam>(() => this.SelOptionTCode, value); }
		}

		[JsonIgnore]
		public Visibility StockVis
		{
			get { return base.GetValue<Visibility>(() => this.StockVis); }
			set { base.SetValue<Visibility>(() => this.StockVis, value); }
		}

		[JsonIgnore]
		public Visibility FutuVis
		{
			get { return base.GetValue<Visibility>(() => this.FutuVis); }
			set { base.SetValue<Visibility>(() => this.FutuVis, value); }
		}

		[JsonIgnore]
		public ObservableCollection<MarketTranslate> MarketTypeList
		{
			get { return base.GetValue<ObservableCollection<MarketTranslate>>(() => this.MarketTypeList); }
			set { base.SetValue<ObservableCollection<MarketTranslate>>(() => this.MarketTypeList, value); }
		}

		/// <summary>
		/// Per-month selections keyed by GetClassPrefix plus the upper-case month. These hold the
		/// persisted thresholds, strikes and switches that the ignored properties below only mirror
		/// for editing.
		/// </summary>
		public Dictionary<string, MonthSelection> SelectedOptionTCodesDict { get; set; }

		/// <summary>
		/// Month being edited. The constructor sets it to a detached MonthSelection, so edits made
		/// before SelectMonth runs go to that object and not to the dictionary.
		/// </summary>
		[JsonIgnore]
		public MonthSelection CurMonth { get; set; }

		/// <summary>
		/// Templates built from the month selections, keyed the same way. InitStrategyMonitor
		/// attaches them after loading, and UpdateTemplates creates and ends them.
		/// </summary>
		public Dictionary<string, OAStrategyTemplate> StrategyTemplatesDict { get; set; }

		/// <summary>
		/// The threshold and timing values below are not serialized themselves; they are loaded
		/// from and saved to CurMonth, which is persisted inside SelectedOptionTCodesDict.
		/// </summary>
		[JsonIgnore]
		public double OpenThreshold
		{
			get { return base.GetValue<double>(() => this.OpenThreshold); }
			set { base.SetValue<double>(() => this.OpenThreshold, value); }
		}

		[JsonIgnore]
		public double CloseThreshold
		{
			get { return base.GetValue<double>(() => this.CloseThreshold); }
			set { base.SetValue<double>(() => this.CloseThreshold, value); }
		}

		[JsonIgnore]
		public double RevOpenThreshold
		{
			get { return base.GetValue<double>(() => this.RevOpenThreshold); }
			set { base.SetValue<double>(() => this.RevOpenThreshold, value); }
		}

		[JsonIgnore]
		public double RevCloseThreshold
		{
			get { return base.GetValue<double>(() => this.RevCloseThreshold); }
			set { base.SetValue<double>(() => this.RevCloseThreshold, value); }
		}

		[JsonIgnore]
		public bool IsBoxChecked
		{
			get { return base.GetValue<bool>(() => this.IsBoxChecked); }
			set { base.SetValue<bool>(() => this.IsBoxChecked, value); }
		}

		[JsonIgnore]
		public bool IsParityChecked
		{
			get { return base.GetValue<bool>(() => this.IsParityChecked); }
			set { base.SetValue<bool>(() => this.IsParityChecked, value); }
		}

		[JsonIgnore]
		public int MinEntrustTime
		{
			get { return base.GetValue<int>(() => this.MinEntrustTime); }
			set { base.SetValue<int>(() => this.MinEntrustTime, value); }
		}

		[JsonIgnore]
		public int MinReEntrustTime
		{
			get { return base.GetValue<int>(() => this.MinReEntrustTime); }
			set { base.SetValue<int>(() => this.MinReEntrustTime, value); }
		}

		[JsonIgnore]
		public int MaxExposureAmount
		{
			get { return base.GetValue<int>(() => this.MaxExposureAmount); }
			set { base.SetValue<int>(() => this.MaxExposureAmount, value); }
		}

		/// <summary>
		/// Floors for the per-month values. UpdateTemplates passes the larger of the month value
		/// and the default to each template.
		/// </summary>
		[JsonIgnore]
		public int DefaultMinEntrustTime
		{
			get { return base.GetValue<int>(() => this.DefaultMinEntrustTime); }
			set { base.SetValue<int>(() => this.DefaultMinEntrustTime, value); }
		}

		[JsonIgnore]
		public int DefaultMinReEntrustTime
		{
			get { return base.GetValue<int>(() => this.DefaultMinReEntrustTime); }
			set { base.SetValue<int>(() => this.DefaultMinReEntrustTime, value); }
		}

		[JsonIgnore]
		public int DefaultMaxExposureAmount
		{
			get { return base.GetValue<int>(() => this.DefaultMaxExposureAmount); }
			set { base.SetValue<int>(() => this.DefaultMaxExposureAmount, value); }
		}

		[JsonIgnore]
		public bool IsAutoStop
		{
			get { return base.GetValue<bool>(() => this.IsAutoStop); }
			set { base.SetValue<bool>(() => this.IsAutoStop, value); }
		}

		[JsonIgnore]
		public int StopMinutes
		{
			get { return base.GetValue<int>(() => this.StopMinutes); }
			set { base.SetValue<int>(() => this.StopMinutes, value); }
		}

		/// <summary>
		/// Each read of a command property builds a new RelayCommand around the matching private
		/// method.
		/// </summary>
		[JsonIgnore]
		public ICommand MarketTypeSelectedCommand
		{
			get { return new RelayCommand(new Action(this.SelectMarketType)); }
		}

		[JsonIgnore]
		public ICommand OptionClassSelectedCommand
		{
			get { return new RelayCommand(new Action(this.SelectOptionClass)); }
		}

		[JsonIgnore]
		public ICommand MonthSelectedCommand
		{
			get { return new RelayCommand(new Action(this.SelectMonth)); }
		}

		[JsonIgnore]
		public ICommand SetThresholdCommand
		{
			get { return new RelayCommand(new Action(this.SetThreshold)); }
		}

		[JsonIgnore]
		public ICommand StrikePriceCheckCommand
		{
			get { return new RelayCommand<StrikePriceParam>(new Action<StrikePriceParam>(this.CheckStrikePrice)); }
		}

		[JsonIgnore]
		public ICommand BoxCheckCommand
		{
			get { return new RelayCommand(new Action(this.CheckBox)); }
		}

		[JsonIgnore]
		public ICommand ParityCheckCommand
		{
			get { return new RelayCommand(new Action(this.CheckParity)); }
		}

		[JsonIgnore]
		public ICommand AutoStopCheckCommand
		{
			get { return new RelayCommand(new Action(this.CheckAutoStop)); }
		}

		[JsonIgnore]
		public ICommand CancelCommand
		{
			get { return new RelayCommand(new Action(this.Cancel)); }
		}
		
        /// <summary>
        /// Reacts to a market change. It first makes sure the option data for that market's account
        /// type is loaded and sets the matching panel's visibility. It then loads the market's
        /// option classes and chooses the current class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectMarketType()
		{
			OptionArbitrage oa = (OptionArbitrage)base.Container;
			// These two market values are the ones the code routes through the stock option
			// account and the host's OptionCodes; every other market goes through the futures
			// option account and ContractCodes.
			if (this.MarketType == iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1464) || this.MarketType == iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1476))
			{
				// Stock data counts as loaded when OptionCodes holds at least one item. Futures
				// data counts as loaded only when ContractCodes is not null.
				if (oa.OptionCodes == null || oa.OptionCodes.Count<OptionCodeItem>() == 0)
				{
					if (((QCControl)base.Container).GetAccount(OptionGroupAccountType.StockOption) == null)
					{
						oa.AccountNeeded(OptionGroupAccountType.StockOption);
						oa.InitStockOptionInfo();
						this.StockVis = Visibility.Visible;
					}
					else
					{
						this.StockVis = Visibility.Collapsed;
					}
				}
				else
				{
					this.StockVis = Visibility.Visible;
				}
			}
			else
			{
				if (oa.ContractCodes == null)
				{
					if (((QCControl)base.Container).GetAccount(OptionGroupAccountType.FuturesOption) == null)
					{
						oa.AccountNeeded(OptionGroupAccountType.FuturesOption);
						oa.InitFutuOptionInfo();
						this.FutuVis = Visibility.Visible;
					}
					else
					{
						this.FutuVis = Visibility.Collapsed;
					}
				}
				else
				{
					this.FutuVis = Visibility.Visible;
				}
			}
			// Without an option manager nothing is loaded, and the old class, expirations and
			// strikes stay as they were.
			if (!(oa.OptionManager == null))
			{
				// The strike rows are cleared before the new class list is loaded, so rows from
				// the previous market never show under the new one.
				this.OptionTCodes.Clear();
				this.OptionClasss = oa.OptionManager.GetOptionClasssByMarket(this.MarketType);
				if (!(this.OptionClasss == null))
				{
					// A current class is chosen only when the list is not empty and the first
					// class of this market has option codes; otherwise CurOptionClass keeps its
					// previous value.
					if (!(this.OptionClasss.Count<OAOptionClass>() == 0 || this.OptionClasss.Where((OAOptionClass e)=> e.MarketType == this.MarketType).First<OAOptionClass>().OptionCodes.Count<KeyValuePair<string, OAOptionCode>>() == 0))
					{
						OAOptionClass curOptionClass = null;
						if (!string.IsNullOrEmpty(this.CurOptionClassName))
						{
							// The saved class name is used only once and then cleared, so later
							// market switches fall back to the first class in the list.
							curOptionClass = this.OptionClasss.FirstOrDefault((OAOptionClass e)=> this.CurOptionClassName == e.ClassName);
							this.CurOptionClassName = "";
						}
						if (curOptionClass == null)
						{
							curOptionClass = this.OptionClasss.FirstOrDefault<OAOptionClass>();
						}
						this.CurOptionClass = curOptionClass;
					}
				}
			}
		}

		
        /// <summary>
        /// Refills the expiration list from CurOptionClass and selects its first entry. With no
        /// class the list is left empty and SelectedExpiration becomes null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectOptionClass()
		{
			if (this.OptionExpirations == null)
			{
				// The same collection instance is kept and cleared rather than replaced, so
				// anything bound to it sees the change.
				this.OptionExpirations = new ObservableCollection<OAOptionExpiration>();
			}
			this.OptionExpirations.Clear();
			if (this.CurOptionClass != null)
			{
				((OptionArbitrage)base.Container).OptionManager.ModifySelOptionClass(this.CurOptionClass);
				foreach (OAOptionExpiration current in this.CurOptionClass.OptionExpirations)
				{
					this.OptionExpirations.Add(current);
				}
			}
			this.SelectedExpiration = this.OptionExpirations?.FirstOrDefault<OAOptionExpiration>();
		}

		
        /// <summary>
        /// Makes the selected expiration's month the current month. It creates the MonthSelection
        /// if the month is new, copies its values into the bound properties, and rebuilds the
        /// strike rows with their check marks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectMonth()
		{
			if (this.SelectedExpiration != null)
			{
				// Key example: class "ABC" with month "2406" gives prefix "ABC" and key "ABC2406";
				// with month "abc2406" the month already contains the class name, so the prefix is
				// empty and the key is again "ABC2406".
				string key = this.GetClassPrefix(this.CurOptionClass, this.SelectedExpiration) + this.SelectedExpiration.Month.ToUpper();
				if (!this.SelectedOptionTCodesDict.ContainsKey(key))
				{
					this.SelectedOptionTCodesDict.Add(key, new MonthSelection
					{
						Key = key,
						MarketType = this.MarketType
					});
				}
				this.CurMonth = this.SelectedOptionTCodesDict[key];
				// needSave stays cleared until every field is copied, so a check or threshold
				// command that runs in between cannot write half-loaded values back into CurMonth.
				this.needSave = false;
				this.OpenThreshold = this.CurMonth.OpenThreshold;
				this.CloseThreshold = this.CurMonth.CloseThreshold;
				this.RevOpenThreshold = this.CurMonth.RevOpenThreshold;
				this.RevCloseThreshold = this.CurMonth.RevCloseThreshold;
				this.IsBoxChecked = this.CurMonth.IsBoxChecked;
				this.IsParityChecked = this.CurMonth.IsParityChecked;
				this.IsAutoStop = this.CurMonth.IsAutoStop;
				this.StopMinutes = this.CurMonth.StopMinutes;
				this.MinEntrustTime = this.CurMonth.MinEntrustTime;
				this.MinReEntrustTime = this.CurMonth.MinReEntrustTime;
				this.MaxExposureAmount = this.CurMonth.MaxExposureAmount;
				this.needSave = true;
				List<OAOptionTCode> optionTCodes = this.SelectedExpiration.OptionTCodes;
				// The strike rows are all created unchecked; SetThresholdByStrartBorder then ticks
				// the ones saved for this month.
				this.OptionTCodes = new ObservableCollection<StrikePriceParam>(from q in optionTCodes
				select new StrikePriceParam
				{
					IsSelected = false,
					OptionTCode = q
				});
				this.SelOptionTCode = this.OptionTCodes.FirstOrDefault<StrikePriceParam>();
				this.SetThresholdByStrartBorder();
			}
		}

		
        /// <summary>
        /// Closes the dialog with a false result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Cancel()
		{
			base.DialogResult = new bool?(false);
		}

		
        /// <summary>
        /// Rounds the four thresholds to four decimals, for example 0.123456 to 0.1235. When saving
        /// is allowed, it then stores them, the timing values and StopMinutes in CurMonth. The box,
        /// parity and auto-stop switches are stored by their own commands.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetThreshold()
		{
			this.OpenThreshold = System.Math.Round(this.OpenThreshold, 4);
			this.CloseThreshold = System.Math.Round(this.CloseThreshold, 4);
			this.RevOpenThreshold = System.Math.Round(this.RevOpenThreshold, 4);
			this.RevCloseThreshold = System.Math.Round(this.RevCloseThreshold, 4);
			if (this.CurMonth != null && this.needSave)
			{
				this.CurMonth.OpenThreshold = this.OpenThreshold;
				this.CurMonth.CloseThreshold = this.CloseThreshold;
				this.CurMonth.RevOpenThreshold = this.RevOpenThreshold;
				this.CurMonth.RevCloseThreshold = this.RevCloseThreshold;
				this.CurMonth.MinEntrustTime = this.MinEntrustTime;
				this.CurMonth.MinReEntrustTime = this.MinReEntrustTime;
				this.CurMonth.MaxExposureAmount = this.MaxExposureAmount;
				this.CurMonth.StopMinutes = this.StopMinutes;
			}
		}

		
        /// <summary>
        /// Keeps CurMonth.StrikePrices in step with a strike row's check box, adding the strike
        /// once when checked and removing it when unchecked. Unlike the other handlers it does not
        /// look at needSave.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckStrikePrice(StrikePriceParam e)
		{
			if (this.CurMonth != null)
			{
				if (e.IsSelected)
				{
					if (!this.CurMonth.StrikePrices.Contains(e.OptionTCode.ExercisePrice))
					{
						this.CurMonth.StrikePrices.Add(e.OptionTCode.ExercisePrice);
					}
				}
				else if (this.CurMonth.StrikePrices.Contains(e.OptionTCode.ExercisePrice))
				{
					this.CurMonth.StrikePrices.Remove(e.OptionTCode.ExercisePrice);
				}
			}
		}

		
        /// <summary>
        /// The three switch handlers copy one flag into CurMonth, and only while needSave is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckBox()
		{
			if (this.needSave && this.CurMonth != null)
			{
				this.CurMonth.IsBoxChecked = this.IsBoxChecked;
			}
		}

		
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckParity()
		{
			if (this.needSave && this.CurMonth != null)
			{
				this.CurMonth.IsParityChecked = this.IsParityChecked;
			}
		}

		
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckAutoStop()
		{
			if (this.needSave && this.CurMonth != null)
			{
				this.CurMonth.IsAutoStop = this.IsAutoStop;
			}
		}
		

		
        /// <summary>
        /// Sets the defaults: the initial market, empty collections and dictionaries, both
        /// strategies switched on, both market panels hidden, a minimum of 5 for both entrust
        /// times, an exposure floor of 1, and auto-stop off with 2 minutes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OAStrategySetting()
		{
			this.needSave = true;
			this.MarketTypeList = IUVMarketHelper.GetIuvMarketType();
			this.MarketType = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1416);
			this.OptionTCodes = new ObservableCollection<StrikePriceParam>();
			this.StrategyTemplatesDict = new Dictionary<string, OAStrategyTemplate>();
			this.SelectedOptionTCodesDict = new Dictionary<string, MonthSelection>();
			this.CurMonth = new MonthSelection();
			this.needSave = false;
			this.needSave = true;
			this.IsBoxChecked = true;
			this.IsParityChecked = true;
			this.StockVis = Visibility.Collapsed;
			this.FutuVis = Visibility.Collapsed;
			this.DefaultMaxExposureAmount = 1;
			this.DefaultMinEntrustTime = 5;
			this.DefaultMinReEntrustTime = 5;
			this.IsAutoStop = false;
			this.StopMinutes = 2;
		}

		
        /// <summary>
        /// Ticks each strike row whose exercise price is in CurMonth.StrikePrices, so a reloaded
        /// month shows its saved strikes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetThresholdByStrartBorder()
		{
			if (this.CurMonth != null)
			{
				foreach (StrikePriceParam current in this.OptionTCodes)
				{
					current.IsSelected = this.CurMonth.StrikePrices.Contains(current.OptionTCode.ExercisePrice);
				}
			}
		}

		
        /// <summary>
        /// Runs after loading to match the saved state to the accounts that are present. It drops
        /// market entries whose account is missing, then attaches every saved template to a loaded
        /// class and expiration. It ends any template left without a container, drops month
        /// selections that have no template, and sets each panel's visibility from its account.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitStrategyMonitor()
		{
			MarketTranslate market = null;
			// Without a stock option account the two stock markets are removed from the list and
			// the market switches to a futures market. The futures block below does the same in
			// the other direction.
			bool noStockAccount = ((QCControl)base.Container).GetAccount(OptionGroupAccountType.StockOption) == null;
			if (noStockAccount)
			{
				market = new MarketTranslate();
				market.Value = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1464);
				market.Name = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1968);
				// Removal uses a new MarketTranslate with the same value and name, so it removes
				// an entry only if the list's equality treats that new object as equal to the
				// stored one.
				this.MarketTypeList.Remove(market);
				market = new MarketTranslate();
				market.Value = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1476);
				market.Name = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1986);
				this.MarketTypeList.Remove(market);
				this.MarketType = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1428);
			}
			bool noFutuAccount = ((QCControl)base.Container).GetAccount(OptionGroupAccountType.FuturesOption) == null;
			if (noFutuAccount)
			{
				market = new MarketTranslate();
				market.Value = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1428);
				market.Name = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(2004);
				this.MarketTypeList.Remove(market);
				market = new MarketTranslate();
				market.Value = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1416);
				market.Name = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(2022);
				this.MarketTypeList.Remove(market);
				market = new MarketTranslate();
				market.Value = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1452);
				market.Name = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(2040);
				this.MarketTypeList.Remove(market);
				market = new MarketTranslate();
				market.Value = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1440);
				market.Name = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(2058);
				this.MarketTypeList.Remove(market);
				this.MarketType = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1464);
			}
			OptionArbitrage oa = (OptionArbitrage)base.Container;
			// Templates are handled one market group at a time, so each market's option data is
			// loaded at most once here.
			foreach (IGrouping<string, OAStrategyTemplate> temp in 
				from e in this.StrategyTemplatesDict.Values
				group e by e.MarketType)
			{
				if (temp.Key == iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1464) || temp.Key == iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1476))
				{
					// When a group's option data is not loaded, this branch follows the account
					// lookup: a null account leads to loading the info, and an existing account
					// switches the market and skips the whole group.
					if (oa.OptionCodes == null)
					{
						if (((QCControl)base.Container).GetAccount(OptionGroupAccountType.StockOption) == null)
						{
							oa.InitStockOptionInfo();
						}
						else
						{
							this.MarketType = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1416);
							continue;
						}
					}
				}
				else
				{
					if (temp.Key != iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1464) && temp.Key != iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1476) && oa.ContractCodes == null)
					{
						if (((QCControl)base.Container).GetAccount(OptionGroupAccountType.FuturesOption) == null)
						{
							oa.InitFutuOptionInfo();
						}
						else
						{
							this.MarketType = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1464);
							continue;
						}
					}
				}
				// Keys are built the same way as in SelectMonth. Dictionary.Add throws if the
				// class already holds the key, so this relies on each class's template dictionary
				// starting without it.
				foreach (OAOptionClass optionClass in oa.OptionManager.GetOptionClasssByMarket(temp.Key))
				{
					foreach (OAOptionExpiration expiration in optionClass.OptionExpirations)
					{
						string key = this.GetClassPrefix(optionClass, expiration) + expiration.Month.ToUpper();
						if (this.StrategyTemplatesDict.ContainsKey(key))
						{
							this.StrategyTemplatesDict[key].SetContainer(base.Container);
							this.StrategyTemplatesDict[key].InitStrategyTemplate(expiration);
							this.StrategyTemplatesDict[key].TradeSections = optionClass.TradeSections;
							optionClass.StrategyTemplatesDict.Add(key, this.StrategyTemplatesDict[key]);
						}
					}
				}
			}
			// Templates still lacking a container here are ended and removed. ToList takes a
			// snapshot first, so removing from the dictionary does not break the enumeration.
			foreach (KeyValuePair<string, OAStrategyTemplate> item in this.StrategyTemplatesDict.Where((KeyValuePair<string, OAStrategyTemplate> v)=> v.Value.Container == null).ToList<KeyValuePair<string, OAStrategyTemplate>>())
			{
				this.StrategyTemplatesDict[item.Key].EndTemplate();
				this.StrategyTemplatesDict.Remove(item.Key);
			}
			// Month selections without a matching template are dropped, again over a snapshot of
			// the keys.
			foreach (string item2 in this.SelectedOptionTCodesDict.Keys.ToList<string>())
			{
				if (!this.StrategyTemplatesDict.ContainsKey(item2))
				{
					this.SelectedOptionTCodesDict.Remove(item2);
				}
			}
			// Visibility is finally set from account presence alone, overriding any value set
			// during the loop.
			bool hasAccount = ((QCControl)this.Container).GetAccount(OptionGroupAccountType.StockOption) != null;
			if (hasAccount)
			{
				this.StockVis = Visibility.Visible;
			}
			else
			{
				this.StockVis = Visibility.Collapsed;
			}
			hasAccount = ((QCControl)this.Container).GetAccount(OptionGroupAccountType.FuturesOption) != null;
			if (hasAccount)
			{
				this.FutuVis = Visibility.Visible;
			}
			else
			{
				this.FutuVis = Visibility.Collapsed;
			}
		}

		
        /// <summary>
        /// Turns the month selections into templates. For each class and expiration of a selected
        /// market, a month that has strikes and at least one checked strategy gets a template,
        /// created if it is missing, with its option codes and settings pushed in. A month that
        /// does not qualify has its template ended and removed from both dictionaries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateTemplates()
		{
			OptionArbitrage oa = (OptionArbitrage)base.Container;
			// Months with no strikes are skipped before grouping unless they still have a template,
			// so such templates are visited here and ended below.
			foreach (var temp in from e in this.SelectedOptionTCodesDict.Values
			where e.StrikePrices.Count > 0 || (e.Key != null && this.StrategyTemplatesDict.ContainsKey(e.Key))
			group e by e.MarketType)
			{
				// Any market group that is present makes its panel visible. Nothing here hides a
				// panel.
				bool isStockMarket = temp.Key == iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1464) || temp.Key == iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1476);
				if (isStockMarket)
				{
					this.StockVis = Visibility.Visible;
				}
				else
				{
					this.FutuVis = Visibility.Visible;
				}
				foreach (OAOptionClass optionClass in oa.OptionManager.GetOptionClasssByMarket(temp.Key))
				{
					foreach (OAOptionExpiration expiration in optionClass.OptionExpirations)
					{
						string key = this.GetClassPrefix(optionClass, expiration) + expiration.Month.ToUpper();
						if (this.SelectedOptionTCodesDict.ContainsKey(key) && this.SelectedOptionTCodesDict[key].StrikePrices.Count > 0 && (this.SelectedOptionTCodesDict[key].IsBoxChecked || this.SelectedOptionTCodesDict[key].IsParityChecked))
						{
							if (!this.StrategyTemplatesDict.ContainsKey(key))
							{
								OAStrategyTemplate oaStrategyTemplate = new OAStrategyTemplate
								{
									TemplateName = key,
									ClassName = optionClass.ClassName,
									MarketType = optionClass.MarketType,
									TradeSections = optionClass.TradeSections
								};
								// A new template is registered in this setting and in the option
								// class, and gets the container before UpdateTemplate is called
								// below.
								this.StrategyTemplatesDict.Add(key, oaStrategyTemplate);
								this.StrategyTemplatesDict[key].SetContainer(base.Container);
								if (!optionClass.StrategyTemplatesDict.ContainsKey(key))
								{
									optionClass.StrategyTemplatesDict.Add(key, oaStrategyTemplate);
								}
							}
							// Collects the expiration's option codes whose exercise price is
							// selected, each code once. Several codes sharing one strike are all
							// kept.
							List<OAOptionTCode> list = new List<OAOptionTCode>();
							foreach (OAOptionTCode optionTCode in expiration.OptionTCodes)
							{
								if (this.SelectedOptionTCodesDict[key].StrikePrices.Contains(optionTCode.ExercisePrice) && !list.Contains(optionTCode))
								{
									list.Add(optionTCode);
								}
							}
							this.StrategyTemplatesDict[key].UpdateTemplate(list);
							this.StrategyTemplatesDict[key].OpenThreshold = this.SelectedOptionTCodesDict[key].OpenThreshold;
							this.StrategyTemplatesDict[key].CloseThreshold = this.SelectedOptionTCodesDict[key].CloseThreshold;
							this.StrategyTemplatesDict[key].RevOpenThreshold = this.SelectedOptionTCodesDict[key].RevOpenThreshold;
							this.StrategyTemplatesDict[key].RevCloseThreshold = this.SelectedOptionTCodesDict[key].RevCloseThreshold;
							this.StrategyTemplatesDict[key].BoxSpreadStrategy.IsChecked = this.SelectedOptionTCodesDict[key].IsBoxChecked;
							this.StrategyTemplatesDict[key].PutCallParityStrategy.IsChecked = this.SelectedOptionTCodesDict[key].IsParityChecked;
							this.StrategyTemplatesDict[key].IsAutoStop = this.SelectedOptionTCodesDict[key].IsAutoStop;
							this.StrategyTemplatesDict[key].StopMinutes = this.SelectedOptionTCodesDict[key].StopMinutes;
							// Each template gets the larger of the month value and the default: a
							// stored 3 with default 5 gives 5, a stored 8 gives 8. A month never
							// set (0) therefore falls back to the default.
							this.StrategyTemplatesDict[key].MinEntrustTime = ((this.SelectedOptionTCodesDict[key].MinEntrustTime > this.DefaultMinEntrustTime) ? this.SelectedOptionTCodesDict[key].MinEntrustTime : this.DefaultMinEntrustTime);
							this.StrategyTemplatesDict[key].MinReEntrustTime = ((this.SelectedOptionTCodesDict[key].MinReEntrustTime > this.DefaultMinReEntrustTime) ? this.SelectedOptionTCodesDict[key].MinReEntrustTime : this.DefaultMinReEntrustTime);
							this.StrategyTemplatesDict[key].MaxExposureAmount = ((this.SelectedOptionTCodesDict[key].MaxExposureAmount > this.DefaultMaxExposureAmount) ? this.SelectedOptionTCodesDict[key].MaxExposureAmount : this.DefaultMaxExposureAmount);
						}
						else
						{
							if (this.StrategyTemplatesDict.ContainsKey(key))
							{
								this.StrategyTemplatesDict[key].EndTemplate();
								this.StrategyTemplatesDict.Remove(key);
								if (optionClass.StrategyTemplatesDict.ContainsKey(key))
								{
									optionClass.StrategyTemplatesDict.Remove(key);
								}
							}
						}
					}
				}
			}
		}

		
        /// <summary>
        /// Returns the upper-case class name when the month text does not already contain it,
        /// case-insensitively, and an empty string otherwise. Null arguments also give an empty
        /// string. Adding the upper-case month to this prefix forms every key in both dictionaries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetClassPrefix(OAOptionClass e, OAOptionExpiration o)
		{
			string result;
			if (e == null || o == null)
			{
				result = "";
			}
			else
			{
				string prefix = "";
				if (!o.Month.ToUpper().Contains(e.ClassName.ToUpper()))
				{
					prefix = e.ClassName.ToUpper();
				}
				result = prefix;
			}
			return result;
		}

		
        /// <summary>
        /// Merges a strategy request into the month's selection without creating a template;
        /// UpdateTemplates creates it later. A new month, or one with no strikes yet, takes exactly
        /// the requested strategy. A month that already has strikes keeps what it had and gains the
        /// requested one: a box-only month asked for parity ends with both. The strikes are then
        /// added, each once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddStrategyTemplate(string markeyType, OAOptionClass optionClass, OAOptionExpiration expiration, List<OAOptionTCode> optionTCodes, bool isParity)
		{
			string key = this.GetClassPrefix(optionClass, expiration) + expiration.Month.ToUpper();
			if (!this.SelectedOptionTCodesDict.ContainsKey(key))
			{
				this.SelectedOptionTCodesDict.Add(key, new MonthSelection
				{
					Key = key,
					MarketType = markeyType,
					IsParityChecked = isParity,
					IsBoxChecked = !isParity
				});
			}
			else if (this.SelectedOptionTCodesDict[key].StrikePrices.Count < 1)
			{
				this.SelectedOptionTCodesDict[key].IsParityChecked = isParity;
				this.SelectedOptionTCodesDict[key].IsBoxChecked = !isParity;
			}
			else
			{
				this.SelectedOptionTCodesDict[key].IsParityChecked = (this.SelectedOptionTCodesDict[key].IsParityChecked ? true : isParity);
				this.SelectedOptionTCodesDict[key].IsBoxChecked = (this.SelectedOptionTCodesDict[key].IsBoxChecked ? true : (!isParity));
			}
			MonthSelection monthSelection = this.SelectedOptionTCodesDict[key];
			foreach (OAOptionTCode optionTCode in optionTCodes)
			{
				if (!monthSelection.StrikePrices.Contains(optionTCode.ExercisePrice))
				{
					monthSelection.StrikePrices.Add(optionTCode.ExercisePrice);
				}
			}
		}

		/// <summary>
		/// Order matters here. The base call sets the container that every later step casts.
		/// InitOptionClasses runs synchronously on the UI dispatcher because it changes bound
		/// collections, so when it returns SelectMonth can see the expiration it chose.
		/// InitStrategyMonitor runs last.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetContainer(IContainer container)
		{
			base.SetContainer(container);
			if (((OptionArbitrage)base.Container).OptionCodes != null)
			{
				this.MarketType = iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(1464);
				this.preMarketType = this.MarketType;
				this.FutuVis = Visibility.Collapsed;
			}
			Application.Current.Dispatcher.Invoke(new Action(InitOptionClasses), new object[0]);
			this.SelectMonth();
			this.InitStrategyMonitor();
		}

		/// <summary>
		/// Market selection has to come first, because it sets the CurOptionClass whose expirations
		/// SelectOptionClass then lists.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitOptionClasses()
		{
			this.SelectMarketType();
			this.SelectOptionClass();
		}

		
        /// <summary>
        /// Stores the edited thresholds, rebuilds the templates, then switches off each checked
        /// template whose CheckThreshold fails and shows one warning if any did. It returns true in
        /// every case, so a failing threshold turns off that template without blocking the dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Validate()
		{
			this.SetThreshold();
			this.UpdateTemplates();
			bool thresholdFailed = false;
			foreach (OAStrategyTemplate current in this.StrategyTemplatesDict.Values)
			{
				if (current.IsChecked)
				{
					if (!current.CheckThreshold())
					{
						thresholdFailed = true;
						current.IsChecked = false;
					}
				}
			}
			if (thresholdFailed)
			{
				OptionArbitrage oa = this.Container as OptionArbitrage;
				oa.MessageBox.Show(iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(2162), iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(2098), MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}
			return true;
		}

		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Save()
		{
			// The save folder is taken from the stock option account; without one it is the
			// common folder that the screen also loads from.
			string accountID = ((QCControl)base.Container).GetAccount(OptionGroupAccountType.StockOption)?.AccountID;
			// Months with a null or empty strike list are dropped before saving. ToList takes a
			// snapshot so that removing from the dictionary is allowed during the loop.
			foreach (string current in (from c in this.SelectedOptionTCodesDict
			where c.Value.StrikePrices == null || c.Value.StrikePrices.Count < 1
			select c into p
			select p.Key).ToList<string>())
			{
				this.SelectedOptionTCodesDict.Remove(current);
			}
			// The class name is cleared and then refilled from CurOptionClass, so a null class
			// saves an empty name and SelectMarketType falls back to the first class.
			this.CurOptionClassName = "";
			if (this.CurOptionClass != null)
			{
				this.CurOptionClassName = this.CurOptionClass.ClassName;
			}
			string dir = Path.Combine(((QCControl)base.Container).GetRootPath(accountID), iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(558));
			JsonHelper.Save<OAStrategySetting>(this, dir);
			((QCControl)base.Container).LogRegion.AddLog(iM5HaLOl8cVJjamr6H.kvpP6fBLEXckwTOqQl.nfy0nlCrqh(2198), (HSLogLevel)2);
		}

		
        /// <summary>
        /// Builds an edit copy. The templates dictionary, class list, market list, current class
        /// and expiration are the same objects, so changes to templates reach the original. The
        /// expiration and strike collections are new lists holding the same items, and each
        /// MonthSelection is copied through its own Clone. SelectMonth then makes CurMonth point
        /// into the copied dictionary rather than the original.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Clone()
		{
			OAStrategySetting oAStrategySetting = new OAStrategySetting
			{
				Container = this.Container,
				MarketTypeList = this.MarketTypeList,
				MarketType = this.MarketType,
				OptionClasss = this.OptionClasss,
				CurOptionClass = this.CurOptionClass,
				CurOptionClassName = this.CurOptionClassName,
				OptionExpirations = new ObservableCollection<OAOptionExpiration>(this.OptionExpirations.ToList<OAOptionExpiration>()),
				SelectedExpiration = this.SelectedExpiration,
				OptionTCodes = new ObservableCollection<StrikePriceParam>(this.OptionTCodes),
				StockVis = this.StockVis,
				FutuVis = this.FutuVis,
				StrategyTemplatesDict = this.StrategyTemplatesDict,
				OpenThreshold = this.OpenThreshold,
				CloseThreshold = this.CloseThreshold,
				RevOpenThreshold = this.RevOpenThreshold,
				RevCloseThreshold = this.RevCloseThreshold,
				IsBoxChecked = this.IsBoxChecked,
				IsParityChecked = this.IsParityChecked,
				MinEntrustTime = this.MinEntrustTime,
				MinReEntrustTime = this.MinReEntrustTime,
				MaxExposureAmount = this.MaxExposureAmount,
				IsAutoStop = this.IsAutoStop,
				StopMinutes = this.StopMinutes
			};
			oAStrategySetting.SelectedOptionTCodesDict = new Dictionary<string, MonthSelection>();
			foreach (KeyValuePair<string, MonthSelection> current in this.SelectedOptionTCodesDict)
			{
				oAStrategySetting.SelectedOptionTCodesDict.Add(current.Key, current.Value.Clone() as MonthSelection);
			}
			oAStrategySetting.SelectMonth();
			return oAStrategySetting;
		}
		
	}
}
