/*
 * Native query replies for quotes, combined positions, investor details, option quotes, covered
 * shorts, exercise assignments, option self-close orders, offset results, instruments, margin,
 * commission and exchange rates are turned into managed objects and handed on. Every method
 * follows the same path. It converts the status record if its pointer is non-null, then converts
 * the data record if its pointer is non-null. It then calls the matching handler method on the
 * object that GetSpi returns for the address four bytes past p. A null pointer leaves the matching
 * argument null, but the handler is still called. The methods share no state, and nRequestID and
 * bIsLast pass through untouched.
 */
using System.Runtime.InteropServices;


#region RSP start
#region OnRspQryQuote
internal unsafe partial class Module1
{
    /// <summary>
    /// Converts one quote reply. Text fields go through CCLRTools.PtrCharToString with the address
    /// of the native field. Flags, prices, volumes, the session id and the date and time fields are
    /// assigned as they are, so the managed properties must accept the native types by implicit
    /// conversion. The [MarshalAs(UnmanagedType.U1)] on bIsLast describes it as a one-byte boolean
    /// rather than the four-byte default wherever this method's signature is marshaled.
    /// </summary>
    internal static unsafe void SpiOnRspQryQuote(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsQuoteField* pQuote, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        // Both locals start null, so a missing native pointer reaches the handler as a null
        // argument rather than as an empty object with default fields.
        CLRHSInsTraderApi.CSHSInsQuoteField local = null;
        CLRHSInsTraderApi.CSHSInsRspInfoField local2 = null;
        // The status record is handled on its own, apart from the data record. With a record but
        // no status, the call made is OnRspQryQuote(local, null, nRequestID, bIsLast).
        if (pRspInfo != null)
        {
            local2 = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            local2.ErrorID = pRspInfo->ErrorID;
            local2.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }

        // The record is read only after this test, because dereferencing a null pQuote would fault
        // on replies that carry no data.
        if (pQuote != null)
        {
            local = new CLRHSInsTraderApi.CSHSInsQuoteField();
            // The & takes the address of the field inside the native record, so PtrCharToString
            // reads the text where it lies in native memory. The record has to stay readable until
            // the last conversion below has run.
            local.AccountID = CCLRTools.PtrCharToString(&pQuote->AccountID);
            local.ExchangeID = CCLRTools.PtrCharToString(&pQuote->ExchangeID);
            local.InstrumentID = CCLRTools.PtrCharToString(&pQuote->InstrumentID);
            local.QuoteBrokerID = CCLRTools.PtrCharToString(&pQuote->QuoteBrokerID);
            local.OrderStatus = pQuote->OrderStatus;
            local.BidOffsetFlag = pQuote->BidOffsetFlag;
            local.BidHedgeType = pQuote->BidHedgeType;
            local.BidOrderPrice = pQuote->BidOrderPrice;
            local.BidOrderVolume = pQuote->BidOrderVolume;
            local.AskOffsetFlag = pQuote->AskOffsetFlag;
            local.AskHedgeType = pQuote->AskHedgeType;
            local.AskOrderPrice = pQuote->AskOrderPrice;
            local.AskOrderVolume = pQuote->AskOrderVolume;
            local.QuoteRef = CCLRTools.PtrCharToString(&pQuote->QuoteRef);
            local.ForQuoteSysID = CCLRTools.PtrCharToString(&pQuote->ForQuoteSysID);
            // This message belongs to the quote record itself and is separate from
            // local2.ErrorMsg, so a single reply can hand the handler two messages, one per
            // object.
            local.ErrorMsg = CCLRTools.PtrCharToString(&pQuote->ErrorMsg);
            local.QuoteSysID = CCLRTools.PtrCharToString(&pQuote->QuoteSysID);
            local.BidOrderSysID = CCLRTools.PtrCharToString(&pQuote->BidOrderSysID);
            local.AskOrderSysID = CCLRTools.PtrCharToString(&pQuote->AskOrderSysID);
            local.BidBrokerOrderID = CCLRTools.PtrCharToString(&pQuote->BidBrokerOrderID);
            local.AskBrokerOrderID = CCLRTools.PtrCharToString(&pQuote->AskBrokerOrderID);
            local.BidOrderRef = CCLRTools.PtrCharToString(&pQuote->BidOrderRef);
            local.AskOrderRef = CCLRTools.PtrCharToString(&pQuote->AskOrderRef);
            local.SessionID = pQuote->SessionID;
            // TradingDay, InsertDate, InsertTime and ReportTime are copied as raw values and are
            // not treated as text, unlike the identifier fields above.
            local.TradingDay = pQuote->TradingDay;
            local.InsertDate = pQuote->InsertDate;
            local.InsertTime = pQuote->InsertTime;
            local.ReportTime = pQuote->ReportTime;
            local.TopOrderType = pQuote->TopOrderType;
        }

        // p is cast to byte* before adding 4, so the offset counts bytes: a p at address 0x1000
        // gives 0x1004, and that address is recast and passed to GetSpi. Adding 4 to p without the
        // cast would instead step by four times the size of the impl type. The handler then
        // receives the converted objects and the request id and flag as they arrived.
        GetSpi((ab*)((byte*)p + 4)).OnRspQryQuote(local, local2, nRequestID, bIsLast);
    }
}
#endregion OnRspQryQuote
#region OnRspQryInvestorPositionCombine
internal unsafe partial class Module1
{
    /// <summary>
    /// Converts one combined-position reply. The account, exchange and instrument ids are read as
    /// text, while hedge type, direction, position volume and margin are direct copies.
    /// </summary>
    internal static unsafe void SpiOnRspQryInvestorPositionCombine(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspQryInvestorPositionCombineField* pRspQryInvestorPositionCombine, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspQryInvestorPositionCombineField local = null;
        CLRHSInsTraderApi.CSHSInsRspInfoField local2 = null;
        if (pRspInfo != null)
        {
            local2 = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            local2.ErrorID = pRspInfo->ErrorID;
            local2.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }

        // With a null record and a non-null status, the handler receives (null, local2,
        // nRequestID, bIsLast), so it must not assume the data argument is set.
        if (pRspQryInvestorPositionCombine != null)
        {
            local = new CLRHSInsTraderApi.CSHSInsRspQryInvestorPositionCombineField();
            local.AccountID = CCLRTools.PtrCharToString(&pRspQryInvestorPositionCombine->AccountID);
            local.ExchangeID = CCLRTools.PtrCharToString(&pRspQryInvestorPositionCombine->ExchangeID);
            local.InstrumentID = CCLRTools.PtrCharToString(&pRspQryInvestorPositionCombine->InstrumentID);
            local.HedgeType = pRspQryInvestorPositionCombine->HedgeType;
            local.Direction = pRspQryInvestorPositionCombine->Direction;
            local.PositionVolume = pRspQryInvestorPositionCombine->PositionVolume;
            local.PositionMargin = pRspQryInvestorPositionCombine->PositionMargin;
        }

        // Uses the same four-byte offset from p as every other method here, so all of them reach
        // the same handler object for a given p.
        GetSpi((ab*)((byte*)p + 4)).OnRspQryInvestorPositionCombine(local, local2, nRequestID, bIsLast);
    }
}
#endregion OnRspQryInvestorPositionCombine
#region OnRspQryInvestorInfo
internal unsafe partial class Module1
{
    /// <summary>
    /// Converts one investor-details reply. IdentifiedCardType is the only field copied directly;
    /// the other five fields are read as text from the native record.
    /// </summary>
    internal static unsafe void SpiOnRspQryInvestorInfo(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspQryInvestorInfoField* pRspQryInvestorInfo, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspQryInvestorInfoField local = null;
        CLRHSInsTraderApi.CSHSInsRspInfoField local2 = null;
        if (pRspInfo != null)
        {
            local2 = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            local2.ErrorID = pRspInfo->ErrorID;
            local2.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }

        if (pRspQryInvestorInfo != null)
        {
            local = new CLRHSInsTraderApi.CSHSInsRspQryInvestorInfoField();
            local.AccountID = CCLRTools.PtrCharToString(&pRspQryInvestorInfo->AccountID);
            local.UserName = CCLRTools.PtrCharToString(&pRspQryInvestorInfo->UserName);
            local.Address = CCLRTools.PtrCharToString(&pRspQryInvestorInfo->Address);
            local.Telephone = CCLRTools.PtrCharToString(&pRspQryInvestorInfo->Telephone);
            local.IdentifiedCardType = pRspQryInvestorInfo->IdentifiedCardType;
            local.IdentifiedCardNo = CCLRTools.PtrCharToString(&pRspQryInvestorInfo->IdentifiedCardNo);
        }

        // The handler gets the two objects and the untouched nRequestID, which lets it match this
        // reply to the request that asked for it.
        GetSpi((ab*)((byte*)p + 4)).OnRspQryInvestorInfo(local, local2, nRequestID, bIsLast);
    }
}
#endregion OnRspQryInvestorInfo
#region OnRspQryOptQuote
internal unsafe partial class Module1
{
    /// <summary>
    /// Converts one option-quote reply. Compared with the plain quote conversion, it adds trade
    /// price, trade volume, cancel volume and an order status for each side. It has no hedge types,
    /// no exchange-side order ids and no per-side order refs.
    /// </summary>
    internal static unsafe void SpiOnRspQryOptQuote(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsOptQuoteField* pOptQuote, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsOptQuoteField local = null;
        CLRHSInsTraderApi.CSHSInsRspInfoField local2 = null;
        if (pRspInfo != null)
        {
            local2 = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            local2.ErrorID = pRspInfo->ErrorID;
            local2.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }

        if (pOptQuote != null)
        {
            local = new CLRHSInsTraderApi.CSHSInsOptQuoteField();
            local.AccountID = CCLRTools.PtrCharToString(&pOptQuote->AccountID);
            local.ExchangeID = CCLRTools.PtrCharToString(&pOptQuote->ExchangeID);
            local.InstrumentID = CCLRTools.PtrCharToString(&pOptQuote->InstrumentID);
            local.QuoteBrokerID = CCLRTools.PtrCharToString(&pOptQuote->QuoteBrokerID);
            local.BidOffsetFlag = pOptQuote->BidOffsetFlag;
            local.BidOrderPrice = pOptQuote->BidOrderPrice;
            local.BidOrderVolume = pOptQuote->BidOrderVolume;
            local.BidTradePrice = pOptQuote->BidTradePrice;
            local.BidTradeVolume = pOptQuote->BidTradeVolume;
            local.BidCancelVolume = pOptQuote->BidCancelVolume;
            local.BidBrokerOrderID = CCLRTools.PtrCharToString(&pOptQuote->BidBrokerOrderID);
            // BidOrderStatus, AskOrderStatus and the overall OrderStatus copied further down are
            // three separate native fields, and none is derived from the others here.
            local.BidOrderStatus = pOptQuote->BidOrderStatus;
            local.AskOffsetFlag = pOptQuote->AskOffsetFlag;
            local.AskOrderPrice = pOptQuote->AskOrderPrice;
            local.AskOrderVolume = pOptQuote->AskOrderVolume;
            local.AskTradePrice = pOptQuote->AskTradePrice;
            local.AskTradeVolume = pOptQuote->AskTradeVolume;
            local.AskCancelVolume = pOptQuote->AskCancelVolume;
            local.AskOrderStatus = pOptQuote->AskOrderStatus;
            local.AskBrokerOrderID = CCLRTools.PtrCharToString(&pOptQuote->AskBrokerOrderID);
            local.ErrorMsg = CCLRTools.PtrCharToString(&pOptQuote->ErrorMsg);
            local.TradingDay = pOptQuote->TradingDay;
            local.InsertDate = pOptQuote->InsertDate;
            local.InsertTime = pOptQuote->InsertTime;
            local.ReportTime = pOptQuote->ReportTime;
            local.SessionID = pOptQuote->SessionID;
            // The underlying instrument id is read as text like the other identifiers, so an
            // option quote carries both its own InstrumentID and the underlying's id.
            local.UnderlyingInstrID = CCLRTools.PtrCharToString(&pOptQuote->UnderlyingInstrID);
            local.QuoteRef = CCLRTools.PtrCharToString(&pOptQuote->QuoteRef);
            local.OrderStatus = pOptQuote->OrderStatus;
            local.ForQuoteSysID = CCLRTools.PtrCharToString(&pOptQuote->ForQuoteSysID);
        }

        // The flag is forwarded as received, so a reply with bIsLast false followed by one with
        // bIsLast true reaches the handler in that same order and form.
        GetSpi((ab*)((byte*)p + 4)).OnRspQryOptQuote(local, local2, nRequestID, bIsLast);
    }
}
#endregion OnRspQryOptQuote
#region OnRspQryCoveredShort
internal unsafe partial class Module1
{
    /// <summary>
    /// Converts one covered-short reply. The account, exchange, underlying id and message are read
    /// as text, and the lock, short and estimated short volumes are direct copies.
    /// </summary>
    internal static unsafe void SpiOnRspQryCoveredShort(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspQryCoveredShortField* pRspQryCoveredShort, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspQryCoveredShortField local = null;
        CLRHSInsTraderApi.CSHSInsRspInfoField local2 = null;
        if (pRspInfo != null)
        {
            local2 = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            local2.ErrorID = pRspInfo->ErrorID;
            local2.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }

        if (pRspQryCoveredShort != null)
        {
            local = new CLRHSInsTraderApi.CSHSInsRspQryCoveredShortField();
            local.AccountID = CCLRTools.PtrCharToString(&pRspQryCoveredShort->AccountID);
            local.ExchangeID = CCLRTools.PtrCharToString(&pRspQryCoveredShort->ExchangeID);
            local.UnderlyingInstrID = CCLRTools.PtrCharToString(&pRspQryCoveredShort->UnderlyingInstrID);
            local.CoveredLockVolume = pRspQryCoveredShort->CoveredLockVolume;
            local.CoveredShortVolume = pRspQryCoveredShort->CoveredShortVolume;
            local.CoveredEstimateShortVolume = pRspQryCoveredShort->CoveredEstimateShortVolume;
            // MsgContent is the record's own text and is kept apart from the status message held
            // in local2.
            local.MsgContent = CCLRTools.PtrCharToString(&pRspQryCoveredShort->MsgContent);
        }

        GetSpi((ab*)((byte*)p + 4)).OnRspQryCoveredShort(local, local2, nRequestID, bIsLast);
    }
}
#endregion OnRspQryCoveredShort
#region OnRspQryExerciseAssign
internal unsafe partial class Module1
{
    /// <summary>
    /// Converts one exercise-assignment reply. It carries both the underlying id and the option's
    /// own instrument id. The price, the two volumes and the two balances are copied without any
    /// computation.
    /// </summary>
    internal static unsafe void SpiOnRspQryExerciseAssign(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspQryExerciseAssignField* pRspQryExerciseAssign, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspQryExerciseAssignField local = null;
        CLRHSInsTraderApi.CSHSInsRspInfoField local2 = null;
        if (pRspInfo != null)
        {
            local2 = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            local2.ErrorID = pRspInfo->ErrorID;
            local2.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }

        if (pRspQryExerciseAssign != null)
        {
            local = new CLRHSInsTraderApi.CSHSInsRspQryExerciseAssignField();
            local.AccountID = CCLRTools.PtrCharToString(&pRspQryExerciseAssign->AccountID);
            local.ExchangeID = CCLRTools.PtrCharToString(&pRspQryExerciseAssign->ExchangeID);
            local.UnderlyingInstrID = CCLRTools.PtrCharToString(&pRspQryExerciseAssign->UnderlyingInstrID);
            local.InstrumentID = CCLRTools.PtrCharToString(&pRspQryExerciseAssign->InstrumentID);
            local.PositionType = pRspQryExerciseAssign->PositionType;
            local.OptionsType = pRspQryExerciseAssign->OptionsType;
            local.ExercisePrice = pRspQryExerciseAssign->ExercisePrice;
            local.ExerciseVolume = pRspQryExerciseAssign->ExerciseVolume;
            local.DeliveryVolume = pRspQryExerciseAssign->DeliveryVolume;
            local.ExerciseFrozenBalance = pRspQryExerciseAssign->ExerciseFrozenBalance;
            local.SettlementBalance = pRspQryExerciseAssign->SettlementBalance;
        }

        GetSpi((ab*)((byte*)p + 4)).OnRspQryExerciseAssign(local, local2, nRequestID, bIsLast);
    }
}
#endregion OnRspQryExerciseAssign
#region OnRspQryOptionSelfClose
internal unsafe partial class Module1
{
    /// <summary>
    /// Converts one self-close reply. SelfCloseType and SetSelfCloseType are two distinct native
    /// fields copied side by side, and neither is computed from the other.
    /// </summary>
    internal static unsafe void SpiOnRspQryOptionSelfClose(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsOptionSelfCloseField* pOptionSelfClose, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsOptionSelfCloseField local = null;
        CLRHSInsTraderApi.CSHSInsRspInfoField local2 = null;
        if (pRspInfo != null)
        {
            local2 = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            local2.ErrorID = pRspInfo->ErrorID;
            local2.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }

        if (pOptionSelfClose != null)
        {
            local = new CLRHSInsTraderApi.CSHSInsOptionSelfCloseField();
            local.AccountID = CCLRTools.PtrCharToString(&pOptionSelfClose->AccountID);
            local.BrokerOrderID = CCLRTools.PtrCharToString(&pOptionSelfClose->BrokerOrderID);
            local.ExchangeID = CCLRTools.PtrCharToString(&pOptionSelfClose->ExchangeID);
            local.InstrumentID = CCLRTools.PtrCharToString(&pOptionSelfClose->InstrumentID);
            local.OrderVolume = pOptionSelfClose->OrderVolume;
            local.SelfCloseType = pOptionSelfClose->SelfCloseType;
            local.SetSelfCloseType = pOptionSelfClose->SetSelfCloseType;
            local.OrderStatus = pOptionSelfClose->OrderStatus;
            // As with the quote records, this ErrorMsg comes from the self-close record and is
            // independent of the status record's message.
            local.ErrorMsg = CCLRTools.PtrCharToString(&pOptionSelfClose->ErrorMsg);
        }

        GetSpi((ab*)((byte*)p + 4)).OnRspQryOptionSelfClose(local, local2, nRequestID, bIsLast);
    }
}
#endregion OnRspQryOptionSelfClose
#region OnRspQryOptOffsetResult
internal unsafe partial class Module1
{
    /// <summary>
    /// Converts one offset-result reply, the smallest data record in this group: three text
    /// identifiers, the self-close type and the order volume.
    /// </summary>
    internal static unsafe void SpiOnRspQryOptOffsetResult(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspQryOptOffsetResultField* pRspQryOptOffsetResult, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspQryOptOffsetResultField local = null;
        CLRHSInsTraderApi.CSHSInsRspInfoField local2 = null;
        if (pRspInfo != null)
        {
            local2 = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            local2.ErrorID = pRspInfo->ErrorID;
            local2.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }

        if (pRspQryOptOffsetResult != null)
        {
            local = new CLRHSInsTraderApi.CSHSInsRspQryOptOffsetResultField();
            local.AccountID = CCLRTools.PtrCharToString(&pRspQryOptOffsetResult->AccountID);
            local.ExchangeID = CCLRTools.PtrCharToString(&pRspQryOptOffsetResult->ExchangeID);
            local.InstrumentID = CCLRTools.PtrCharToString(&pRspQryOptOffsetResult->InstrumentID);
            local.SelfCloseType = pRspQryOptOffsetResult->SelfCloseType;
            local.OrderVolume = pRspQryOptOffsetResult->OrderVolume;
        }

        GetSpi((ab*)((byte*)p + 4)).OnRspQryOptOffsetResult(local, local2, nRequestID, bIsLast);
    }
}
#endregion OnRspQryOptOffsetResult
#region OnRspQryInstrument
internal unsafe partial class Module1
{
    /// <summary>
    /// Converts one instrument reply. The ids, both names and the product id are read as text. The
    /// order-size limits, multiplier, tick, exercise price, flags and the six market, expiry,
    /// exercise and delivery dates are copied directly.
    /// </summary>
    internal static unsafe void SpiOnRspQryInstrument(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspQryInstrumentField* pRspQryInstrument, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspQryInstrumentField local = null;
        CLRHSInsTraderApi.CSHSInsRspInfoField local2 = null;
        if (pRspInfo != null)
        {
            local2 = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            local2.ErrorID = pRspInfo->ErrorID;
            local2.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }

        if (pRspQryInstrument != null)
        {
            local = new CLRHSInsTraderApi.CSHSInsRspQryInstrumentField();
            local.ExchangeID = CCLRTools.PtrCharToString(&pRspQryInstrument->ExchangeID);
            local.InstrumentID = CCLRTools.PtrCharToString(&pRspQryInstrument->InstrumentID);
            local.InstrumentName = CCLRTools.PtrCharToString(&pRspQryInstrument->InstrumentName);
            local.InstrumentEngName = CCLRTools.PtrCharToString(&pRspQryInstrument->InstrumentEngName);
            local.ProductID = CCLRTools.PtrCharToString(&pRspQryInstrument->ProductID);
            local.ProductType = pRspQryInstrument->ProductType;
            // The four market and limit volume limits are copied as delivered, with no check
            // between each minimum and maximum.
            local.MaxMarketOrderVolume = pRspQryInstrument->MaxMarketOrderVolume;
            local.MinMarketOrderVolume = pRspQryInstrument->MinMarketOrderVolume;
            local.MaxLimitOrderVolume = pRspQryInstrument->MaxLimitOrderVolume;
            local.MinLimitOrderVolume = pRspQryInstrument->MinLimitOrderVolume;
            local.VolumeMultiple = pRspQryInstrument->VolumeMultiple;
            local.PriceTick = pRspQryInstrument->PriceTick;
            local.UnderlyingInstrID = CCLRTools.PtrCharToString(&pRspQryInstrument->UnderlyingInstrID);
            local.ExercisePrice = pRspQryInstrument->ExercisePrice;
            local.OptionsType = pRspQryInstrument->OptionsType;
            local.TradingFlag = pRspQryInstrument->TradingFlag;
            local.MarketDate = pRspQryInstrument->MarketDate;
            local.ExpireDate = pRspQryInstrument->ExpireDate;
            local.BeginExerciseDate = pRspQryInstrument->BeginExerciseDate;
            local.EndExerciseDate = pRspQryInstrument->EndExerciseDate;
            local.BeginDeliveryDate = pRspQryInstrument->BeginDeliveryDate;
            local.EndDeliveryDate = pRspQryInstrument->EndDeliveryDate;
            // CurrencyID is assigned directly rather than read as text, unlike the other id fields
            // of this record.
            local.CurrencyID = pRspQryInstrument->CurrencyID;
            local.CombType = pRspQryInstrument->CombType;
        }

        GetSpi((ab*)((byte*)p + 4)).OnRspQryInstrument(local, local2, nRequestID, bIsLast);
    }
}
#endregion OnRspQryInstrument
#region OnRspQryMargin
internal unsafe partial class Module1
{
    /// <summary>
    /// Converts one margin reply. A ratio and a fixed amount are copied for the long side and again
    /// for the short side.
    /// </summary>
    internal static unsafe void SpiOnRspQryMargin(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspQryMarginField* pRspQryMargin, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspQryMarginField local = null;
        CLRHSInsTraderApi.CSHSInsRspInfoField local2 = null;
        if (pRspInfo != null)
        {
            local2 = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            local2.ErrorID = pRspInfo->ErrorID;
            local2.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }

        if (pRspQryMargin != null)
        {
            local = new CLRHSInsTraderApi.CSHSInsRspQryMarginField();
            local.AccountID = CCLRTools.PtrCharToString(&pRspQryMargin->AccountID);
            local.ExchangeID = CCLRTools.PtrCharToString(&pRspQryMargin->ExchangeID);
            local.InstrumentID = CCLRTools.PtrCharToString(&pRspQryMargin->InstrumentID);
            local.UnderlyingInstrID = CCLRTools.PtrCharToString(&pRspQryMargin->UnderlyingInstrID);
            local.HedgeType = pRspQryMargin->HedgeType;
            // Ratio and amount stay as separate values, and nothing here combines them into one
            // margin figure.
            local.LongMarginRatio = pRspQryMargin->LongMarginRatio;
            local.LongMargin = pRspQryMargin->LongMargin;
            local.ShortMarginRatio = pRspQryMargin->ShortMarginRatio;
            local.ShortMargin = pRspQryMargin->ShortMargin;
        }

        GetSpi((ab*)((byte*)p + 4)).OnRspQryMargin(local, local2, nRequestID, bIsLast);
    }
}
#endregion OnRspQryMargin
#region OnRspQryCommission
internal unsafe partial class Module1
{
    /// <summary>
    /// Converts one commission reply. A ratio and fixed-amount pair is copied for open, close and
    /// close-today on the long side and the short side, plus an exercise pair, TradeValueRatio and
    /// StockValue: sixteen numeric copies in all.
    /// </summary>
    internal static unsafe void SpiOnRspQryCommission(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspQryCommissionField* pRspQryCommission, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspQryCommissionField local = null;
        CLRHSInsTraderApi.CSHSInsRspInfoField local2 = null;
        if (pRspInfo != null)
        {
            local2 = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            local2.ErrorID = pRspInfo->ErrorID;
            local2.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }

        if (pRspQryCommission != null)
        {
            local = new CLRHSInsTraderApi.CSHSInsRspQryCommissionField();
            local.AccountID = CCLRTools.PtrCharToString(&pRspQryCommission->AccountID);
            local.ExchangeID = CCLRTools.PtrCharToString(&pRspQryCommission->ExchangeID);
            // ProductType is assigned between two text fields. The order of these assignments does
            // not matter, because each reads a distinct native field and writes a distinct
            // property.
            local.ProductType = pRspQryCommission->ProductType;
            local.InstrumentID = CCLRTools.PtrCharToString(&pRspQryCommission->InstrumentID);
            local.UnderlyingInstrID = CCLRTools.PtrCharToString(&pRspQryCommission->UnderlyingInstrID);
            local.LongOpenCommissionRatio = pRspQryCommission->LongOpenCommissionRatio;
            local.LongOpenCommission = pRspQryCommission->LongOpenCommission;
            local.LongCloseCommissionRatio = pRspQryCommission->LongCloseCommissionRatio;
            local.LongCloseCommission = pRspQryCommission->LongCloseCommission;
            local.LongCloseTodayCommissionRatio = pRspQryCommission->LongCloseTodayCommissionRatio;
            local.LongCloseTodayCommission = pRspQryCommission->LongCloseTodayCommission;
            local.ShortOpenCommissionRatio = pRspQryCommission->ShortOpenCommissionRatio;
            local.ShortOpenCommission = pRspQryCommission->ShortOpenCommission;
            local.ShortCloseCommissionRatio = pRspQryCommission->ShortCloseCommissionRatio;
            local.ShortCloseCommission = pRspQryCommission->ShortCloseCommission;
            local.ShortCloseTodayCommissionRatio = pRspQryCommission->ShortCloseTodayCommissionRatio;
            local.ShortCloseTodayCommission = pRspQryCommission->ShortCloseTodayCommission;
            local.ExerciseCommissionRatio = pRspQryCommission->ExerciseCommissionRatio;
            local.ExerciseCommission = pRspQryCommission->ExerciseCommission;
            local.TradeValueRatio = pRspQryCommission->TradeValueRatio;
            local.StockValue = pRspQryCommission->StockValue;
        }

        GetSpi((ab*)((byte*)p + 4)).OnRspQryCommission(local, local2, nRequestID, bIsLast);
    }
}
#endregion OnRspQryCommission
#region OnRspQryExchangeRate
internal unsafe partial class Module1
{
    /// <summary>
    /// Converts one exchange-rate reply. Only AccountID goes through text conversion; both currency
    /// ids, the rate and the unit are assigned directly.
    /// </summary>
    internal static unsafe void SpiOnRspQryExchangeRate(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspQryExchangeRateField* pRspQryExchangeRate, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspQryExchangeRateField local = null;
        CLRHSInsTraderApi.CSHSInsRspInfoField local2 = null;
        if (pRspInfo != null)
        {
            local2 = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            local2.ErrorID = pRspInfo->ErrorID;
            local2.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }

        if (pRspQryExchangeRate != null)
        {
            local = new CLRHSInsTraderApi.CSHSInsRspQryExchangeRateField();
            local.AccountID = CCLRTools.PtrCharToString(&pRspQryExchangeRate->AccountID);
            local.FromCurrencyID = pRspQryExchangeRate->FromCurrencyID;
            local.ToCurrencyID = pRspQryExchangeRate->ToCurrencyID;
            // The rate and FromCurrencyUnit reach the handler as two separate values, and no
            // per-unit division is applied here.
            local.ExchangeRate = pRspQryExchangeRate->ExchangeRate;
            local.FromCurrencyUnit = pRspQryExchangeRate->FromCurrencyUnit;
        }

        // The handler receives the converted objects through the same GetSpi lookup at p plus four
        // bytes that every method in this group uses.
        GetSpi((ab*)((byte*)p + 4)).OnRspQryExchangeRate(local, local2, nRequestID, bIsLast);
    }
}
#endregion OnRspQryExchangeRate
#endregion RSP end
