/*
 * Builds a time-triggered conditional order with optional stop-loss and take-profit prices, and
 * hands it to the trade command service. The object holds the trigger time, stop mode, stop prices
 * and enable flags, and raises PropertyChanged from every setter so the TimeConditionConfig
 * control it creates stays in sync. SetHQ must supply a quote snapshot before Entrust, because
 * Entrust fails without one. SetHQ, SetDirection and any change of SLType reseed the stop prices
 * through setprice. Entrust validates the request, may show a confirmation dialog, packs the
 * condition and order details into two protobuf byte blobs on a TradeCmdParam, and submits it as a
 * server or client order.
 */
using Google.Protobuf;
using HSUCF.WPF.Controls;
using Prironor.Api.Ufx;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.AlgoOrder.Official.Grid
{
	public class TimeConditionGrid : IAlgoOrder, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public string Group
		{
			get { return "高级策略"; }
		}

		public string Name
		{
			get {
				return ResourceUtility.LoadString("MsgText_AlarmSell");
			}
		}

		/// <summary>
		/// Each read creates a new TimeConditionConfig bound to this same instance, so every config
		/// control shares this object's state.
		/// </summary>
		public UserControl Config
		{
			get {
				return new TimeConditionConfig(this);
			}
		}

		/// <summary>
		/// Because this is always true, the confirmation text in Entrust always ends with a
		/// placement-way line.
		/// </summary>
		public bool IsSupportServer
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Every property setter calls this with its own property name; with no subscribers,
		/// nothing is raised.
		/// </summary>
		public void RaisePropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Returns false if T is not a ReqEntrustField, no snapshot is set, the amount check fails,
		/// CheckParameters fails, the dialog is cancelled, CreateTradeCmd returns nonzero, or any
		/// exception is thrown. It returns true only after a successful submit.
		/// </summary>
		public bool Entrust<T>(T reqEntrust, UserBase user = null, bool isServerCmd = false)
		{
			ReqEntrustField reqEntrustField = reqEntrust as ReqEntrustField;
			if (reqEntrustField == null)
			{
				return false;
			}
			try
			{
				if (this.hqSnapshot == null)
				{
					string prompt = reqEntrustField.EntrustCode + "未选中代码";
					NLogger.LogBusiError(prompt, "");
					return false;
				}
				// The amount must be a whole multiple of the snapshot's minimum lot: with a
				// minimum of 5, an amount of 12 leaves 12 % 5 = 2 and is rejected, while 15
				// passes. A minimum of zero or less is rejected before the modulo runs, so it
				// never divides by zero.
				int minLimitedAmount = this.hqSnapshot.MinLimitedAmount;
                if (minLimitedAmount <= 0)
                {
					string prompt = "该代码未设置最小委托量(ufxMonitor.exe->行情参数)";
					NLogger.LogBusiError(prompt, "");
					return false;
                }
                else if (reqEntrustField.EntrustAmount % minLimitedAmount != 0)
                {
					string prompt = "委托量必须为" + minLimitedAmount.ToString() + "的整数倍";
					NLogger.LogBusiError(prompt, "");
					return false;
				}
				else if (!this.CheckParameters(reqEntrustField))
				{
					return false;
				}
				else
				{
					string str = "";
					// The confirmation text is built only when this config flag is on; otherwise
					// str stays empty and the log line below records no order details.
					bool isCombNewOrderPrompt = ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt;
					if (isCombNewOrderPrompt)
					{
						BusiType busiType = PublicDataService.GetInstance().GetCodeType(reqEntrustField.EntrustCode, reqEntrustField.ExchangeType);
						string bsc = EntrustConverter.GetBs(reqEntrustField.EntrustBs);
						string hgc = EntrustConverter.GetHedge(reqEntrustField.Hedge);
						str = str + ResourceUtility.LoadString("MsgText_UnitName") + " : " + reqEntrustField.FundAccount + "\n";
						str = str + ResourceUtility.LoadString("MsgText_CodeText") + " : " + reqEntrustField.EntrustCode + "\n" + ResourceUtility.LoadString("MsgText_Direction") + " : " + bsc + "\n";
						bool isFenXianWt = reqEntrustField.Pt == PriceType.MarketPrice;
						if (isFenXianWt)
						{
							str = str + ResourceUtility.LoadString("MsgText_Price") + " : " + ResourceUtility.LoadString("MsgText_Entrust_MarketPrice") + "\n";
						}
						else
						{
							str = str + ResourceUtility.LoadString("MsgText_Price") + " : " + reqEntrustField.EntrustPrice.ToString() + "\n";
						}
						if (busiType != BusiType.OTC)
						{
							string strOC = ResourceUtility.LoadString("MsgText_TabTitle_OC") + " : ";
							string strSL = ResourceUtility.LoadString("MsgText_Entrust_Lot") + " : ";
                            // Offset 'A' shows the localized automatic text with no trailing
                            // space; any other offset uses the EntrustConverter.GetKp text
                            // followed by a space.
                            if (reqEntrustField.EntrustKp == 'A')
                            {
								strOC += ResourceUtility.LoadString("自动");
								strSL += reqEntrustField.EntrustAmount.ToString();
							}
                            else
                            {
								strOC = strOC + EntrustConverter.GetKp(reqEntrustField.EntrustKp)?.ToString() + " ";
								strSL = strSL + reqEntrustField.EntrustAmount.ToString() + " ";
							}
							str = str + strOC + "\n" + strSL + "\n";
						}
						else
						{
							str = str + ResourceUtility.LoadString("MsgText_Entrust_Lot") + " : " + reqEntrustField.EntrustAmount.ToString() + "\n";
						}
						str = str + ResourceUtility.LoadString("MsgText_Hedge") + " : " + hgc + "\n";
						str = str + ResourceUtility.LoadString("MsgText_timeCondition1") + " : ";
						str = str + ResourceUtility.LoadString("MsgText_timeCondition2") + " : " + this.TriggerTime.ToString("G") + "\n";
						str = str + ResourceUtility.LoadString("MsgText_timeCondition3") + " : ";
						str = str + EnumConverter.GetDescriByEnumValue(this.timetype) + "\n";
						// This relies on the enum order: every SLType above None counts as a stop
						// mode, and the lower/upper pair is then printed as loss / profit.
						if (this.SLType > StopLossType.None)
						{
							str = str + ResourceUtility.LoadString("MsgText_SellStop") + " : ";
							str = str + EnumConverter.GetDescriByEnumValue(this.SLType) + "\n";
							str = str + ResourceUtility.LoadString("MsgText_LoserPrice") + " : " + this.LLossPrice.ToString() + " / " + this.LProfitPrice.ToString() + "\n";
						}
						bool isSupportServer = this.IsSupportServer;
						if (isSupportServer)
						{
							if (isServerCmd)
							{
								str = str + ResourceUtility.LoadString("MsgText_PlaceWay") + " : " + ResourceUtility.LoadString("MsgText_ServerSide");
							}
							else
							{
								str = str + ResourceUtility.LoadString("MsgText_PlaceWay") + " : " + ResourceUtility.LoadString("MsgText_ClientSide");
							}
						}
						MTOrderConfirmDialog dlg = new MTOrderConfirmDialog(
							"[" + this.Name + "]" + Application.Current.FindResource("MsgText_Scheme").ToString(),
							str + "\n", "");
						// Closing or cancelling the dialog aborts the order before any command is
						// built.
						if (!dlg.ShowModal())
						{
							return false;
						}
						// When the user clears the dialog's promptAgain option, the flag is
						// switched off and the system settings are saved, so later orders skip
						// this dialog.
						bool promptAgain = !dlg.promptAgain;
						if (promptAgain)
						{
							ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
							ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
						}
					}
					// Newlines and spaces are stripped so the whole summary fits on one log line.
					NLogger.LogBusiBasic("服务端下单" + this.Name + "批文：" + str.Replace("\n", " ").Replace(" ", ""), "");

					// UserID stays null; the strategy, execution and trigger identifiers are fixed
					// strings, and the rest of the fields are copied from the request and the
					// snapshot.
					TradeCmdParam param = new TradeCmdParam();
					param.UserID = null;
					param.StrategyKey = "创建条件单";
					param.ExecuteID = "用户下单";
					param.EntrustCode = reqEntrustField.EntrustCode;
					param.ExchangeType = reqEntrustField.ExchangeType;
					param.ProductID = this.hqSnapshot.HqTypeCode;
					param.EntrustPrice = reqEntrustField.EntrustPrice;
					param.EntrustBs = reqEntrustField.EntrustBs;
					param.EntrustKp = reqEntrustField.EntrustKp;
					param.HedgeType = reqEntrustField.Hedge;
					param.EntrustAmount = reqEntrustField.EntrustAmount;
					param.CombiNo = reqEntrustField.CombiNo;
					param.ProdAccount = reqEntrustField.ProdAccount;
					param.TraderId = reqEntrustField.TraderId;
					param.TriggerID = "TimeCondition";
					param.AccountID = reqEntrustField.FundAccount;
					param.Password = reqEntrustField.Password;
					param.OperatorID = reqEntrustField.OperatorNo;
					// The condition record is packed below into TriggerExtraParam. ContingentType
					// comes from ConvertExpress("等于"), which yields "1".
					CommContidionModel item = new CommContidionModel();
					item.ContingentConditionType = ByteString.CopyFromUtf8("2");
					item.ContingentPriceType = ByteString.CopyFromUtf8("1");
					item.ContingentType = ByteString.CopyFromUtf8(this.ConvertExpress("等于"));
					item.ContingentPrice = 0.0;
					item.ContingentTimes = 1;
					// The price-type code depends on whether this is a market order and, if so, on
					// whether EntrustBs is '1'.
					bool isMarketOrder = reqEntrustField.Pt == PriceType.MarketPrice;
					if (isMarketOrder)
					{
						if (reqEntrustField.EntrustBs == '1')
						{
							item.FutuEntrustPriceType = ByteString.CopyFromUtf8("4");
						}
						else
						{
							item.FutuEntrustPriceType = ByteString.CopyFromUtf8("5");
						}
					}
					else
					{
						item.FutuEntrustPriceType = ByteString.CopyFromUtf8("1");
					}
					item.PirceFloatTicks = 0.0;
					item.ActiveDate = 29991212;
					// Only the time of day is sent. For example, 09:30:05 formats as "093005" and
					// parses to 93005; the date part of TriggerTime is dropped.
					item.ContingentTime = int.Parse(this.TriggerTime.ToString("HHmmss"));
					item.StopLossPrice = this.LLossPrice;
					item.StopProfitPrice = this.LProfitPrice;
					string lossBaseType;
					// LastPrice maps to "1" and OrderPrice to "3"; any other value falls back to
					// "1".
					switch (this.BaseType)
					{
						case BasePriceStopType.LastPrice:
							lossBaseType = "1";
							break;
                        case BasePriceStopType.OrderPrice:
							lossBaseType = "3";
							break;
						default:
							lossBaseType = "1";
							break;
					}
					item.LossBaseType = ByteString.CopyFromUtf8(lossBaseType);
					item.LossPriceFloat = this.LBasePrice;
					item.LossPriceType = ByteString.CopyFromUtf8("1");
					item.LossTimes = 1;
					item.ProfitPriceType = ByteString.CopyFromUtf8("1");
					item.ProfitTimes = 1;
					item.ClosePriceType = ByteString.CopyFromUtf8("5");
					item.PriceFloatTicks = 0.0;
					string stopEntrustFlag = "1";
					// For example, in Both mode with both sides enabled and both prices above zero
					// the flag is "3". If only profit is usable it is "2"; if only loss is usable
					// it is "5"; if neither is usable it stays "1". StopLoss follows the same
					// pattern with "4", "2" and "6". StopSurplus always gives "7", whatever the
					// enable flags are.
					switch (this.SLType)
					{
						case StopLossType.None:
							stopEntrustFlag = "1";
							break;
						case StopLossType.Both:
							if (this.EnableProfit && this.EnableLoss && this.LProfitPrice > 0.0 && this.LLossPrice > 0.0)
							{
								stopEntrustFlag = "3";
							}
							else
							{
								bool isProfitPriceAvailable = this.EnableProfit && this.LProfitPrice > 0.0;
								if (isProfitPriceAvailable)
								{
									stopEntrustFlag = "2";
								}
								else
								{
									bool isLossPriceAvailable = this.EnableLoss && this.LLossPrice > 0.0;
									if (isLossPriceAvailable)
									{
										stopEntrustFlag = "5";
									}
								}
							}
							break;
						case StopLossType.StopLoss:
							if (this.EnableProfit && this.EnableLoss && this.LProfitPrice > 0.0 && this.LLossPrice > 0.0)
							{
								stopEntrustFlag = "4";
							}
							else
								{
								bool isProfitPriceAvailable = this.EnableProfit && this.LProfitPrice > 0.0;
								if (isProfitPriceAvailable)
								{
									stopEntrustFlag = "2";
								}
								else
								{
									bool isLossPriceAvailable = this.EnableLoss && this.LLossPrice > 0.0;
									if (isLossPriceAvailable)
									{
										stopEntrustFlag = "6";
									}
								}
							}
							break;
						case StopLossType.StopSurplus:
							stopEntrustFlag = "7";
							break;
						default:
							stopEntrustFlag = "1";
							break;
					}
					item.StopEntrustFlag = ByteString.CopyFromUtf8(stopEntrustFlag);
					// CalculateSize sizes the buffer exactly before WriteTo fills it, and the same
					// length is stored alongside the bytes.
					int extraLen2 = item.CalculateSize();
					byte[] extraParam2 = new byte[extraLen2];
					item.WriteTo(new Google.Protobuf.CodedOutputStream(extraParam2));
					param.TriggerExtraParamLen = extraLen2;
					param.TriggerExtraParam = extraParam2;
					// The order blob holds exactly one UfxOrder and one InsApiOrder. The InsApi
					// entry carries the real order fields, while the Ufx entry is mostly empty
					// strings and -1 apart from price, amount and hedge.
					OrderModel param2 = new OrderModel();
					UfxOrderModel ufx = new UfxOrderModel();
					InsApiOrderModel insapi = new InsApiOrderModel();
					insapi.AccountID = ByteString.CopyFromUtf8(reqEntrustField.OperatorNo);
					insapi.Direction = ByteString.CopyFromUtf8(reqEntrustField.EntrustBs.ToString());
					insapi.ExchangeID = ByteString.CopyFromUtf8(reqEntrustField.ExchangeType);
					insapi.HedgeType = ByteString.CopyFromUtf8(reqEntrustField.Hedge.ToString());
					insapi.InstrumentID = ByteString.CopyFromUtf8(reqEntrustField.EntrustCode);
					insapi.MinVolume = 0;
					insapi.OffsetFlag = ByteString.CopyFromUtf8(reqEntrustField.EntrustKp.ToString());
					insapi.OrderCommand = 0;
					insapi.OrderPrice = reqEntrustField.EntrustPrice;
					insapi.OrderVolume = reqEntrustField.EntrustAmount;
					// The InsApi password is the result of Util.Decrypt on the request password,
					// while param.Password above keeps the request value as given.
					insapi.PassWord = ByteString.CopyFromUtf8(Util.Decrypt(reqEntrustField.Password));
					insapi.SpringPrice = 0.0;
					insapi.SwapOrderFlag = ByteString.CopyFromUtf8("");
					insapi.TolerAbiliby = 0.0;
					insapi.PriceIndex = 0.0;
					insapi.IsEnablePriceIndex = false;
					insapi.TimeIndex = 3;
					insapi.IsEnableTimeIndex = true;
					insapi.TrackPriceType = ByteString.CopyFromUtf8("3");
					ufx.FutuEntrustPrice = reqEntrustField.EntrustPrice;
					ufx.EntrustAmount = reqEntrustField.EntrustAmount;
					ufx.ArbitCode = ByteString.CopyFromUtf8("");
					ufx.BranchNo = -1;
					ufx.ClientId = ByteString.CopyFromUtf8("");
					ufx.EntrustBs = ByteString.CopyFromUtf8("");
					ufx.EntrustOccasion = ByteString.CopyFromUtf8("");
					ufx.EntrustProp = ByteString.CopyFromUtf8("");
					ufx.FexMinVolume = -1;
					ufx.FundAccount = ByteString.CopyFromUtf8("");
					ufx.FutuCode = ByteString.CopyFromUtf8("");
					ufx.FutuExchType = ByteString.CopyFromUtf8("");
					ufx.FuturesAccount = ByteString.CopyFromUtf8("");
					ufx.FuturesDirection = ByteString.CopyFromUtf8("");
					ufx.HedgeType = ByteString.CopyFromUtf8(reqEntrustField.Hedge.ToString());
					ufx.OpBranchNo = ByteString.CopyFromUtf8("");
					ufx.OpEntrustWay = ByteString.CopyFromUtf8("");
					ufx.OpStation = ByteString.CopyFromUtf8("");
					ufx.Password = ByteString.CopyFromUtf8("");
					ufx.SpringPrice = -1.0;
					ufx.TimeCondition = ByteString.CopyFromUtf8("");
					ufx.ValidDate = -1;
					ufx.VolumeCondition = ByteString.CopyFromUtf8("");
					ufx.WeaveType = ByteString.CopyFromUtf8("");
					ufx.SecondCode = ByteString.CopyFromUtf8("");
					param2.UfxOrder.Add(ufx);
					param2.InsApiOrder.Add(insapi);
					// extraLen2 is reused here for the size of the order model, so the two
					// ExtraParamLen values come from different messages.
					extraLen2 = param2.CalculateSize();
					byte[] extraParam3 = new byte[extraLen2];
					param2.WriteTo(new Google.Protobuf.CodedOutputStream(extraParam3));
					param.ExtraParamLen = extraLen2;
					param.ExtraParam = extraParam3;
					int ret = 0;
					// The server flag only chooses the frame type; both paths send the same param
					// under the current operator number.
					bool isServerCmd2 = isServerCmd;
					if (isServerCmd2)
					{
						ret = Prironor.Business.Cmd.Services.CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.ServerOrder, ClientService.GetInstance().CurOperatorNo, param, true, 0);
					}
					else
					{
						ret = Prironor.Business.Cmd.Services.CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.NormalOrder, ClientService.GetInstance().CurOperatorNo, param, true, 0);
					}
					// Any nonzero return code is logged with its value and the order counts as
					// failed.
					if (ret != 0)
					{
						NLogger.LogBusiError("创建条件委托到核新条件单系统错误:" + ret.ToString(), "");
						return false;
					}
				}
			}
			catch (Exception e)
			{
				// Exceptions from the dialog, the config save, serialization or the command
				// service all end here: only the message is logged and false is returned.
				NLogger.LogBusiError(e.Message, "");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Gives a short summary for the order list. StopSurplus with LastPrice and LBasePrice 0.2
		/// gives the last-price label followed by "/0.2". With both sides enabled it gives
		/// "loss/profit", with one side only that price, and with no side enabled in a stop mode it
		/// gives an empty string. With no stop mode it gives the trigger time in "G" format.
		/// </summary>
		public string Brief
		{
			get
			{
				string result = "";
                if (this.SLType > StopLossType.None)
                {
					if (this.SLType == StopLossType.StopSurplus)
					{
						if (this.BaseType == BasePriceStopType.LastPrice)
                        {
							result = string.Join("/", new object[] {
							ResourceUtility.LoadString("MsgText_LastPrice"),
						});
						}
                        else
                        {
							result = string.Join("/", new object[] {
							ResourceUtility.LoadString("MsgText_OrderPrice"),
						});
						}

						result = string.Join("/", new object[] {
							result,
							this.LBasePrice
						});
					}
                    else if (this.EnableLoss && this.EnableProfit)
					{
						result = result + this.LLossPrice.ToString() + "/" + this.LProfitPrice.ToString();
					}
					else
					{
						bool enableLoss = this.EnableLoss;
						if (enableLoss)
						{
							result += this.LLossPrice.ToString();
						}
						else
						{
							bool enableProfit = this.EnableProfit;
							if (enableProfit)
							{
								result += this.LProfitPrice.ToString();
							}
						}
					}
				}
				else
				{
					result += this.TriggerTime.ToString("G");
				}
				return result;
			}
		}

		/// <summary>
		/// The checks run in order and the first failure is logged and returns false. The trigger
		/// time must not be in the past. Stop modes other than StopSurplus need at least one side
		/// enabled, and each enabled side needs a nonzero price. Every stop mode requires EntrustKp
		/// '1'. Price-side checks run only in Both mode.
		/// </summary>
		public bool CheckParameters(ReqEntrustField req)
		{
			if (this.TriggerTime < DateTime.Now)
			{
				string str = ResourceUtility.LoadString("MsgText_TimeConditionError");
				NLogger.LogBusiError(str, "");
				return false;
			}
			else
			{
				if (this.SLType > StopLossType.None && this.SLType != StopLossType.StopSurplus && !this.EnableProfit && !this.EnableLoss)
				{
					string prompt = "止损条件必须至少启用上限和下限中的一个：";
					NLogger.LogBusiError(prompt, "");
					return false;
				}
				else
				{
					if (this.SLType > StopLossType.None && this.SLType != StopLossType.StopSurplus)
					{
						if (this.EnableProfit && this.LProfitPrice == 0.0)
						{
							string prompt = "启用合理卖出价，合理卖出价不能设置为0";
							NLogger.LogBusiError(prompt, "");
							return false;
						}
						if (this.EnableLoss && this.LLossPrice == 0.0)
						{
							string prompt = "启用止损卖出价，止损卖出价不能设置为0";
							NLogger.LogBusiError(prompt, "");
							return false;
						}
					}
					if (this.SLType > StopLossType.None && req.EntrustKp != '1')
					{
						string prompt = "非止盈方式下单，只能为开仓类型委托";
						NLogger.LogBusiError(prompt, "");
						return false;
					}
					// For a buy ('1') at 100, profit 101 and loss 99 pass, but profit 100 or loss
					// 100 fail. For a sell the sides are reversed: profit must be below the
					// entrust price and loss above it.
					if (this.SLType == StopLossType.Both)
					{
						if (this.EnableProfit && this.LProfitPrice > 0.0)
						{
							if (req.EntrustBs == '1')
							{
								if (this.LProfitPrice <= req.EntrustPrice)
								{
									string prompt = "启用合理买入价，合理卖出价必须大于当前的委托价";
									NLogger.LogBusiError(prompt, "");
									return false;
								}
							}
							else
							{
								if (this.LProfitPrice >= req.EntrustPrice)
								{
									string prompt = "启用合理卖出价，合理卖出价必须小于当前的委托价";
									NLogger.LogBusiError(prompt, "");
									return false;
								}
							}
						}
                        if (this.EnableLoss && this.LLossPrice >= 0.0)
                        {
							bool isBuyDirectionHandler = req.EntrustBs == '1';
							if (isBuyDirectionHandler)
							{
								if (this.LLossPrice >= req.EntrustPrice)
								{
									string prompt = "启用止损买入价，止损买入价必须小于当前的委托价";
									NLogger.LogBusiError(prompt, "");
									return false;
								}
							}
							else
							{
								if (this.LLossPrice <= req.EntrustPrice)
								{
									string prompt = "启用止损卖出价，止损卖出价必须大于当前的委托价";
									NLogger.LogBusiError(prompt, "");
									return false;
								}
							}
						}
					}
					return true;
				}
			}
		}

		/// <summary>
		/// Maps a comparison word to its code: "等于" gives "1", "大于" gives "3", "小于" gives "2" and
		/// "大于等于" gives "5". Any other input is returned unchanged.
		/// </summary>
		public string ConvertExpress(string ex)
		{
			string str = ex;
            if (ex == "等于")
            {
				str = "1";
            }
            else
            {
                if (ex == "大于")
                {
					str = "3";
                }
                else
                {
					if(ex == "小于")
                    {
						str = "2";
                    }
					if(ex == "大于等于")
                    {
						str = "5";
                    }
				}
            }
			return str;
		}

		public string Link
		{
			get
			{
				return null;
			}
		}

		public int Order
		{
			get
			{
				return 3;
			}
		}

		/// <summary>
		/// The direction defaults to '1' and Initdata runs with no snapshot, so the setprice calls
		/// it triggers do nothing yet.
		/// </summary>
		public TimeConditionGrid()
		{
			this.direction = '1';
			this.Initdata();
		}

		/// <summary>
		/// The trigger time is set to the current moment, which CheckParameters will see as past by
		/// the time Entrust runs, so it must be moved later before an order can pass.
		/// </summary>
		public void Reset()
		{
			this.Initdata();
			this.TriggerTime = DateTime.Now;
		}

		/// <summary>
		/// Clears the prices and flags, takes the tick from the snapshot or uses 1.0, and sets the
		/// mode to None and the time type to Today. If SLType actually changes, its setter calls
		/// setprice, which repeats the clearing. BaseType, LBasePrice, TriggerTime and direction
		/// are left as they were.
		/// </summary>
		public void Initdata()
		{
			this.LLossPrice = 0.0;
			if (this.hqSnapshot != null)
			{
				this.StepPrice = this.hqSnapshot.PriceStep;
			}
			else
			{
				this.StepPrice = 1.0;
			}
			this.LProfitPrice = 0.0;
			this.EnableLoss = false;
			this.EnableProfit = false;
			this.EnableBase = false;
			this.SLType = StopLossType.None;
			this.timetype = TimeType.Today;
		}

		/// <summary>
		/// A null snapshot is ignored. Otherwise the tick always updates, and a zero tick becomes
		/// 1.0 through the StepPrice setter. The first snapshot is only stored. Each later one
		/// replaces it and calls setprice, so every new quote resets the stop prices to the
		/// defaults for the current mode.
		/// </summary>
		public void SetHQ(RspQryHQSnapshot hq)
		{
			if (hq != null)
			{
				if (hq != null)
				{
					this.StepPrice = hq.PriceStep;
				}
				if (this.hqSnapshot != null && hq != null)
				{
					this.hqSnapshot = hq;
					this.setprice();
				}
				else
				{
					this.hqSnapshot = hq;
				}
			}
		}

		/// <summary>
		/// Does nothing without a snapshot. Otherwise it zeroes both prices, then applies the mode:
		/// None clears all enable flags, StopSurplus sets the base offset to one tick, and StopLoss
		/// sets both prices to the last price.
		/// </summary>
		public void setprice()
		{
			if (this.hqSnapshot != null)
			{
				this.LLossPrice = 0.0;
				this.LProfitPrice = 0.0;
				if (this.SLType == StopLossType.None)
				{
					this.EnableLoss = false;
					this.EnableProfit = false;
					this.EnableBase = false;
				}
                else
                {
					if (this.SLType == StopLossType.StopSurplus)
					{
						this.LBasePrice = this.StepPrice;
					}
					else
					{
						if (this.SLType == StopLossType.Both)
						{
							// Both mode seeds each side three ticks from the last price, on the side
							// the stored direction requires, e.g. tick 0.2 gives last price ± 0.6.
							double offset = this.StepPrice * 3.0;
							bool isBuy = this.direction == '1';
							this.LLossPrice = isBuy ? this.hqSnapshot.LastPx - offset : this.hqSnapshot.LastPx + offset;
							this.LProfitPrice = isBuy ? this.hqSnapshot.LastPx + offset : this.hqSnapshot.LastPx - offset;
						}
						else
						{
							this.LLossPrice = this.hqSnapshot.LastPx;
							this.LProfitPrice = this.hqSnapshot.LastPx;
						}
					}
				}
			}
		}

		/// <summary>
		/// The stored side is read by setprice for the Both mode defaults; this call resets
		/// prices to the mode defaults.
		/// </summary>
		public void SetDirection(char entrustBs)
		{
			this.direction = entrustBs;
			this.setprice();
		}

		/// <summary>
		/// Unlike SLType and BaseType, this setter raises PropertyChanged even when the value is
		/// unchanged.
		/// </summary>
		public TimeType timetype
		{
			get
			{
				return this.timeType;
			}
			set
			{
				this.timeType = value;
				this.RaisePropertyChanged("timetype");
			}
		}

		public StopLossType SLType
		{
			get
			{
				return this.slType;
			}
			set
			{
				// Assigning the current mode again does nothing, so the stop prices are reset only
				// on a real change of mode.
				if (this.slType != value)
				{
					this.slType = value;
					this.RaisePropertyChanged("SLType");
					this.setprice();
				}
			}
		}

		public BasePriceStopType BaseType
		{
			get
			{
				return this.baseType;
			}
			set
			{
				if (this.baseType != value)
				{
					this.baseType = value;
					this.RaisePropertyChanged("BaseType");
				}
			}
		}

		public double LProfitPrice
		{
			get
			{
				return this.profitPrice;
			}
			set
			{
				this.profitPrice = value;
				this.RaisePropertyChanged("LProfitPrice");
			}
		}

		public double LLossPrice
		{
			get
			{
				return this.lossPrice;
			}
			set
			{
				this.lossPrice = value;
				this.RaisePropertyChanged("LLossPrice");
			}
		}

		public double StepPrice
		{
			get
			{
				return this.stepPrice;
			}
			set
			{
				// A zero tick is stored as 1.0 so tick-based defaults stay nonzero. For example,
				// PriceStep 0 gives a Both-mode offset of 3.0.
				if (value == 0.0)
				{
					this.stepPrice = 1.0;
				}
				else
				{
					this.stepPrice = value;
				}
				this.RaisePropertyChanged("StepPrice");
			}
		}

		public bool EnableLoss
		{
			get
			{
				return this.enableLoss;
			}
			set
			{
				this.enableLoss = value;
				this.RaisePropertyChanged("EnableLoss");
			}
		}

		public bool EnableProfit
		{
			get
			{
				return this.enableProfit;
			}
			set
			{
				this.enableProfit = value;
				this.RaisePropertyChanged("EnableProfit");
			}
		}

		public bool EnableBase
		{
			get
			{
				return this.enableBase;
			}
			set
			{
				this.enableBase = value;
				this.RaisePropertyChanged("EnableBase");
			}
		}

		public double LBasePrice
		{
			get
			{
				return this.basePrice;
			}
			set
			{
				this.basePrice = value;
				this.RaisePropertyChanged("LBasePrice");
			}
		}

		public DateTime TriggerTime
		{
			get
			{
				return this.triggerTime;
			}
			set
			{
				this.triggerTime = value;
				this.RaisePropertyChanged("TriggerTime");
			}
		}

		/// <summary>
		/// Set only through SetHQ. Entrust refuses to place an order while it is null, and setprice
		/// does nothing while it is null.
		/// </summary>
		private RspQryHQSnapshot hqSnapshot;
		/// <summary>
		/// setprice treats '1' as a buy when choosing which side of the last price each stop goes
		/// on; only the constructor and SetDirection assign it.
		/// </summary>
		private char direction;
		private TimeType timeType;
		private StopLossType slType;
		private BasePriceStopType baseType;
		private double profitPrice;
		private double lossPrice;
		private double stepPrice;
		private bool enableLoss;
		private bool enableProfit;
		private bool enableBase;
		private double basePrice;
		private DateTime triggerTime;
	}
}
