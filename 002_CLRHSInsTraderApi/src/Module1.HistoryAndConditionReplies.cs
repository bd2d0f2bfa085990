/*
 * Converts native reply records for product-combination queries and for historical order, trade,
 * transfer, delivery, exercise, lock and combination-action queries, plus conditional-order
 * replies, into managed objects and hands them to the managed handler. Each static method receives
 * the native wrapper p, a pointer to the reply record, a pointer to the error record, the request
 * number and the last-record flag. It reads every field from a fixed byte offset in the native
 * record. Strings go through CCLRTools.PtrCharToString, and numbers and one-byte flags are read by
 * casting the address. The finished objects, with the request number and flag unchanged, go to the
 * matching On... method of p->m_spi as the last step of each method, and a null native pointer
 * reaches the handler as null.
 */
using CLRHSInsTraderApi;
using System;
/// ////////////////////////////////////////
/// 用来存放所有回调的函数
/// ////////////////////////////////////////
unsafe partial class Module1
{
    /// <summary>
    /// Copies one product-combination reply, made only of five strings, and forwards it with any
    /// error details.
    /// </summary>
    internal static void SpiOnRspQryProductCombi(CCLRHSInsTraderSpi_impl* p, CHSInsRspQryProductCombiField* pRspQryProductCombi, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast )
    { 
        // The error record is optional: it stays null when no error pointer is passed, so the
        // handler has to accept a null rspInfo.
        CSHSInsRspInfoField csRspInfo = null; 
        if (pRspInfo != null) 
        { 
            csRspInfo = new CSHSInsRspInfoField(); 
            // ErrorID is the 4-byte int at the very start of the error record, and ErrorMsg is the
            // string right after it at offset 4. Every method here reads the error record with
            // these same two offsets, so a layout change has to be made in all of them.
            csRspInfo.ErrorID = *(int *)(((Byte *)pRspInfo)); 
            csRspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((Byte *)pRspInfo)+4)));
        }
        CSHSInsRspQryProductCombiField csRspQryProductCombi = null;
        // The two null checks are independent, so any mix of null reply and null error record
        // reaches the handler unchanged.
        if( pRspQryProductCombi != null )
        {
            csRspQryProductCombi = new CSHSInsRspQryProductCombiField();
            // Offsets are byte positions inside the native record and must match its layout
            // exactly. The strings here start at 0, 19, 51, 115 and 131, so ProductAccountID, for
            // example, has at most 32 bytes (19 to 51) before ProductAccountName begins.
            csRspQryProductCombi.AccountID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryProductCombi)+0)));
            csRspQryProductCombi.ProductAccountID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryProductCombi)+19)));
            csRspQryProductCombi.ProductAccountName = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryProductCombi)+51)));
            csRspQryProductCombi.ProductCombiID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryProductCombi)+115)));
            csRspQryProductCombi.ProductCombiName = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryProductCombi)+131)));
        }
        // The handler is called even when both pointers were null, and nRequestID and bIsLast pass
        // through unchanged for it to use.
        p->m_spi.OnRspQryProductCombi(csRspQryProductCombi, csRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Copies one historical order record, the widest layout in this group, whose last string
    /// starts at offset 717.
    /// </summary>
    internal static void SpiOnRspQryHisOrder(CCLRHSInsTraderSpi_impl* p, CHSInsRspQryHisOrderField* pRspQryHisOrder, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast )
    { 
        CSHSInsRspInfoField csRspInfo = null; 
        if (pRspInfo != null) 
        { 
            csRspInfo = new CSHSInsRspInfoField(); 
            csRspInfo.ErrorID = *(int *)(((Byte *)pRspInfo)); 
            csRspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((Byte *)pRspInfo)+4)));
        }
        CSHSInsRspQryHisOrderField csRspQryHisOrder = null;
        if( pRspQryHisOrder != null )
        {
            csRspQryHisOrder = new CSHSInsRspQryHisOrderField();
            csRspQryHisOrder.AccountID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisOrder)+0)));
            csRspQryHisOrder.OrderSysID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisOrder)+19)));
            csRspQryHisOrder.BrokerOrderID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisOrder)+51)));
            // SessionID is a 4-byte int at 84, a multiple of 4. Numeric fields are read by
            // reinterpreting the address, so each cast type must match the native field's width.
            csRspQryHisOrder.SessionID = *((int*)(((Byte*)pRspQryHisOrder)+84));
            csRspQryHisOrder.OrderRef = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisOrder)+88)));
            csRspQryHisOrder.ExchangeID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisOrder)+121)));
            csRspQryHisOrder.InstrumentID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisOrder)+126)));
            // Direction, OffsetFlag and HedgeType are single bytes at 207, 208 and 209, stored as
            // sbyte without conversion.
            csRspQryHisOrder.Direction = *((sbyte*)(((Byte*)pRspQryHisOrder)+207));
            csRspQryHisOrder.OffsetFlag = *((sbyte*)(((Byte*)pRspQryHisOrder)+208));
            csRspQryHisOrder.HedgeType = *((sbyte*)(((Byte*)pRspQryHisOrder)+209));
            // OrderPrice is read at 216 rather than 210, which skips bytes 210 to 215 so the
            // 8-byte double starts on a multiple of 8, as the native layout places it.
            csRspQryHisOrder.OrderPrice = *((double*)(((Byte*)pRspQryHisOrder)+216));
            csRspQryHisOrder.OrderVolume = *((int*)(((Byte*)pRspQryHisOrder)+224));
            // OrderStatus is a byte at 228. TradeVolume then starts at 232, leaving 229 to 231
            // unused so the int lands on a 4-byte boundary.
            csRspQryHisOrder.OrderStatus = *((sbyte*)(((Byte*)pRspQryHisOrder)+228));
            csRspQryHisOrder.TradeVolume = *((int*)(((Byte*)pRspQryHisOrder)+232));
            csRspQryHisOrder.CancelVolume = *((int*)(((Byte*)pRspQryHisOrder)+236));
            csRspQryHisOrder.TradePrice = *((double*)(((Byte*)pRspQryHisOrder)+240));
            // TradingDay, InsertDate, InsertTime and ReportTime are consecutive ints from 248 to
            // 260, copied as raw numbers with no date or time conversion.
            csRspQryHisOrder.TradingDay = *((int*)(((Byte*)pRspQryHisOrder)+248));
            csRspQryHisOrder.InsertDate = *((int*)(((Byte*)pRspQryHisOrder)+252));
            csRspQryHisOrder.InsertTime = *((int*)(((Byte*)pRspQryHisOrder)+256));
            csRspQryHisOrder.ReportTime = *((int*)(((Byte*)pRspQryHisOrder)+260));
            csRspQryHisOrder.OrderCommand = *((int*)(((Byte*)pRspQryHisOrder)+264));
            csRspQryHisOrder.MinVolume = *((int*)(((Byte*)pRspQryHisOrder)+268));
            csRspQryHisOrder.SpringPrice = *((double*)(((Byte*)pRspQryHisOrder)+272));
            csRspQryHisOrder.SwapOrderFlag = *((sbyte*)(((Byte*)pRspQryHisOrder)+280));
            csRspQryHisOrder.ForceCloseReason = *((sbyte*)(((Byte*)pRspQryHisOrder)+281));
            // This ErrorMsg is the order record's own message field at 282, separate from the
            // error record. UnderlyingInstrID starts at 538, so the message area spans 256 bytes.
            csRspQryHisOrder.ErrorMsg = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisOrder)+282)));
            csRspQryHisOrder.UnderlyingInstrID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisOrder)+538)));
            csRspQryHisOrder.OrderSource = *((sbyte*)(((Byte*)pRspQryHisOrder)+619));
            csRspQryHisOrder.CombPositionID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisOrder)+620)));
            csRspQryHisOrder.ExchangeAccountID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisOrder)+653)));
            csRspQryHisOrder.ProductAccountID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisOrder)+685)));
            csRspQryHisOrder.ProductCombiID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisOrder)+717)));
        }
        p->m_spi.OnRspQryHisOrder(csRspQryHisOrder, csRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Copies one historical trade record. The extra TradeID string at 19 shifts the leading fields
    /// by 32 compared with the order record: SessionID, for example, is at 116 here against 84
    /// there.
    /// </summary>
    internal static void SpiOnRspQryHisTrade(CCLRHSInsTraderSpi_impl* p, CHSInsRspQryHisTradeField* pRspQryHisTrade, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast )
    { 
        CSHSInsRspInfoField csRspInfo = null; 
        if (pRspInfo != null) 
        { 
            csRspInfo = new CSHSInsRspInfoField(); 
            csRspInfo.ErrorID = *(int *)(((Byte *)pRspInfo)); 
            csRspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((Byte *)pRspInfo)+4)));
        }
        CSHSInsRspQryHisTradeField csRspQryHisTrade = null;
        if( pRspQryHisTrade != null )
        {
            csRspQryHisTrade = new CSHSInsRspQryHisTradeField();
            csRspQryHisTrade.AccountID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTrade)+0)));
            csRspQryHisTrade.TradeID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTrade)+19)));
            csRspQryHisTrade.OrderSysID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTrade)+51)));
            csRspQryHisTrade.BrokerOrderID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTrade)+83)));
            csRspQryHisTrade.SessionID = *((int*)(((Byte*)pRspQryHisTrade)+116));
            csRspQryHisTrade.OrderRef = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTrade)+120)));
            csRspQryHisTrade.ExchangeID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTrade)+153)));
            csRspQryHisTrade.InstrumentID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTrade)+158)));
            csRspQryHisTrade.Direction = *((sbyte*)(((Byte*)pRspQryHisTrade)+239));
            csRspQryHisTrade.OffsetFlag = *((sbyte*)(((Byte*)pRspQryHisTrade)+240));
            csRspQryHisTrade.HedgeType = *((sbyte*)(((Byte*)pRspQryHisTrade)+241));
            // TradeVolume at 244 follows HedgeType at 241 after two padding bytes. TradePrice at
            // 248 is already 8-aligned, so no gap comes before it.
            csRspQryHisTrade.TradeVolume = *((int*)(((Byte*)pRspQryHisTrade)+244));
            csRspQryHisTrade.TradePrice = *((double*)(((Byte*)pRspQryHisTrade)+248));
            csRspQryHisTrade.TradingDay = *((int*)(((Byte*)pRspQryHisTrade)+256));
            // TotalTradeVolume is read on its own at 260, and the code does not relate it to
            // TradeVolume.
            csRspQryHisTrade.TotalTradeVolume = *((int*)(((Byte*)pRspQryHisTrade)+260));
            csRspQryHisTrade.OrderPrice = *((double*)(((Byte*)pRspQryHisTrade)+264));
            csRspQryHisTrade.OrderVolume = *((int*)(((Byte*)pRspQryHisTrade)+272));
            csRspQryHisTrade.OrderStatus = *((sbyte*)(((Byte*)pRspQryHisTrade)+276));
            // TradeTime is an int at 280, after OrderStatus at 276. Commission at 288 follows it
            // with 284 to 287 skipped for double alignment.
            csRspQryHisTrade.TradeTime = *((int*)(((Byte*)pRspQryHisTrade)+280));
            csRspQryHisTrade.Commission = *((double*)(((Byte*)pRspQryHisTrade)+288));
            csRspQryHisTrade.UnderlyingInstrID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTrade)+296)));
            csRspQryHisTrade.CombPositionID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTrade)+377)));
            csRspQryHisTrade.ExchangeAccountID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTrade)+410)));
            csRspQryHisTrade.ProductAccountID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTrade)+442)));
            csRspQryHisTrade.ProductCombiID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTrade)+474)));
        }
        p->m_spi.OnRspQryHisTrade(csRspQryHisTrade, csRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Copies one historical bank-transfer record. Unlike the order and trade layouts, the first
    /// numeric field comes at 20, directly after the account string, and 20 is already a multiple
    /// of 4.
    /// </summary>
    internal static void SpiOnRspQryHisTransfer(CCLRHSInsTraderSpi_impl* p, CHSInsRspQryHisTransferField* pRspQryHisTransfer, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast )
    { 
        CSHSInsRspInfoField csRspInfo = null; 
        if (pRspInfo != null) 
        { 
            csRspInfo = new CSHSInsRspInfoField(); 
            csRspInfo.ErrorID = *(int *)(((Byte *)pRspInfo)); 
            csRspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((Byte *)pRspInfo)+4)));
        }
        CSHSInsRspQryHisTransferField csRspQryHisTransfer = null;
        if( pRspQryHisTransfer != null )
        {
            csRspQryHisTransfer = new CSHSInsRspQryHisTransferField();
            csRspQryHisTransfer.AccountID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTransfer)+0)));
            csRspQryHisTransfer.TransferSerialID = *((int*)(((Byte*)pRspQryHisTransfer)+20));
            // BankID, BankName and BusinessName are strings at 24, 32 and 96, and OccurBalance at
            // 168 closes the string run on a multiple of 8.
            csRspQryHisTransfer.BankID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTransfer)+24)));
            csRspQryHisTransfer.BankName = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTransfer)+32)));
            csRspQryHisTransfer.BusinessName = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTransfer)+96)));
            csRspQryHisTransfer.OccurBalance = *((double*)(((Byte*)pRspQryHisTransfer)+168));
            csRspQryHisTransfer.TransferTime = *((int*)(((Byte*)pRspQryHisTransfer)+176));
            // TransferStatus and TransferSource are adjacent single bytes at 180 and 181. Remarks
            // starts at 182 with no padding, because character data needs no alignment.
            csRspQryHisTransfer.TransferStatus = *((sbyte*)(((Byte*)pRspQryHisTransfer)+180));
            csRspQryHisTransfer.TransferSource = *((sbyte*)(((Byte*)pRspQryHisTransfer)+181));
            csRspQryHisTransfer.Remarks = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTransfer)+182)));
            // CurrencyID is read as one byte at 438, 256 bytes after Remarks begins, and is kept
            // as a raw sbyte value.
            csRspQryHisTransfer.CurrencyID = *((sbyte*)(((Byte*)pRspQryHisTransfer)+438));
            csRspQryHisTransfer.OrderSourceDate = *((int*)(((Byte*)pRspQryHisTransfer)+440));
            csRspQryHisTransfer.TradingDay = *((int*)(((Byte*)pRspQryHisTransfer)+444));
            // TransferOccasion, a string at 448, is the last field read from this record.
            csRspQryHisTransfer.TransferOccasion = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisTransfer)+448)));
        }
        p->m_spi.OnRspQryHisTransfer(csRspQryHisTransfer, csRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Copies one historical delivery record. After the trade values it reads balances and three
    /// fee doubles, each on an 8-byte boundary.
    /// </summary>
    internal static void SpiOnRspQryHisDeliver(CCLRHSInsTraderSpi_impl* p, CHSInsRspQryHisDeliverField* pRspQryHisDeliver, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast )
    { 
        CSHSInsRspInfoField csRspInfo = null; 
        if (pRspInfo != null) 
        { 
            csRspInfo = new CSHSInsRspInfoField(); 
            csRspInfo.ErrorID = *(int *)(((Byte *)pRspInfo)); 
            csRspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((Byte *)pRspInfo)+4)));
        }
        CSHSInsRspQryHisDeliverField csRspQryHisDeliver = null;
        if( pRspQryHisDeliver != null )
        {
            csRspQryHisDeliver = new CSHSInsRspQryHisDeliverField();
            csRspQryHisDeliver.AccountID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisDeliver)+0)));
            csRspQryHisDeliver.TradeID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisDeliver)+19)));
            csRspQryHisDeliver.OrderSysID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisDeliver)+51)));
            csRspQryHisDeliver.BrokerOrderID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisDeliver)+83)));
            csRspQryHisDeliver.ExchangeID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisDeliver)+115)));
            csRspQryHisDeliver.InstrumentID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisDeliver)+120)));
            // InstrumentName starts at 201, 81 bytes after InstrumentID at 120, and ends before
            // the flag bytes at 330.
            csRspQryHisDeliver.InstrumentName = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisDeliver)+201)));
            // Four one-byte flags sit back to back at 330 to 333, and BusinessName begins right
            // after them at 334.
            csRspQryHisDeliver.Direction = *((sbyte*)(((Byte*)pRspQryHisDeliver)+330));
            csRspQryHisDeliver.OffsetFlag = *((sbyte*)(((Byte*)pRspQryHisDeliver)+331));
            csRspQryHisDeliver.PositionType = *((sbyte*)(((Byte*)pRspQryHisDeliver)+332));
            csRspQryHisDeliver.HedgeType = *((sbyte*)(((Byte*)pRspQryHisDeliver)+333));
            csRspQryHisDeliver.BusinessName = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisDeliver)+334)));
            csRspQryHisDeliver.TradeVolume = *((int*)(((Byte*)pRspQryHisDeliver)+400));
            csRspQryHisDeliver.TradePrice = *((double*)(((Byte*)pRspQryHisDeliver)+408));
            csRspQryHisDeliver.TradingDay = *((int*)(((Byte*)pRspQryHisDeliver)+416));
            csRspQryHisDeliver.ReportTime = *((int*)(((Byte*)pRspQryHisDeliver)+420));
            // TradeBalance at 424 and TradeTime at 432 alternate a double and an int. So
            // PostBalance moves to 440 and Commission to 456, each skipping 4 bytes after the int
            // before it to stay 8-aligned.
            csRspQryHisDeliver.TradeBalance = *((double*)(((Byte*)pRspQryHisDeliver)+424));
            csRspQryHisDeliver.TradeTime = *((int*)(((Byte*)pRspQryHisDeliver)+432));
            csRspQryHisDeliver.PostBalance = *((double*)(((Byte*)pRspQryHisDeliver)+440));
            csRspQryHisDeliver.PostVolume = *((int*)(((Byte*)pRspQryHisDeliver)+448));
            csRspQryHisDeliver.Commission = *((double*)(((Byte*)pRspQryHisDeliver)+456));
            // Commission, StampDuty and TransferFee are contiguous doubles at 456, 464 and 472,
            // copied as they are without any summing.
            csRspQryHisDeliver.StampDuty = *((double*)(((Byte*)pRspQryHisDeliver)+464));
            csRspQryHisDeliver.TransferFee = *((double*)(((Byte*)pRspQryHisDeliver)+472));
            csRspQryHisDeliver.UnderlyingInstrID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisDeliver)+480)));
        }
        p->m_spi.OnRspQryHisDeliver(csRspQryHisDeliver, csRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Copies one historical exercise record. SessionID comes at 52, the int directly after the
    /// string that starts at 19.
    /// </summary>
    internal static void SpiOnRspQryHisExercise(CCLRHSInsTraderSpi_impl* p, CHSInsRspQryHisExerciseField* pRspQryHisExercise, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast )
    { 
        CSHSInsRspInfoField csRspInfo = null; 
        if (pRspInfo != null) 
        { 
            csRspInfo = new CSHSInsRspInfoField(); 
            csRspInfo.ErrorID = *(int *)(((Byte *)pRspInfo)); 
            csRspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((Byte *)pRspInfo)+4)));
        }
        CSHSInsRspQryHisExerciseField csRspQryHisExercise = null;
        if( pRspQryHisExercise != null )
        {
            csRspQryHisExercise = new CSHSInsRspQryHisExerciseField();
            csRspQryHisExercise.AccountID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisExercise)+0)));
            csRspQryHisExercise.ExerciseOrderSysID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisExercise)+19)));
            csRspQryHisExercise.SessionID = *((int*)(((Byte*)pRspQryHisExercise)+52));
            csRspQryHisExercise.ExerciseRef = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisExercise)+56)));
            csRspQryHisExercise.ExchangeID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisExercise)+89)));
            csRspQryHisExercise.InstrumentID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisExercise)+94)));
            // HedgeType and ExerciseType are bytes at 175 and 176, and OrderVolume then skips to
            // 180 for int alignment.
            csRspQryHisExercise.HedgeType = *((sbyte*)(((Byte*)pRspQryHisExercise)+175));
            csRspQryHisExercise.ExerciseType = *((sbyte*)(((Byte*)pRspQryHisExercise)+176));
            csRspQryHisExercise.OrderVolume = *((int*)(((Byte*)pRspQryHisExercise)+180));
            csRspQryHisExercise.OrderStatus = *((sbyte*)(((Byte*)pRspQryHisExercise)+184));
            csRspQryHisExercise.InsertDate = *((int*)(((Byte*)pRspQryHisExercise)+188));
            csRspQryHisExercise.InsertTime = *((int*)(((Byte*)pRspQryHisExercise)+192));
            // ErrorMsg at 196 is the record's own message, with 256 bytes of room before
            // UnderlyingInstrID at 452.
            csRspQryHisExercise.ErrorMsg = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisExercise)+196)));
            csRspQryHisExercise.UnderlyingInstrID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisExercise)+452)));
            // OrderSource, CloseFlag and OffsetFlag are single bytes at 533 to 535, the last bytes
            // read from this record.
            csRspQryHisExercise.OrderSource = *((sbyte*)(((Byte*)pRspQryHisExercise)+533));
            csRspQryHisExercise.CloseFlag = *((sbyte*)(((Byte*)pRspQryHisExercise)+534));
            csRspQryHisExercise.OffsetFlag = *((sbyte*)(((Byte*)pRspQryHisExercise)+535));
        }
        p->m_spi.OnRspQryHisExercise(csRspQryHisExercise, csRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Copies one historical lock record: three strings up front, numeric fields from 137 to 152, a
    /// message at 156 and one byte flag at 412.
    /// </summary>
    internal static void SpiOnRspQryHisLock(CCLRHSInsTraderSpi_impl* p, CHSInsRspQryHisLockField* pRspQryHisLock, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast )
    { 
        CSHSInsRspInfoField csRspInfo = null; 
        if (pRspInfo != null) 
        { 
            csRspInfo = new CSHSInsRspInfoField(); 
            csRspInfo.ErrorID = *(int *)(((Byte *)pRspInfo)); 
            csRspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((Byte *)pRspInfo)+4)));
        }
        CSHSInsRspQryHisLockField csRspQryHisLock = null;
        if( pRspQryHisLock != null )
        {
            csRspQryHisLock = new CSHSInsRspQryHisLockField();
            csRspQryHisLock.AccountID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisLock)+0)));
            csRspQryHisLock.LockOrderSysID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisLock)+19)));
            csRspQryHisLock.ExchangeID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisLock)+51)));
            csRspQryHisLock.UnderlyingInstrID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisLock)+56)));
            // LockType is a byte at 137. OrderVolume at 140 skips 138 and 139 to reach a multiple
            // of 4, and after OrderStatus at 144 three bytes are skipped before TradingDay at 148.
            csRspQryHisLock.LockType = *((sbyte*)(((Byte*)pRspQryHisLock)+137));
            csRspQryHisLock.OrderVolume = *((int*)(((Byte*)pRspQryHisLock)+140));
            csRspQryHisLock.OrderStatus = *((sbyte*)(((Byte*)pRspQryHisLock)+144));
            csRspQryHisLock.TradingDay = *((int*)(((Byte*)pRspQryHisLock)+148));
            csRspQryHisLock.InsertTime = *((int*)(((Byte*)pRspQryHisLock)+152));
            csRspQryHisLock.ErrorMsg = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisLock)+156)));
            // OrderSource at 412 is 256 bytes after ErrorMsg, the same message span as in the
            // order and exercise records.
            csRspQryHisLock.OrderSource = *((sbyte*)(((Byte*)pRspQryHisLock)+412));
        }
        p->m_spi.OnRspQryHisLock(csRspQryHisLock, csRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Copies one historical combination-action record. Its tail matches the lock record's pattern,
    /// with the message at 204 and OrderSource 256 bytes later at 460.
    /// </summary>
    internal static void SpiOnRspQryHisCombAction(CCLRHSInsTraderSpi_impl* p, CHSInsRspQryHisCombActionField* pRspQryHisCombAction, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast )
    { 
        CSHSInsRspInfoField csRspInfo = null; 
        if (pRspInfo != null) 
        { 
            csRspInfo = new CSHSInsRspInfoField(); 
            csRspInfo.ErrorID = *(int *)(((Byte *)pRspInfo)); 
            csRspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((Byte *)pRspInfo)+4)));
        }
        CSHSInsRspQryHisCombActionField csRspQryHisCombAction = null;
        if( pRspQryHisCombAction != null )
        {
            csRspQryHisCombAction = new CSHSInsRspQryHisCombActionField();
            csRspQryHisCombAction.AccountID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisCombAction)+0)));
            csRspQryHisCombAction.CombOrderSysID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisCombAction)+19)));
            csRspQryHisCombAction.CombPositionID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisCombAction)+51)));
            csRspQryHisCombAction.ExchangeID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisCombAction)+84)));
            csRspQryHisCombAction.InstrumentID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisCombAction)+89)));
            // CombStrategyID is a string at 170, and the byte flags after it start at 179, which
            // leaves the strategy string 9 bytes.
            csRspQryHisCombAction.CombStrategyID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisCombAction)+170)));
            csRspQryHisCombAction.Direction = *((sbyte*)(((Byte*)pRspQryHisCombAction)+179));
            csRspQryHisCombAction.CombDirection = *((sbyte*)(((Byte*)pRspQryHisCombAction)+180));
            csRspQryHisCombAction.HedgeType = *((sbyte*)(((Byte*)pRspQryHisCombAction)+181));
            // OrderVolume at 184 follows HedgeType at 181 after two padding bytes. After
            // OrderStatus at 188 three bytes are skipped, then TradingDay, InsertDate and
            // InsertTime fill 192 to 203 without gaps.
            csRspQryHisCombAction.OrderVolume = *((int*)(((Byte*)pRspQryHisCombAction)+184));
            csRspQryHisCombAction.OrderStatus = *((sbyte*)(((Byte*)pRspQryHisCombAction)+188));
            csRspQryHisCombAction.TradingDay = *((int*)(((Byte*)pRspQryHisCombAction)+192));
            csRspQryHisCombAction.InsertDate = *((int*)(((Byte*)pRspQryHisCombAction)+196));
            csRspQryHisCombAction.InsertTime = *((int*)(((Byte*)pRspQryHisCombAction)+200));
            csRspQryHisCombAction.ErrorMsg = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspQryHisCombAction)+204)));
            csRspQryHisCombAction.OrderSource = *((sbyte*)(((Byte*)pRspQryHisCombAction)+460));
        }
        p->m_spi.OnRspQryHisCombAction(csRspQryHisCombAction, csRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Copies the reply to a conditional-order insert. Besides the order fields it carries the
    /// contingent trigger settings, the price-float value, an activation date, and the ConditionID
    /// and status.
    /// </summary>
    internal static void SpiOnRspConditionInsert(CCLRHSInsTraderSpi_impl* p, CHSInsRspConditionInsertField* pRspConditionInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast )
    { 
        CSHSInsRspInfoField csRspInfo = null; 
        if (pRspInfo != null) 
        { 
            csRspInfo = new CSHSInsRspInfoField(); 
            csRspInfo.ErrorID = *(int *)(((Byte *)pRspInfo)); 
            csRspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((Byte *)pRspInfo)+4)));
        }
        CSHSInsRspConditionInsertField csRspConditionInsert = null;
        if( pRspConditionInsert != null )
        {
            csRspConditionInsert = new CSHSInsRspConditionInsertField();
            csRspConditionInsert.AccountID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspConditionInsert)+0)));
            csRspConditionInsert.ExchangeID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspConditionInsert)+19)));
            csRspConditionInsert.InstrumentID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspConditionInsert)+24)));
            // OrderVolume at 108 follows InstrumentID at 24, which gives that string up to 84
            // bytes. OrderPrice at 112 sits 8-aligned directly after it.
            csRspConditionInsert.OrderVolume = *((int*)(((Byte*)pRspConditionInsert)+108));
            csRspConditionInsert.OrderPrice = *((double*)(((Byte*)pRspConditionInsert)+112));
            csRspConditionInsert.Direction = *((sbyte*)(((Byte*)pRspConditionInsert)+120));
            csRspConditionInsert.OffsetFlag = *((sbyte*)(((Byte*)pRspConditionInsert)+121));
            csRspConditionInsert.HedgeType = *((sbyte*)(((Byte*)pRspConditionInsert)+122));
            // OrderCommand at 124 and MinVolume at 128 are ints. SpringPrice then jumps to 136,
            // skipping 132 to 135 so the double is aligned.
            csRspConditionInsert.OrderCommand = *((int*)(((Byte*)pRspConditionInsert)+124));
            csRspConditionInsert.MinVolume = *((int*)(((Byte*)pRspConditionInsert)+128));
            csRspConditionInsert.SpringPrice = *((double*)(((Byte*)pRspConditionInsert)+136));
            csRspConditionInsert.SwapOrderFlag = *((sbyte*)(((Byte*)pRspConditionInsert)+144));
            // The three contingent flags are bytes at 145 to 147, and ContingentPrice at 152 skips
            // four bytes to reach a multiple of 8.
            csRspConditionInsert.ContingentConditionType = *((sbyte*)(((Byte*)pRspConditionInsert)+145));
            csRspConditionInsert.ContingentPriceType = *((sbyte*)(((Byte*)pRspConditionInsert)+146));
            csRspConditionInsert.ContingentType = *((sbyte*)(((Byte*)pRspConditionInsert)+147));
            csRspConditionInsert.ContingentPrice = *((double*)(((Byte*)pRspConditionInsert)+152));
            csRspConditionInsert.ContingentTimes = *((int*)(((Byte*)pRspConditionInsert)+160));
            // OrderPriceType is one byte at 164, and PriceFloatTicks is read as an 8-byte double
            // at 168, not as an int.
            csRspConditionInsert.OrderPriceType = *((sbyte*)(((Byte*)pRspConditionInsert)+164));
            csRspConditionInsert.PriceFloatTicks = *((double*)(((Byte*)pRspConditionInsert)+168));
            csRspConditionInsert.ActiveDate = *((int*)(((Byte*)pRspConditionInsert)+176));
            // ConditionID at 180 is a string among numeric fields, and ConditionStatus follows it
            // as a byte at 212.
            csRspConditionInsert.ConditionID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspConditionInsert)+180)));
            csRspConditionInsert.ConditionStatus = *((sbyte*)(((Byte*)pRspConditionInsert)+212));
            csRspConditionInsert.InsertDate = *((int*)(((Byte*)pRspConditionInsert)+216));
            csRspConditionInsert.InsertTime = *((int*)(((Byte*)pRspConditionInsert)+220));
        }
        p->m_spi.OnRspConditionInsert(csRspConditionInsert, csRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Copies the short reply to a condition status change. Only the account, a one-byte
    /// ConditionStatus at 19 and the ConditionID string at 20 are read.
    /// </summary>
    internal static void SpiOnRspConditionStatusAction(CCLRHSInsTraderSpi_impl* p, CHSInsRspConditionStatusActionField* pRspConditionStatusAction, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast )
    { 
        CSHSInsRspInfoField csRspInfo = null; 
        if (pRspInfo != null) 
        { 
            csRspInfo = new CSHSInsRspInfoField(); 
            csRspInfo.ErrorID = *(int *)(((Byte *)pRspInfo)); 
            csRspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((Byte *)pRspInfo)+4)));
        }
        CSHSInsRspConditionStatusActionField csRspConditionStatusAction = null;
        if( pRspConditionStatusAction != null )
        {
            csRspConditionStatusAction = new CSHSInsRspConditionStatusActionField();
            csRspConditionStatusAction.AccountID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspConditionStatusAction)+0)));
            // ConditionStatus sits between the two strings at byte 19, so ConditionID starts at 20
            // with no padding. This order is the reverse of the insert reply, where ConditionID
            // comes before the status.
            csRspConditionStatusAction.ConditionStatus = *((sbyte*)(((Byte*)pRspConditionStatusAction)+19));
            csRspConditionStatusAction.ConditionID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspConditionStatusAction)+20)));
        }
        p->m_spi.OnRspConditionStatusAction(csRspConditionStatusAction, csRspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Copies the reply to a condition change. It reads the same trigger fields as the insert reply
    /// but at smaller offsets, since no exchange or instrument strings come first: ContingentPrice,
    /// for example, is at 72 here against 152 there.
    /// </summary>
    internal static void SpiOnRspConditionAction(CCLRHSInsTraderSpi_impl* p, CHSInsRspConditionActionField* pRspConditionAction, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast )
    { 
        CSHSInsRspInfoField csRspInfo = null; 
        if (pRspInfo != null) 
        { 
            csRspInfo = new CSHSInsRspInfoField(); 
            csRspInfo.ErrorID = *(int *)(((Byte *)pRspInfo)); 
            csRspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((Byte *)pRspInfo)+4)));
        }
        CSHSInsRspConditionActionField csRspConditionAction = null;
        if( pRspConditionAction != null )
        {
            csRspConditionAction = new CSHSInsRspConditionActionField();
            csRspConditionAction.AccountID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspConditionAction)+0)));
            // OrderVolume at 20 and OrderPrice at 24 follow the account string directly, and
            // ConditionID comes next at 32 rather than after the trigger fields as in the insert
            // reply.
            csRspConditionAction.OrderVolume = *((int*)(((Byte*)pRspConditionAction)+20));
            csRspConditionAction.OrderPrice = *((double*)(((Byte*)pRspConditionAction)+24));
            csRspConditionAction.ConditionID = CCLRTools.PtrCharToString(((sbyte*)(((Byte*)pRspConditionAction)+32)));
            csRspConditionAction.ContingentConditionType = *((sbyte*)(((Byte*)pRspConditionAction)+64));
            csRspConditionAction.ContingentPriceType = *((sbyte*)(((Byte*)pRspConditionAction)+65));
            csRspConditionAction.ContingentType = *((sbyte*)(((Byte*)pRspConditionAction)+66));
            // ContingentPrice at 72 skips 67 to 71 after the flag bytes at 64 to 66.
            // PriceFloatTicks at 88 likewise skips 85 to 87 after OrderPriceType at 84.
            csRspConditionAction.ContingentPrice = *((double*)(((Byte*)pRspConditionAction)+72));
            csRspConditionAction.ContingentTimes = *((int*)(((Byte*)pRspConditionAction)+80));
            csRspConditionAction.OrderPriceType = *((sbyte*)(((Byte*)pRspConditionAction)+84));
            csRspConditionAction.PriceFloatTicks = *((double*)(((Byte*)pRspConditionAction)+88));
            csRspConditionAction.ActiveDate = *((int*)(((Byte*)pRspConditionAction)+96));
            // ConditionStatus is a byte at 100, and InsertDate at 104 and InsertTime at 108 are
            // the last values read.
            csRspConditionAction.ConditionStatus = *((sbyte*)(((Byte*)pRspConditionAction)+100));
            csRspConditionAction.InsertDate = *((int*)(((Byte*)pRspConditionAction)+104));
            csRspConditionAction.InsertTime = *((int*)(((Byte*)pRspConditionAction)+108));
        }
        // The handler receives only the fields read above, together with the error details and the
        // unchanged request number and flag.
        p->m_spi.OnRspConditionAction(csRspConditionAction, csRspInfo, nRequestID, bIsLast);
    }
}
