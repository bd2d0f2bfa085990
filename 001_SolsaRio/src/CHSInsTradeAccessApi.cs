/*
 * Defines classes that only hold data about condition orders, stop-loss orders, risk-settlement
 * positions, product status and market-depth requests. Each class keeps private fields behind
 * public get/set properties, with no validation, conversion or other logic. Classes named with Req
 * hold inputs, and several of them carry AccountID and Password. The Rsp classes and the two
 * classes without a prefix repeat most of those inputs and add identifiers, status codes, dates,
 * times and error text. No class refers to another or shares state, so data moves between them
 * only when a caller copies properties across.
 */
using System;

namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Holds the values returned for an action on one condition, keyed by ConditionID. It carries
    /// the order volume and price, the trigger settings, ConditionStatus and the insert date and
    /// time. It has no exchange, instrument, direction or order-system fields, so those can't be
    /// read from an instance of this class alone. Every field here also appears in
    /// CSHSInsConditionField with the same name and type, so copying from that class into this one
    /// leaves no property unset.
    /// </summary>
    public class CSHSInsRspConditionActionField
    {
        /// <summary>
        /// Reference fields start as null and numeric fields start at 0 or 0.0. An unset value
        /// therefore can't be told apart from an explicit 0, and an unset string reads back as null
        /// rather than as an empty string.
        /// </summary>
        private String accountID;
        private int orderVolume;
        private double orderPrice;
        private String conditionID;
        /// <summary>
        /// Each sbyte field holds a single signed byte from -128 to 127. The setter stores whatever
        /// it is given, with no check against a set of allowed codes, so an out-of-range code is
        /// kept as it is.
        /// </summary>
        private sbyte contingentConditionType;
        private sbyte contingentPriceType;
        private sbyte contingentType;
        private double contingentPrice;
        private int contingentTimes;
        private sbyte orderPriceType;
        /// <summary>
        /// This is a double, so a fractional tick count such as 1.5 is stored exactly as given.
        /// Nothing here rounds it to whole ticks or multiplies it by a tick size.
        /// </summary>
        private double priceFloatTicks;
        /// <summary>
        /// Dates and times in these classes are plain ints with no format check. A value such as 0
        /// or a negative number is accepted and read back unchanged.
        /// </summary>
        private int activeDate;
        private sbyte conditionStatus;
        /// <summary>
        /// InsertDate and InsertTime are two independent ints. Nothing combines them or keeps them
        /// consistent, so a caller can set one and leave the other at 0.
        /// </summary>
        private int insertDate;
        private int insertTime;

        /// <summary>
        /// Each property is a direct pass-through to its field. A read returns exactly the last
        /// value assigned, or the field's default if nothing was assigned, and there are no side
        /// effects and no change notifications.
        /// </summary>
        public String AccountID
        {
            set { accountID = value; }
            get { return accountID; }
        }
        public int OrderVolume
        {
            set { orderVolume = value; }
            get { return orderVolume; }
        }
        public double OrderPrice
        {
            set { orderPrice = value; }
            get { return orderPrice; }
        }
        public String ConditionID
        {
            set { conditionID = value; }
            get { return conditionID; }
        }
        /// <summary>
        /// The three Contingent type codes and ContingentPrice are separate fields. Setting one
        /// doesn't clear or check the others, so an instance can hold any mix of them.
        /// </summary>
        public sbyte ContingentConditionType
        {
            set { contingentConditionType = value; }
            get { return contingentConditionType; }
        }
        public sbyte ContingentPriceType
        {
            set { contingentPriceType = value; }
            get { return contingentPriceType; }
        }
        public sbyte ContingentType
        {
            set { contingentType = value; }
            get { return contingentType; }
        }
        public double ContingentPrice
        {
            set { contingentPrice = value; }
            get { return contingentPrice; }
        }
        public int ContingentTimes
        {
            set { contingentTimes = value; }
            get { return contingentTimes; }
        }
        public sbyte OrderPriceType
        {
            set { orderPriceType = value; }
            get { return orderPriceType; }
        }
        public double PriceFloatTicks
        {
            set { priceFloatTicks = value; }
            get { return priceFloatTicks; }
        }
        public int ActiveDate
        {
            set { activeDate = value; }
            get { return activeDate; }
        }
        public sbyte ConditionStatus
        {
            set { conditionStatus = value; }
            get { return conditionStatus; }
        }
        public int InsertDate
        {
            set { insertDate = value; }
            get { return insertDate; }
        }
        public int InsertTime
        {
            set { insertTime = value; }
            get { return insertTime; }
        }

}

    /// <summary>
    /// Query input made of the caller's AccountID and Password plus a single ConditionID. All three
    /// start as null, and nothing here treats null differently from an empty string.
    /// </summary>
    public class CSHSInsReqQryConditionField
    {
        private String accountID;
        /// <summary>
        /// Password is stored as an ordinary string for the whole life of the object and can be
        /// read back through the Password property. It is never cleared by this class.
        /// </summary>
        private String password;
        private String conditionID;

        /// <summary>
        /// The setter accepts null and empty strings alike, so a missing account can only be
        /// detected by the code that reads this object.
        /// </summary>
        public String AccountID
        {
            set { accountID = value; }
            get { return accountID; }

        }
        public String Password
        {
            set { password = value; }
            get { return password; }
        }
        /// <summary>
        /// ConditionID is the only field in this query besides the two identity fields. It has the
        /// same name as the ConditionID key in CSHSInsConditionField and
        /// CSHSInsRspConditionActionField.
        /// </summary>
        public String ConditionID
        {
            set { conditionID = value; }
            get { return conditionID; }
        }
    }

    /// <summary>
    /// Full record of a single condition. It combines the order fields (exchange, instrument,
    /// volume, price, direction, offset, hedge, command, minimum volume, spring price and swap
    /// flag) with the trigger fields it shares with CSHSInsRspConditionActionField. It also adds
    /// OrderSysID, ContingentDate, ContingentTime and ErrorMsg, giving 28 fields in total.
    /// </summary>
    public class CSHSInsConditionField
    {
        private String accountID;
        /// <summary>
        /// OrderSysID is a string that exists only on the two full-record classes, this one and
        /// CSHSInsStopLossField. Neither request class nor any Rsp class has it.
        /// </summary>
        private String orderSysID;
        private String exchangeID;
        private String instrumentID;
        private int orderVolume;
        private double orderPrice;
        /// <summary>
        /// Direction, OffsetFlag and HedgeType are sbyte, while OrderCommand is an int. Moving a
        /// value between these two kinds of field needs an explicit cast, and any int outside
        /// -128..127 won't fit an sbyte.
        /// </summary>
        private sbyte direction;
        private sbyte offsetFlag;
        private sbyte hedgeType;
        /// <summary>
        /// Because OrderCommand is an int, its full 32-bit range is accepted. Unlike the sbyte
        /// codes, it isn't limited to -128..127.
        /// </summary>
        private int orderCommand;
        private int minVolume;
        private double springPrice;
        /// <summary>
        /// SwapOrderFlag is an sbyte rather than a bool. Any of its 256 values can be stored, not
        /// just two.
        /// </summary>
        private sbyte swapOrderFlag;
        private sbyte contingentConditionType;
        private sbyte contingentPriceType;
        private sbyte contingentType;
        private double contingentPrice;
        private int contingentTimes;
        private sbyte orderPriceType;
        private double priceFloatTicks;
        private int activeDate;
        /// <summary>
        /// ConditionID here is the same string key that CSHSInsReqQryConditionField and
        /// CSHSInsRspConditionActionField carry. Matching records across these classes is left to
        /// the caller.
        /// </summary>
        private String conditionID;
        private sbyte conditionStatus;
        private int insertDate;
        private int insertTime;
        /// <summary>
        /// ContingentDate and ContingentTime are a second date and time pair, separate from
        /// InsertDate and InsertTime. Both pairs default to 0 and are never compared with each
        /// other here.
        /// </summary>
        private int contingentDate;
        private int contingentTime;
        /// <summary>
        /// Nothing ties ErrorMsg to ConditionStatus. A record can carry a status together with an
        /// error text, or neither of them, and ErrorMsg stays null until something assigns it.
        /// </summary>
        private String errorMsg;

        public String AccountID
        {
            set { accountID = value; }
            get { return accountID; }
        }
        /// <summary>
        /// Like every string property here, OrderSysID keeps the reference it is given. A null
        /// stays null, and the property never trims or converts the text.
        /// </summary>
        public String OrderSysID
        {
            set { orderSysID = value; }
            get { return orderSysID; }
        }
        public String ExchangeID
        {
            set { exchangeID = value; }
            get { return exchangeID; }
        }
        public String InstrumentID
        {
            set { instrumentID = value; }
            get { return instrumentID; }
        }
        public int OrderVolume
        {
            set { orderVolume = value; }
            get { return orderVolume; }
        }
        public double OrderPrice
        {
            set { orderPrice = value; }
            get { return orderPrice; }
        }
        public sbyte Direction
        {
            set { direction = value; }
            get { return direction; }
        }
        public sbyte OffsetFlag
        {
            set { offsetFlag = value; }
            get { return offsetFlag; }
        }
        public sbyte HedgeType
        {
            set { hedgeType = value; }
            get { return hedgeType; }
        }
        /// <summary>
        /// OrderCommand appears with the same int type in the condition, stop-loss insert and
        /// stop-loss record classes. A value can therefore be copied between them without
        /// conversion.
        /// </summary>
        public int OrderCommand
        {
            set { orderCommand = value; }
            get { return orderCommand; }
        }
        public int MinVolume
        {
            set { minVolume = value; }
            get { return minVolume; }
        }
        public double SpringPrice
        {
            set { springPrice = value; }
            get { return springPrice; }
        }
        public sbyte SwapOrderFlag
        {
            set { swapOrderFlag = value; }
            get { return swapOrderFlag; }
        }
        public sbyte ContingentConditionType
        {
            set { contingentConditionType = value; }
            get { return contingentConditionType; }
        }
        public sbyte ContingentPriceType
        {
            set { contingentPriceType = value; }
            get { return contingentPriceType; }
        }
        public sbyte ContingentType
        {
            set { contingentType = value; }
            get { return contingentType; }
        }
        public double ContingentPrice
        {
            set { contingentPrice = value; }
            get { return contingentPrice; }
        }
        public int ContingentTimes
        {
            set { contingentTimes = value; }
            get { return contingentTimes; }
        }
        public sbyte OrderPriceType
        {
            set { orderPriceType = value; }
            get { return orderPriceType; }
        }
        public double PriceFloatTicks
        {
            set { priceFloatTicks = value; }
            get { return priceFloatTicks; }
        }
        public int ActiveDate
        {
            set { activeDate = value; }
            get { return activeDate; }
        }
        public String ConditionID
        {
            set { conditionID = value; }
            get { return conditionID; }
        }
        public sbyte ConditionStatus
        {
            set { conditionStatus = value; }
            get { return conditionStatus; }
        }
        public int InsertDate
        {
            set { insertDate = value; }
            get { return insertDate; }
        }
        public int InsertTime
        {
            set { insertTime = value; }
            get { return insertTime; }
        }
        public int ContingentDate
        {
            set { contingentDate = value; }
            get { return contingentDate; }
        }
        public int ContingentTime
        {
            set { contingentTime = value; }
            get { return contingentTime; }
        }
        /// <summary>
        /// ErrorMsg is the last property of the class. It is a plain string with no length limit
        /// set here.
        /// </summary>
        public String ErrorMsg
        {
            set { errorMsg = value; }
            get { return errorMsg; }
        }
    }

    /// <summary>
    /// Input for placing a stop order. It holds the same order fields as CSHSInsConditionField and
    /// adds stop-loss and stop-profit prices, a BasePrice, tick offsets, price-type codes, repeat
    /// counts and StopType. Password appears only in classes named with Req, and this is one of
    /// them.
    /// </summary>
    public class CSHSInsReqStopLossInsertField
    {
        private String accountID;
        /// <summary>
        /// Password sits next to AccountID here, in the same way as in the other Req classes that
        /// have it. The matching Rsp class, CSHSInsRspStopLossInsertField, has no Password field.
        /// </summary>
        private String password;
        private String exchangeID;
        private String instrumentID;
        private int orderVolume;
        private double orderPrice;
        private sbyte direction;
        private sbyte offsetFlag;
        private sbyte hedgeType;
        /// <summary>
        /// OrderCommand and MinVolume are ints that are stored unchecked. A MinVolume larger than
        /// OrderVolume, for example 10 against 5, is accepted as given.
        /// </summary>
        private int orderCommand;
        private int minVolume;
        private double springPrice;
        private sbyte swapOrderFlag;
        /// <summary>
        /// StopLossPrice, StopProfitPrice and BasePrice are three independent doubles, and no
        /// relation between them is checked. For example, BasePrice 100.0, StopLossPrice 95.0 and
        /// StopProfitPrice 110.0 are simply stored, and nothing is derived from them.
        /// </summary>
        private double stopLossPrice;
        private double stopProfitPrice;
        private double basePrice;
        /// <summary>
        /// LossFloatTicks is a double, while LossTimes and ProfitTimes are ints. A fractional
        /// offset can be held, but a fractional repeat count can't.
        /// </summary>
        private double lossFloatTicks;
        private sbyte lossPriceType;
        /// <summary>
        /// LossTimes and ProfitTimes default to 0 and accept negative ints. No minimum is enforced
        /// in this class.
        /// </summary>
        private int lossTimes;
        private sbyte profitPriceType;
        private int profitTimes;
        /// <summary>
        /// ClosePriceType and CloseFloatTicks form a third price-type and offset pair, next to the
        /// loss pair and the profit pair. All three pairs are set independently of each other.
        /// </summary>
        private sbyte closePriceType;
        private double closeFloatTicks;
        /// <summary>
        /// StopType is the last request field. The same sbyte code reappears in every stop-loss Rsp
        /// and record class.
        /// </summary>
        private sbyte stopType;

        public String AccountID
        {
            set { accountID = value; }
            get { return accountID; }
        }
        /// <summary>
        /// The Password getter returns the stored reference itself. A caller that reads it gets the
        /// same text that was assigned.
        /// </summary>
        public String Password
        {
            set { password = value; }
            get { return password; }
        }
        public String ExchangeID
        {
            set { exchangeID = value; }
            get { return exchangeID; }
        }
        public String InstrumentID
        {
            set { instrumentID = value; }
            get { return instrumentID; }
        }
        public int OrderVolume
        {
            set { orderVolume = value; }
            get { return orderVolume; }
        }
        public double OrderPrice
        {
            set { orderPrice = value; }
            get { return orderPrice; }
        }
        public sbyte Direction
        {
            set { direction = value; }
            get { return direction; }
        }
        public sbyte OffsetFlag
        {
            set { offsetFlag = value; }
            get { return offsetFlag; }
        }
        public sbyte HedgeType
        {
            set { hedgeType = value; }
            get { return hedgeType; }
        }
        public int OrderCommand
        {
            set { orderCommand = value; }
            get { return orderCommand; }
        }
        public int MinVolume
        {
            set { minVolume = value; }
            get { return minVolume; }
        }
        public double SpringPrice
        {
            set { springPrice = value; }
            get { return springPrice; }
        }
        public sbyte SwapOrderFlag
        {
            set { swapOrderFlag = value; }
            get { return swapOrderFlag; }
        }
        /// <summary>
        /// The stop prices have no setter logic. NaN or infinity, which a double can hold, are
        /// stored as they are.
        /// </summary>
        public double StopLossPrice
        {
            set { stopLossPrice = value; }
            get { return stopLossPrice; }
        }
        public double StopProfitPrice
        {
            set { stopProfitPrice = value; }
            get { return stopProfitPrice; }
        }
        public double BasePrice
        {
            set { basePrice = value; }
            get { return basePrice; }
        }
        public double LossFloatTicks
        {
            set { lossFloatTicks = value; }
            get { return lossFloatTicks; }
        }
        public sbyte LossPriceType
        {
            set { lossPriceType = value; }
            get { return lossPriceType; }
        }
        public int LossTimes
        {
            set { lossTimes = value; }
            get { return lossTimes; }
        }
        public sbyte ProfitPriceType
        {
            set { profitPriceType = value; }
            get { return profitPriceType; }
        }
        public int ProfitTimes
        {
            set { profitTimes = value; }
            get { return profitTimes; }
        }
        public sbyte ClosePriceType
        {
            set { closePriceType = value; }
            get { return closePriceType; }
        }
        public double CloseFloatTicks
        {
            set { closeFloatTicks = value; }
            get { return closeFloatTicks; }
        }
        public sbyte StopType
        {
            set { stopType = value; }
            get { return stopType; }
        }
    }

    /// <summary>
    /// Holds the values returned for a stop-order insert. Its fields are those of
    /// CSHSInsReqStopLossInsertField without Password, plus StopID and StopStatus. Every field
    /// shared with the request has the same name and type, so a caller can copy them across one by
    /// one.
    /// </summary>
    public class CSHSInsRspStopLossInsertField
    {
        private String accountID;
        private String exchangeID;
        private String instrumentID;
        private int orderVolume;
        private double orderPrice;
        private sbyte direction;
        private sbyte offsetFlag;
        private sbyte hedgeType;
        private int orderCommand;
        private int minVolume;
        private double springPrice;
        private sbyte swapOrderFlag;
        private double stopLossPrice;
        private double stopProfitPrice;
        private double basePrice;
        private double lossFloatTicks;
        private sbyte lossPriceType;
        private int lossTimes;
        private sbyte profitPriceType;
        private int profitTimes;
        private sbyte closePriceType;
        private double closeFloatTicks;
        private sbyte stopType;
        /// <summary>
        /// StopID is the string key that also appears on CSHSInsReqStopLossStatusActionField,
        /// CSHSInsReqStopLossActionField, CSHSInsReqQryStopLossField and CSHSInsStopLossField.
        /// </summary>
        private String stopID;
        /// <summary>
        /// StopStatus is an sbyte code of the same type as the StopStatus carried by the
        /// status-action request and response.
        /// </summary>
        private sbyte stopStatus;

        public String AccountID
        {
            set { accountID = value; }
            get { return accountID; }
        }
        public String ExchangeID
        {
            set { exchangeID = value; }
            get { return exchangeID; }
        }
        public String InstrumentID
        {
            set { instrumentID = value; }
            get { return instrumentID; }
        }
        public int OrderVolume
        {
            set { orderVolume = value; }
            get { return orderVolume; }
        }
        public double OrderPrice
        {
            set { orderPrice = value; }
            get { return orderPrice; }
        }
        public sbyte Direction
        {
            set { direction = value; }
            get { return direction; }
        }
        public sbyte OffsetFlag
        {
            set { offsetFlag = value; }
            get { return offsetFlag; }
        }
        public sbyte HedgeType
        {
            set { hedgeType = value; }
            get { return hedgeType; }
        }
        public int OrderCommand
        {
            set { orderCommand = value; }
            get { return orderCommand; }
        }
        public int MinVolume
        {
            set { minVolume = value; }
            get { return minVolume; }
        }
        public double SpringPrice
        {
            set { springPrice = value; }
            get { return springPrice; }
        }
        public sbyte SwapOrderFlag
        {
            set { swapOrderFlag = value; }
            get { return swapOrderFlag; }
        }
        public double StopLossPrice
        {
            set { stopLossPrice = value; }
            get { return stopLossPrice; }
        }
        public double StopProfitPrice
        {
            set { stopProfitPrice = value; }
            get { return stopProfitPrice; }
        }
        public double BasePrice
        {
            set { basePrice = value; }
            get { return basePrice; }
        }
        public double LossFloatTicks
        {
            set { lossFloatTicks = value; }
            get { return lossFloatTicks; }
        }
        public sbyte LossPriceType
        {
            set { lossPriceType = value; }
            get { return lossPriceType; }
        }
        public int LossTimes
        {
            set { lossTimes = value; }
            get { return lossTimes; }
        }
        public sbyte ProfitPriceType
        {
            set { profitPriceType = value; }
            get { return profitPriceType; }
        }
        public int ProfitTimes
        {
            set { profitTimes = value; }
            get { return profitTimes; }
        }
        public sbyte ClosePriceType
        {
            set { closePriceType = value; }
            get { return closePriceType; }
        }
        public double CloseFloatTicks
        {
            set { closeFloatTicks = value; }
            get { return closeFloatTicks; }
        }
        public sbyte StopType
        {
            set { stopType = value; }
            get { return stopType; }
        }
        /// <summary>
        /// StopID stays null until it is assigned. An instance built by a caller without it has no
        /// key to match against other stop-loss records.
        /// </summary>
        public String StopID
        {
            set { stopID = value; }
            get { return stopID; }
        }
        /// <summary>
        /// StopStatus defaults to 0, so an unassigned status reads the same as an explicit 0.
        /// </summary>
        public sbyte StopStatus
        {
            set { stopStatus = value; }
            get { return stopStatus; }
        }
    }

    /// <summary>
    /// Request that carries only the caller's identity, a StopID and a StopStatus value. It has
    /// none of the price, volume or instrument fields.
    /// </summary>
    public class CSHSInsReqStopLossStatusActionField
    {
        private String accountID;
        private String password;
        private String stopID;
        /// <summary>
        /// The new status is a single sbyte. Any value from -128 to 127 is stored without a check.
        /// </summary>
        private sbyte stopStatus;

        public String AccountID
        {
            set { accountID = value; }
            get { return accountID; }
        }
        public String Password
        {
            set { password = value; }
            get { return password; }

        }
        public String StopID
        {
            set { stopID = value; }
            get { return stopID; }
        }
        /// <summary>
        /// StopStatus is the only non-key value in this request.
        /// </summary>
        public sbyte StopStatus
        {
            set { stopStatus = value; }
            get { return stopStatus; }
        }
    }

    /// <summary>
    /// Response counterpart of the status-action request: the same fields without Password. All
    /// three start as null or 0 until set.
    /// </summary>
    public class CSHSInsRspStopLossStatusActionField
    {
        private String accountID;
        private String stopID;
        private sbyte stopStatus;

        public String AccountID
        {
            set { accountID = value; }
            get { return accountID; }
        }
        public String StopID
        {
            set { stopID = value; }
            get { return stopID; }
        }
        public sbyte StopStatus
        {
            set { stopStatus = value; }
            get { return stopStatus; }
        }
    }

    /// <summary>
    /// Request for changing an existing stop order, identified by StopID. Compared with
    /// CSHSInsReqStopLossInsertField, it has no exchange, instrument, direction, offset, hedge,
    /// command, minimum-volume, spring-price or swap fields, so none of those can be carried by
    /// this object.
    /// </summary>
    public class CSHSInsReqStopLossActionField
    {
        private String accountID;
        private String password;
        /// <summary>
        /// OrderVolume and OrderPrice are the only order fields kept here. They sit alongside the
        /// full set of stop-price, offset, type and count fields copied from the insert request.
        /// </summary>
        private int orderVolume;
        private double orderPrice;
        private String stopID;
        private double stopLossPrice;
        private double stopProfitPrice;
        private double basePrice;
        private double lossFloatTicks;
        private sbyte lossPriceType;
        private int lossTimes;
        private sbyte profitPriceType;
        private int profitTimes;
        private sbyte closePriceType;
        private double closeFloatTicks;
        private sbyte stopType;

        public String AccountID
        {
            set { accountID = value; }
            get { return accountID; }
        }
        public String Password
        {
            set { password = value; }
            get { return password; }
        }
        public int OrderVolume
        {
            set { orderVolume = value; }
            get { return orderVolume; }
        }
        public double OrderPrice
        {
            set { orderPrice = value; }
            get { return orderPrice; }
        }
        /// <summary>
        /// StopID is the only identifier of the stop order in this request. With it left null, the
        /// object names no stop at all.
        /// </summary>
        public String StopID
        {
            set { stopID = value; }
            get { return stopID; }
        }
        public double StopLossPrice
        {
            set { stopLossPrice = value; }
            get { return stopLossPrice; }
        }
        public double StopProfitPrice
        {
            set { stopProfitPrice = value; }
            get { return stopProfitPrice; }
        }
        public double BasePrice
        {
            set { basePrice = value; }
            get { return basePrice; }
        }
        public double LossFloatTicks
        {
            set { lossFloatTicks = value; }
            get { return lossFloatTicks; }
        }
        public sbyte LossPriceType
        {
            set { lossPriceType = value; }
            get { return lossPriceType; }
        }
        public int LossTimes
        {
            set { lossTimes = value; }
            get { return lossTimes; }
        }
        public sbyte ProfitPriceType
        {
            set { profitPriceType = value; }
            get { return profitPriceType; }
        }
        public int ProfitTimes
        {
            set { profitTimes = value; }
            get { return profitTimes; }
        }
        public sbyte ClosePriceType
        {
            set { closePriceType = value; }
            get { return closePriceType; }
        }
        public double CloseFloatTicks
        {
            set { closeFloatTicks = value; }
            get { return closeFloatTicks; }
        }
        public sbyte StopType
        {
            set { stopType = value; }
            get { return stopType; }
        }
    }

    /// <summary>
    /// Response for a stop-order change. Its fields are those of CSHSInsReqStopLossActionField
    /// without Password, giving 15 fields. Unlike CSHSInsRspStopLossInsertField, it has no
    /// StopStatus.
    /// </summary>
    public class CSHSInsRspStopLossActionField
    {
        private String accountID;
        private int orderVolume;
        private double orderPrice;
        private String stopID;
        private double stopLossPrice;
        private double stopProfitPrice;
        private double basePrice;
        private double lossFloatTicks;
        private sbyte lossPriceType;
        private int lossTimes;
        private sbyte profitPriceType;
        private int profitTimes;
        private sbyte closePriceType;
        private double closeFloatTicks;
        /// <summary>
        /// StopType is the last field, so the change request and this response both end with the
        /// same stop-price block.
        /// </summary>
        private sbyte stopType;

        public String AccountID
        {
            set { accountID = value; }
            get { return accountID; }
        }
        public int OrderVolume
        {
            set { orderVolume = value; }
            get { return orderVolume; }
        }
        public double OrderPrice
        {
            set { orderPrice = value; }
            get { return orderPrice; }
        }
        public String StopID
        {
            set { stopID = value; }
            get { return stopID; }
        }
        public double StopLossPrice
        {
            set { stopLossPrice = value; }
            get { return stopLossPrice; }
        }
        public double StopProfitPrice
        {
            set { stopProfitPrice = value; }
            get { return stopProfitPrice; }
        }
        public double BasePrice
        {
            set { basePrice = value; }
            get { return basePrice; }
        }
        public double LossFloatTicks
        {
            set { lossFloatTicks = value; }
            get { return lossFloatTicks; }
        }
        public sbyte LossPriceType
        {
            set { lossPriceType = value; }
            get { return lossPriceType; }
        }
        public int LossTimes
        {
            set { lossTimes = value; }
            get { return lossTimes; }
        }
        public sbyte ProfitPriceType
        {
            set { profitPriceType = value; }
            get { return profitPriceType; }
        }
        public int ProfitTimes
        {
            set { profitTimes = value; }
            get { return profitTimes; }
        }
        public sbyte ClosePriceType
        {
            set { closePriceType = value; }
            get { return closePriceType; }
        }
        public double CloseFloatTicks
        {
            set { closeFloatTicks = value; }
            get { return closeFloatTicks; }
        }
        public sbyte StopType
        {
            set { stopType = value; }
            get { return stopType; }
        }
    }

    /// <summary>
    /// Query input with the same shape as CSHSInsReqQryConditionField, except that StopID takes the
    /// place of ConditionID.
    /// </summary>
    public class CSHSInsReqQryStopLossField
    {
        private String accountID;
        private String password;
        /// <summary>
        /// StopID is the only field besides the identity pair, and it starts as null.
        /// </summary>
        private String stopID;

        public String AccountID
        {
            set { accountID = value; }
            get { return accountID; }
        }
        public String Password
        {
            set { password = value; }
            get { return password; }
        }
        public String StopID
        {
            set { stopID = value; }
            get { return stopID; }
        }
    }

    /// <summary>
    /// Full record of a single stop order, with 31 fields. It holds every field of
    /// CSHSInsRspStopLossInsertField with the same name and type. It adds OrderSysID, InsertDate,
    /// InsertTime, ContingentDate, ContingentTime and ErrorMsg, the same extra fields that
    /// CSHSInsConditionField has over the condition action response.
    /// </summary>
    public class CSHSInsStopLossField
    {
        private String accountID;
        /// <summary>
        /// OrderSysID starts as null. In both full-record classes it appears only once, with no
        /// check against StopID.
        /// </summary>
        private String orderSysID;
        private String exchangeID;
        private String instrumentID;
        private int orderVolume;
        private double orderPrice;
        private sbyte direction;
        private sbyte offsetFlag;
        private sbyte hedgeType;
        private int orderCommand;
        private int minVolume;
        private double springPrice;
        private sbyte swapOrderFlag;
        private double stopLossPrice;
        private double stopProfitPrice;
        private double basePrice;
        private double lossFloatTicks;
        private sbyte lossPriceType;
        private int lossTimes;
        private sbyte profitPriceType;
        private int profitTimes;
        private sbyte closePriceType;
        private double closeFloatTicks;
        private sbyte stopType;
        private String stopID;
        private sbyte stopStatus;
        private int insertDate;
        private int insertTime;
        private int contingentDate;
        private int contingentTime;
        /// <summary>
        /// ErrorMsg is independent of StopStatus, so a record may hold a status code and an error
        /// text at the same time.
        /// </summary>
        private String errorMsg;

        public String AccountID
        {
            set { accountID = value; }
            get { return accountID; }
        }
        public String OrderSysID
        {
            set { orderSysID = value; }
            get { return orderSysID; }
        }
        public String ExchangeID
        {
            set { exchangeID = value; }
            get { return exchangeID; }
        }
        public String InstrumentID
        {
            set { instrumentID = value; }
            get { return instrumentID; }
        }
        public int OrderVolume
        {
            set { orderVolume = value; }
            get { return orderVolume; }
        }
        public double OrderPrice
        {
            set { orderPrice = value; }
            get { return orderPrice; }
        }
        public sbyte Direction
        {
            set { direction = value; }
            get { return direction; }
        }
        public sbyte OffsetFlag
        {
            set { offsetFlag = value; }
            get { return offsetFlag; }
        }
        public sbyte HedgeType
        {
            set { hedgeType = value; }
            get { return hedgeType; }
        }
        public int OrderCommand
        {
            set { orderCommand = value; }
            get { return orderCommand; }
        }
        public int MinVolume
        {
            set { minVolume = value; }
            get { return minVolume; }
        }
        public double SpringPrice
        {
            set { springPrice = value; }
            get { return springPrice; }
        }
        public sbyte SwapOrderFlag
        {
            set { swapOrderFlag = value; }
            get { return swapOrderFlag; }
        }
        public double StopLossPrice
        {
            set { stopLossPrice = value; }
            get { return stopLossPrice; }
        }
        public double StopProfitPrice
        {
            set { stopProfitPrice = value; }
            get { return stopProfitPrice; }
        }
        public double BasePrice
        {
            set { basePrice = value; }
            get { return basePrice; }
        }
        public double LossFloatTicks
        {
            set { lossFloatTicks = value; }
            get { return lossFloatTicks; }
        }
        public sbyte LossPriceType
        {
            set { lossPriceType = value; }
            get { return lossPriceType; }
        }
        public int LossTimes
        {
            set { lossTimes = value; }
            get { return lossTimes; }
        }
        public sbyte ProfitPriceType
        {
            set { profitPriceType = value; }
            get { return profitPriceType; }
        }
        public int ProfitTimes
        {
            set { profitTimes = value; }
            get { return profitTimes; }
        }
        public sbyte ClosePriceType
        {
            set { closePriceType = value; }
            get { return closePriceType; }
        }
        public double CloseFloatTicks
        {
            set { closeFloatTicks = value; }
            get { return closeFloatTicks; }
        }
        public sbyte StopType
        {
            set { stopType = value; }
            get { return stopType; }
        }
        /// <summary>
        /// StopID and StopStatus come after all the order and price properties. Their order here
        /// has no effect on behaviour, because each property only reads or writes its own field.
        /// </summary>
        public String StopID
        {
            set { stopID = value; }
            get { return stopID; }
        }
        public sbyte StopStatus
        {
            set { stopStatus = value; }
            get { return stopStatus; }
        }
        public int InsertDate
        {
            set { insertDate = value; }
            get { return insertDate; }
        }
        public int InsertTime
        {
            set { insertTime = value; }
            get { return insertTime; }
        }
        public int ContingentDate
        {
            set { contingentDate = value; }
            get { return contingentDate; }
        }
        public int ContingentTime
        {
            set { contingentTime = value; }
            get { return contingentTime; }
        }
        /// <summary>
        /// ErrorMsg returns null for any record where it was never assigned.
        /// </summary>
        public String ErrorMsg
        {
            set { errorMsg = value; }
            get { return errorMsg; }
        }
    }

    /// <summary>
    /// Position query input made of AccountID, ExchangeID and InstrumentID. Unlike the condition
    /// and stop-loss queries, it has no Password.
    /// </summary>
    public class CSHSInsReqQryRiskSettleInvstPositionField
    {
        private String accountID;
        private String exchangeID;
        private String instrumentID;

        public String AccountID
        {
            set { accountID = value; }
            get { return accountID; }

        }
        public String ExchangeID
        {
            set { exchangeID = value; }
            get { return exchangeID; }
        }
        public String InstrumentID
        {
            set { instrumentID = value; }
            get { return instrumentID; }
        }
    }
    /// <summary>
    /// One position row with 39 fields: identifiers, int volumes, double money amounts, an sbyte
    /// CurrencyID and three account or combination ID strings. None of the fields is derived from
    /// another. For example, setting YdPositionVolume to 3 and TodayPositionVolume to 2 leaves
    /// PositionVolume at whatever was assigned, which is 0 by default, rather than 5.
    /// </summary>
    public class CSHSInsRspQryRiskSettleInvstPositionField
    {
        private String accountID;
        private String exchangeID;
        private String instrumentID;
        private sbyte direction;
        private sbyte hedgeType;
        /// <summary>
        /// All volume fields are ints, so they can't hold fractional lots. Their sums are never
        /// computed here, so they can't overflow inside this class.
        /// </summary>
        private int ydPositionVolume;
        private int positionVolume;
        private int todayPositionVolume;
        /// <summary>
        /// AvailablePositionVolume is stored as given. It isn't recomputed from PositionVolume
        /// minus CloseFrozenVolume or any other field.
        /// </summary>
        private int availablePositionVolume;
        private int todayAvailablePositionVolume;
        /// <summary>
        /// Margin, premium, commission, balance, cost and profit values are all doubles. For
        /// example, a PositionMargin of 1234.56 is held as a binary floating-point value, so
        /// repeated sums of such values can pick up rounding error.
        /// </summary>
        private double positionMargin;
        private double premium;
        private double commission;
        private int openFrozenVolume;
        private int closeFrozenVolume;
        private int combVolume;
        private int exerciseFrozenVolume;
        private double frozenMargin;
        private double exerciseFrozenMargin;
        private double frozenPremium;
        private double frozenCommission;
        private int openVolume;
        private int closeVolume;
        private double openBalance;
        private double closeBalance;
        private double openCost;
        private double positionCost;
        /// <summary>
        /// PositionProfit and CloseProfit are separate from their ByDate counterparts. All four are
        /// set independently, and none of them is compared with another.
        /// </summary>
        private double positionProfit;
        private double closeProfit;
        private double positionProfitByDate;
        private double closeProfitByDate;
        private double optionsMarketValue;
        /// <summary>
        /// UnderlyingInstrID is a plain string. It isn't checked against InstrumentID.
        /// </summary>
        private String underlyingInstrID;
        /// <summary>
        /// CurrencyID is an sbyte, unlike the string ID fields, so it holds a one-byte code rather
        /// than text.
        /// </summary>
        private sbyte currencyID;
        /// <summary>
        /// The private fields use the lower-case tas prefix, while their public properties are
        /// spelled TASPositionVolume and TASPositionCost.
        /// </summary>
        private int tasPositionVolume;
        private double tasPositionCost;
        private String exchangeAccountID;
        private String productAccountID;
        private String productCombiID;

        public String AccountID
        {
            set { accountID = value; }
            get { return accountID; }
        }
        public String ExchangeID
        {
            set { exchangeID = value; }
            get { return exchangeID; }
        }
        public String InstrumentID
        {
            set { instrumentID = value; }
            get { return instrumentID; }
        }
        public sbyte Direction
        {
            set { direction = value; }
            get { return direction; }
        }
        public sbyte HedgeType
        {
            set { hedgeType = value; }
            get { return hedgeType; }
        }
        public int YdPositionVolume
        {
            set { ydPositionVolume = value; }
            get { return ydPositionVolume; }
        }
        /// <summary>
        /// PositionVolume is not kept equal to YdPositionVolume plus TodayPositionVolume. Each
        /// volume field holds only what was assigned to it.
        /// </summary>
        public int PositionVolume
        {
            set { positionVolume = value; }
            get { return positionVolume; }
        }
        public int TodayPositionVolume
        {
            set { todayPositionVolume = value; }
            get { return todayPositionVolume; }
        }
        public int AvailablePositionVolume
        {
            set { availablePositionVolume = value; }
            get { return availablePositionVolume; }
        }
        public int TodayAvailablePositionVolume
        {
            set { todayAvailablePositionVolume = value; }
            get { return todayAvailablePositionVolume; }
        }
        public double PositionMargin
        {
            set { positionMargin = value; }
            get { return positionMargin; }
        }
        public double Premium
        {
            set { premium = value; }
            get { return premium; }
        }
        public double Commission
        {
            set { commission = value; }
            get { return commission; }
        }
        public int OpenFrozenVolume
        {
            set { openFrozenVolume = value; }
            get { return openFrozenVolume; }
        }
        public int CloseFrozenVolume
        {
            set { closeFrozenVolume = value; }
            get { return closeFrozenVolume; }
        }
        public int CombVolume
        {
            set { combVolume = value; }
            get { return combVolume; }
        }
        public int ExerciseFrozenVolume
        {
            set { exerciseFrozenVolume = value; }
            get { return exerciseFrozenVolume; }
        }
        public double FrozenMargin
        {
            set { frozenMargin = value; }
            get { return frozenMargin; }
        }
        public double ExerciseFrozenMargin
        {
            set { exerciseFrozenMargin = value; }
            get { return exerciseFrozenMargin; }
        }
        public double FrozenPremium
        {
            set { frozenPremium = value; }
            get { return frozenPremium; }
        }
        public double FrozenCommission
        {
            set { frozenCommission = value; }
            get { return frozenCommission; }
        }
        public int OpenVolume
        {
            set { openVolume = value; }
            get { return openVolume; }
        }
        public int CloseVolume
        {
            set { closeVolume = value; }
            get { return closeVolume; }
        }
        public double OpenBalance
        {
            set { openBalance = value; }
            get { return openBalance; }
        }
        public double CloseBalance
        {
            set { closeBalance = value; }
            get { return closeBalance; }
        }
        public double OpenCost
        {
            set { openCost = value; }
            get { return openCost; }
        }
        public double PositionCost
        {
            set { positionCost = value; }
            get { return positionCost; }
        }
        public double PositionProfit
        {
            set { positionProfit = value; }
            get { return positionProfit; }
        }
        public double CloseProfit
        {
            set { closeProfit = value; }
            get { return closeProfit; }
        }
        public double PositionProfitByDate
        {
            set { positionProfitByDate = value; }
            get { return positionProfitByDate; }
        }
        public double CloseProfitByDate
        {
            set { closeProfitByDate = value; }
            get { return closeProfitByDate; }
        }
        public double OptionsMarketValue
        {
            set { optionsMarketValue = value; }
            get { return optionsMarketValue; }
        }
        public String UnderlyingInstrID
        {
            set { underlyingInstrID = value; }
            get { return underlyingInstrID; }
        }
        /// <summary>
        /// CurrencyID returns the stored byte unchanged. It is never mapped to a currency name
        /// here.
        /// </summary>
        public sbyte CurrencyID
        {
            set { currencyID = value; }
            get { return currencyID; }
        }
        public int TASPositionVolume
        {
            set { tasPositionVolume = value; }
            get { return tasPositionVolume; }
        }
        public double TASPositionCost
        {
            set { tasPositionCost = value; }
            get { return tasPositionCost; }
        }
        public String ExchangeAccountID
        {
            set { exchangeAccountID = value; }
            get { return exchangeAccountID; }
        }
        public String ProductAccountID
        {
            set { productAccountID = value; }
            get { return productAccountID; }
        }
        public String ProductCombiID
        {
            set { productCombiID = value; }
            get { return productCombiID; }
        }
    }
    /// <summary>
    /// Product status query input. ExchangeID and ProductID are the only fields, and ProductID
    /// appears only in this class and its response.
    /// </summary>
    public class CSHSInsReqQryRiskSettleProductStatusField
    {
        private String exchangeID;
        private String productID;

        public String ExchangeID
        {
            set { exchangeID = value; }
            get { return exchangeID; }
        }
        public String ProductID
        {
            set { productID = value; }
            get { return productID; }
        }
    }

    /// <summary>
    /// Response carrying the two query keys back, plus a ProductStatus code.
    /// </summary>
    public class CSHSInsRspQryRiskSettleProductStatusField
    {
        private String exchangeID;
        private String productID;
        /// <summary>
        /// ProductStatus is a single sbyte code, stored with no check against a set of allowed
        /// values.
        /// </summary>
        private sbyte productStatus;

        public String ExchangeID
        {
            set { exchangeID = value; }
            get { return exchangeID; }
        }
        public String ProductID
        {
            set { productID = value; }
            get { return productID; }
        }
        public sbyte ProductStatus
        {
            set { productStatus = value; }
            get { return productStatus; }
        }
    }
    /// <summary>
    /// Market-depth request keyed by ExchangeID and InstrumentID alone. It has no account or
    /// password field.
    /// </summary>
    public class CSHSInsReqDepthMarketDataField
    {
        private String exchangeID;
        private String instrumentID;

        public String ExchangeID
        {
            set { exchangeID = value; }
            get { return exchangeID; }
        }
        public String InstrumentID
        {
            set { instrumentID = value; }
            get { return instrumentID; }
        }
    }
}
