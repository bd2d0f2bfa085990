/*
 * Translates the calculation engine's callbacks into the program's own data models and hands them
 * on. Each callback builds a fresh model, copies the bridge field into it member by member, and
 * passes it to the single TradeCalcService instance through the matching Set...Notify method. The
 * listener keeps no state between calls, so callbacks do not depend on one another and may arrive
 * in any order. Most members are copied as they are. A few are derived: frozen position volumes,
 * order numbers parsed from text, a fixed open restriction, and a pre-freeze failure recast as an
 * order response.
 */
using Prironor.DataModel.TradeCalc;
using Prironor.Business.Calc.Services;
using CCalcMgrBridge;
using TradeCalcNotifications;
using TradeCalcAdapters;

namespace TradeCalcNotifications {
  /// <summary>
  /// Implements the engine's CSTradeCalcSpi contract, so the engine side chooses which method runs
  /// and when. A new callback needs the same pattern: build a model, map the fields, then notify
  /// the service.
  /// </summary>
  class TradeCalcSpiListener : CSTradeCalcSpi {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnRtnDepthMarketData(CSCalDepthMarketDataField field) {
      // A new CalcDepthMarketData is built on each tick, so the service never receives an object
      // that a later tick will overwrite.
      CalcDepthMarketData model = new CalcDepthMarketData();

      model.TradingDay = field.TradingDay;// 交易日
      model.InstrumentID = field.InstrumentID;// 合约代码
      model.ExchangeID = field.ExchangeID;// 交易所代码
      model.LastPrice = field.LastPrice;// 最新价
      model.PreSettlementPrice = field.PreSettlementPrice;// 上次结算价
      model.PreClosePrice = field.PreClosePrice;// 昨收盘
      model.PreOpenInterest = field.PreOpenInterest;// 昨持仓量
      model.OpenPrice = field.OpenPrice;// 今开盘
      model.HighestPrice = field.HighestPrice;// 最高价
      model.LowestPrice = field.LowestPrice;// 最低价
      model.Volume = field.Volume;// 数量
      model.Turnover = field.Turnover;// 成交金额
      model.OpenInterest = field.OpenInterest;// 持仓量
      model.ClosePrice = field.ClosePrice;// 今收盘
      model.SettlementPrice = field.SettlementPrice;// 本次结算价
      model.UpperLimitPrice = field.UpperLimitPrice;// 涨停板价
      model.LowerLimitPrice = field.LowerLimitPrice;// 跌停板价
      model.PreDelta = field.PreDelta; // 昨虚实度
      model.CurrDelta = field.CurrDelta; // 今虚实度
      model.UpdateTime = field.UpdateTime; // 最后修改时间
      model.BidPrice1 = field.BidPrice1;// 申买价一
      model.BidVolume1 = field.BidVolume1; // 申买量一
      model.AskPrice1 = field.AskPrice1;// 申卖价一
      model.AskVolume1 = field.AskVolume1; // 申卖量一
      model.BidPrice2 = field.BidPrice2;// 申买价二
      model.BidVolume2 = field.BidVolume2; // 申买量二
      model.AskPrice2 = field.AskPrice2;// 申卖价二
      model.AskVolume2 = field.AskVolume2; // 申卖量二
      model.BidPrice3 = field.BidPrice3;// 申买价三
      model.BidVolume3 = field.BidVolume3; // 申买量三
      model.AskPrice3 = field.AskPrice3;// 申卖价三
      model.AskVolume3 = field.AskVolume3; // 申卖量三
      model.BidPrice4 = field.BidPrice4;// 申买价四
      model.BidVolume4 = field.BidVolume4; // 申买量四
      model.AskPrice4 = field.AskPrice4;// 申卖价四
      model.AskVolume4 = field.AskVolume4; // 申卖量四
      model.BidPrice5 = field.BidPrice5;// 申买价五
      model.BidVolume5 = field.BidVolume5; // 申买量五
      model.AskPrice5 = field.AskPrice5;// 申卖价五
      model.AskVolume5 = field.AskVolume5; // 申卖量五

