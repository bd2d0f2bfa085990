/*
 * Keeps local copies of stock and futures entrust reports pushed by the trading server, and
 * adjusts cached holdings from the difference between successive reports of the same entrust.
 * BindWithAPI stores the IDataApi and subscribes the two handlers. Each handler looks up the
 * previous report by entrust key and computes a filled-amount delta and a hanging-amount delta. It
 * passes both to the matching UpdateHold method and then raises its own public callback.
 * UnbindWithAPI needs _dataApi set, either by BindWithAPI or DataApi. It unsubscribes the handlers
 * and cancels the polling token.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SELLAFEN
{
	/// <summary>
	/// 交易核心v2<br/>
	/// 处理交易服务器推送的证券、期货委托回报，并据此维护持仓信息<br/>
	/// Security dealings , futures transactions and the view of the holding information
	/// </summary>
	internal class TraderCoreV2
	{
		/// <summary>
		/// Raised after holdings are updated, with the raw response; the futures callback below
		/// works the same way.
		/// </summary>
		public Action<TraderCoreV2, StockEntrustQueryResponse> SecuEntrustReturn;
		public Action<TraderCoreV2, FutureEntrustQueryResponse> FutuEntrustReturn;
		/// <summary>
		/// 证券持仓
		/// </summary>
		private ConcurrentDictionary<String, StockHoldInfoQueryResponse> HoldInfos = new ConcurrentDictionary<String, StockHoldInfoQueryResponse>();
		/// <summary>
		/// 股票委托
		/// </summary>
		private ConcurrentDictionary<string, StockEntrustQueryResponse> EntrustInfos = new ConcurrentDictionary<string, StockEntrustQueryResponse>();
		/// <summary>
		/// Searched linearly by contract code and side; one contract can have a long (Buy) entry
		/// and a short (Sell) entry.
		/// </summary>
		private ConcurrentBag<FutureHoldInfoQueryResponse> FutHoldInfos = new ConcurrentBag<FutureHoldInfoQueryResponse>();
		private ConcurrentDictionary<String, FutureEntrustQueryResponse> FutEntrustInfos = new ConcurrentDictionary<String, FutureEntrustQueryResponse>();
		private CancellationTokenSource cancelPolling = new CancellationTokenSource();
		/// <summary>
		/// 绑定交易服务器交易核心（共享）
		/// </summary>
		public void BindWithAPI(IDataApi c)
		{
			_dataApi = c;
			c.SecuEntrustReturn += new SecuEntrustReturnEventHandler(context_SecuEntrustReturn);
			c.FutuEntrustReturn += new FutuEntrustReturnEventHandler(context_FutuEntrustReturn);
		}
		/// <summary>
		/// 从交易服务器交易核心解绑（共享）
		/// </summary>
		public void UnbindWithAPI()
		{
			// A fresh delegate removes the earlier subscription because delegate equality compares
			// target and method.
			_dataApi.SecuEntrustReturn -= new SecuEntrustReturnEventHandler(context_SecuEntrustReturn);
			_dataApi.FutuEntrustReturn -= new FutuEntrustReturnEventHandler(context_FutuEntrustReturn);
			cancelPolling.Cancel();
		}
		private IDataApi _dataApi;
		/// <summary>
		/// 交易服务器通讯实体（共享）
		/// </summary>
		public IDataApi DataApi
		{
			get { return _dataApi; }
			set { _dataApi = value; }
		}


		private int _quotaLoginID;
		/// <summary>
		/// 直连行情接收客户端的session编号
		/// </summary>
		public int QuotaLoginID
		{
			get { return _quotaLoginID; }
			set { _quotaLoginID = value; }
		}
		/// <summary>
		/// 获取指定的证券持仓信息
		/// </summary>
		public StockHoldInfoQueryResponse GetSecuHoldInfo(String stockCode)
		{
			StockHoldInfoQueryResponse ret = new StockHoldInfoQueryResponse();
			// A missing code gives null, not an empty holding.
			if (this.HoldInfos.TryGetValue(stockCode, out ret) == false)
				return null;
			return ret;
		}
		/// <summary>
		/// 获取指定的期货持仓信息
		/// </summary>
		public List<FutureHoldInfoQueryResponse> GetFutHoldInfo(String code)
		{
			// Returns every entry for the contract, long and short, or an empty list.
			return FutHoldInfos.Where(e => e.ContractCode == code).ToList();
		}

		/// <summary>
		/// 证券委托回报，更新委托与持仓信息
		/// </summary>
		public void context_SecuEntrustReturn(StockEntrustQueryResponse response)
		{
			int amountChange = 0;
			int enableAmountChange = 0;
			StockEntrustQueryResponse entrust;
			var key = response.GetEntrustKey();
			var type = OptionGroupChangeType.Add;
			// On a first report the dictionary keeps the response object itself. The clone only
			// supplies the deltas, which are the full filled and hanging amounts. For example, a
			// first report filled 300 gives amountChange 300.
			if (!this.EntrustInfos.TryGetValue(key, out entrust))
			{
				entrust = response.Clone();
				this.EntrustInfos.TryAdd(key, response);
				amountChange = entrust.BusinessAmount;
				enableAmountChange = entrust.GetHangAmount();
			}
			else
			{
				// Deltas are against the stored report. For example, stored filled 100 and new
				// filled 300 give amountChange 200. The copied fields make the next report diff
				// against this one.
				amountChange = response.BusinessAmount - entrust.BusinessAmount;
				enableAmountChange = response.GetHangAmount() - entrust.GetHangAmount();
				entrust.EntrustStatus = response.EntrustStatus;
				entrust.BusinessAmount = response.BusinessAmount;
				entrust.BusinessPrice = response.BusinessPrice;
				entrust.BusinessBalance = response.BusinessBalance;
				entrust.CancelInfo = response.CancelInfo;
				entrust.EntrustNo = response.EntrustNo;
				type = OptionGroupChangeType.Modify;
			}
			UpdateHoldForSecuEntrust(response, amountChange, enableAmountChange, type);
			if (this.SecuEntrustReturn != null)
			{
				this.SecuEntrustReturn(this, response);
			}
			
		}

		void UpdateHoldForSecuEntrust(StockEntrustQueryResponse response, int amountChange, int enableAmountChange, OptionGroupChangeType type)
		{
			// Reports whose fill did not grow and whose hanging amount is unchanged leave holdings
			// alone.
			if (amountChange > 0 || enableAmountChange != 0)
			{
				StockHoldInfoQueryResponse holdInfo;
				if (this.HoldInfos.TryGetValue(response.StockCode, out holdInfo))
				{
					if (response.EntrustBS == EntrustBS.Buy)
					{
						// Buys raise only CurrentAmount; EnableAmount is left as is.
						holdInfo.CurrentAmount += amountChange;
					}
					else
					{
						holdInfo.CurrentAmount -= amountChange;
						// The enable adjustment and the clamps run only when this sell report adds
						// no fill, i.e. only its hanging amount moved. For example, hang 0→200
						// lowers EnableAmount by 200, then it is clamped to 0..CurrentAmount.
						if (amountChange == 0)
						{
							holdInfo.EnableAmount -= enableAmountChange;
							if (holdInfo.EnableAmount > holdInfo.CurrentAmount)
								holdInfo.EnableAmount = holdInfo.CurrentAmount;
							if (holdInfo.EnableAmount < 0)
								holdInfo.EnableAmount = 0;
							if (holdInfo.CurrentAmount < 0)
								holdInfo.CurrentAmount = 0;
						}
					}
				}
				else
				{
					// A holding is created only by a filled buy, with EnableAmount 0; a sell for
					// an unknown stock is ignored.
					if (response.BusinessAmount > 0 && response.EntrustBS == EntrustBS.Buy)
					{
						holdInfo = new StockHoldInfoQueryResponse();
						holdInfo.StockCode = response.StockCode;
						holdInfo.HoldAmount = response.BusinessAmount;
						holdInfo.CurrentAmount = response.BusinessAmount;
						holdInfo.AvBuyPrice = response.BusinessPrice;
						holdInfo.CostBalance = response.BusinessBalance;
						holdInfo.CostPrice = response.BusinessPrice;
						holdInfo.EnableAmount = 0;
						this.HoldInfos.TryAdd(response.StockCode, holdInfo);
					}
				}
			}
		}

		/// <summary>
		/// 修改持仓信息
		/// </summary>
		void UpdateHoldForFutuEntrust(FutureEntrustQueryResponse response, int amountChange, int enableAmountChange, OptionGroupChangeType type)
		{
			if (amountChange > 0 || enableAmountChange != 0)
			{
				// Opening buys and Close/CloseToday sells match the Buy (long) entry; every other
				// combination matches the Sell (short) entry. For example, a sell with Close
				// reduces the long position.
				FutureHoldInfoQueryResponse holdInfo = FutHoldInfos.FirstOrDefault(p => p.ContractCode == response.ContractCode && p.EntrustBS == (response.EntrustBS == EntrustBS.Buy && response.FuturesDirection == FuturesDirection.EnOpen || response .EntrustBS == EntrustBS.Sell && (response.FuturesDirection == FuturesDirection.Close || response.FuturesDirection == FuturesDirection.CloseToday) ? EntrustBS.Buy : EntrustBS.Sell));
				if (holdInfo != null)
				{
					if (response.FuturesDirection == FuturesDirection.EnOpen)
					{
						// Opening adds the fill to total, today's and both enable counts.
						holdInfo.HoldAmount += amountChange;
						holdInfo.TodayHoldAmount += amountChange;
						holdInfo.EnableAmount += amountChange;
						holdInfo.TodayEnableAmount += amountChange;

					}
					else
					{
						holdInfo.HoldAmount -= amountChange;
						// On the Shanghai Futures Exchange, Close reduces the old position and any
						// other closing direction reduces today's.
						if (response.ExchangeType == ("上海期货交易所"))
						{
							if (response.FuturesDirection == FuturesDirection.Close)
							{
								holdInfo.OldHoldAmount -= amountChange;
							}
							else
							{
								holdInfo.TodayHoldAmount -= amountChange;
							}
						}
						else
						{
							// On other exchanges a close uses the old position first. For example,
							// Old 3 and close 5 give Old 0 and Today −2, which the clamps below
							// raise to 0.
							if (holdInfo.OldHoldAmount >= amountChange)
							{
								holdInfo.OldHoldAmount -= amountChange;
							}
							else
							{
								int t = amountChange - holdInfo.OldHoldAmount;
								holdInfo.TodayHoldAmount -= t;
								holdInfo.OldHoldAmount = 0;
							}
						}
						// As for stocks, enable counts move only when this report adds no fill.
						if (amountChange == 0)
						{
							holdInfo.EnableAmount -= enableAmountChange;
							if (response.ExchangeType == ("上海期货交易所"))
							{
								if (response.FuturesDirection == FuturesDirection.Close)
								{
									holdInfo.OldEnableAmount -= enableAmountChange;
								}
								else
								{
									holdInfo.TodayEnableAmount -= enableAmountChange;
								}
							}
							else
							{
								// A growing hang freezes the old enable first. For example,
								// OldEnable 2 and delta 5 lower TodayEnable by 3 and set OldEnable
								// to 0.
								if (enableAmountChange > 0)
								{
									if (holdInfo.OldEnableAmount >= enableAmountChange)
									{
										holdInfo.OldEnableAmount -= enableAmountChange;
									}
									else
									{
										holdInfo.TodayEnableAmount -= enableAmountChange - holdInfo.OldEnableAmount;
										holdInfo.OldEnableAmount = 0;
									}
								}
								else
								{
									// A shrinking hang returns quantity to today's enable up to
									// its free room, and the rest goes to old. For example,
									// TodayHold 10, TodayEnable 7 and delta −5 leave room 3, so
									// OldEnable rises by 2 and TodayEnable becomes 10.
									if (holdInfo.TodayHoldAmount - holdInfo.TodayEnableAmount >= Math.Abs(enableAmountChange))
									{
										holdInfo.TodayEnableAmount -= enableAmountChange;
									}
									else
									{
										holdInfo.OldEnableAmount += Math.Abs(enableAmountChange) - (holdInfo.TodayHoldAmount - holdInfo.TodayEnableAmount);
										holdInfo.TodayEnableAmount = holdInfo.TodayHoldAmount;
									}
								}

							}
						}
						//修复在其它客户端复核委托时导致的持仓不准问题
						if (holdInfo.EnableAmount < 0)
							holdInfo.EnableAmount = 0;
						if (holdInfo.HoldAmount < 0)
							holdInfo.HoldAmount = 0;
						if (holdInfo.TodayEnableAmount < 0)
							holdInfo.TodayEnableAmount = 0;
						if (holdInfo.TodayHoldAmount < 0)
							holdInfo.TodayHoldAmount = 0;
						if (holdInfo.OldEnableAmount < 0)
							holdInfo.OldEnableAmount = 0;
						if (holdInfo.OldHoldAmount < 0)
							holdInfo.OldHoldAmount = 0;
						// After negatives are zeroed, each enable count is capped at its matching
						// hold count; these clamps run only on the closing branch.
						if (holdInfo.EnableAmount > holdInfo.HoldAmount)
							holdInfo.EnableAmount = holdInfo.HoldAmount;
						if (holdInfo.TodayEnableAmount > holdInfo.TodayHoldAmount)
							holdInfo.TodayEnableAmount = holdInfo.TodayHoldAmount;
						if (holdInfo.OldEnableAmount > holdInfo.OldHoldAmount)
							holdInfo.OldEnableAmount = holdInfo.OldHoldAmount;
					}

				}
				else
				{
					// A holding is created only by a filled open, on the side of the order's own
					// EntrustBS; a close for an unknown position is ignored.
					if (response.BusinessAmount > 0 && response.FuturesDirection == FuturesDirection.EnOpen)
					{
						holdInfo = new FutureHoldInfoQueryResponse();
						holdInfo.ContractCode = response.ContractCode;
						holdInfo.EntrustBS = response.EntrustBS == EntrustBS.Buy ? EntrustBS.Buy : EntrustBS.Sell;
						holdInfo.HoldAmount = response.BusinessAmount;
						holdInfo.EnableAmount = response.BusinessAmount;
						holdInfo.TodayHoldAmount = response.BusinessAmount;
						holdInfo.TodayEnableAmount = response.BusinessAmount;
						holdInfo.OpenPrice = response.BusinessPrice;
						holdInfo.Margin = 0;
						holdInfo.HoldProfit = 0;
						FutHoldInfos.Add(holdInfo);
					}
				}
			}
		}

		public void context_FutuEntrustReturn(FutureEntrustQueryResponse response)
		{
			int amountChange = 0;
			int enableAmountChange = 0;
			OptionGroupChangeType type = OptionGroupChangeType.Add;
			FutureEntrustQueryResponse entrust;
			var key = response.GetEntrustKey();
			// TryGetValue leaves entrust null on a miss, so the null test below detects a first
			// report.
			FutEntrustInfos.TryGetValue(key, out entrust);
			if (entrust == null)
			{
				entrust = response.Clone();
				FutEntrustInfos.TryAdd(key, response);
				amountChange = entrust.BusinessAmount;
				enableAmountChange = entrust.GetHangAmount();
			}
			else
			{
				amountChange = response.BusinessAmount - entrust.BusinessAmount;
				enableAmountChange = response.GetHangAmount() - entrust.GetHangAmount();
				entrust.EntrustStatus = response.EntrustStatus;
				entrust.BusinessAmount = response.BusinessAmount;
				entrust.BusinessPrice = response.BusinessPrice;
				entrust.BusinessBalance = response.BusinessBalance;
				entrust.CancleInfo = response.CancleInfo;
				entrust.EntrustNo = response.EntrustNo;
				type = OptionGroupChangeType.Modify;
			}
			// The type argument is passed along but does not change how holdings are updated.
			UpdateHoldForFutuEntrust(response, amountChange, enableAmountChange, type);
			if (this.FutuEntrustReturn != null)
			{
				this.FutuEntrustReturn(this, response);
			}

			
		}
	}
}
