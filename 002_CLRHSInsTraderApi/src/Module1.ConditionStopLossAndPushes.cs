/*
 * Turns records delivered by the native trading layer into managed objects and forwards them to
 * the managed handler held by the native implementation object p. Each callback copies fields out
 * of a raw structure by reading at fixed byte offsets: text through CCLRTools.PtrCharToString,
 * numbers and one-byte codes by casting the address to int*, double* or sbyte*. It then calls the
 * method of the same name on p->m_managed. A null structure pointer becomes a null object, and the
 * handler is still called. The response callbacks also convert an error structure and pass the
 * request number and last-record flag through unchanged.
 */
using System;
using System.Runtime.InteropServices;
using CLRHSInsTraderApi;

internal partial class Module1
{

    /// <summary>
    /// Converts one condition-order query result. The error structure and the record are converted
    /// independently, so the handler can receive an error with no record, a record with no error,
    /// both, or two nulls. The [MarshalAs(UnmanagedType.U1)] attribute makes bIsLast a one-byte
    /// boolean on the native side; it and nRequestID reach the handler untouched.
    /// </summary>
    internal unsafe static void OnRspQryConditionCallback(CCLRHSInsTraderSpi_impl* p, CHSInsConditionField* pCondition, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsConditionField csPCondition;

        // Stays null when the native side sends no error structure, and the handler then receives
        // null for it.
        CSHSInsRspInfoField csPRspInfo = null;

        // The pointer is compared through IntPtr, so only a null address is turned away; a caller
        // must pass either null or the address of a complete structure, since any other address is
        // read directly.
        if ((IntPtr)pRspInfo != IntPtr.Zero)
        {

            csPRspInfo = new CSHSInsRspInfoField();
            // The error structure starts with a four-byte integer code at offset 0, so its message
            // text begins right after it at offset 4; the same two reads repeat in every response
            // callback here.
            csPRspInfo.ErrorID = *((int*)((int)pRspInfo + 0));
            csPRspInfo.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((int)pRspInfo + 4));

        }
        // Assigned here rather than at declaration, but it must happen before the handler call
        // below so the local is definitely assigned even when pCondition is null.
        csPCondition = null;