      model.AveragePrice = field.AveragePrice;// 当日均价
      // InstrumentTradeStatus is cast to char because the model stores the status as a character
      // code, whatever numeric type the bridge field uses.
      model.InstrumentTradeStatus = (char)field.InstrumentTradeStatus;// 合约交易状态
      // OpenRestriction is not read from the field at all. Every snapshot carries the null
      // character here, so consumers cannot tell restricted instruments from unrestricted ones by
      // this member.
      model.OpenRestriction = '\0';// 合约允许的开仓
      // The product, minimum order volumes, contract multiple and price tick arrive on every
      // market data tick. This lets the service learn instrument properties from quotes as well as
      // from separate instrument pushes.
      model.ProductID = field.ProductID;
      model.MinMarketOrderVolume = field.MinMarketOrderVolume;
      model.MinLimitOrderVolume = field.MinLimitOrderVolume;
      model.VolumeMultiple = field.VolumeMultiple;
      model.PriceTick = field.PriceTick;
      // The listener's work for a tick ends here. The model is handed over and no reference to it
      // is kept.
      TradeCalcService.GetInstance().SetRtnCalcDepthMarketDataNotify(model);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnRtnTradingAccount(CSCalcTradingAccountField field) {
      CalcTradingAccount model = new CalcTradingAccount();

      model.BrokerID = field.BrokerID;
      model.BranchNo = field.BranchNo;
      model.OperatorNo = field.OperatorNo;
      model.FundAccount = field.FundAccount;
      model.YdBalance = field.YdBalance;
      model.YdPositionMargin = field.YdPositionMargin;
      model.YdFundEquity = field.YdFundEquity;
      model.YdWarrantMortgage = field.YdWarrantMortgage;
      model.FundEquity = field.FundEquity;
      model.OptionsMarketValue = field.OptionsMarketValue;
      model.Equity = field.Equity;
      model.AvailableBalance = field.AvailableBalance;
      model.WithdrawBalance = field.WithdrawBalance;
      model.Margin = field.Margin;
      model.FrozenMargin = field.FrozenMargin;
      model.ExerciseFrozenMargin = field.ExerciseFrozenMargin;
      model.RiskDegree = field.RiskDegree;
      model.Premium = field.Premium;
      model.FrozenPremium = field.FrozenPremium;
      model.Commission = field.Commission;
      model.FrozenCommission = field.FrozenCommission;
      model.CloseProfit = field.CloseProfit;
      model.PositionProfit = field.PositionProfit;
      model.CloseProfitByDate = field.CloseProfitByDate;
      model.PositionProfitByDate = field.PositionProfitByDate;
      model.Deposit = field.Deposit;
      model.Withdraw = field.Withdraw;
      model.FundMortgage = field.FundMortgage;
      model.WarrantMortgage = field.WarrantMortgage;
      model.FrozenBalance = field.FrozenBalance;
      model.UnFrozenBalance = field.UnFrozenBalance;
      // CurrencyID is converted with ToString because the model holds the currency as a string.
      // The text produced is whatever the field's type gives from ToString.
      model.CurrencyID = field.CurrencyID.ToString();
      model.HedgeRiskDegree = field.HedgeRiskDegree;
      model.ShAvailableBuyQuota = field.ShAvailableBuyQuota;
      model.SzAvailableBuyQuota = field.SzAvailableBuyQuota;
      model.ShUsedBuyQuota = field.ShUsedBuyQuota;
      model.SzUsedBuyQuota = field.SzUsedBuyQuota;
      TradeCalcService.GetInstance().SetOnRtnCalcTradingAccountNotify(model);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnRtnInvestorPosition(CSCalcInvestorPositionField field) {
      CalcInvestorPosition model = new CalcInvestorPosition();
      model.BrokerID = field.BrokerID;
      model.BranchNo = field.BranchNo;
      model.FundAccount = field.FundAccount;
      model.OperatorNo = field.OperatorNo;
      model.ExchangeID = field.ExchangeID;
      model.InstrumentID = field.InstrumentID;
      model.Direction = field.Direction;
      model.HedgeType = field.HedgeType;
      // The bridge's ...PositionVolume names become YdPosition, Position and TodayPosition in the
      // model. Search by both names when tracing a position figure.
      model.YdPosition = field.YdPositionVolume;
      model.Position = field.PositionVolume;
      model.TodayPosition = field.TodayPositionVolume;
      model.AvailablePositionVolume = field.AvailablePositionVolume;
      model.TodayAvailablePositionVolume = field.TodayAvailablePositionVolume;
      // What is not free (frozen, combined) is the frozen volume the position cache takes out.
      model.PositionFrozen = field.PositionVolume - field.AvailablePositionVolume;
      // Today's frozen volume is derived the same way as the total. For example,
      // TodayPositionVolume 10 with TodayAvailablePositionVolume 7 gives TodayPositionFrozen 3. If
      // available exceeds the total, the result is negative.
      model.TodayPositionFrozen = field.TodayPositionVolume - field.TodayAvailablePositionVolume;
      model.ExerciseFrozenVolume = field.ExerciseFrozenVolume;
      model.OpenCost = field.OpenCost;
      model.PositionCost = field.PositionCost;

      TradeCalcService.GetInstance().SetOnRtnCalcInvestorPositionNotify(model);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnRtnOrderPreFrozenError(CSCalcOrderFrozenField field) {
      // A pre-freeze failure is reported as an order response rather than as an order model. It is
      // keyed back to the caller through RequestID, OrderRef and SessionID.
      Prironor.DataModel.Rsponse.RspEntrust model = new Prironor.DataModel.Rsponse.RspEntrust();
      model.RequestID = field.RequestID;
      // ErrorNo is always -1 and ErrorInfo always comes from the same default entry, index 0.
      // Whatever reason the engine had for rejecting the freeze is not carried into the response.
      model.ErrorNo = -1;
      model.ErrorInfo = TradeErrors.CalcStrings.GetDefaultChars(0);
      model.BrokerId = field.BrokerID;
      model.OperatorNo = field.OperatorNo;
      model.FundAccount = field.FundAccount;
      // Field names change to the response's vocabulary here: exchange becomes ExchangeType,
      // instrument becomes EntrustCode, direction becomes EntrustBs, offset becomes EntrustKp, and
      // volume becomes EntrustAmount.
      model.ExchangeType = field.ExchangeID;
      model.EntrustCode = field.InstrumentID;
      model.EntrustBs = field.Direction;
      model.EntrustKp = field.OffsetFlag;
      model.HedgeType = field.HedgeType;
      model.EntrustAmount = field.OrderVolume;
      model.EntrustReference = field.OrderRef;
      model.SessionNo = field.SessionID;
      TradeCalcService.GetInstance().SetOnRtnOrderPreFrozenErrorNotify(model);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnRtnOrder(CSCalcOrderField field) {
      CalcOrder model = new CalcOrder();
      model.BrokerID = field.BrokerID;
      model.BranchNo = field.BranchNo;
      model.OperatorNo = field.OperatorNo;
      model.FundAccount = field.FundAccount;
      // BrokerOrderID is text while EntrustNo is an int field, which out requires. The TryParse
      // result is ignored, so a null, non-numeric or overflowing id leaves EntrustNo at 0. For
      // example, "12345" gives 12345, but "A12" gives 0, the same as a genuine "0".
      int.TryParse(field.BrokerOrderID, out model.EntrustNo);
      model.ExchangeID = field.ExchangeID;
      model.InstrumentID = field.InstrumentID;
      model.Direction = field.Direction;
      model.OffsetFlag = field.OffsetFlag;
      model.HedgeType = field.HedgeType;
      model.OrderVolume = field.OrderVolume;
      model.TotalTradeVolume = field.TotalTradeVolume;
      model.TradePrice = field.TradePrice;
      model.CancelVolume = field.CancelVolume;
      model.OrderPrice = field.OrderPrice;
      model.OrderStatus = field.OrderStatus;
      model.ForceCloseReason = field.ForceCloseReason;
      model.TradingDay = field.TradingDay;
      model.InsertDate = field.InsertDate;
      model.InsertTime = field.InsertTime;
      // Orders take ConfirmId from the field's ConfirmId, while OnRtnTrade fills ConfirmId from
      // OrderSysID. Matching trades to orders by this member assumes the engine puts the same
      // value in both.
      model.ConfirmId = field.ConfirmId;
      model.SessionID = field.SessionID;
      model.OrderRef = field.OrderRef;
      model.ErrorMsg = field.ErrorMsg;
      model.OrderCommand = field.OrderCommand;
      // MinVolume, SpringPrice and SwapOrderFlag are passed through unchanged. Any checks on them
      // are left to the service side.
      model.MinVolume = field.MinVolume; // 最小成交量
      model.SpringPrice = field.SpringPrice;
      model.SwapOrderFlag = field.SwapOrderFlag;
      TradeCalcService.GetInstance().SetOnRtnOrderNotify(model);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnRtnTrade(CSCalcTradeField field) {
      CalcTrade model = new CalcTrade();

      model.BrokerID = field.BrokerID;
      model.BranchNo = field.BranchNo;
      model.OperatorNo = field.OperatorNo;
      model.FundAccount = field.FundAccount;
      // Same parsing as for orders: an unparsable BrokerOrderID gives EntrustNo 0. Trades for such
      // orders all share that number and cannot be told apart by it.
      int.TryParse(field.BrokerOrderID, out model.EntrustNo);
      model.TradeID = field.TradeID;
      model.ExchangeID = field.ExchangeID;
      model.InstrumentID = field.InstrumentID;
      model.Direction = field.Direction;
      model.OffsetFlag = field.OffsetFlag;
      model.HedgeType = field.HedgeType;
      model.TradePrice = field.TradePrice;
      model.TradeVolume = field.TradeVolume;
      model.OrderVolume = field.OrderVolume;
      model.OrderPrice = field.OrderPrice;
      // Each trade report carries both its own TradeVolume and the order's running
      // TotalTradeVolume and OrderStatus. The service can therefore update the order from the
      // trade alone.
      model.TotalTradeVolume = field.TotalTradeVolume;
      model.OrderStatus = field.OrderStatus;
      model.TradingDay = field.TradingDay;
      model.TradeDate = field.TradeDate;
      model.TradeTime = field.TradeTime;
      model.Commission = field.Commission;
      // The trade's OrderSysID is stored under ConfirmId, the member the order model fills from
      // its own ConfirmId.
      model.ConfirmId = field.OrderSysID;
      model.OrderRef = field.OrderRef;
      model.SessionID = field.SessionID;
      TradeCalcService.GetInstance().SetOnRtnTradeNotify(model);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnRtnTradingAccountRisk(CSCalcTradingAccountRiskField field) {
      CalcTradingAccountRisk model = new CalcTradingAccountRisk();
      // Risk notices are copied without filtering. RiskFlag, TradingRiskType and RiskContent keep
      // whatever values the engine sends, and interpreting them is left to the service.
      model.BrokerID = field.BrokerID;
      model.BranchNo = field.BranchNo;
      model.OperatorNo = field.OperatorNo;
      model.FundAccount = field.FundAccount;
      model.ExchangeID = field.ExchangeID;
      model.ProductID = field.ProductID;
      model.InstrumentID = field.InstrumentID;
      model.TradingRiskID = field.TradingRiskID;
      model.RiskFlag = field.RiskFlag;
      model.TradingRiskType = field.TradingRiskType;
      model.RiskContent = field.RiskContent;

      TradeCalcService.GetInstance().SetOnRtnTradingAccountRiskNotify(model);
    }
  }
}
