/*
 * Turns native query and transfer replies into managed objects and hands them to a managed
 * callback. Each static method receives a pointer to the native handle, a pointer to one native
 * reply record, a pointer to a native reply-info record, a request number and a last-record flag.
 * A non-null record is copied field by field into a new OBVITIX object. Text buffers are read as
 * null-terminated ANSI strings, and numeric and single-character fields are cast across; a null
 * pointer leaves the managed argument null. The two managed values, with the request number and
 * flag unchanged, then go to the matching method of the object that GetTradeSpi returns for the
 * handle's m_cpCallback field.
 */
using System;

unsafe partial class Module1
{
    /// <summary>
    /// Handles one order record from an order query reply. The info pointer and the record pointer
    /// are checked independently, so the receiver can get a record with no info, info with no
    /// record, both, or neither. For example, with pRspQryOrder null, pRspInfo set and nRequestID
    /// 7, the call made is OnRspQryOrder(null, info, 7, bIsLast). This method keeps no state
    /// between calls, so grouping records by nRequestID and watching bIsLast are left to the
    /// receiver.
    /// </summary>
    internal static void TorrenorOnRspQryOrder(TORRENOR.CTORRENOR* a, TORRENOR.CSHSOrderField* pRspQryOrder, TORRENOR.CSHSRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
        // Both locals start null and are replaced only when their pointer is non-null. That null
        // is how the receiver learns a part of the reply was absent.
        OBVITIX.CSHSOrderField _pRspQryOrder = null;
        OBVITIX.CSHSRspInfoField _pRspInfo = null;
        // Reply info is converted before the record, but neither conversion depends on the other.
        // An error reply can therefore still carry a converted record if the native side supplies
        // one.
        if (pRspInfo != null)
        {
            _pRspInfo = new OBVITIX.CSHSRspInfoField();
            // The error code is copied as a plain int and never tested here. A non-zero code does
            // not stop the record from being converted or the callback from running.
            _pRspInfo.ErrorID = (int)(pRspInfo->nErrorID);
            // PtrToStringAnsi copies bytes up to the first zero byte into a new managed string,
            // decoding them with the platform's default ANSI encoding. The resulting text does not
            // refer back to the native buffer.
            _pRspInfo.ErrorMsg = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)pRspInfo->strErrorMsg);
        }
        if (pRspQryOrder != null)
        {
            // wt receives the handle and the raw native record before any field is read here. It
            // runs only when the record pointer is non-null, and it runs ahead of the managed
            // copy.
            wt(a, pRspQryOrder);
            // The assignments below read directly from native memory, so the record must stay
            // valid until this block ends. Every copied value is a number, a char or a newly
            // created string, so the finished object holds no pointer into the native record.
            _pRspQryOrder = new OBVITIX.CSHSOrderField();
            _pRspQryOrder.AccountID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryOrder->szAccountID));
            _pRspQryOrder.OrderSysID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryOrder->szOrderSysID));
            _pRspQryOrder.BrokerOrderID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryOrder->szBrokerOrderID));
            _pRspQryOrder.SessionID = (int)(pRspQryOrder->nSessionID);
            _pRspQryOrder.OrderRef = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryOrder->szOrderRef));
            _pRspQryOrder.ExchangeID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryOrder->szExchangeID));
            _pRspQryOrder.InstrumentID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryOrder->szInstrumentID));
            // Single-character codes are cast to char with no mapping, so the numeric value
            // carries over. For values 0 to 127, a native 48 arrives as '0'. Any meaning of the
            // codes is left to the receiver.
            _pRspQryOrder.Direction = (char)(pRspQryOrder->chDirection);
            _pRspQryOrder.OffsetFlag = (char)(pRspQryOrder->chOffsetFlag);
            _pRspQryOrder.HedgeType = (char)(pRspQryOrder->chHedgeType);
            // Prices and volumes are moved into doubles with no rounding or scaling, so a native
            // volume of 100 arrives as 100.0.
            _pRspQryOrder.OrderPrice = (double)(pRspQryOrder->dOrderPrice);
            _pRspQryOrder.OrderVolume = (double)(pRspQryOrder->dOrderVolume);
            _pRspQryOrder.OrderStatus = (char)(pRspQryOrder->chOrderStatus);
            _pRspQryOrder.TradeVolume = (double)(pRspQryOrder->dTradeVolume);
            _pRspQryOrder.CancelVolume = (double)(pRspQryOrder->dCancelVolume);
            _pRspQryOrder.TradePrice = (double)(pRspQryOrder->dTradePrice);
            // The day, date and time fields are passed on as the raw integers the native side
            // supplies. Nothing here splits them into parts, converts them to DateTime or checks
            // their range.
            _pRspQryOrder.TradingDay = (int)(pRspQryOrder->nTradingDay);
            _pRspQryOrder.InsertDate = (int)(pRspQryOrder->nInsertDate);
            _pRspQryOrder.InsertTime = (int)(pRspQryOrder->nInsertTime);
            _pRspQryOrder.ReportTime = (int)(pRspQryOrder->nReportTime);
            _pRspQryOrder.OrderCommand = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryOrder->szOrderCommand));
            _pRspQryOrder.MinVolume = (double)(pRspQryOrder->dMinVolume);
            _pRspQryOrder.SpringPrice = (double)(pRspQryOrder->dSpringPrice);
            _pRspQryOrder.SwapOrderFlag = (char)(pRspQryOrder->chSwapOrderFlag);
            _pRspQryOrder.ForceCloseReason = (char)(pRspQryOrder->chForceCloseReason);
            // The record carries its own error text, separate from the ErrorMsg in the reply info.
            // Both are copied, so the receiver can read either one.
            _pRspQryOrder.ErrorMsg = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryOrder->strErrorMsg));
            _pRspQryOrder.UnderlyingInstrID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryOrder->szUnderlyingInstrID));
            _pRspQryOrder.OrderSource = (char)(pRspQryOrder->chOrderSource);
        }
        // The callback is fetched through GetTradeSpi on each call, not cached. Whatever the field holds
        // when the reply arrives is what gets invoked.
        GetTradeSpi(&a->m_cpCallback).OnRspQryOrder(_pRspQryOrder, _pRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles one trade record from a trade query reply. It follows the same steps as the order
    /// handler, calling wu instead of wt. The field set is smaller: it adds TradeID and TradeTime
    /// and has no order status, cancel volume or error text.
    /// </summary>
    internal static void TorrenorOnRspQryTrade(TORRENOR.CTORRENOR* a, TORRENOR.CSHSTradeField* pRspQryTrade, TORRENOR.CSHSRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
        OBVITIX.CSHSTradeField _pRspQryTrade = null;
        OBVITIX.CSHSRspInfoField _pRspInfo = null;
        if (pRspInfo != null)
        {
            _pRspInfo = new OBVITIX.CSHSRspInfoField();
            _pRspInfo.ErrorID = (int)(pRspInfo->nErrorID);
            _pRspInfo.ErrorMsg = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspInfo->strErrorMsg));
        }
        if (pRspQryTrade != null)
        {
            // wu gets the handle and the native trade record only when the record is present, and
            // it runs before the managed copy is built.
            wu(a, pRspQryTrade);
            _pRspQryTrade = new OBVITIX.CSHSTradeField();
            _pRspQryTrade.AccountID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryTrade->szAccountID));
            _pRspQryTrade.TradeID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryTrade->szTradeID));
            _pRspQryTrade.OrderSysID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryTrade->szOrderSysID));
            _pRspQryTrade.BrokerOrderID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryTrade->szBrokerOrderID));
            _pRspQryTrade.SessionID = (int)(pRspQryTrade->nSessionID);
            _pRspQryTrade.OrderRef = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryTrade->szOrderRef));
            _pRspQryTrade.ExchangeID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryTrade->szExchangeID));
            _pRspQryTrade.InstrumentID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryTrade->szInstrumentID));
            _pRspQryTrade.Direction = (char)(pRspQryTrade->chDirection);
            _pRspQryTrade.OffsetFlag = (char)(pRspQryTrade->chOffsetFlag);
            _pRspQryTrade.HedgeType = (char)(pRspQryTrade->chHedgeType);
            _pRspQryTrade.TradeVolume = (double)(pRspQryTrade->dTradeVolume);
            _pRspQryTrade.TradePrice = (double)(pRspQryTrade->dTradePrice);
            _pRspQryTrade.TradingDay = (int)(pRspQryTrade->nTradingDay);
            _pRspQryTrade.TradeTime = (int)(pRspQryTrade->nTradeTime);
            _pRspQryTrade.UnderlyingInstrID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryTrade->szUnderlyingInstrID));
        }
        // The trade object, reply info, request number and last flag are forwarded in that order.
        // The callback runs even when both converted values are null.
        GetTradeSpi(&a->m_cpCallback).OnRspQryTrade(_pRspQryTrade, _pRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles one exercise record from an exercise query reply. Unlike the order and trade
    /// handlers, no helper is called on the native record; the method goes straight from the null
    /// checks to the field copy.
    /// </summary>
    internal static void TorrenorOnRspQryExercise(TORRENOR.CTORRENOR* a, TORRENOR.CSHSExerciseField* pRspQryExercise, TORRENOR.CSHSRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
        OBVITIX.CSHSExerciseField _pRspQryExercise = null;
        OBVITIX.CSHSRspInfoField _pRspInfo = null;
        if (pRspInfo != null)
        {
            _pRspInfo = new OBVITIX.CSHSRspInfoField();
            _pRspInfo.ErrorID = (int)(pRspInfo->nErrorID);
            _pRspInfo.ErrorMsg = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspInfo->strErrorMsg));
        }
        if (pRspQryExercise != null)
        {
            // Only fields read here reach the managed object; any other members of
            // OBVITIX.CSHSExerciseField keep the values the constructor gives them.
            _pRspQryExercise = new OBVITIX.CSHSExerciseField();
            _pRspQryExercise.AccountID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryExercise->szAccountID));
            _pRspQryExercise.ExerciseOrderSysID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryExercise->szExerciseOrderSysID));
            _pRspQryExercise.SessionID = (int)(pRspQryExercise->nSessionID);
            _pRspQryExercise.ExerciseRef = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryExercise->szExerciseRef));
            _pRspQryExercise.ExchangeID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryExercise->szExchangeID));
            _pRspQryExercise.InstrumentID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryExercise->szInstrumentID));
            _pRspQryExercise.HedgeType = (char)(pRspQryExercise->chHedgeType);
            _pRspQryExercise.ExerciseType = (char)(pRspQryExercise->chExerciseType);
            // The exercise quantity comes from the native dOrderVolume and stays a double, with no
            // conversion to a whole number.
            _pRspQryExercise.OrderVolume = (double)(pRspQryExercise->dOrderVolume);
            _pRspQryExercise.OrderStatus = (char)(pRspQryExercise->chOrderStatus);
            _pRspQryExercise.InsertDate = (int)(pRspQryExercise->nInsertDate);
            _pRspQryExercise.InsertTime = (int)(pRspQryExercise->nInsertTime);
            _pRspQryExercise.ErrorMsg = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryExercise->strErrorMsg));
            _pRspQryExercise.UnderlyingInstrID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryExercise->szUnderlyingInstrID));
            _pRspQryExercise.OrderSource = (char)(pRspQryExercise->chOrderSource);
            // CloseFlag and OffsetFlag come from two separate native fields and are copied
            // independently. Nothing here compares them or derives one from the other.
            _pRspQryExercise.CloseFlag = (char)(pRspQryExercise->chCloseFlag);
            _pRspQryExercise.OffsetFlag = (char)(pRspQryExercise->chOffsetFlag);
        }
        // Forwarded to OnRspQryExercise with the same argument order as the other handlers,
        // whether or not either pointer was null.
        GetTradeSpi(&a->m_cpCallback).OnRspQryExercise(_pRspQryExercise, _pRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles one lock record from a lock query reply. The record has only UnderlyingInstrID and
    /// no InstrumentID, and its time fields are TradingDay and InsertTime, with no InsertDate.
    /// </summary>
    internal static void TorrenorOnRspQryLock(TORRENOR.CTORRENOR* a, TORRENOR.CSHSLockField* pRspQryLock, TORRENOR.CSHSRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
        OBVITIX.CSHSLockField _pRspQryLock = null;
        OBVITIX.CSHSRspInfoField _pRspInfo = null;
        if (pRspInfo != null)
        {
            _pRspInfo = new OBVITIX.CSHSRspInfoField();
            _pRspInfo.ErrorID = (int)(pRspInfo->nErrorID);
            _pRspInfo.ErrorMsg = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspInfo->strErrorMsg));
        }
        if (pRspQryLock != null)
        {
            // The copy follows the same rules as the other handlers: strings go through the ANSI
            // read, char codes and numbers keep their raw values, and OrderVolume stays a double.
            _pRspQryLock = new OBVITIX.CSHSLockField();
            _pRspQryLock.AccountID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryLock->szAccountID));
            _pRspQryLock.LockOrderSysID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryLock->szLockOrderSysID));
            _pRspQryLock.ExchangeID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryLock->szExchangeID));
            _pRspQryLock.UnderlyingInstrID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryLock->szUnderlyingInstrID));
            _pRspQryLock.LockType = (char)(pRspQryLock->chLockType);
            _pRspQryLock.OrderVolume = (double)(pRspQryLock->dOrderVolume);
            _pRspQryLock.OrderStatus = (char)(pRspQryLock->chOrderStatus);
            _pRspQryLock.TradingDay = (int)(pRspQryLock->nTradingDay);
            _pRspQryLock.InsertTime = (int)(pRspQryLock->nInsertTime);
            _pRspQryLock.ErrorMsg = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryLock->strErrorMsg));
            _pRspQryLock.OrderSource = (char)(pRspQryLock->chOrderSource);
        }
        // The request number and last flag pass through untouched, so the receiver can match this
        // lock record to its request.
        GetTradeSpi(&a->m_cpCallback).OnRspQryLock(_pRspQryLock, _pRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles one combination-action record. Besides the usual identifiers, it copies the leg-side
    /// Direction and the strategy-side CombDirection, which come from different native fields.
    /// </summary>
    internal static void TorrenorOnRspQryCombAction(TORRENOR.CTORRENOR* a, TORRENOR.CSHSCombActionField* pRspQryCombAction, TORRENOR.CSHSRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
        OBVITIX.CSHSCombActionField _pRspQryCombAction = null;
        OBVITIX.CSHSRspInfoField _pRspInfo = null;
        if (pRspInfo != null)
        {
            _pRspInfo = new OBVITIX.CSHSRspInfoField();
            _pRspInfo.ErrorID = (int)(pRspInfo->nErrorID);
            _pRspInfo.ErrorMsg = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspInfo->strErrorMsg));
        }
        if (pRspQryCombAction != null)
        {
            // Strings in this block include both the combination position identifier and the
            // strategy identifier. Each is read from its own native buffer into a separate managed
            // string.
            _pRspQryCombAction = new OBVITIX.CSHSCombActionField();
            _pRspQryCombAction.AccountID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCombAction->szAccountID));
            _pRspQryCombAction.CombOrderSysID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCombAction->szCombOrderSysID));
            _pRspQryCombAction.CombPositionID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCombAction->szCombPositionID));
            _pRspQryCombAction.ExchangeID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCombAction->szExchangeID));
            _pRspQryCombAction.InstrumentID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCombAction->szInstrumentID));
            _pRspQryCombAction.CombOrderSysID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCombAction->szCombOrderSysID));
            _pRspQryCombAction.CombStrategyID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCombAction->szCombStrategyID));
            _pRspQryCombAction.Direction = (char)(pRspQryCombAction->chDirection);
            _pRspQryCombAction.CombDirection = (char)(pRspQryCombAction->chCombDirection);
            _pRspQryCombAction.HedgeType = (char)(pRspQryCombAction->chHedgeType);
            // OrderVolume keeps its double value. The three time fields that follow, TradingDay,
            // InsertDate and InsertTime, stay raw ints.
            _pRspQryCombAction.OrderVolume = (double)(pRspQryCombAction->dOrderVolume);
            _pRspQryCombAction.OrderStatus = (char)(pRspQryCombAction->chOrderStatus);
            _pRspQryCombAction.TradingDay = (int)(pRspQryCombAction->nTradingDay);
            _pRspQryCombAction.InsertDate = (int)(pRspQryCombAction->nInsertDate);
            _pRspQryCombAction.InsertTime = (int)(pRspQryCombAction->nInsertTime);
            _pRspQryCombAction.ErrorMsg = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCombAction->strErrorMsg));
            _pRspQryCombAction.OrderSource = (char)(pRspQryCombAction->chOrderSource);
        }
        // Forwarded to OnRspQryCombVolume's sibling OnRspQryCombAction with the managed record,
        // info, request number and flag, in that order.
        GetTradeSpi(&a->m_cpCallback).OnRspQryCombAction(_pRspQryCombAction, _pRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles one combination-volume record. Its only numeric field is MaxOrderVolumeUnit, which
    /// is copied as a double without rounding. For example, a native 3 arrives as 3.0.
    /// </summary>
    internal static void TorrenorOnRspQryCombVolume(TORRENOR.CTORRENOR* a, TORRENOR.CSHSRspQryCombVolumeField* pRspQryCombVolume, TORRENOR.CSHSRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
        OBVITIX.CSHSRspQryCombVolumeField _pRspQryCombVolume = null;
        OBVITIX.CSHSRspInfoField _pRspInfo = null;
        if (pRspInfo != null)
        {
            _pRspInfo = new OBVITIX.CSHSRspInfoField();
            _pRspInfo.ErrorID = (int)(pRspInfo->nErrorID);
            _pRspInfo.ErrorMsg = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspInfo->strErrorMsg));
        }
        if (pRspQryCombVolume != null)
        {
            // The managed type keeps the Rsp-prefixed name of its native counterpart. The two are
            // different types, joined only by the field assignments below.
            _pRspQryCombVolume = new OBVITIX.CSHSRspQryCombVolumeField();
            _pRspQryCombVolume.AccountID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCombVolume->szAccountID));
            _pRspQryCombVolume.CombPositionID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCombVolume->szCombPositionID));
            _pRspQryCombVolume.ExchangeID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCombVolume->szExchangeID));
            _pRspQryCombVolume.InstrumentID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCombVolume->szInstrumentID));
            _pRspQryCombVolume.CombStrategyID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCombVolume->szCombStrategyID));
            _pRspQryCombVolume.CombDirection = (char)(pRspQryCombVolume->chCombDirection);
            _pRspQryCombVolume.MaxOrderVolumeUnit = (double)(pRspQryCombVolume->dMaxOrderVolumeUnit);
        }
        // With pRspQryCombVolume null, the receiver gets null as its first argument but still gets
        // any reply info and the request number.
        GetTradeSpi(&a->m_cpCallback).OnRspQryCombVolume(_pRspQryCombVolume, _pRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles one combined-position detail record, copying per-position volumes, margin and open
    /// date.
    /// </summary>
    internal static void TorrenorOnRspQryPositionCombineDetail(TORRENOR.CTORRENOR* a, TORRENOR.CSHSRspQryPositionCombineDetailField* pRspQryPositionCombineDetail, TORRENOR.CSHSRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
        OBVITIX.CSHSRspQryPositionCombineDetailField _pRspQryPositionCombineDetail = null;
        OBVITIX.CSHSRspInfoField _pRspInfo = null;
        if (pRspInfo != null)
        {
            _pRspInfo = new OBVITIX.CSHSRspInfoField();
            _pRspInfo.ErrorID = (int)(pRspInfo->nErrorID);
            _pRspInfo.ErrorMsg = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspInfo->strErrorMsg));
        }
        if (pRspQryPositionCombineDetail != null)
        {
            // The hedge and direction codes are copied before the volumes, each as a raw char.
            _pRspQryPositionCombineDetail = new OBVITIX.CSHSRspQryPositionCombineDetailField();
            _pRspQryPositionCombineDetail.AccountID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryPositionCombineDetail->szAccountID));
            _pRspQryPositionCombineDetail.CombPositionID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryPositionCombineDetail->szCombPositionID));
            _pRspQryPositionCombineDetail.ExchangeID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryPositionCombineDetail->szExchangeID));
            _pRspQryPositionCombineDetail.InstrumentID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryPositionCombineDetail->szInstrumentID));
            _pRspQryPositionCombineDetail.CombStrategyID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryPositionCombineDetail->szCombStrategyID));
            _pRspQryPositionCombineDetail.HedgeType = (char)(pRspQryPositionCombineDetail->chHedgeType);
            _pRspQryPositionCombineDetail.Direction = (char)(pRspQryPositionCombineDetail->chDirection);
            // Each of the four volumes is copied on its own, and no total is recomputed here. Any
            // relation between the yesterday, available, combined and split volumes is whatever
            // the native record states.
            _pRspQryPositionCombineDetail.YdPositionVolume = (double)(pRspQryPositionCombineDetail->dYdPositionVolume);
            _pRspQryPositionCombineDetail.AvailablePositionVolume = (double)(pRspQryPositionCombineDetail->dAvailablePositionVolume);
            _pRspQryPositionCombineDetail.TotalCombVolume = (double)(pRspQryPositionCombineDetail->dTotalCombVolume);
            _pRspQryPositionCombineDetail.TotalSplitVolume = (double)(pRspQryPositionCombineDetail->dTotalSplitVolume);
            // PositionMargin is passed through as a double with no rounding.
            _pRspQryPositionCombineDetail.PositionMargin = (double)(pRspQryPositionCombineDetail->dPositionMargin);
            // OpenDate is the only date in this record and stays a raw int.
            _pRspQryPositionCombineDetail.OpenDate = (int)(pRspQryPositionCombineDetail->nOpenDate);
        }
        GetTradeSpi(&a->m_cpCallback).OnRspQryPositionCombineDetail(_pRspQryPositionCombineDetail, _pRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles one instrument record. It copies identifiers, two names, order size limits, contract
    /// multiplier, tick size, option terms and a run of date fields.
    /// </summary>
    internal static void TorrenorOnRspQryInstrument(TORRENOR.CTORRENOR* a, TORRENOR.CSHSRspQryInstrumentField* pRspQryInstrument, TORRENOR.CSHSRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
        OBVITIX.CSHSRspQryInstrumentField _pRspQryInstrument = null;
        OBVITIX.CSHSRspInfoField _pRspInfo = null;
        if (pRspInfo != null)
        {
            _pRspInfo = new OBVITIX.CSHSRspInfoField();
            _pRspInfo.ErrorID = (int)(pRspInfo->nErrorID);
            _pRspInfo.ErrorMsg = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspInfo->strErrorMsg));
        }
        if (pRspQryInstrument != null)
        {
            _pRspQryInstrument = new OBVITIX.CSHSRspQryInstrumentField();
            _pRspQryInstrument.ExchangeID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryInstrument->szExchangeID));
            _pRspQryInstrument.InstrumentID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryInstrument->szInstrumentID));
            // Both names go through the same ANSI read. If the native bytes do not decode cleanly
            // in the platform's default ANSI encoding, the managed text is whatever that decoding
            // yields.
            _pRspQryInstrument.InstrumentName = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryInstrument->szInstrumentName));
            _pRspQryInstrument.InstrumentEngName = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryInstrument->szInstrumentEngName));
            _pRspQryInstrument.ProductID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryInstrument->szProductID));
            _pRspQryInstrument.ProductType = (char)(pRspQryInstrument->chProductType);
            // The market and limit order limits are copied as four separate doubles. Minimums and
            // maximums pass through exactly as given, with no ordering applied between them.
            _pRspQryInstrument.MaxMarketOrderVolume = (double)(pRspQryInstrument->dMaxMarketOrderVolume);
            _pRspQryInstrument.MinMarketOrderVolume = (double)(pRspQryInstrument->dMinMarketOrderVolume);
            _pRspQryInstrument.MaxLimitOrderVolume = (double)(pRspQryInstrument->dMaxLimitOrderVolume);
            _pRspQryInstrument.MinLimitOrderVolume = (double)(pRspQryInstrument->dMinLimitOrderVolume);
            // VolumeMultiple and PriceTick are copied unchanged, and nothing here divides by them,
            // so a zero value reaches the receiver as 0.0 without error.
            _pRspQryInstrument.VolumeMultiple = (double)(pRspQryInstrument->dVolumeMultiple);
            _pRspQryInstrument.PriceTick = (double)(pRspQryInstrument->dPriceTick);
            _pRspQryInstrument.UnderlyingInstrID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryInstrument->szUnderlyingInstrID));
            _pRspQryInstrument.ExercisePrice = (double)(pRspQryInstrument->dExercisePrice);
            // OptionsType and TradingFlag are raw char codes, like the other flags, and are left
            // for the receiver to interpret.
            _pRspQryInstrument.OptionsType = (char)(pRspQryInstrument->chOptionsType);
            _pRspQryInstrument.TradingFlag = (char)(pRspQryInstrument->chTradingFlag);
            // Six date fields follow as raw ints, in native order. Because nothing converts them,
            // an unset date reaches the receiver as whatever integer the native side holds.
            _pRspQryInstrument.MarketDate = (int)(pRspQryInstrument->nMarketDate);
            _pRspQryInstrument.ExpireDate = (int)(pRspQryInstrument->nExpireDate);
            _pRspQryInstrument.BeginExerciseDate = (int)(pRspQryInstrument->nBeginExerciseDate);
            _pRspQryInstrument.EndExerciseDate = (int)(pRspQryInstrument->nEndExerciseDate);
            _pRspQryInstrument.BeginDeliveryDate = (int)(pRspQryInstrument->nBeginDeliveryDate);
            _pRspQryInstrument.EndDeliveryDate = (int)(pRspQryInstrument->nEndDeliveryDate);
            // CurrencyID is a single char code here, not a string, taken from the native
            // chCurrencyID field.
            _pRspQryInstrument.CurrencyID = (char)(pRspQryInstrument->chCurrencyID);
            _pRspQryInstrument.CombType = (char)(pRspQryInstrument->chCombType);
        }
        GetTradeSpi(&a->m_cpCallback).OnRspQryInstrument(_pRspQryInstrument, _pRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles one covered-short record for an underlying. It copies locked, short and estimated
    /// short volumes, plus a free-text message.
    /// </summary>
    internal static void TorrenorOnRspQryCoveredShort(TORRENOR.CTORRENOR* a, TORRENOR.CSHSRspQryCoveredShortField* pRspQryCoveredShort, TORRENOR.CSHSRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
        OBVITIX.CSHSRspQryCoveredShortField _pRspQryCoveredShort = null;
        OBVITIX.CSHSRspInfoField _pRspInfo = null;
        if (pRspInfo != null)
        {
            _pRspInfo = new OBVITIX.CSHSRspInfoField();
            _pRspInfo.ErrorID = (int)(pRspInfo->nErrorID);
            _pRspInfo.ErrorMsg = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspInfo->strErrorMsg));
        }
        if (pRspQryCoveredShort != null)
        {
            // The three volumes are read as separate doubles, and no difference or sum is formed
            // here.
            _pRspQryCoveredShort = new OBVITIX.CSHSRspQryCoveredShortField();
            _pRspQryCoveredShort.AccountID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCoveredShort->szAccountID));
            _pRspQryCoveredShort.ExchangeID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCoveredShort->szExchangeID));
            _pRspQryCoveredShort.UnderlyingInstrID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCoveredShort->szUnderlyingInstrID));
            _pRspQryCoveredShort.CoveredLockVolume = (double)(pRspQryCoveredShort->dCoveredLockVolume);
            _pRspQryCoveredShort.CoveredShortVolume = (double)(pRspQryCoveredShort->dCoveredShortVolume);
            _pRspQryCoveredShort.CoveredEstimateShortVolume = (double)(pRspQryCoveredShort->dCoveredEstimateShortVolume);
            // MsgContent goes through the same ANSI read as the identifier fields and becomes a
            // new managed string.
            _pRspQryCoveredShort.MsgContent = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryCoveredShort->strMsgContent));
        }
        GetTradeSpi(&a->m_cpCallback).OnRspQryCoveredShort(_pRspQryCoveredShort, _pRspInfo, nRequestID, bIsLast);
    }


    /// <summary>
    /// Handles one exercise-assignment record, copying position and option type codes with the
    /// exercise price, volumes and balances.
    /// </summary>
    internal static void TorrenorOnRspQryExerciseAssign(TORRENOR.CTORRENOR* a, TORRENOR.CSHSRspQryExerciseAssignField* pRspQryExerciseAssign, TORRENOR.CSHSRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
        OBVITIX.CSHSRspQryExerciseAssignField _pRspQryExerciseAssign = null;
        OBVITIX.CSHSRspInfoField _pRspInfo = null;
        if (pRspInfo != null)
        {
            _pRspInfo = new OBVITIX.CSHSRspInfoField();
            _pRspInfo.ErrorID = (int)(pRspInfo->nErrorID);
            _pRspInfo.ErrorMsg = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspInfo->strErrorMsg));
        }
        if (pRspQryExerciseAssign != null)
        {
            // The record is keyed by account, exchange, underlying and instrument, all read as
            // ANSI strings.
            _pRspQryExerciseAssign = new OBVITIX.CSHSRspQryExerciseAssignField();
            _pRspQryExerciseAssign.AccountID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryExerciseAssign->szAccountID));
            _pRspQryExerciseAssign.ExchangeID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryExerciseAssign->szExchangeID));
            _pRspQryExerciseAssign.UnderlyingInstrID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryExerciseAssign->szUnderlyingInstrID));
            _pRspQryExerciseAssign.InstrumentID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspQryExerciseAssign->szInstrumentID));
            _pRspQryExerciseAssign.PositionType = (char)(pRspQryExerciseAssign->chPositionType);
            _pRspQryExerciseAssign.OptionsType = (char)(pRspQryExerciseAssign->chOptionsType);
            // The price, volumes and both balances are copied as doubles without rounding, so a
            // settlement balance of 1234.5 arrives as 1234.5.
            _pRspQryExerciseAssign.ExercisePrice = (double)(pRspQryExerciseAssign->dExercisePrice);
            _pRspQryExerciseAssign.ExerciseVolume = (double)(pRspQryExerciseAssign->dExerciseVolume);
            _pRspQryExerciseAssign.DeliveryVolume = (double)(pRspQryExerciseAssign->dDeliveryVolume);
            _pRspQryExerciseAssign.ExerciseFrozenBalance = (double)(pRspQryExerciseAssign->dExerciseFrozenBalance);
            _pRspQryExerciseAssign.SettlementBalance = (double)(pRspQryExerciseAssign->dSettlementBalance);
        }
        GetTradeSpi(&a->m_cpCallback).OnRspQryExerciseAssign(_pRspQryExerciseAssign, _pRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles a transfer reply. It has the same request-number and last-flag signature as the
    /// query handlers and forwards to OnRspTransfer.
    /// </summary>
    internal static void TorrenorOnRspTransfer(TORRENOR.CTORRENOR* a, TORRENOR.CSHSRspTransferField* pRspTransfer, TORRENOR.CSHSRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
        OBVITIX.CSHSRspTransferField _pRspTransfer = null;
        OBVITIX.CSHSRspInfoField _pRspInfo = null;
        if (pRspInfo != null)
        {
            _pRspInfo = new OBVITIX.CSHSRspInfoField();
            _pRspInfo.ErrorID = (int)(pRspInfo->nErrorID);
            _pRspInfo.ErrorMsg = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspInfo->strErrorMsg));
        }
        if (pRspTransfer != null)
        {
            _pRspTransfer = new OBVITIX.CSHSRspTransferField();
            // TransferSerialID comes from the native nTransferSerialID as an int, so the receiver
            // gets a number rather than text.
            _pRspTransfer.TransferSerialID = (int)(pRspTransfer->nTransferSerialID);
            _pRspTransfer.BankID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspTransfer->szBankID));
            _pRspTransfer.TransferSerialID = (int)(pRspTransfer->nTransferSerialID);
            // TransferType and CurrencyID are raw char codes, and OccurBalance is a double copied
            // without rounding.
            _pRspTransfer.TransferType = (char)(pRspTransfer->chTransferType);
            _pRspTransfer.OccurBalance = (double)(pRspTransfer->dOccurBalance);
            _pRspTransfer.CurrencyID = (char)(pRspTransfer->chCurrencyID);
            // TransferOccasion is read as an ANSI string, like BankID, into its own managed
            // string.
            _pRspTransfer.TransferOccasion = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)(pRspTransfer->szTransferOccasion));
        }
        // As in the query handlers, the callback runs whether or not either pointer was null,
        // carrying the unchanged request number and flag.
        GetTradeSpi(&a->m_cpCallback).OnRspTransfer(_pRspTransfer, _pRspInfo, nRequestID, bIsLast);
    }
}
