/*
 * Converts native trader-response callbacks into managed calls. Each static handler receives raw
 * pointers to a native response struct and to a native response-info struct. It copies the fields
 * it uses from fixed byte offsets into newly created managed field objects, then forwards them
 * with the request ID and last-record flag to the matching On method of the managed spi. Handlers
 * share no state; each builds the info object, then the payload object, then resolves the spi from
 * the address four bytes past the impl pointer. A null native pointer becomes a null managed
 * argument, so spi methods must accept null for either object.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Handles the exercise-order insert response. The payload is read field by field at fixed
    /// offsets, so any change to the native struct layout must be mirrored here byte for byte.
    /// Every value is copied before the spi call, so the objects handed on carry no pointers back
    /// into native memory.
    /// </summary>
    internal unsafe static void SpiOnRspExerciseOrderInsert(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspExerciseOrderInsertField* pRspExerciseOrderInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspExerciseOrderInsertField cshsInsRspExerciseOrderInsertField;
        // Starts as null so that a missing info struct reaches the spi as null instead of as an
        // empty object.
        CLRHSInsTraderApi.CSHSInsRspInfoField cshsInsRspInfoField = null;
        if (pRspInfo != null)
        {
            cshsInsRspInfoField = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            // The info layout read here is a 4-byte int at offset 0 holding the error ID, followed
            // by a character buffer at offset 4 that becomes ErrorMsg. Every handler in this class
            // reads the info struct the same way.
            cshsInsRspInfoField.ErrorID = *(int*)pRspInfo;
            cshsInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        // Set to null before the check, so the payload argument is null whenever the native
        // pointer is null, matching how the info argument is treated.
        cshsInsRspExerciseOrderInsertField = null;
        if (pRspExerciseOrderInsert != null)
        {
            cshsInsRspExerciseOrderInsertField = new CLRHSInsTraderApi.CSHSInsRspExerciseOrderInsertField();
            // AccountID is read from offset 0, and the next string starts at 19, so its buffer is
            // bytes 0 to 18. The same 19-byte account prefix appears at the start of every payload
            // struct in this class.
            cshsInsRspExerciseOrderInsertField.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspExerciseOrderInsert);
            // BrokerOrderID starts at 19 and ExerciseOrderSysID at 51, which gives BrokerOrderID a
            // 32-byte region.
            cshsInsRspExerciseOrderInsertField.BrokerOrderID = CCLRTools.PtrCharToString((sbyte*)pRspExerciseOrderInsert + 19);
            cshsInsRspExerciseOrderInsertField.ExerciseOrderSysID = CCLRTools.PtrCharToString((sbyte*)pRspExerciseOrderInsert + 51);
            // SessionID is a 4-byte int at 84, a multiple of 4. ExerciseOrderSysID therefore
            // occupies the 33 bytes from 51 to 83.
            cshsInsRspExerciseOrderInsertField.SessionID = *(int*)((byte*)pRspExerciseOrderInsert + 84);
            cshsInsRspExerciseOrderInsertField.ExerciseRef = CCLRTools.PtrCharToString((sbyte*)pRspExerciseOrderInsert + 88);
            // ExchangeID runs from 121 up to InstrumentID at 126, so it is a 5-byte region.
            cshsInsRspExerciseOrderInsertField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pRspExerciseOrderInsert + 121);
            cshsInsRspExerciseOrderInsertField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)pRspExerciseOrderInsert + 126);
            // OrderVolume sits at 208, which leaves InstrumentID the 82 bytes from 126 to 207.
            cshsInsRspExerciseOrderInsertField.OrderVolume = *(int*)((byte*)pRspExerciseOrderInsert + 208);
            // The one-byte fields are read as signed bytes, so a stored byte above 127 comes out
            // negative. For example, 0x80 is read as -128.
            cshsInsRspExerciseOrderInsertField.ExerciseType = *((sbyte*)pRspExerciseOrderInsert + 212);
            cshsInsRspExerciseOrderInsertField.HedgeType = *((sbyte*)pRspExerciseOrderInsert + 213);
            cshsInsRspExerciseOrderInsertField.OrderStatus = *((sbyte*)pRspExerciseOrderInsert + 214);
            // InsertTime is read as an int at 216. Byte 215, after OrderStatus at 214, is not
            // read, and this keeps the int on a 4-byte boundary.
            cshsInsRspExerciseOrderInsertField.InsertTime = *(int*)((byte*)pRspExerciseOrderInsert + 216);
            // OffsetFlag and CloseFlag follow InsertTime directly at 220 and 221 and are the last
            // bytes this handler reads.
            cshsInsRspExerciseOrderInsertField.OffsetFlag = *((sbyte*)pRspExerciseOrderInsert + 220);
            cshsInsRspExerciseOrderInsertField.CloseFlag = *((sbyte*)pRspExerciseOrderInsert + 221);
        }
        // GetSpi receives the address four bytes past p, not p itself. Every handler here uses the
        // same +4 adjustment, so a change to where the impl keeps its spi reference must be made
        // in all of them.
        CLRHSInsTraderApi.CCLRHSInsTraderSpi cclrhsInsTraderSpi = Module1.GetSpi((ab*)((byte*)p + 4));
        // nRequestID and bIsLast pass through unchanged. bIsLast arrives as a one-byte boolean
        // because of the U1 marshalling on the parameter.
        cclrhsInsTraderSpi.OnRspExerciseOrderInsert(cshsInsRspExerciseOrderInsertField, cshsInsRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles the exercise-order cancel/action response. It follows the same
    /// info-then-payload-then-forward sequence, with its own offset table.
    /// </summary>
    internal unsafe static void SpiOnRspExerciseOrderAction(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspExerciseOrderActionField* pRspExerciseOrderAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspExerciseOrderActionField cshsInsRspExerciseOrderActionField;
        CLRHSInsTraderApi.CSHSInsRspInfoField cshsInsRspInfoField = null;
        if (pRspInfo != null)
        {
            cshsInsRspInfoField = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            cshsInsRspInfoField.ErrorID = *(int*)pRspInfo;
            cshsInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        // As in each handler, a null payload pointer skips all reads below and a null object is
        // forwarded.
        cshsInsRspExerciseOrderActionField = null;
        if (pRspExerciseOrderAction != null)
        {
            cshsInsRspExerciseOrderActionField = new CLRHSInsTraderApi.CSHSInsRspExerciseOrderActionField();
            cshsInsRspExerciseOrderActionField.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspExerciseOrderAction);
            cshsInsRspExerciseOrderActionField.BrokerOrderID = CCLRTools.PtrCharToString((sbyte*)pRspExerciseOrderAction + 19);
            // In this struct ExchangeID is at 51 and ExerciseOrderSysID at 56, the reverse of the
            // insert struct. Offsets therefore cannot be copied between similar-looking handlers.
            cshsInsRspExerciseOrderActionField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pRspExerciseOrderAction + 51);
            cshsInsRspExerciseOrderActionField.ExerciseOrderSysID = CCLRTools.PtrCharToString((sbyte*)pRspExerciseOrderAction + 56);
            // ExerciseRef starts at 88 and SessionID at 124, so ExerciseRef spans 36 bytes.
            cshsInsRspExerciseOrderActionField.ExerciseRef = CCLRTools.PtrCharToString((sbyte*)pRspExerciseOrderAction + 88);
            cshsInsRspExerciseOrderActionField.SessionID = *(int*)((byte*)pRspExerciseOrderAction + 124);
            // OrderStatus is a single byte at 128, directly after SessionID's four bytes from 124
            // to 127.
            cshsInsRspExerciseOrderActionField.OrderStatus = *((sbyte*)pRspExerciseOrderAction + 128);
            // ExecOrderActionRef starts at 129 and is the last field read. No later offset in this
            // method bounds its length.
            cshsInsRspExerciseOrderActionField.ExecOrderActionRef = CCLRTools.PtrCharToString((sbyte*)pRspExerciseOrderAction + 129);
        }
        CLRHSInsTraderApi.CCLRHSInsTraderSpi cclrhsInsTraderSpi = Module1.GetSpi((ab*)((byte*)p + 4));
        cclrhsInsTraderSpi.OnRspExerciseOrderAction(cshsInsRspExerciseOrderActionField, cshsInsRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles a lock-volume query response. Queries may return several records through repeated
    /// calls, and bIsLast is forwarded so the spi can tell when the series ends.
    /// </summary>
    internal unsafe static void SpiOnRspQueryLockVolume(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspQueryLockVolumeField* pRspQueryLockVolume, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspQueryLockVolumeField cshsInsRspQueryLockVolumeField;
        CLRHSInsTraderApi.CSHSInsRspInfoField cshsInsRspInfoField = null;
        if (pRspInfo != null)
        {
            cshsInsRspInfoField = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            cshsInsRspInfoField.ErrorID = *(int*)pRspInfo;
            cshsInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        cshsInsRspQueryLockVolumeField = null;
        if (pRspQueryLockVolume != null)
        {
            cshsInsRspQueryLockVolumeField = new CLRHSInsTraderApi.CSHSInsRspQueryLockVolumeField();
            cshsInsRspQueryLockVolumeField.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspQueryLockVolume);
            // ExchangeID spans 19 to 23 before UnderlyingInstrID at 24, the same 5-byte width seen
            // in the other structs.
            cshsInsRspQueryLockVolumeField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pRspQueryLockVolume + 19);
            cshsInsRspQueryLockVolumeField.UnderlyingInstrID = CCLRTools.PtrCharToString((sbyte*)pRspQueryLockVolume + 24);
            // UnderlyingInstrID occupies the 81 bytes from 24 to 104, and LockType is the single
            // byte at 105.
            cshsInsRspQueryLockVolumeField.LockType = *((sbyte*)pRspQueryLockVolume + 105);
            // Bytes 106 and 107 are not read. AvailablePositionVolume is an int at 108, a multiple
            // of 4.
            cshsInsRspQueryLockVolumeField.AvailablePositionVolume = *(int*)((byte*)pRspQueryLockVolume + 108);
        }
        CLRHSInsTraderApi.CCLRHSInsTraderSpi cclrhsInsTraderSpi = Module1.GetSpi((ab*)((byte*)p + 4));
        cclrhsInsTraderSpi.OnRspQueryLockVolume(cshsInsRspQueryLockVolumeField, cshsInsRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles a lock insert response. Its struct holds two account strings: AccountID at the start
    /// and UnderlyingAccountID near the end.
    /// </summary>
    internal unsafe static void SpiOnRspLockInsert(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspLockInsertField* pRspLockInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspLockInsertField cshsInsRspLockInsertField;
        CLRHSInsTraderApi.CSHSInsRspInfoField cshsInsRspInfoField = null;
        if (pRspInfo != null)
        {
            cshsInsRspInfoField = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            cshsInsRspInfoField.ErrorID = *(int*)pRspInfo;
            cshsInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        cshsInsRspLockInsertField = null;
        if (pRspLockInsert != null)
        {
            cshsInsRspLockInsertField = new CLRHSInsTraderApi.CSHSInsRspLockInsertField();
            cshsInsRspLockInsertField.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspLockInsert);
            // LockOrderSysID starts at 19, and SessionID follows at 52, giving the string 33
            // bytes.
            cshsInsRspLockInsertField.LockOrderSysID = CCLRTools.PtrCharToString((sbyte*)pRspLockInsert + 19);
            cshsInsRspLockInsertField.SessionID = *(int*)((byte*)pRspLockInsert + 52);
            // LockRef runs from 56 to 88, and ExchangeID begins at 89.
            cshsInsRspLockInsertField.LockRef = CCLRTools.PtrCharToString((sbyte*)pRspLockInsert + 56);
            cshsInsRspLockInsertField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pRspLockInsert + 89);
            cshsInsRspLockInsertField.UnderlyingInstrID = CCLRTools.PtrCharToString((sbyte*)pRspLockInsert + 94);
            // LockType at 175 is the byte right after the 81-byte UnderlyingInstrID region from 94
            // to 174.
            cshsInsRspLockInsertField.LockType = *((sbyte*)pRspLockInsert + 175);
            // OrderVolume at 176 needs no skipped bytes because 176 is already a multiple of 4.
            cshsInsRspLockInsertField.OrderVolume = *(int*)((byte*)pRspLockInsert + 176);
            // UnderlyingAccountID covers 180 to 198, the same 19-byte width as AccountID at offset
            // 0.
            cshsInsRspLockInsertField.UnderlyingAccountID = CCLRTools.PtrCharToString((sbyte*)pRspLockInsert + 180);
            cshsInsRspLockInsertField.OrderStatus = *((sbyte*)pRspLockInsert + 199);
            // OrderStatus takes byte 199, so InsertTime starts at 200 with no gap.
            cshsInsRspLockInsertField.InsertTime = *(int*)((byte*)pRspLockInsert + 200);
        }
        // The spi is resolved only after both managed objects are complete.
        CLRHSInsTraderApi.CCLRHSInsTraderSpi cclrhsInsTraderSpi = Module1.GetSpi((ab*)((byte*)p + 4));
        cclrhsInsTraderSpi.OnRspLockInsert(cshsInsRspLockInsertField, cshsInsRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles a combination-volume query response. It maps seven fields, including a combination
    /// strategy and position identifier pair.
    /// </summary>
    internal unsafe static void SpiOnRspQryCombVolume(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspQryCombVolumeField* pRspQryCombVolume, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspQryCombVolumeField cshsInsRspQryCombVolumeField;
        CLRHSInsTraderApi.CSHSInsRspInfoField cshsInsRspInfoField = null;
        if (pRspInfo != null)
        {
            cshsInsRspInfoField = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            cshsInsRspInfoField.ErrorID = *(int*)pRspInfo;
            cshsInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        cshsInsRspQryCombVolumeField = null;
        if (pRspQryCombVolume != null)
        {
            cshsInsRspQryCombVolumeField = new CLRHSInsTraderApi.CSHSInsRspQryCombVolumeField();
            cshsInsRspQryCombVolumeField.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspQryCombVolume);
            cshsInsRspQryCombVolumeField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pRspQryCombVolume + 19);
            cshsInsRspQryCombVolumeField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)pRspQryCombVolume + 24);
            // CombStrategyID begins at 105, right after the 81-byte InstrumentID region, and runs
            // up to CombPositionID at 114, so it is 9 bytes.
            cshsInsRspQryCombVolumeField.CombStrategyID = CCLRTools.PtrCharToString((sbyte*)pRspQryCombVolume + 105);
            cshsInsRspQryCombVolumeField.CombPositionID = CCLRTools.PtrCharToString((sbyte*)pRspQryCombVolume + 114);
            // CombPositionID spans 114 to 146, and CombDirection is the single byte at 147.
            cshsInsRspQryCombVolumeField.CombDirection = *((sbyte*)pRspQryCombVolume + 147);
            // MaxOrderVolumeUnit is an int at 148, directly after CombDirection, since 148 is a
            // multiple of 4.
            cshsInsRspQryCombVolumeField.MaxOrderVolumeUnit = *(int*)((byte*)pRspQryCombVolume + 148);
        }
        CLRHSInsTraderApi.CCLRHSInsTraderSpi cclrhsInsTraderSpi = Module1.GetSpi((ab*)((byte*)p + 4));
        cclrhsInsTraderSpi.OnRspQryCombVolume(cshsInsRspQryCombVolumeField, cshsInsRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles a combination action insert response. Unlike most structs here, an int comes right
    /// after the account string.
    /// </summary>
    internal unsafe static void SpiOnRspCombActionInsert(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspCombActionInsertField* pRspCombActionInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspCombActionInsertField cshsInsRspCombActionInsertField;
        CLRHSInsTraderApi.CSHSInsRspInfoField cshsInsRspInfoField = null;
        if (pRspInfo != null)
        {
            cshsInsRspInfoField = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            cshsInsRspInfoField.ErrorID = *(int*)pRspInfo;
            cshsInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        cshsInsRspCombActionInsertField = null;
        if (pRspCombActionInsert != null)
        {
            cshsInsRspCombActionInsertField = new CLRHSInsTraderApi.CSHSInsRspCombActionInsertField();
            cshsInsRspCombActionInsertField.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspCombActionInsert);
            // SessionID is read at 20, so byte 19, just past the 19-byte AccountID, is not read.
            // The int stays on a 4-byte boundary.
            cshsInsRspCombActionInsertField.SessionID = *(int*)((byte*)pRspCombActionInsert + 20);
            // The property name ComOrderRef is used as the managed type defines it. The string
            // starts at 24 and CombOrderSysID starts at 57, giving 33 bytes.
            cshsInsRspCombActionInsertField.ComOrderRef = CCLRTools.PtrCharToString((sbyte*)pRspCombActionInsert + 24);
            cshsInsRspCombActionInsertField.CombOrderSysID = CCLRTools.PtrCharToString((sbyte*)pRspCombActionInsert + 57);
            cshsInsRspCombActionInsertField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pRspCombActionInsert + 89);
            cshsInsRspCombActionInsertField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)pRspCombActionInsert + 94);
            // CombStrategyID at 175 and CombPositionID at 184 repeat the 9-byte strategy width
            // from the combination-volume struct, but at different offsets.
            cshsInsRspCombActionInsertField.CombStrategyID = CCLRTools.PtrCharToString((sbyte*)pRspCombActionInsert + 175);
            cshsInsRspCombActionInsertField.CombPositionID = CCLRTools.PtrCharToString((sbyte*)pRspCombActionInsert + 184);
            cshsInsRspCombActionInsertField.CombDirection = *((sbyte*)pRspCombActionInsert + 217);
            // CombDirection is at 217. Bytes 218 and 219 are skipped so OrderVolume lands on 220.
            cshsInsRspCombActionInsertField.OrderVolume = *(int*)((byte*)pRspCombActionInsert + 220);
            cshsInsRspCombActionInsertField.HedgeType = *((sbyte*)pRspCombActionInsert + 224);
            cshsInsRspCombActionInsertField.OrderStatus = *((sbyte*)pRspCombActionInsert + 225);
            // HedgeType and OrderStatus take 224 and 225. Bytes 226 and 227 are not read, and
            // InsertTime is an int at 228.
            cshsInsRspCombActionInsertField.InsertTime = *(int*)((byte*)pRspCombActionInsert + 228);
            // Direction and SecondHedgeType are stored after InsertTime at 232 and 233, even
            // though they are flags like those read earlier.
            cshsInsRspCombActionInsertField.Direction = *((sbyte*)pRspCombActionInsert + 232);
            cshsInsRspCombActionInsertField.SecondHedgeType = *((sbyte*)pRspCombActionInsert + 233);
        }
        CLRHSInsTraderApi.CCLRHSInsTraderSpi cclrhsInsTraderSpi = Module1.GetSpi((ab*)((byte*)p + 4));
        cclrhsInsTraderSpi.OnRspCombActionInsert(cshsInsRspCombActionInsertField, cshsInsRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles a request-for-quote insert response. It has the smallest payload mapping in this
    /// class, with three strings and one status byte.
    /// </summary>
    internal unsafe static void SpiOnRspForQuoteInsert(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspForQuoteInsertField* pRspForQuoteInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspForQuoteInsertField cshsInsRspForQuoteInsertField;
        CLRHSInsTraderApi.CSHSInsRspInfoField cshsInsRspInfoField = null;
        if (pRspInfo != null)
        {
            cshsInsRspInfoField = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            cshsInsRspInfoField.ErrorID = *(int*)pRspInfo;
            cshsInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        cshsInsRspForQuoteInsertField = null;
        if (pRspForQuoteInsert != null)
        {
            cshsInsRspForQuoteInsertField = new CLRHSInsTraderApi.CSHSInsRspForQuoteInsertField();
            cshsInsRspForQuoteInsertField.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspForQuoteInsert);
            cshsInsRspForQuoteInsertField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pRspForQuoteInsert + 19);
            cshsInsRspForQuoteInsertField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)pRspForQuoteInsert + 24);
            // OrderStatus is the single byte at 105, right after the 81-byte InstrumentID region.
            cshsInsRspForQuoteInsertField.OrderStatus = *((sbyte*)pRspForQuoteInsert + 105);
        }
        // As elsewhere, both managed objects exist or are null before the spi is looked up.
        CLRHSInsTraderApi.CCLRHSInsTraderSpi cclrhsInsTraderSpi = Module1.GetSpi((ab*)((byte*)p + 4));
        cclrhsInsTraderSpi.OnRspForQuoteInsert(cshsInsRspForQuoteInsertField, cshsInsRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles a two-sided quote insert response. Bid and ask legs are read from mirrored blocks,
    /// and this handler maps more fields than any other here.
    /// </summary>
    internal unsafe static void SpiOnRspQuoteInsert(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspQuoteInsertField* pRspQuoteInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspQuoteInsertField cshsInsRspQuoteInsertField;
        CLRHSInsTraderApi.CSHSInsRspInfoField cshsInsRspInfoField = null;
        if (pRspInfo != null)
        {
            cshsInsRspInfoField = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            cshsInsRspInfoField.ErrorID = *(int*)pRspInfo;
            cshsInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        cshsInsRspQuoteInsertField = null;
        if (pRspQuoteInsert != null)
        {
            cshsInsRspQuoteInsertField = new CLRHSInsTraderApi.CSHSInsRspQuoteInsertField();
            cshsInsRspQuoteInsertField.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspQuoteInsert);
            cshsInsRspQuoteInsertField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pRspQuoteInsert + 19);
            cshsInsRspQuoteInsertField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)pRspQuoteInsert + 24);
            // The bid leg starts at 105 with two one-byte flags, BidOffsetFlag and BidHedgeType.
            cshsInsRspQuoteInsertField.BidOffsetFlag = *((sbyte*)pRspQuoteInsert + 105);
            cshsInsRspQuoteInsertField.BidHedgeType = *((sbyte*)pRspQuoteInsert + 106);
            // BidOrderPrice is an 8-byte double at 112. Bytes 107 to 111 are not read, so the
            // double begins on a multiple of 8.
            cshsInsRspQuoteInsertField.BidOrderPrice = *(double*)((byte*)pRspQuoteInsert + 112);
            cshsInsRspQuoteInsertField.BidOrderVolume = *(int*)((byte*)pRspQuoteInsert + 120);
            // BidOrderVolume is an int at 120. BidOrderRef starts at 124 and runs to 156, 33
            // bytes, before the ask flags at 157.
            cshsInsRspQuoteInsertField.BidOrderRef = CCLRTools.PtrCharToString((sbyte*)pRspQuoteInsert + 124);
            cshsInsRspQuoteInsertField.AskOffsetFlag = *((sbyte*)pRspQuoteInsert + 157);
            cshsInsRspQuoteInsertField.AskHedgeType = *((sbyte*)pRspQuoteInsert + 158);
            // AskOrderPrice is read at 160, so byte 159 after AskHedgeType is skipped. The bid
            // block spans 105 to 156 and the ask block 157 to 204, which keeps the offsets inside
            // each leg aligned.
            cshsInsRspQuoteInsertField.AskOrderPrice = *(double*)((byte*)pRspQuoteInsert + 160);
            cshsInsRspQuoteInsertField.AskOrderVolume = *(int*)((byte*)pRspQuoteInsert + 168);
            cshsInsRspQuoteInsertField.AskOrderRef = CCLRTools.PtrCharToString((sbyte*)pRspQuoteInsert + 172);
            // ForQuoteSysID at 205 links this quote to an earlier request-for-quote. It is
            // followed by QuoteRef at 237 and three 32-byte identifier strings.
            cshsInsRspQuoteInsertField.ForQuoteSysID = CCLRTools.PtrCharToString((sbyte*)pRspQuoteInsert + 205);
            cshsInsRspQuoteInsertField.QuoteRef = CCLRTools.PtrCharToString((sbyte*)pRspQuoteInsert + 237);
            cshsInsRspQuoteInsertField.QuoteBrokerID = CCLRTools.PtrCharToString((sbyte*)pRspQuoteInsert + 270);
            cshsInsRspQuoteInsertField.BidOrderSysID = CCLRTools.PtrCharToString((sbyte*)pRspQuoteInsert + 302);
            cshsInsRspQuoteInsertField.AskOrderSysID = CCLRTools.PtrCharToString((sbyte*)pRspQuoteInsert + 334);
            // AskOrderSysID covers 334 to 365. Bytes 366 and 367 are skipped, and SessionID is
            // read at 368.
            cshsInsRspQuoteInsertField.SessionID = *(int*)((byte*)pRspQuoteInsert + 368);
            cshsInsRspQuoteInsertField.InsertTime = *(int*)((byte*)pRspQuoteInsert + 372);
            // OrderStatus and TopOrderType are single bytes at 376 and 377, just past InsertTime's
            // four bytes from 372 to 375.
            cshsInsRspQuoteInsertField.OrderStatus = *((sbyte*)pRspQuoteInsert + 376);
            cshsInsRspQuoteInsertField.TopOrderType = *((sbyte*)pRspQuoteInsert + 377);
            // QuoteSysID starts at 378 and is the last field read, so nothing in this method
            // bounds its length.
            cshsInsRspQuoteInsertField.QuoteSysID = CCLRTools.PtrCharToString((sbyte*)pRspQuoteInsert + 378);
        }
        CLRHSInsTraderApi.CCLRHSInsTraderSpi cclrhsInsTraderSpi = Module1.GetSpi((ab*)((byte*)p + 4));
        cclrhsInsTraderSpi.OnRspQuoteInsert(cshsInsRspQuoteInsertField, cshsInsRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles a quote action response. It maps identifiers and status, but no prices or volumes.
    /// </summary>
    internal unsafe static void SpiOnRspQuoteAction(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspQuoteActionField* pRspQuoteAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspQuoteActionField cshsInsRspQuoteActionField;
        CLRHSInsTraderApi.CSHSInsRspInfoField cshsInsRspInfoField = null;
        if (pRspInfo != null)
        {
            cshsInsRspInfoField = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            cshsInsRspInfoField.ErrorID = *(int*)pRspInfo;
            cshsInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        cshsInsRspQuoteActionField = null;
        if (pRspQuoteAction != null)
        {
            cshsInsRspQuoteActionField = new CLRHSInsTraderApi.CSHSInsRspQuoteActionField();
            cshsInsRspQuoteActionField.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspQuoteAction);
            cshsInsRspQuoteActionField.QuoteSysID = CCLRTools.PtrCharToString((sbyte*)pRspQuoteAction + 19);
            cshsInsRspQuoteActionField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pRspQuoteAction + 51);
            // SessionID is read at 56, right after ExchangeID's five bytes from 51 to 55.
            cshsInsRspQuoteActionField.SessionID = *(int*)((byte*)pRspQuoteAction + 56);
            cshsInsRspQuoteActionField.QuoteRef = CCLRTools.PtrCharToString((sbyte*)pRspQuoteAction + 60);
            // QuoteRef spans 60 to 92, and QuoteActionRef spans 93 to 125.
            cshsInsRspQuoteActionField.QuoteActionRef = CCLRTools.PtrCharToString((sbyte*)pRspQuoteAction + 93);
            cshsInsRspQuoteActionField.OrderStatus = *((sbyte*)pRspQuoteAction + 126);
            // OrderStatus takes byte 126. Byte 127 is not read, and InsertTime is an int at 128.
            cshsInsRspQuoteActionField.InsertTime = *(int*)((byte*)pRspQuoteAction + 128);
        }
        CLRHSInsTraderApi.CCLRHSInsTraderSpi cclrhsInsTraderSpi = Module1.GetSpi((ab*)((byte*)p + 4));
        cclrhsInsTraderSpi.OnRspQuoteAction(cshsInsRspQuoteActionField, cshsInsRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles an options quote insert response. This layout has no bid or ask hedge-type bytes, so
    /// its offsets diverge from the quote insert struct after offset 105.
    /// </summary>
    internal unsafe static void SpiOnRspOptQuoteInsert(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspOptQuoteInsertField* pRspOptQuoteInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspOptQuoteInsertField cshsInsRspOptQuoteInsertField;
        CLRHSInsTraderApi.CSHSInsRspInfoField cshsInsRspInfoField = null;
        if (pRspInfo != null)
        {
            cshsInsRspInfoField = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            cshsInsRspInfoField.ErrorID = *(int*)pRspInfo;
            cshsInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        cshsInsRspOptQuoteInsertField = null;
        if (pRspOptQuoteInsert != null)
        {
            cshsInsRspOptQuoteInsertField = new CLRHSInsTraderApi.CSHSInsRspOptQuoteInsertField();
            cshsInsRspOptQuoteInsertField.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspOptQuoteInsert);
            cshsInsRspOptQuoteInsertField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pRspOptQuoteInsert + 19);
            cshsInsRspOptQuoteInsertField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)pRspOptQuoteInsert + 24);
            cshsInsRspOptQuoteInsertField.BidOffsetFlag = *((sbyte*)pRspOptQuoteInsert + 105);
            // As in the quote insert struct, BidOrderPrice is a double at 112, and bytes 106 to
            // 111 after BidOffsetFlag are not read.
            cshsInsRspOptQuoteInsertField.BidOrderPrice = *(double*)((byte*)pRspOptQuoteInsert + 112);
            cshsInsRspOptQuoteInsertField.BidOrderVolume = *(int*)((byte*)pRspOptQuoteInsert + 120);
            // AskOffsetFlag sits at 124, directly after BidOrderVolume. Bytes 125 to 127 are
            // skipped so AskOrderPrice is read at 128, a multiple of 8.
            cshsInsRspOptQuoteInsertField.AskOffsetFlag = *((sbyte*)pRspOptQuoteInsert + 124);
            cshsInsRspOptQuoteInsertField.AskOrderPrice = *(double*)((byte*)pRspOptQuoteInsert + 128);
            cshsInsRspOptQuoteInsertField.AskOrderVolume = *(int*)((byte*)pRspOptQuoteInsert + 136);
            cshsInsRspOptQuoteInsertField.QuoteBrokerID = CCLRTools.PtrCharToString((sbyte*)pRspOptQuoteInsert + 140);
            // QuoteBrokerID spans 140 to 171, and InsertTime is an int at 172.
            cshsInsRspOptQuoteInsertField.InsertTime = *(int*)((byte*)pRspOptQuoteInsert + 172);
            // Separate status bytes for each leg sit at 176 and 177. An overall OrderStatus
            // follows later, at 211.
            cshsInsRspOptQuoteInsertField.BidOrderStatus = *((sbyte*)pRspOptQuoteInsert + 176);
            cshsInsRspOptQuoteInsertField.AskOrderStatus = *((sbyte*)pRspOptQuoteInsert + 177);
            cshsInsRspOptQuoteInsertField.QuoteRef = CCLRTools.PtrCharToString((sbyte*)pRspOptQuoteInsert + 178);
            cshsInsRspOptQuoteInsertField.OrderStatus = *((sbyte*)pRspOptQuoteInsert + 211);
            cshsInsRspOptQuoteInsertField.ForQuoteSysID = CCLRTools.PtrCharToString((sbyte*)pRspOptQuoteInsert + 212);
            // SessionID is assigned last in the code, but it sits at 244, past ForQuoteSysID's 32
            // bytes from 212 to 243. Assignment order is independent of layout order.
            cshsInsRspOptQuoteInsertField.SessionID = *(int*)((byte*)pRspOptQuoteInsert + 244);
        }
        CLRHSInsTraderApi.CCLRHSInsTraderSpi cclrhsInsTraderSpi = Module1.GetSpi((ab*)((byte*)p + 4));
        cclrhsInsTraderSpi.OnRspOptQuoteInsert(cshsInsRspOptQuoteInsertField, cshsInsRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles an options quote action response. It reports withdrawn volume per leg together with
    /// three status bytes.
    /// </summary>
    internal unsafe static void SpiOnRspOptQuoteAction(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspOptQuoteActionField* pRspOptQuoteAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspOptQuoteActionField cshsInsRspOptQuoteActionField;
        CLRHSInsTraderApi.CSHSInsRspInfoField cshsInsRspInfoField = null;
        if (pRspInfo != null)
        {
            cshsInsRspInfoField = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            cshsInsRspInfoField.ErrorID = *(int*)pRspInfo;
            cshsInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        cshsInsRspOptQuoteActionField = null;
        if (pRspOptQuoteAction != null)
        {
            cshsInsRspOptQuoteActionField = new CLRHSInsTraderApi.CSHSInsRspOptQuoteActionField();
            cshsInsRspOptQuoteActionField.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspOptQuoteAction);
            cshsInsRspOptQuoteActionField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pRspOptQuoteAction + 19);
            cshsInsRspOptQuoteActionField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)pRspOptQuoteAction + 24);
            // Nothing is read between InstrumentID's end at 104 and InsertTime at 108, so bytes
            // 105 to 107 are skipped.
            cshsInsRspOptQuoteActionField.InsertTime = *(int*)((byte*)pRspOptQuoteAction + 108);
            cshsInsRspOptQuoteActionField.QuoteBrokerID = CCLRTools.PtrCharToString((sbyte*)pRspOptQuoteAction + 112);
            // BidWithdrawVolume and AskWithdrawVolume are consecutive ints at 144 and 148, after
            // QuoteBrokerID's 32 bytes from 112 to 143.
            cshsInsRspOptQuoteActionField.BidWithdrawVolume = *(int*)((byte*)pRspOptQuoteAction + 144);
            cshsInsRspOptQuoteActionField.AskWithdrawVolume = *(int*)((byte*)pRspOptQuoteAction + 148);
            cshsInsRspOptQuoteActionField.BidOrderStatus = *((sbyte*)pRspOptQuoteAction + 152);
            cshsInsRspOptQuoteActionField.AskOrderStatus = *((sbyte*)pRspOptQuoteAction + 153);
            // The bid, ask and overall status bytes occupy 152, 153 and 154 in that order.
            cshsInsRspOptQuoteActionField.OrderStatus = *((sbyte*)pRspOptQuoteAction + 154);
            cshsInsRspOptQuoteActionField.QuoteActionRef = CCLRTools.PtrCharToString((sbyte*)pRspOptQuoteAction + 155);
            // QuoteActionRef covers 155 to 187, so SessionID at 188 needs no skipped bytes.
            cshsInsRspOptQuoteActionField.SessionID = *(int*)((byte*)pRspOptQuoteAction + 188);
        }
        CLRHSInsTraderApi.CCLRHSInsTraderSpi cclrhsInsTraderSpi = Module1.GetSpi((ab*)((byte*)p + 4));
        cclrhsInsTraderSpi.OnRspOptQuoteAction(cshsInsRspOptQuoteActionField, cshsInsRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles an option self-close insert response. It maps the shared account, exchange and
    /// instrument prefix plus a volume and a type byte.
    /// </summary>
    internal unsafe static void SpiOnRspOptionSelfCloseInsert(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspOptionSelfCloseInsertField* pRspOptionSelfCloseInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspOptionSelfCloseInsertField cshsInsRspOptionSelfCloseInsertField;
        CLRHSInsTraderApi.CSHSInsRspInfoField cshsInsRspInfoField = null;
        if (pRspInfo != null)
        {
            cshsInsRspInfoField = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            cshsInsRspInfoField.ErrorID = *(int*)pRspInfo;
            cshsInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        cshsInsRspOptionSelfCloseInsertField = null;
        if (pRspOptionSelfCloseInsert != null)
        {
            cshsInsRspOptionSelfCloseInsertField = new CLRHSInsTraderApi.CSHSInsRspOptionSelfCloseInsertField();
            cshsInsRspOptionSelfCloseInsertField.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspOptionSelfCloseInsert);
            cshsInsRspOptionSelfCloseInsertField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pRspOptionSelfCloseInsert + 19);
            cshsInsRspOptionSelfCloseInsertField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)pRspOptionSelfCloseInsert + 24);
            // Bytes 105 to 107 after InstrumentID are not read, and OrderVolume is an int at 108.
            cshsInsRspOptionSelfCloseInsertField.OrderVolume = *(int*)((byte*)pRspOptionSelfCloseInsert + 108);
            // SelfCloseType is the single byte at 112, directly after OrderVolume.
            cshsInsRspOptionSelfCloseInsertField.SelfCloseType = *((sbyte*)pRspOptionSelfCloseInsert + 112);
        }
        // The spi lookup and call match every other handler, so a null payload or null info
        // reaches OnRspOptionSelfCloseInsert unchanged.
        CLRHSInsTraderApi.CCLRHSInsTraderSpi cclrhsInsTraderSpi = Module1.GetSpi((ab*)((byte*)p + 4));
        cclrhsInsTraderSpi.OnRspOptionSelfCloseInsert(cshsInsRspOptionSelfCloseInsertField, cshsInsRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles an option self-close action response. It reads only the common three-string prefix
    /// and one type byte.
    /// </summary>
    internal unsafe static void SpiOnRspOptionSelfCloseAction(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* p, CHSInsRspOptionSelfCloseActionField* pRspOptionSelfCloseAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.CSHSInsRspOptionSelfCloseActionField cshsInsRspOptionSelfCloseActionField;
        CLRHSInsTraderApi.CSHSInsRspInfoField cshsInsRspInfoField = null;
        if (pRspInfo != null)
        {
            cshsInsRspInfoField = new CLRHSInsTraderApi.CSHSInsRspInfoField();
            cshsInsRspInfoField.ErrorID = *(int*)pRspInfo;
            cshsInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        cshsInsRspOptionSelfCloseActionField = null;
        if (pRspOptionSelfCloseAction != null)
        {
            cshsInsRspOptionSelfCloseActionField = new CLRHSInsTraderApi.CSHSInsRspOptionSelfCloseActionField();
            cshsInsRspOptionSelfCloseActionField.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspOptionSelfCloseAction);
            cshsInsRspOptionSelfCloseActionField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pRspOptionSelfCloseAction + 19);
            cshsInsRspOptionSelfCloseActionField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)pRspOptionSelfCloseAction + 24);
            // SelfCloseType is at 105 here, while the insert struct holds it at 112, because this
            // struct has no volume field before it.
            cshsInsRspOptionSelfCloseActionField.SelfCloseType = *((sbyte*)pRspOptionSelfCloseAction + 105);
        }
        CLRHSInsTraderApi.CCLRHSInsTraderSpi cclrhsInsTraderSpi = Module1.GetSpi((ab*)((byte*)p + 4));
        // This is the final forward for this handler. Any exception thrown by the managed spi is
        // not caught in this method.
        cclrhsInsTraderSpi.OnRspOptionSelfCloseAction(cshsInsRspOptionSelfCloseActionField, cshsInsRspInfoField, nRequestID, bIsLast);
    }
}