        if ((IntPtr)pCondition != IntPtr.Zero)
        {

            csPCondition = new CSHSInsConditionField();
            // AccountID sits at offset 0 and OrderSysID begins at 19, so the account text spans 19
            // bytes. The string reader is given only a start address, so each text width here is
            // implied by where the next field starts, for example 32 bytes for OrderSysID (19 to
            // 51) and 5 for ExchangeID (51 to 56).
            csPCondition.AccountID = CCLRTools.PtrCharToString((sbyte*)pCondition);
            csPCondition.OrderSysID = CCLRTools.PtrCharToString((sbyte*)((int)pCondition + 19));
            csPCondition.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((int)pCondition + 51));
            csPCondition.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((int)pCondition + 56));
            // InstrumentID starts at 56 and the first number at 140. Every int offset in this
            // block is a multiple of 4 and every double offset a multiple of 8, which leaves
            // unread gaps such as byte 155 before OrderCommand at 156 and bytes 164 to 167 before
            // SpringPrice at 168.
            csPCondition.OrderVolume = *((int*)((int)pCondition + 140));
            csPCondition.OrderPrice = *((double*)((int)pCondition + 144));
            // Direction, OffsetFlag and HedgeType are single signed bytes at 152, 153 and 154,
            // copied as raw codes with no translation.
            csPCondition.Direction = *((sbyte*)((int)pCondition + 152));
            csPCondition.OffsetFlag = *((sbyte*)((int)pCondition + 153));
            csPCondition.HedgeType = *((sbyte*)((int)pCondition + 154));
            csPCondition.OrderCommand = *((int*)((int)pCondition + 156));
            csPCondition.MinVolume = *((int*)((int)pCondition + 160));
            csPCondition.SpringPrice = *((double*)((int)pCondition + 168));
            csPCondition.SwapOrderFlag = *((sbyte*)((int)pCondition + 176));
            csPCondition.ContingentConditionType = *((sbyte*)((int)pCondition + 177));
            csPCondition.ContingentPriceType = *((sbyte*)((int)pCondition + 178));
            csPCondition.ContingentType = *((sbyte*)((int)pCondition + 179));
            csPCondition.ContingentPrice = *((double*)((int)pCondition + 184));
            csPCondition.ContingentTimes = *((int*)((int)pCondition + 192));
            csPCondition.OrderPriceType = *((sbyte*)((int)pCondition + 196));
            csPCondition.PriceFloatTicks = *((double*)((int)pCondition + 200));
            csPCondition.ActiveDate = *((int*)((int)pCondition + 208));
            // ConditionID occupies 212 to 243, which leaves ConditionStatus a single byte at 244
            // and puts InsertDate at 248, the next multiple of 4.
            csPCondition.ConditionID = CCLRTools.PtrCharToString((sbyte*)((int)pCondition + 212));
            csPCondition.ConditionStatus = *((sbyte*)((int)pCondition + 244));
            // The date and time fields are copied as plain integers; no conversion to date values
            // happens in this layer.
            csPCondition.InsertDate = *((int*)((int)pCondition + 248));
            csPCondition.InsertTime = *((int*)((int)pCondition + 252));
            csPCondition.ContingentDate = *((int*)((int)pCondition + 256));
            csPCondition.ContingentTime = *((int*)((int)pCondition + 260));
            csPCondition.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((int)pCondition + 264));

        }


        // Nothing in this callback catches an exception thrown by the handler, so one raised there
        // propagates out of this method.
        p->m_managed.OnRspQryCondition(csPCondition, csPRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts the reply to a stop-loss insertion with the same steps as the condition query: an
    /// optional error, an optional record, then one handler call. Its layout differs from the query
    /// record: after the 19-byte account field come ExchangeID at 19 and InstrumentID at 24, with
    /// no order number between them.
    /// </summary>
    internal unsafe static void OnRspStopLossInsertCallback(CCLRHSInsTraderSpi_impl* p, CHSInsRspStopLossInsertField* pRspStopLossInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspStopLossInsertField csPRspStopLossInsert;

        CSHSInsRspInfoField csPRspInfo = null;

        if ((IntPtr)pRspInfo != IntPtr.Zero)
        {

            csPRspInfo = new CSHSInsRspInfoField();
            csPRspInfo.ErrorID = *((int*)((int)pRspInfo + 0));
            csPRspInfo.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((int)pRspInfo + 4));

        }
        csPRspStopLossInsert = null;

        if ((IntPtr)pRspStopLossInsert != IntPtr.Zero)
        {

            csPRspStopLossInsert = new CSHSInsRspStopLossInsertField();
            csPRspStopLossInsert.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspStopLossInsert);
            csPRspStopLossInsert.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((int)pRspStopLossInsert + 19));
            csPRspStopLossInsert.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((int)pRspStopLossInsert + 24));
            // InstrumentID runs from 24 up to the first number at 108; the numeric offsets keep
            // the same pattern as above, e.g. MinVolume at 128 is followed by SpringPrice at 136,
            // skipping 132 to 135.
            csPRspStopLossInsert.OrderVolume = *((int*)((int)pRspStopLossInsert + 108));
            csPRspStopLossInsert.OrderPrice = *((double*)((int)pRspStopLossInsert + 112));
            csPRspStopLossInsert.Direction = *((sbyte*)((int)pRspStopLossInsert + 120));
            csPRspStopLossInsert.OffsetFlag = *((sbyte*)((int)pRspStopLossInsert + 121));
            csPRspStopLossInsert.HedgeType = *((sbyte*)((int)pRspStopLossInsert + 122));
            csPRspStopLossInsert.OrderCommand = *((int*)((int)pRspStopLossInsert + 124));
            csPRspStopLossInsert.MinVolume = *((int*)((int)pRspStopLossInsert + 128));
            csPRspStopLossInsert.SpringPrice = *((double*)((int)pRspStopLossInsert + 136));
            csPRspStopLossInsert.SwapOrderFlag = *((sbyte*)((int)pRspStopLossInsert + 144));
            // Bytes 145 to 151 after the SwapOrderFlag byte are skipped, and StopLossPrice starts
            // at 152, a multiple of 8.
            csPRspStopLossInsert.StopLossPrice = *((double*)((int)pRspStopLossInsert + 152));
            csPRspStopLossInsert.StopProfitPrice = *((double*)((int)pRspStopLossInsert + 160));
            csPRspStopLossInsert.BasePrice = *((double*)((int)pRspStopLossInsert + 168));
            csPRspStopLossInsert.LossFloatTicks = *((double*)((int)pRspStopLossInsert + 176));
            csPRspStopLossInsert.LossPriceType = *((sbyte*)((int)pRspStopLossInsert + 184));
            csPRspStopLossInsert.LossTimes = *((int*)((int)pRspStopLossInsert + 188));
            csPRspStopLossInsert.ProfitPriceType = *((sbyte*)((int)pRspStopLossInsert + 192));
            csPRspStopLossInsert.ProfitTimes = *((int*)((int)pRspStopLossInsert + 196));
            csPRspStopLossInsert.ClosePriceType = *((sbyte*)((int)pRspStopLossInsert + 200));
            csPRspStopLossInsert.CloseFloatTicks = *((double*)((int)pRspStopLossInsert + 208));
            // StopType is a single byte at 216 and the StopID text starts at the very next byte,
            // 217, so text fields start on any byte; StopStatus follows 32 bytes later at 249.
            csPRspStopLossInsert.StopType = *((sbyte*)((int)pRspStopLossInsert + 216));
            csPRspStopLossInsert.StopID = CCLRTools.PtrCharToString((sbyte*)((int)pRspStopLossInsert + 217));
            csPRspStopLossInsert.StopStatus = *((sbyte*)((int)pRspStopLossInsert + 249));

        }


        p->m_managed.OnRspStopLossInsert(csPRspStopLossInsert, csPRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts the reply to a stop-loss status change, a short record of AccountID text (0 to 18),
    /// StopID text (19 to 50) and a StopStatus byte at 51.
    /// </summary>
    internal unsafe static void OnRspStopLossStatusActionCallback(CCLRHSInsTraderSpi_impl* p, CHSInsRspStopLossStatusActionField* pRspStopLossStatusAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspStopLossStatusActionField csPRspStopLossStatusAction;

        CSHSInsRspInfoField csPRspInfo = null;

        if ((IntPtr)pRspInfo != IntPtr.Zero)
        {

            csPRspInfo = new CSHSInsRspInfoField();
            csPRspInfo.ErrorID = *((int*)((int)pRspInfo + 0));
            csPRspInfo.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((int)pRspInfo + 4));

        }
        csPRspStopLossStatusAction = null;

        if ((IntPtr)pRspStopLossStatusAction != IntPtr.Zero)
        {

            csPRspStopLossStatusAction = new CSHSInsRspStopLossStatusActionField();
            csPRspStopLossStatusAction.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspStopLossStatusAction);
            csPRspStopLossStatusAction.StopID = CCLRTools.PtrCharToString((sbyte*)((int)pRspStopLossStatusAction + 19));
            csPRspStopLossStatusAction.StopStatus = *((sbyte*)((int)pRspStopLossStatusAction + 51));

        }


        p->m_managed.OnRspStopLossStatusAction(csPRspStopLossStatusAction, csPRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts the reply to a stop-loss modification. After the 19-byte account field, byte 19 is
    /// left unread so OrderVolume starts at 20, and OrderPrice follows at 24. StopID spans 32 to 63
    /// and the price fields resume at 64. No exchange, instrument or status is read from this
    /// record.
    /// </summary>
    internal unsafe static void OnRspStopLossActionCallback(CCLRHSInsTraderSpi_impl* p, CHSInsRspStopLossActionField* pRspStopLossAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspStopLossActionField csPRspStopLossAction;

        CSHSInsRspInfoField csPRspInfo = null;

        if ((IntPtr)pRspInfo != IntPtr.Zero)
        {

            csPRspInfo = new CSHSInsRspInfoField();
            csPRspInfo.ErrorID = *((int*)((int)pRspInfo + 0));
            csPRspInfo.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((int)pRspInfo + 4));

        }
        csPRspStopLossAction = null;

        if ((IntPtr)pRspStopLossAction != IntPtr.Zero)
        {

            csPRspStopLossAction = new CSHSInsRspStopLossActionField();
            csPRspStopLossAction.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspStopLossAction);
            csPRspStopLossAction.OrderVolume = *((int*)((int)pRspStopLossAction + 20));
            csPRspStopLossAction.OrderPrice = *((double*)((int)pRspStopLossAction + 24));
            csPRspStopLossAction.StopID = CCLRTools.PtrCharToString((sbyte*)((int)pRspStopLossAction + 32));
            csPRspStopLossAction.StopLossPrice = *((double*)((int)pRspStopLossAction + 64));
            csPRspStopLossAction.StopProfitPrice = *((double*)((int)pRspStopLossAction + 72));
            csPRspStopLossAction.BasePrice = *((double*)((int)pRspStopLossAction + 80));
            csPRspStopLossAction.LossFloatTicks = *((double*)((int)pRspStopLossAction + 88));
            csPRspStopLossAction.LossPriceType = *((sbyte*)((int)pRspStopLossAction + 96));
            csPRspStopLossAction.LossTimes = *((int*)((int)pRspStopLossAction + 100));
            csPRspStopLossAction.ProfitPriceType = *((sbyte*)((int)pRspStopLossAction + 104));
            csPRspStopLossAction.ProfitTimes = *((int*)((int)pRspStopLossAction + 108));
            csPRspStopLossAction.ClosePriceType = *((sbyte*)((int)pRspStopLossAction + 112));
            csPRspStopLossAction.CloseFloatTicks = *((double*)((int)pRspStopLossAction + 120));
            csPRspStopLossAction.StopType = *((sbyte*)((int)pRspStopLossAction + 128));

        }


        p->m_managed.OnRspStopLossAction(csPRspStopLossAction, csPRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts one stop-loss query result. Its first block, AccountID through SwapOrderFlag at
    /// offsets 0 to 176, uses exactly the same offsets as the condition record above, so a change
    /// to that shared layout has to be made in both methods; it then continues with stop-loss
    /// prices and types instead of the contingent fields.
    /// </summary>
    internal unsafe static void OnRspQryStopLossCallback(CCLRHSInsTraderSpi_impl* p, CHSInsStopLossField* pStopLoss, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsStopLossField csPStopLoss;

        CSHSInsRspInfoField csPRspInfo = null;

        if ((IntPtr)pRspInfo != IntPtr.Zero)
        {

            csPRspInfo = new CSHSInsRspInfoField();
            csPRspInfo.ErrorID = *((int*)((int)pRspInfo + 0));
            csPRspInfo.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((int)pRspInfo + 4));

        }
        csPStopLoss = null;

        if ((IntPtr)pStopLoss != IntPtr.Zero)
        {

            csPStopLoss = new CSHSInsStopLossField();
            csPStopLoss.AccountID = CCLRTools.PtrCharToString((sbyte*)pStopLoss);
            csPStopLoss.OrderSysID = CCLRTools.PtrCharToString((sbyte*)((int)pStopLoss + 19));
            csPStopLoss.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((int)pStopLoss + 51));
            csPStopLoss.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((int)pStopLoss + 56));
            csPStopLoss.OrderVolume = *((int*)((int)pStopLoss + 140));
            csPStopLoss.OrderPrice = *((double*)((int)pStopLoss + 144));
            csPStopLoss.Direction = *((sbyte*)((int)pStopLoss + 152));
            csPStopLoss.OffsetFlag = *((sbyte*)((int)pStopLoss + 153));
            csPStopLoss.HedgeType = *((sbyte*)((int)pStopLoss + 154));
            csPStopLoss.OrderCommand = *((int*)((int)pStopLoss + 156));
            csPStopLoss.MinVolume = *((int*)((int)pStopLoss + 160));
            csPStopLoss.SpringPrice = *((double*)((int)pStopLoss + 168));
            csPStopLoss.SwapOrderFlag = *((sbyte*)((int)pStopLoss + 176));
            // The SwapOrderFlag byte at 176 is followed by seven unread bytes, and StopLossPrice
            // starts at 184, the next multiple of 8.
            csPStopLoss.StopLossPrice = *((double*)((int)pStopLoss + 184));
            csPStopLoss.StopProfitPrice = *((double*)((int)pStopLoss + 192));
            csPStopLoss.BasePrice = *((double*)((int)pStopLoss + 200));
            csPStopLoss.LossFloatTicks = *((double*)((int)pStopLoss + 208));
            csPStopLoss.LossPriceType = *((sbyte*)((int)pStopLoss + 216));
            csPStopLoss.LossTimes = *((int*)((int)pStopLoss + 220));
            csPStopLoss.ProfitPriceType = *((sbyte*)((int)pStopLoss + 224));
            csPStopLoss.ProfitTimes = *((int*)((int)pStopLoss + 228));
            csPStopLoss.ClosePriceType = *((sbyte*)((int)pStopLoss + 232));
            csPStopLoss.CloseFloatTicks = *((double*)((int)pStopLoss + 240));
            csPStopLoss.StopType = *((sbyte*)((int)pStopLoss + 248));
            // The StopType byte at 248 is directly followed by StopID text at 249, which runs 32
            // bytes to StopStatus at 281; InsertDate then starts at 284.
            csPStopLoss.StopID = CCLRTools.PtrCharToString((sbyte*)((int)pStopLoss + 249));
            csPStopLoss.StopStatus = *((sbyte*)((int)pStopLoss + 281));
            csPStopLoss.InsertDate = *((int*)((int)pStopLoss + 284));
            csPStopLoss.InsertTime = *((int*)((int)pStopLoss + 288));
            csPStopLoss.ContingentDate = *((int*)((int)pStopLoss + 292));
            csPStopLoss.ContingentTime = *((int*)((int)pStopLoss + 296));
            csPStopLoss.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((int)pStopLoss + 300));

        }


        p->m_managed.OnRspQryStopLoss(csPStopLoss, csPRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts one row of a risk-settlement position query, the largest record in this file, with
    /// text at offsets 0, 19, 24, 280, 376, 408 and 440 and the numeric fields between them.
    /// </summary>
    internal unsafe static void OnRspQryRiskSettleInvstPositionCallback(CCLRHSInsTraderSpi_impl* p, CHSInsRspQryRiskSettleInvstPositionField* pRspQryRiskSettleInvstPosition, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspQryRiskSettleInvstPositionField csPRspQryRiskSettleInvstPosition;

        CSHSInsRspInfoField csPRspInfo = null;

        if ((IntPtr)pRspInfo != IntPtr.Zero)
        {

            csPRspInfo = new CSHSInsRspInfoField();
            csPRspInfo.ErrorID = *((int*)((int)pRspInfo + 0));
            csPRspInfo.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((int)pRspInfo + 4));

        }
        csPRspQryRiskSettleInvstPosition = null;

        if ((IntPtr)pRspQryRiskSettleInvstPosition != IntPtr.Zero)
        {

            csPRspQryRiskSettleInvstPosition = new CSHSInsRspQryRiskSettleInvstPositionField();
            csPRspQryRiskSettleInvstPosition.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspQryRiskSettleInvstPosition);
            csPRspQryRiskSettleInvstPosition.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((int)pRspQryRiskSettleInvstPosition + 19));
            csPRspQryRiskSettleInvstPosition.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((int)pRspQryRiskSettleInvstPosition + 24));
            // InstrumentID runs from 24 to 104, 81 bytes, so Direction and HedgeType are the bytes
            // at 105 and 106 and YdPositionVolume starts at 108.
            csPRspQryRiskSettleInvstPosition.Direction = *((sbyte*)((int)pRspQryRiskSettleInvstPosition + 105));
            csPRspQryRiskSettleInvstPosition.HedgeType = *((sbyte*)((int)pRspQryRiskSettleInvstPosition + 106));
            csPRspQryRiskSettleInvstPosition.YdPositionVolume = *((int*)((int)pRspQryRiskSettleInvstPosition + 108));
            csPRspQryRiskSettleInvstPosition.PositionVolume = *((int*)((int)pRspQryRiskSettleInvstPosition + 112));
            csPRspQryRiskSettleInvstPosition.TodayPositionVolume = *((int*)((int)pRspQryRiskSettleInvstPosition + 116));
            csPRspQryRiskSettleInvstPosition.AvailablePositionVolume = *((int*)((int)pRspQryRiskSettleInvstPosition + 120));
            csPRspQryRiskSettleInvstPosition.TodayAvailablePositionVolume = *((int*)((int)pRspQryRiskSettleInvstPosition + 124));
            csPRspQryRiskSettleInvstPosition.PositionMargin = *((double*)((int)pRspQryRiskSettleInvstPosition + 128));
            csPRspQryRiskSettleInvstPosition.Premium = *((double*)((int)pRspQryRiskSettleInvstPosition + 136));
            csPRspQryRiskSettleInvstPosition.Commission = *((double*)((int)pRspQryRiskSettleInvstPosition + 144));
            csPRspQryRiskSettleInvstPosition.OpenFrozenVolume = *((int*)((int)pRspQryRiskSettleInvstPosition + 152));
            csPRspQryRiskSettleInvstPosition.CloseFrozenVolume = *((int*)((int)pRspQryRiskSettleInvstPosition + 156));
            csPRspQryRiskSettleInvstPosition.CombVolume = *((int*)((int)pRspQryRiskSettleInvstPosition + 160));
            csPRspQryRiskSettleInvstPosition.ExerciseFrozenVolume = *((int*)((int)pRspQryRiskSettleInvstPosition + 164));
            csPRspQryRiskSettleInvstPosition.FrozenMargin = *((double*)((int)pRspQryRiskSettleInvstPosition + 168));
            csPRspQryRiskSettleInvstPosition.ExerciseFrozenMargin = *((double*)((int)pRspQryRiskSettleInvstPosition + 176));
            csPRspQryRiskSettleInvstPosition.FrozenPremium = *((double*)((int)pRspQryRiskSettleInvstPosition + 184));
            csPRspQryRiskSettleInvstPosition.FrozenCommission = *((double*)((int)pRspQryRiskSettleInvstPosition + 192));
            csPRspQryRiskSettleInvstPosition.OpenVolume = *((int*)((int)pRspQryRiskSettleInvstPosition + 200));
            csPRspQryRiskSettleInvstPosition.CloseVolume = *((int*)((int)pRspQryRiskSettleInvstPosition + 204));
            csPRspQryRiskSettleInvstPosition.OpenBalance = *((double*)((int)pRspQryRiskSettleInvstPosition + 208));
            csPRspQryRiskSettleInvstPosition.CloseBalance = *((double*)((int)pRspQryRiskSettleInvstPosition + 216));
            csPRspQryRiskSettleInvstPosition.OpenCost = *((double*)((int)pRspQryRiskSettleInvstPosition + 224));
            csPRspQryRiskSettleInvstPosition.PositionCost = *((double*)((int)pRspQryRiskSettleInvstPosition + 232));
            csPRspQryRiskSettleInvstPosition.PositionProfit = *((double*)((int)pRspQryRiskSettleInvstPosition + 240));
            csPRspQryRiskSettleInvstPosition.CloseProfit = *((double*)((int)pRspQryRiskSettleInvstPosition + 248));
            csPRspQryRiskSettleInvstPosition.PositionProfitByDate = *((double*)((int)pRspQryRiskSettleInvstPosition + 256));
            csPRspQryRiskSettleInvstPosition.CloseProfitByDate = *((double*)((int)pRspQryRiskSettleInvstPosition + 264));
            csPRspQryRiskSettleInvstPosition.OptionsMarketValue = *((double*)((int)pRspQryRiskSettleInvstPosition + 272));
            // UnderlyingInstrID spans 280 to 360, again 81 bytes, and the byte right after it,
            // 361, is read as CurrencyID, a single signed byte code rather than a string.
            csPRspQryRiskSettleInvstPosition.UnderlyingInstrID = CCLRTools.PtrCharToString((sbyte*)((int)pRspQryRiskSettleInvstPosition + 280));
            csPRspQryRiskSettleInvstPosition.CurrencyID = *((sbyte*)((int)pRspQryRiskSettleInvstPosition + 361));
            csPRspQryRiskSettleInvstPosition.TASPositionVolume = *((int*)((int)pRspQryRiskSettleInvstPosition + 364));
            csPRspQryRiskSettleInvstPosition.TASPositionCost = *((double*)((int)pRspQryRiskSettleInvstPosition + 368));
            // ExchangeAccountID, ProductAccountID and ProductCombiID are consecutive text fields
            // 32 bytes apart, at 376, 408 and 440.
            csPRspQryRiskSettleInvstPosition.ExchangeAccountID = CCLRTools.PtrCharToString((sbyte*)((int)pRspQryRiskSettleInvstPosition + 376));
            csPRspQryRiskSettleInvstPosition.ProductAccountID = CCLRTools.PtrCharToString((sbyte*)((int)pRspQryRiskSettleInvstPosition + 408));
            csPRspQryRiskSettleInvstPosition.ProductCombiID = CCLRTools.PtrCharToString((sbyte*)((int)pRspQryRiskSettleInvstPosition + 440));

        }


        p->m_managed.OnRspQryRiskSettleInvstPosition(csPRspQryRiskSettleInvstPosition, csPRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts one product-status row. Unlike the other records here it does not begin with an
    /// account: ExchangeID is at 0 and ProductID at 5, each 5 bytes wide, and the status byte
    /// follows at 10.
    /// </summary>
    internal unsafe static void OnRspQryRiskSettleProductStatusCallback(CCLRHSInsTraderSpi_impl* p, CHSInsRspQryRiskSettleProductStatusField* pRspQryRiskSettleProductStatus, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspQryRiskSettleProductStatusField csPRspQryRiskSettleProductStatus;

        CSHSInsRspInfoField csPRspInfo = null;

        if ((IntPtr)pRspInfo != IntPtr.Zero)
        {

            csPRspInfo = new CSHSInsRspInfoField();
            csPRspInfo.ErrorID = *((int*)((int)pRspInfo + 0));
            csPRspInfo.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((int)pRspInfo + 4));

        }
        csPRspQryRiskSettleProductStatus = null;

        if ((IntPtr)pRspQryRiskSettleProductStatus != IntPtr.Zero)
        {

            csPRspQryRiskSettleProductStatus = new CSHSInsRspQryRiskSettleProductStatusField();
            csPRspQryRiskSettleProductStatus.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pRspQryRiskSettleProductStatus);
            csPRspQryRiskSettleProductStatus.ProductID = CCLRTools.PtrCharToString((sbyte*)((int)pRspQryRiskSettleProductStatus + 5));
            csPRspQryRiskSettleProductStatus.ProductStatus = *((sbyte*)((int)pRspQryRiskSettleProductStatus + 10));

        }


        p->m_managed.OnRspQryRiskSettleProductStatus(csPRspQryRiskSettleProductStatus, csPRspInfo, nRequestID, bIsLast);
    }


    /// <summary>
    /// Converts an order push. Push callbacks carry no error structure, request number or
    /// last-record flag, so the handler receives only the record, or null if the pointer is null.
    /// </summary>
    internal unsafe static void OnRtnOrderCallback(CCLRHSInsTraderSpi_impl* p, CHSInsOrderField* pOrder)
    {
        CSHSInsOrderField csPOrder = null;

        if ((IntPtr)pOrder != IntPtr.Zero)
        {

            csPOrder = new CSHSInsOrderField();
            csPOrder.AccountID = CCLRTools.PtrCharToString((sbyte*)pOrder);
            csPOrder.OrderSysID = CCLRTools.PtrCharToString((sbyte*)((int)pOrder + 19));
            csPOrder.BrokerOrderID = CCLRTools.PtrCharToString((sbyte*)((int)pOrder + 51));
            // BrokerOrderID spans 51 to 83; SessionID at 84 is the first number, and the OrderRef
            // text resumes straight after it at 88 and runs 33 bytes to ExchangeID at 121.
            csPOrder.SessionID = *((int*)((int)pOrder + 84));
            csPOrder.OrderRef = CCLRTools.PtrCharToString((sbyte*)((int)pOrder + 88));
            csPOrder.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((int)pOrder + 121));
            csPOrder.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((int)pOrder + 126));
            // InstrumentID here runs 126 to 206, so the three one-byte codes sit at 207 to 209 and
            // OrderPrice starts at 216, the next multiple of 8.
            csPOrder.Direction = *((sbyte*)((int)pOrder + 207));
            csPOrder.OffsetFlag = *((sbyte*)((int)pOrder + 208));
            csPOrder.HedgeType = *((sbyte*)((int)pOrder + 209));
            csPOrder.OrderPrice = *((double*)((int)pOrder + 216));
            csPOrder.OrderVolume = *((int*)((int)pOrder + 224));
            csPOrder.OrderStatus = *((sbyte*)((int)pOrder + 228));
            csPOrder.TradeVolume = *((int*)((int)pOrder + 232));
            csPOrder.CancelVolume = *((int*)((int)pOrder + 236));
            csPOrder.TradePrice = *((double*)((int)pOrder + 240));
            csPOrder.TradingDay = *((int*)((int)pOrder + 248));
            csPOrder.InsertDate = *((int*)((int)pOrder + 252));
            csPOrder.InsertTime = *((int*)((int)pOrder + 256));
            csPOrder.ReportTime = *((int*)((int)pOrder + 260));
            csPOrder.CancelTime = *((int*)((int)pOrder + 264));
            csPOrder.OrderCommand = *((int*)((int)pOrder + 268));
            csPOrder.MinVolume = *((int*)((int)pOrder + 272));
            csPOrder.SpringPrice = *((double*)((int)pOrder + 280));
            csPOrder.SwapOrderFlag = *((sbyte*)((int)pOrder + 288));
            csPOrder.ForceCloseReason = *((sbyte*)((int)pOrder + 289));
            // ErrorMsg starts at 290 and the next field at 546, a 256-byte text area;
            // UnderlyingInstrID then takes 81 bytes up to the OrderSource byte at 627.
            csPOrder.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((int)pOrder + 290));
            csPOrder.UnderlyingInstrID = CCLRTools.PtrCharToString((sbyte*)((int)pOrder + 546));
            csPOrder.OrderSource = *((sbyte*)((int)pOrder + 627));
            // The trailing text fields follow one another with no numbers between them:
            // CombPositionID takes 33 bytes (628 to 660) and the next three take 32 each.
            csPOrder.CombPositionID = CCLRTools.PtrCharToString((sbyte*)((int)pOrder + 628));
            csPOrder.ExchangeAccountID = CCLRTools.PtrCharToString((sbyte*)((int)pOrder + 661));
            csPOrder.UserApplicationInfo = CCLRTools.PtrCharToString((sbyte*)((int)pOrder + 693));
            csPOrder.ProductAccountID = CCLRTools.PtrCharToString((sbyte*)((int)pOrder + 725));
            csPOrder.ProductCombiID = CCLRTools.PtrCharToString((sbyte*)((int)pOrder + 757));

        }


        p->m_managed.OnRtnOrder(csPOrder);
    }

    /// <summary>
    /// Converts a trade push. TradeID sits between AccountID and OrderSysID, which shifts the
    /// fields it shares with the order record by 32 bytes: OrderSysID is at 51 here instead of 19,
    /// and SessionID at 116 instead of 84.
    /// </summary>
    internal unsafe static void OnRtnTradeCallback(CCLRHSInsTraderSpi_impl* p, CHSInsTradeField* pTrade)
    {
        CSHSInsTradeField csPTrade = null;

        if ((IntPtr)pTrade != IntPtr.Zero)
        {

            csPTrade = new CSHSInsTradeField();
            csPTrade.AccountID = CCLRTools.PtrCharToString((sbyte*)pTrade);
            csPTrade.TradeID = CCLRTools.PtrCharToString((sbyte*)((int)pTrade + 19));
            csPTrade.OrderSysID = CCLRTools.PtrCharToString((sbyte*)((int)pTrade + 51));
            csPTrade.BrokerOrderID = CCLRTools.PtrCharToString((sbyte*)((int)pTrade + 83));
            csPTrade.SessionID = *((int*)((int)pTrade + 116));
            csPTrade.OrderRef = CCLRTools.PtrCharToString((sbyte*)((int)pTrade + 120));
            csPTrade.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((int)pTrade + 153));
            csPTrade.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((int)pTrade + 158));
            // InstrumentID runs 158 to 238, so the three one-byte codes are at 239 to 241 and
            // TradeVolume starts at 244.
            csPTrade.Direction = *((sbyte*)((int)pTrade + 239));
            csPTrade.OffsetFlag = *((sbyte*)((int)pTrade + 240));
            csPTrade.HedgeType = *((sbyte*)((int)pTrade + 241));
            csPTrade.TradeVolume = *((int*)((int)pTrade + 244));
            csPTrade.TradePrice = *((double*)((int)pTrade + 248));
            csPTrade.TradingDay = *((int*)((int)pTrade + 256));
            csPTrade.TotalTradeVolume = *((int*)((int)pTrade + 260));
            csPTrade.OrderPrice = *((double*)((int)pTrade + 264));
            csPTrade.OrderVolume = *((int*)((int)pTrade + 272));
            csPTrade.OrderStatus = *((sbyte*)((int)pTrade + 276));
            csPTrade.TradeDate = *((int*)((int)pTrade + 280));
            csPTrade.TradeTime = *((int*)((int)pTrade + 284));
            csPTrade.Commission = *((double*)((int)pTrade + 288));
            csPTrade.UnderlyingInstrID = CCLRTools.PtrCharToString((sbyte*)((int)pTrade + 296));
            csPTrade.CombPositionID = CCLRTools.PtrCharToString((sbyte*)((int)pTrade + 377));
            csPTrade.ExchangeAccountID = CCLRTools.PtrCharToString((sbyte*)((int)pTrade + 410));
            // ExchangeAccountID runs 410 to 441, and bytes 442 to 447 stay unread so CloseProfit
            // starts at 448, a multiple of 8.
            csPTrade.CloseProfit = *((double*)((int)pTrade + 448));
            csPTrade.CloseProfitByDate = *((double*)((int)pTrade + 456));
            csPTrade.ProductAccountID = CCLRTools.PtrCharToString((sbyte*)((int)pTrade + 464));
            csPTrade.ProductCombiID = CCLRTools.PtrCharToString((sbyte*)((int)pTrade + 496));

        }


        p->m_managed.OnRtnTrade(csPTrade);
    }

    /// <summary>
    /// Converts an exercise push. Its first 207 bytes use the same offsets as the order record,
    /// with ExerciseOrderSysID and ExerciseRef where OrderSysID and OrderRef sit there, but it
    /// reads no direction or price fields.
    /// </summary>
    internal unsafe static void OnRtnExerciseCallback(CCLRHSInsTraderSpi_impl* p, CHSInsExerciseField* pExercise)
    {
        CSHSInsExerciseField csPExercise = null;

        if ((IntPtr)pExercise != IntPtr.Zero)
        {

            csPExercise = new CSHSInsExerciseField();
            csPExercise.AccountID = CCLRTools.PtrCharToString((sbyte*)pExercise);
            csPExercise.ExerciseOrderSysID = CCLRTools.PtrCharToString((sbyte*)((int)pExercise + 19));
            csPExercise.BrokerOrderID = CCLRTools.PtrCharToString((sbyte*)((int)pExercise + 51));
            csPExercise.SessionID = *((int*)((int)pExercise + 84));
            csPExercise.ExerciseRef = CCLRTools.PtrCharToString((sbyte*)((int)pExercise + 88));
            csPExercise.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((int)pExercise + 121));
            csPExercise.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((int)pExercise + 126));
            csPExercise.HedgeType = *((sbyte*)((int)pExercise + 207));
            csPExercise.ExerciseType = *((sbyte*)((int)pExercise + 208));
            csPExercise.OrderVolume = *((int*)((int)pExercise + 212));
            csPExercise.OrderStatus = *((sbyte*)((int)pExercise + 216));
            csPExercise.InsertDate = *((int*)((int)pExercise + 220));
            csPExercise.InsertTime = *((int*)((int)pExercise + 224));
            // ErrorMsg is again a 256-byte area, 228 to 483, followed by the 81-byte
            // UnderlyingInstrID and three one-byte codes at 565 to 567, so the two margin doubles
            // start at 568 and 576 with no gap.
            csPExercise.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((int)pExercise + 228));
            csPExercise.UnderlyingInstrID = CCLRTools.PtrCharToString((sbyte*)((int)pExercise + 484));
            csPExercise.OrderSource = *((sbyte*)((int)pExercise + 565));
            csPExercise.CloseFlag = *((sbyte*)((int)pExercise + 566));
            csPExercise.OffsetFlag = *((sbyte*)((int)pExercise + 567));
            csPExercise.ExercisePreFrozenMargin = *((double*)((int)pExercise + 568));
            csPExercise.ExercisePreFrozenCommission = *((double*)((int)pExercise + 576));

        }


        p->m_managed.OnRtnExercise(csPExercise);
    }

    /// <summary>
    /// Converts a combination push. AccountID takes 19 bytes and SessionID starts at 20;
    /// ComOrderRef (24 to 56) and CombOrderSysID (57 to 88) lead to CombPositionID at 89, then the
    /// 5-byte ExchangeID at 122 and InstrumentID at 127.
    /// </summary>
    internal unsafe static void OnRtnCombActionCallback(CCLRHSInsTraderSpi_impl* p, CHSInsCombActionField* pCombAction)
    {
        CSHSInsCombActionField csPCombAction = null;

        if ((IntPtr)pCombAction != IntPtr.Zero)
        {

            csPCombAction = new CSHSInsCombActionField();
            csPCombAction.AccountID = CCLRTools.PtrCharToString((sbyte*)pCombAction);
            csPCombAction.SessionID = *((int*)((int)pCombAction + 20));
            csPCombAction.ComOrderRef = CCLRTools.PtrCharToString((sbyte*)((int)pCombAction + 24));
            csPCombAction.CombOrderSysID = CCLRTools.PtrCharToString((sbyte*)((int)pCombAction + 57));
            csPCombAction.CombPositionID = CCLRTools.PtrCharToString((sbyte*)((int)pCombAction + 89));
            csPCombAction.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((int)pCombAction + 122));
            csPCombAction.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((int)pCombAction + 127));
            // CombStrategyID starts at 208, right after the 81-byte InstrumentID (127 to 207), and
            // spans 9 bytes up to the Direction byte at 217.
            csPCombAction.CombStrategyID = CCLRTools.PtrCharToString((sbyte*)((int)pCombAction + 208));
            csPCombAction.Direction = *((sbyte*)((int)pCombAction + 217));
            csPCombAction.CombDirection = *((sbyte*)((int)pCombAction + 218));
            csPCombAction.HedgeType = *((sbyte*)((int)pCombAction + 219));
            csPCombAction.OrderVolume = *((int*)((int)pCombAction + 220));
            csPCombAction.PositionMargin = *((double*)((int)pCombAction + 224));
            csPCombAction.OrderStatus = *((sbyte*)((int)pCombAction + 232));
            csPCombAction.TradingDay = *((int*)((int)pCombAction + 236));
            csPCombAction.InsertDate = *((int*)((int)pCombAction + 240));
            csPCombAction.InsertTime = *((int*)((int)pCombAction + 244));
            // ErrorMsg occupies 248 to 503, again 256 bytes, and the last two one-byte codes sit
            // at 504 and 505.
            csPCombAction.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((int)pCombAction + 248));
            csPCombAction.OrderSource = *((sbyte*)((int)pCombAction + 504));
            csPCombAction.SecondHedgeType = *((sbyte*)((int)pCombAction + 505));

        }


        // As with each push callback here, the handler is called even when pCombAction was null,
        // and then receives null.
        p->m_managed.OnRtnCombAction(csPCombAction);
    }



}
