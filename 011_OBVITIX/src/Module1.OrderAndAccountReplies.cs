/*
 * Turns reply callbacks from native trading code into managed objects and hands them to a managed
 * handler. Each method reads an optional error block from pRspInfo and an optional reply record
 * from fixed byte offsets into new CSHS...Field objects. A null pointer leaves the matching object
 * null. It then passes the address four bytes past `a` to GetTradeSpi and calls the same-named
 * handler on the result, with both objects, nRequestID and bIsLast. The methods share no state and
 * can be called in any order; every value is copied into managed strings or value fields, so the
 * handler does not depend on the native buffers staying alive.
 */
using System;
using System.Runtime.InteropServices; 
using OBVITIX;


internal partial class Module1
{
    #region 请求应答和通知的回调代理函数
    //(当有数据返回时,内核会调用这些相关的函数把数据传入我们的回调中)

    /// <summary>
    /// 报单未通过请求应答
    /// </summary>
    internal static unsafe void SpiOnRspErrorOrderInsert(Y.JT* a, Y.J1* pRspOrderInsert, Y.af* pRspInfo, int nRequestID,
        [MarshalAs(UnmanagedType.U1)]bool bIsLast)
    {
        // Both results start as null. The native side may send error info without a record or a
        // record without error info, so the handler receives either argument as null and must
        // check each one separately.
        CSHSRspOrderInsertField _unmanaged_RspOrderInsert = null;
        CSHSRspInfoField _unmanaged_RspInfo = null;

        // The error block holds a 4-byte int code at offset 0 and an ANSI message from offset 4.
        // PtrToStringAnsi copies bytes up to the first zero byte into a new managed string.
        if (pRspInfo != null)
        {
            _unmanaged_RspInfo = new CSHSRspInfoField();
            _unmanaged_RspInfo.ErrorID = *(int*)pRspInfo;
            IntPtr _pErrorMsg = new IntPtr((byte*)pRspInfo + 4);
            _unmanaged_RspInfo.ErrorMsg = Marshal.PtrToStringAnsi(_pErrorMsg);
        }
        _unmanaged_RspOrderInsert = null;

        // Any change to these offsets must match the native record layout byte for byte. One wrong
        // offset silently shifts every value read from that point and raises no error.
        if (pRspOrderInsert != null)
        {
            _unmanaged_RspOrderInsert = new CSHSRspOrderInsertField();
            // OrderRef is text from offset 88 and InstrumentID text starts at 120, so OrderRef
            // spans at most 32 bytes including its terminating zero.
            IntPtr _pAccountID = new IntPtr((byte*)pRspOrderInsert + 88);
            _unmanaged_RspOrderInsert.OrderRef = Marshal.PtrToStringAnsi(_pAccountID);
            IntPtr _pOrderRef = new IntPtr((byte*)pRspOrderInsert + 152);
            // ExchangeID is text from 152. Direction sits at 156, so this text has room for at
            // most 3 characters plus its terminator.
            _unmanaged_RspOrderInsert.ExchangeID = Marshal.PtrToStringAnsi(_pOrderRef);

            // InstrumentID is read after ExchangeID although it lies earlier in the record. Each
            // read is independent, so the order of these statements does not affect the result.
            IntPtr _pInstrumentID = new IntPtr((byte*)pRspOrderInsert + 120);
            _unmanaged_RspOrderInsert.InstrumentID = Marshal.PtrToStringAnsi(_pInstrumentID);
            _unmanaged_RspOrderInsert.Direction = (char)(*(sbyte*)((byte*)pRspOrderInsert + 156));

            _unmanaged_RspOrderInsert.OffsetFlag = (char)(*(sbyte*)((byte*)pRspOrderInsert + 157));

            _unmanaged_RspOrderInsert.HedgeType = (char)(*(sbyte*)((byte*)pRspOrderInsert + 158));
            // OrderPrice and OrderVolume are 8-byte doubles at 160 and 168. The three flag bytes
            // at 156 to 158 plus one unread byte fill the gap before 160.
            _unmanaged_RspOrderInsert.OrderPrice = *(double*)((byte*)pRspOrderInsert + 160);

            _unmanaged_RspOrderInsert.OrderVolume = *(double*)((byte*)pRspOrderInsert + 168);

            // OrderCommand is text from 177. Byte 176, right after OrderVolume ends, is not read,
            // and MinVolume at 192 limits this text to 15 bytes including its terminator.
            IntPtr _pActionDay = new IntPtr((byte*)pRspOrderInsert + 177);
            _unmanaged_RspOrderInsert.OrderCommand = Marshal.PtrToStringAnsi(_pActionDay);
            _unmanaged_RspOrderInsert.MinVolume = *(double*)((byte*)pRspOrderInsert + 192);

            _unmanaged_RspOrderInsert.SpringPrice = *(double*)((byte*)pRspOrderInsert + 200);

            // SwapOrderFlag is the last field read from this record. It is the single byte at 208,
            // directly after SpringPrice's 8 bytes at 200.
            _unmanaged_RspOrderInsert.SwapOrderFlag = (char)(*(sbyte*)((byte*)pRspOrderInsert + 208));
        }
        // GetTradeSpi is given the address four bytes past `a` and returns the object whose
        // handler gets the converted data. No exception from the handler is caught here.
        GetTradeSpi((el*)((byte*)a + 4)).OnRspErrorOrderInsert(_unmanaged_RspOrderInsert, _unmanaged_RspInfo, nRequestID, bIsLast);
    }
    // OnRspOrderAction
    internal static unsafe void SpiOnRspOrderAction(Y.JT* a, Y.Jz* pRspOrderAction, Y.af* pRspInfo, int nRequestID,
        [MarshalAs(UnmanagedType.U1)]bool bIsLast)
    {
        // Same shape as the other callbacks: parse the error block, parse the action reply, then
        // dispatch.
        CSHSRspOrderActionField _unmanaged_RspOrderAction = null;
        CSHSRspInfoField _unmanaged_RspInfo = null;

        if (pRspInfo != null)
        {
            _unmanaged_RspInfo = new CSHSRspInfoField();
            _unmanaged_RspInfo.ErrorID = *(int*)pRspInfo;
            IntPtr _pErrorMsg = new IntPtr((byte*)pRspInfo + 4);
            _unmanaged_RspInfo.ErrorMsg = Marshal.PtrToStringAnsi(_pErrorMsg);
        }
        _unmanaged_RspOrderAction = null;

        if (pRspOrderAction != null)
        {
            _unmanaged_RspOrderAction = new CSHSRspOrderActionField();
            // Text fields lie at AccountID 0, OrderSysID 18 and ExchangeID 50, so OrderSysID has
            // 32 bytes (18 to 50) and ExchangeID runs up to SessionID at 56.
            IntPtr _pErrorMsg1 = new IntPtr((byte*)pRspOrderAction + 0);
            _unmanaged_RspOrderAction.AccountID = Marshal.PtrToStringAnsi(_pErrorMsg1);
            IntPtr _pUserAccount = new IntPtr((byte*)pRspOrderAction + 18);
            _unmanaged_RspOrderAction.OrderSysID = Marshal.PtrToStringAnsi(_pUserAccount);
            IntPtr _pOrderRef = new IntPtr((byte*)pRspOrderAction + 50);
            _unmanaged_RspOrderAction.ExchangeID = Marshal.PtrToStringAnsi(_pOrderRef);

            // SessionID is a 4-byte int at 56, aligned after ExchangeID's bytes 50 to 55. It is
            // copied as a plain number.
            _unmanaged_RspOrderAction.SessionID = *(int*)((byte*)pRspOrderAction + 56);

            IntPtr _pExchangeID = new IntPtr((byte*)pRspOrderAction + 60);
            // OrderRef is text from 60 up to OrderStatus at 92, giving it at most 32 bytes.
            _unmanaged_RspOrderAction.OrderRef = Marshal.PtrToStringAnsi(_pExchangeID);
            // OrderStatus is the single byte at 92. Bytes 93 to 95 are not read, so InsertTime
            // starts on the 4-byte boundary at 96.
            _unmanaged_RspOrderAction.OrderStatus = (char)(*(sbyte*)((byte*)pRspOrderAction + 92));
            
            // InsertTime is kept as the raw int from the record. It is not turned into a DateTime
            // or any other time type here.
            _unmanaged_RspOrderAction.InsertTime = *(int*)((byte*)pRspOrderAction + 96);

            IntPtr _pOrderSysID = new IntPtr((byte*)pRspOrderAction + 100);
            // OrderActionRef is text from 100 and the last field read from this record.
            _unmanaged_RspOrderAction.OrderActionRef = Marshal.PtrToStringAnsi(_pOrderSysID);
        }
        // Dispatches the action reply with the request id and last flag exactly as the native side
        // supplied them.
        GetTradeSpi((el*)((byte*)a + 4)).OnRspOrderAction(_unmanaged_RspOrderAction, _unmanaged_RspInfo, nRequestID, bIsLast);
    }
    // OnRspErrorExerciseOrderInsert
    internal static unsafe void SpiOnRspErrorExerciseOrderInsert(Y.JT* a, Y.cs* pRspExerciseOrderInsert, Y.af* pRspInfo, int nRequestID,
        [MarshalAs(UnmanagedType.U1)]bool bIsLast)
    {
        // Exercise order rejection: same pattern, with a record that starts with a session id
        // rather than a system id.
        CSHSRspExerciseOrderInsertField _unmanaged_RspExerciseOrderInsert = null;
        CSHSRspInfoField _unmanaged_RspInfo = null;

        if (pRspInfo != null)
        {
            _unmanaged_RspInfo = new CSHSRspInfoField();
            _unmanaged_RspInfo.ErrorID = *(int*)pRspInfo;
            IntPtr _pErrorMsg = new IntPtr((byte*)pRspInfo + 4);
            _unmanaged_RspInfo.ErrorMsg = Marshal.PtrToStringAnsi(_pErrorMsg);
        }
        _unmanaged_RspExerciseOrderInsert = null;

        if (pRspExerciseOrderInsert != null)
        {
            // AccountID is text from 0. The next field read is the int SessionID at 20, so the
            // account text can use up to 20 bytes here.
            _unmanaged_RspExerciseOrderInsert = new CSHSRspExerciseOrderInsertField();
            IntPtr _pErrorMsg1 = new IntPtr((byte*)pRspExerciseOrderInsert + 0);
            _unmanaged_RspExerciseOrderInsert.AccountID = Marshal.PtrToStringAnsi(_pErrorMsg1);

            _unmanaged_RspExerciseOrderInsert.SessionID = *(int*)((byte*)pRspExerciseOrderInsert + 20);

            // ExerciseOrderSysID occupies 24 to 56 and ExerciseRef 56 to 88, giving each at most
            // 32 bytes.
            IntPtr _pUserAccount = new IntPtr((byte*)pRspExerciseOrderInsert + 24);
            _unmanaged_RspExerciseOrderInsert.ExerciseOrderSysID = Marshal.PtrToStringAnsi(_pUserAccount);
            IntPtr _pOrderRef = new IntPtr((byte*)pRspExerciseOrderInsert + 56);
            _unmanaged_RspExerciseOrderInsert.ExerciseRef = Marshal.PtrToStringAnsi(_pOrderRef);
            // ExchangeID spans 88 to 92 and InstrumentID starts at 92. The instrument text ends
            // before the double at 124, giving it at most 32 bytes.
            IntPtr _pExchangeID = new IntPtr((byte*)pRspExerciseOrderInsert + 88);
            _unmanaged_RspExerciseOrderInsert.ExchangeID = Marshal.PtrToStringAnsi(_pExchangeID);
            IntPtr _pInstrumentID = new IntPtr((byte*)pRspExerciseOrderInsert + 92);
            _unmanaged_RspExerciseOrderInsert.InstrumentID = Marshal.PtrToStringAnsi(_pInstrumentID);

            // OrderVolume is an 8-byte double read at 124, which is not a multiple of 8. The
            // pointer dereference reads it from that address as it stands.
            _unmanaged_RspExerciseOrderInsert.OrderVolume = *(double*)((byte*)pRspExerciseOrderInsert + 124);

            // Three flag bytes follow at 132, 133 and 134, each widened through sbyte to char.
            // Byte 135 is skipped so that InsertTime starts at 136.
            _unmanaged_RspExerciseOrderInsert.ExerciseType = (char)(*(sbyte*)((byte*)pRspExerciseOrderInsert + 132));
            _unmanaged_RspExerciseOrderInsert.HedgeType = (char)(*(sbyte*)((byte*)pRspExerciseOrderInsert + 133));
            _unmanaged_RspExerciseOrderInsert.OrderStatus = (char)(*(sbyte*)((byte*)pRspExerciseOrderInsert + 134));
            _unmanaged_RspExerciseOrderInsert.InsertTime = *(int*)((byte*)pRspExerciseOrderInsert + 136);
        }
        GetTradeSpi((el*)((byte*)a + 4)).OnRspErrorExerciseOrderInsert(_unmanaged_RspExerciseOrderInsert, _unmanaged_RspInfo, nRequestID, bIsLast);
    }
    // OnRspExerciseOrderAction
    internal static unsafe void SpiOnRspExerciseOrderAction(Y.JT* a, Y.ct* pRspExerciseOrderAction,
        Y.af* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)]bool bIsLast)
    {
        // Exercise order action reply: same error and dispatch handling. This record holds text,
        // one int and one flag.
        CSHSRspExerciseOrderActionField _unmanaged_RspExerciseOrderAction = null;
        CSHSRspInfoField _unmanaged_RspInfo = null;

        if (pRspInfo != null)
        {
            _unmanaged_RspInfo = new CSHSRspInfoField();
            _unmanaged_RspInfo.ErrorID = *(int*)pRspInfo;
            IntPtr _pErrorMsg = new IntPtr((byte*)pRspInfo + 4);
            _unmanaged_RspInfo.ErrorMsg = Marshal.PtrToStringAnsi(_pErrorMsg);
        }
        _unmanaged_RspExerciseOrderAction = null;

        if (pRspExerciseOrderAction != null)
        {
            // AccountID occupies 0 to 18, ExchangeID 18 to 22, ExerciseOrderSysID 22 to 54, and
            // ExerciseRef runs from 54 up to SessionID at 88.
            _unmanaged_RspExerciseOrderAction = new CSHSRspExerciseOrderActionField();
            IntPtr _pErrorMsg1 = new IntPtr((byte*)pRspExerciseOrderAction + 0);
            _unmanaged_RspExerciseOrderAction.AccountID = Marshal.PtrToStringAnsi(_pErrorMsg1);
            IntPtr _pUserAccount = new IntPtr((byte*)pRspExerciseOrderAction + 18);
            _unmanaged_RspExerciseOrderAction.ExchangeID = Marshal.PtrToStringAnsi(_pUserAccount);
            IntPtr _pOrderRef = new IntPtr((byte*)pRspExerciseOrderAction + 22);
            _unmanaged_RspExerciseOrderAction.ExerciseOrderSysID = Marshal.PtrToStringAnsi(_pOrderRef);
            IntPtr _pExchangeID = new IntPtr((byte*)pRspExerciseOrderAction + 54);
            _unmanaged_RspExerciseOrderAction.ExerciseRef = Marshal.PtrToStringAnsi(_pExchangeID);

            // SessionID is a 4-byte int at 88, directly after the ExerciseRef text area.
            _unmanaged_RspExerciseOrderAction.SessionID = *(int*)((byte*)pRspExerciseOrderAction + 88);

            // OrderStatus is the single byte at 92. ExecOrderActionRef text begins at 93 with no
            // padding, since text needs no alignment.
            _unmanaged_RspExerciseOrderAction.OrderStatus = (char)(*(sbyte*)((byte*)pRspExerciseOrderAction + 92));

            IntPtr _pInstrumentID = new IntPtr((byte*)pRspExerciseOrderAction + 93);
            _unmanaged_RspExerciseOrderAction.ExecOrderActionRef = Marshal.PtrToStringAnsi(_pInstrumentID);
        }
        // Passes the action reply, error info, request id and last flag to the handler found
        // through GetTradeSpi.
        GetTradeSpi((el*)((byte*)a + 4)).OnRspExerciseOrderAction(_unmanaged_RspExerciseOrderAction, _unmanaged_RspInfo, nRequestID, bIsLast);
    }
    // OnRspErrorLockInsert
    internal static unsafe void SpiOnRspErrorLockInsert(Y.JT* a, Y.cu* pRspExerciseOrderAction, Y.af* pRspInfo,
        int nRequestID, [MarshalAs(UnmanagedType.U1)]bool bIsLast)
    {
        // Lock order rejection. The record parameter is of type Y.cu even though it carries the
        // name pRspExerciseOrderAction.
        CSHSRspLockInsertField _unmanaged_RspLockInsert = null;
        CSHSRspInfoField _unmanaged_RspInfo = null;

        if (pRspInfo != null)
        {
            _unmanaged_RspInfo = new CSHSRspInfoField();
            _unmanaged_RspInfo.ErrorID = *(int*)pRspInfo;
            IntPtr _pErrorMsg = new IntPtr((byte*)pRspInfo + 4);
            _unmanaged_RspInfo.ErrorMsg = Marshal.PtrToStringAnsi(_pErrorMsg);
        }
        _unmanaged_RspLockInsert = null;

        if (pRspExerciseOrderAction != null)
        {
            // Text fields lie at AccountID 0, LockOrderSysID 18 to 50, ExchangeID 50 to 54 and
            // UnderlyingInstrID 54 to 86.
            _unmanaged_RspLockInsert = new CSHSRspLockInsertField();
            IntPtr _pErrorMsg1 = new IntPtr((byte*)pRspExerciseOrderAction + 0);
            _unmanaged_RspLockInsert.AccountID = Marshal.PtrToStringAnsi(_pErrorMsg1);
            IntPtr _pUserAccount = new IntPtr((byte*)pRspExerciseOrderAction + 18);
            _unmanaged_RspLockInsert.LockOrderSysID = Marshal.PtrToStringAnsi(_pUserAccount);
            IntPtr _pOrderRef = new IntPtr((byte*)pRspExerciseOrderAction + 50);
            _unmanaged_RspLockInsert.ExchangeID = Marshal.PtrToStringAnsi(_pOrderRef);
            IntPtr _pExchangeID = new IntPtr((byte*)pRspExerciseOrderAction + 54);
            _unmanaged_RspLockInsert.UnderlyingInstrID = Marshal.PtrToStringAnsi(_pExchangeID);

            // LockType is the single byte at 86. Byte 87 is not read, so OrderVolume starts at 88.
            _unmanaged_RspLockInsert.LockType = (char)(*(sbyte*)((byte*)pRspExerciseOrderAction + 86));

            // OrderVolume is an 8-byte double occupying 88 to 96.
            _unmanaged_RspLockInsert.OrderVolume = *(double*)((byte*)pRspExerciseOrderAction + 88);

            // UnderlyingAccountID is text from 96 up to OrderStatus at 114, at most 18 bytes.
            // InsertTime is the int at 116, after two unread bytes.
            IntPtr _pBillID = new IntPtr((byte*)pRspExerciseOrderAction + 96);
            _unmanaged_RspLockInsert.UnderlyingAccountID = Marshal.PtrToStringAnsi(_pBillID);
            _unmanaged_RspLockInsert.OrderStatus = (char)(*(sbyte*)((byte*)pRspExerciseOrderAction + 114));
            _unmanaged_RspLockInsert.InsertTime = *(int*)((byte*)pRspExerciseOrderAction + 116);
        }
        // Forwards the lock reply, error info, request id and last flag to the handler found
        // through GetTradeSpi.
        GetTradeSpi((el*)((byte*)a + 4)).OnRspErrorLockInsert(_unmanaged_RspLockInsert, _unmanaged_RspInfo, nRequestID, bIsLast);
    }
    // OnRspForQuoteInsert
    internal static unsafe void SpiOnRspForQuoteInsert(Y.JT* a, Y.cv* pRspForQuoteInsert, Y.af* pRspInfo, int nRequestID,
        [MarshalAs(UnmanagedType.U1)]bool bIsLast)
    {
        // Quote request reply, the shortest record in this group: three text fields and one status
        // byte.
        CSHSRspForQuoteInsertField _unmanaged_RspForQuoteInsert = null;
        CSHSRspInfoField _unmanaged_RspInfo = null;

        if (pRspInfo != null)
        {
            _unmanaged_RspInfo = new CSHSRspInfoField();
            _unmanaged_RspInfo.ErrorID = *(int*)pRspInfo;
            IntPtr _pErrorMsg = new IntPtr((byte*)pRspInfo + 4);
            _unmanaged_RspInfo.ErrorMsg = Marshal.PtrToStringAnsi(_pErrorMsg);
        }
        _unmanaged_RspForQuoteInsert = null;

        if (pRspForQuoteInsert != null)
        {
            // AccountID occupies 0 to 18, ExchangeID 18 to 22, and InstrumentID 22 up to the
            // status byte at 54, at most 32 bytes.
            _unmanaged_RspForQuoteInsert = new CSHSRspForQuoteInsertField();
            IntPtr _pErrorMsg1 = new IntPtr((byte*)pRspForQuoteInsert + 0);
            _unmanaged_RspForQuoteInsert.AccountID = Marshal.PtrToStringAnsi(_pErrorMsg1);
            IntPtr _pUserAccount = new IntPtr((byte*)pRspForQuoteInsert + 18);
            _unmanaged_RspForQuoteInsert.ExchangeID = Marshal.PtrToStringAnsi(_pUserAccount);
            IntPtr _pOrderRef = new IntPtr((byte*)pRspForQuoteInsert + 22);
            _unmanaged_RspForQuoteInsert.InstrumentID = Marshal.PtrToStringAnsi(_pOrderRef);

            // OrderStatus at 54 is the only non-text value in this record.
            _unmanaged_RspForQuoteInsert.OrderStatus = (char)(*(sbyte*)((byte*)pRspForQuoteInsert + 54));
        }
        GetTradeSpi((el*)((byte*)a + 4)).OnRspForQuoteInsert(_unmanaged_RspForQuoteInsert, _unmanaged_RspInfo, nRequestID, bIsLast);
    }
    // OnRspErrorCombActionInsert
    internal static unsafe void SpiOnRspErrorCombActionInsert(Y.JT* a, Y.cw* pRspCombActionInsert, Y.af* pRspInfo,
        int nRequestID, [MarshalAs(UnmanagedType.U1)]bool bIsLast)
    {
        // Combination action rejection. The record holds six text fields before its numeric part.
        CSHSRspCombActionInsertField _unmanaged_RspCombActionInsert = null;
        CSHSRspInfoField _unmanaged_RspInfo = null;

        if (pRspInfo != null)
        {
            _unmanaged_RspInfo = new CSHSRspInfoField();
            _unmanaged_RspInfo.ErrorID = *(int*)pRspInfo;
            IntPtr _pErrorMsg = new IntPtr((byte*)pRspInfo + 4);
            _unmanaged_RspInfo.ErrorMsg = Marshal.PtrToStringAnsi(_pErrorMsg);
        }
        _unmanaged_RspCombActionInsert = null;

        if (pRspCombActionInsert != null)
        {
            _unmanaged_RspCombActionInsert = new CSHSRspCombActionInsertField();
            
            // AccountID occupies 0 to 18, CombOrderSysID 18 to 50 and ExchangeID 50 to 54.
            IntPtr _pErrorMsg1 = new IntPtr((byte*)pRspCombActionInsert + 0);
            _unmanaged_RspCombActionInsert.AccountID = Marshal.PtrToStringAnsi(_pErrorMsg1);
            
            IntPtr _pUserAccount = new IntPtr((byte*)pRspCombActionInsert + 18);
            _unmanaged_RspCombActionInsert.CombOrderSysID = Marshal.PtrToStringAnsi(_pUserAccount);

            IntPtr _pExchangeID = new IntPtr((byte*)pRspCombActionInsert + 50);
            _unmanaged_RspCombActionInsert.ExchangeID = Marshal.PtrToStringAnsi(_pExchangeID);

            // InstrumentID spans 54 to 86, CombStrategyID 86 to 94 (8 bytes), and CombPositionID
            // 94 up to CombDirection at 126.
            IntPtr _pOrderRef = new IntPtr((byte*)pRspCombActionInsert + 54);
            _unmanaged_RspCombActionInsert.InstrumentID = Marshal.PtrToStringAnsi(_pOrderRef);
            IntPtr _pInstrumentID = new IntPtr((byte*)pRspCombActionInsert + 86);
            _unmanaged_RspCombActionInsert.CombStrategyID = Marshal.PtrToStringAnsi(_pInstrumentID);
            IntPtr _pActionDay = new IntPtr((byte*)pRspCombActionInsert + 94);
            _unmanaged_RspCombActionInsert.CombPositionID = Marshal.PtrToStringAnsi(_pActionDay);

            // CombDirection is the byte at 126. Byte 127 is skipped, so OrderVolume is the double
            // at 128 to 136.
            _unmanaged_RspCombActionInsert.CombDirection = (char)(*(sbyte*)((byte*)pRspCombActionInsert + 126));

            _unmanaged_RspCombActionInsert.OrderVolume = *(double*)((byte*)pRspCombActionInsert + 128);

            // HedgeType at 136 and OrderStatus at 137 are adjacent bytes. Bytes 138 and 139 are
            // skipped so that InsertTime is the int at 140.
            _unmanaged_RspCombActionInsert.HedgeType = (char)(*(sbyte*)((byte*)pRspCombActionInsert + 136));
            _unmanaged_RspCombActionInsert.OrderStatus = (char)(*(sbyte*)((byte*)pRspCombActionInsert + 137));

            _unmanaged_RspCombActionInsert.InsertTime = *(int*)((byte*)pRspCombActionInsert + 140);

            // Direction is a separate byte at 144 and is distinct from CombDirection at 126. The
            // handler receives both.
            _unmanaged_RspCombActionInsert.Direction = (char)(*(sbyte*)((byte*)pRspCombActionInsert + 144));
        }
        GetTradeSpi((el*)((byte*)a + 4)).OnRspErrorCombActionInsert(_unmanaged_RspCombActionInsert, _unmanaged_RspInfo, nRequestID, bIsLast);
    }
    // OnRspQueryMaxOrderVolume
    internal static unsafe void SpiOnRspQueryMaxOrderVolume(Y.JT* a, Y.cx* pRspQueryMaxOrderVolume, Y.af* pRspInfo, int nRequestID,
        [MarshalAs(UnmanagedType.U1)]bool bIsLast)
    {
        // Reply to a maximum order volume query. The record mixes doubles, text and flags.
        CSHSRspQueryMaxOrderVolumeField _unmanaged_RspQueryMaxOrderVolume = null;
        CSHSRspInfoField _unmanaged_RspInfo = null;

        if (pRspInfo != null)
        {
            _unmanaged_RspInfo = new CSHSRspInfoField();
            _unmanaged_RspInfo.ErrorID = *(int*)pRspInfo;
            IntPtr _pErrorMsg = new IntPtr((byte*)pRspInfo + 4);
            _unmanaged_RspInfo.ErrorMsg = Marshal.PtrToStringAnsi(_pErrorMsg);
        }
        _unmanaged_RspQueryMaxOrderVolume = null;

        if (pRspQueryMaxOrderVolume != null)
        {
            // AccountID is text from 0. The doubles start at 20, so the account text can use up to
            // 20 bytes in this record.
            _unmanaged_RspQueryMaxOrderVolume = new CSHSRspQueryMaxOrderVolumeField();
            IntPtr _pErrorMsg1 = new IntPtr((byte*)pRspQueryMaxOrderVolume + 0);
            _unmanaged_RspQueryMaxOrderVolume.AccountID = Marshal.PtrToStringAnsi(_pErrorMsg1);

            // MaxOrderVolume is at 20 and MaxOrderVolumeUnit at 28. Both are 8-byte doubles read
            // at addresses that are not multiples of 8.
            _unmanaged_RspQueryMaxOrderVolume.MaxOrderVolume = *(double*)((byte*)pRspQueryMaxOrderVolume + 20);

            _unmanaged_RspQueryMaxOrderVolume.MaxOrderVolumeUnit = *(double*)((byte*)pRspQueryMaxOrderVolume + 28);

            // ExchangeID spans 36 to 40, InstrumentID 40 to 72, and OrderCommand 72 to 80 (8
            // bytes).
            IntPtr _pUserAccount = new IntPtr((byte*)pRspQueryMaxOrderVolume + 36);
            _unmanaged_RspQueryMaxOrderVolume.ExchangeID = Marshal.PtrToStringAnsi(_pUserAccount);
            IntPtr _pOrderRef = new IntPtr((byte*)pRspQueryMaxOrderVolume + 40);
            _unmanaged_RspQueryMaxOrderVolume.InstrumentID = Marshal.PtrToStringAnsi(_pOrderRef);
            IntPtr _pExchangeID = new IntPtr((byte*)pRspQueryMaxOrderVolume + 72);
            _unmanaged_RspQueryMaxOrderVolume.OrderCommand = Marshal.PtrToStringAnsi(_pExchangeID);

            // Direction, OffsetFlag and HedgeType are the bytes at 80, 81 and 82. Byte 83 is not
            // read.
            _unmanaged_RspQueryMaxOrderVolume.Direction = (char)(*(sbyte*)((byte*)pRspQueryMaxOrderVolume + 80));

            _unmanaged_RspQueryMaxOrderVolume.OffsetFlag = (char)(*(sbyte*)((byte*)pRspQueryMaxOrderVolume + 81));

            _unmanaged_RspQueryMaxOrderVolume.HedgeType = (char)(*(sbyte*)((byte*)pRspQueryMaxOrderVolume + 82));

            // OrderPrice is the double at 84 and the last field taken from this record.
            _unmanaged_RspQueryMaxOrderVolume.OrderPrice = *(double*)((byte*)pRspQueryMaxOrderVolume + 84);
        }
        GetTradeSpi((el*)((byte*)a + 4)).OnRspQueryMaxOrderVolume(_unmanaged_RspQueryMaxOrderVolume, _unmanaged_RspInfo, nRequestID, bIsLast);
    }

    // OnRspQryLockVolume
    internal static unsafe void SpiOnRspQryLockVolume(Y.JT* a, Y.cy* pRspQryLockVolume, Y.af* pRspInfo, int nRequestID,
        [MarshalAs(UnmanagedType.U1)]bool bIsLast)
    {
        // Reply to a lockable volume query: three text fields, a lock type byte and one double.
        CSHSRspQryLockVolumeField _unmanaged_RspQryLockVolume = null;
        CSHSRspInfoField _unmanaged_RspInfo = null;

        if (pRspInfo != null)
        {
            _unmanaged_RspInfo = new CSHSRspInfoField();
            _unmanaged_RspInfo.ErrorID = *(int*)pRspInfo;
            IntPtr _pErrorMsg = new IntPtr((byte*)pRspInfo + 4);
            _unmanaged_RspInfo.ErrorMsg = Marshal.PtrToStringAnsi(_pErrorMsg);
        }
        _unmanaged_RspQryLockVolume = null;

        if (pRspQryLockVolume != null)
        {
            // AccountID occupies 0 to 18, ExchangeID 18 to 22 and UnderlyingInstrID 22 to 54.
            _unmanaged_RspQryLockVolume = new CSHSRspQryLockVolumeField();
            IntPtr _pErrorMsg1 = new IntPtr((byte*)pRspQryLockVolume + 0);
            _unmanaged_RspQryLockVolume.AccountID = Marshal.PtrToStringAnsi(_pErrorMsg1);
            IntPtr _pUserAccount = new IntPtr((byte*)pRspQryLockVolume + 18);
            _unmanaged_RspQryLockVolume.ExchangeID = Marshal.PtrToStringAnsi(_pUserAccount);
            IntPtr _pOrderRef = new IntPtr((byte*)pRspQryLockVolume + 22);
            _unmanaged_RspQryLockVolume.UnderlyingInstrID = Marshal.PtrToStringAnsi(_pOrderRef);

            // LockType is the byte at 54. Byte 55 is skipped and AvailablePositionVolume is the
            // double at 56.
            _unmanaged_RspQryLockVolume.LockType = (char)(*(sbyte*)((byte*)pRspQryLockVolume + 54));

            _unmanaged_RspQryLockVolume.AvailablePositionVolume = *(double*)((byte*)pRspQryLockVolume + 56);
        }
        GetTradeSpi((el*)((byte*)a + 4)).OnRspQryLockVolume(_unmanaged_RspQryLockVolume, _unmanaged_RspInfo, nRequestID, bIsLast);
    }
    // OnRspQueryExerciseVolume
    internal static unsafe void SpiOnRspQueryExerciseVolume(Y.JT* a, Y.cz* pRspQueryExerciseVolume, Y.af* pRspInfo, int nRequestID,
        [MarshalAs(UnmanagedType.U1)]bool bIsLast)
    {
        // Reply to an exercisable volume query. The record has only one numeric field.
        CSHSRspQueryExerciseVolumeField _unmanaged_RspQueryExerciseVolume = null;
        CSHSRspInfoField _unmanaged_RspInfo = null;

        if (pRspInfo != null)
        {
            _unmanaged_RspInfo = new CSHSRspInfoField();
            _unmanaged_RspInfo.ErrorID = *(int*)pRspInfo;
            IntPtr _pErrorMsg = new IntPtr((byte*)pRspInfo + 4);
            _unmanaged_RspInfo.ErrorMsg = Marshal.PtrToStringAnsi(_pErrorMsg);
        }

        // The result is created only when the native pointer is non-null. Otherwise the handler
        // receives null together with whatever error info arrived.
        _unmanaged_RspQueryExerciseVolume = null;
        if (pRspQueryExerciseVolume != null)
        {
            // AccountID is text from 0 and has room for up to 20 bytes, because MaxOrderVolumeUnit
            // is the double at 20.
            _unmanaged_RspQueryExerciseVolume = new CSHSRspQueryExerciseVolumeField();
            IntPtr _pErrorMsg1 = new IntPtr((byte*)pRspQueryExerciseVolume + 0);
            _unmanaged_RspQueryExerciseVolume.AccountID = Marshal.PtrToStringAnsi(_pErrorMsg1);

            _unmanaged_RspQueryExerciseVolume.MaxOrderVolumeUnit = *(double*)((byte*)pRspQueryExerciseVolume + 20);

            // ExchangeID spans 28 to 32, and InstrumentID is text from 32 to the first zero byte.
            IntPtr _pUserAccount = new IntPtr((byte*)pRspQueryExerciseVolume + 28);
            _unmanaged_RspQueryExerciseVolume.ExchangeID = Marshal.PtrToStringAnsi(_pUserAccount);
            IntPtr _pOrderRef = new IntPtr((byte*)pRspQueryExerciseVolume + 32);
            _unmanaged_RspQueryExerciseVolume.InstrumentID = Marshal.PtrToStringAnsi(_pOrderRef);
        }
        GetTradeSpi((el*)((byte*)a + 4)).OnRspQueryExerciseVolume(_unmanaged_RspQueryExerciseVolume, _unmanaged_RspInfo, nRequestID, bIsLast);
    }
    // OnRspQryPosition
    internal static unsafe void SpiOnRspQryPosition(Y.JT* a, Y.da* pRspQryPosition, Y.af* pRspInfo, int nRequestID,
        [MarshalAs(UnmanagedType.U1)]bool bIsLast)
    {
        // Position query reply, the largest record here: identifiers, two flags, a run of doubles
        // and a trailing text field.
        CSHSRspQryPositionField _unmanaged_RspQryPosition = null;
        CSHSRspInfoField _unmanaged_RspInfo = null;

        if (pRspInfo != null)
        {
            _unmanaged_RspInfo = new CSHSRspInfoField();
            _unmanaged_RspInfo.ErrorID = *(int*)pRspInfo;
            IntPtr _pErrorMsg = new IntPtr((byte*)pRspInfo + 4);
            _unmanaged_RspInfo.ErrorMsg = Marshal.PtrToStringAnsi(_pErrorMsg);
        }
        _unmanaged_RspQryPosition = null;

        if (pRspQryPosition != null)
        {
            // AccountID, ExchangeID and InstrumentID sit at 0, 18 and 22. Direction and HedgeType
            // are the bytes at 54 and 55.
            _unmanaged_RspQryPosition = new CSHSRspQryPositionField();
            IntPtr _pErrorMsg1 = new IntPtr((byte*)pRspQryPosition + 0);
            _unmanaged_RspQryPosition.AccountID = Marshal.PtrToStringAnsi(_pErrorMsg1);
            IntPtr _pUserAccount = new IntPtr((byte*)pRspQryPosition + 18);
            _unmanaged_RspQryPosition.ExchangeID = Marshal.PtrToStringAnsi(_pUserAccount);
            IntPtr _pOrderRef = new IntPtr((byte*)pRspQryPosition + 22);
            _unmanaged_RspQryPosition.InstrumentID = Marshal.PtrToStringAnsi(_pOrderRef);
            _unmanaged_RspQryPosition.Direction = (char)(*(sbyte*)((byte*)pRspQryPosition + 54));
            _unmanaged_RspQryPosition.HedgeType = (char)(*(sbyte*)((byte*)pRspQryPosition + 55));
            // From 56 the record is a run of 8-byte doubles, each 8 bytes after the previous one:
            // for example, YdPositionVolume at 56 and TodayAvailablePositionVolume at 88.
            _unmanaged_RspQryPosition.YdPositionVolume = *(double*)((byte*)pRspQryPosition + 56);
            _unmanaged_RspQryPosition.PositionVolume = *(double*)((byte*)pRspQryPosition + 64);
            _unmanaged_RspQryPosition.TodayPositionVolume = *(double*)((byte*)pRspQryPosition + 72);
            _unmanaged_RspQryPosition.AvailablePositionVolume = *(double*)((byte*)pRspQryPosition + 80);
            _unmanaged_RspQryPosition.TodayAvailablePositionVolume = *(double*)((byte*)pRspQryPosition + 88);

            _unmanaged_RspQryPosition.PositionMargin = *(double*)((byte*)pRspQryPosition + 96);

            _unmanaged_RspQryPosition.Premium = *(double*)((byte*)pRspQryPosition + 104);

            _unmanaged_RspQryPosition.Commission = *(double*)((byte*)pRspQryPosition + 112);

            _unmanaged_RspQryPosition.OpenFrozenVolume = *(double*)((byte*)pRspQryPosition + 120);

            _unmanaged_RspQryPosition.CloseFrozenVolume = *(double*)((byte*)pRspQryPosition + 128);

            // CombVolume is the double at 136. The next value read, FrozenMargin, is at 152, so
            // the 8 bytes at 144 are not read.
            _unmanaged_RspQryPosition.CombVolume = *(double*)((byte*)pRspQryPosition + 136);

            _unmanaged_RspQryPosition.FrozenMargin = *(double*)((byte*)pRspQryPosition + 152);

            _unmanaged_RspQryPosition.ExerciseFrozenMargin = *(double*)((byte*)pRspQryPosition + 160);

            _unmanaged_RspQryPosition.FrozenPremium = *(double*)((byte*)pRspQryPosition + 168);

            _unmanaged_RspQryPosition.FrozenCommission = *(double*)((byte*)pRspQryPosition + 176);

            _unmanaged_RspQryPosition.OpenVolume = *(double*)((byte*)pRspQryPosition + 184);

            _unmanaged_RspQryPosition.CloseVolume = *(double*)((byte*)pRspQryPosition + 192);

            _unmanaged_RspQryPosition.OpenBalance = *(double*)((byte*)pRspQryPosition + 200);

            _unmanaged_RspQryPosition.CloseBalance = *(double*)((byte*)pRspQryPosition + 208);

            _unmanaged_RspQryPosition.OpenCost = *(double*)((byte*)pRspQryPosition + 216);

            _unmanaged_RspQryPosition.PositionCost = *(double*)((byte*)pRspQryPosition + 224);

            _unmanaged_RspQryPosition.PositionProfit = *(double*)((byte*)pRspQryPosition + 232);

            _unmanaged_RspQryPosition.CloseProfit = *(double*)((byte*)pRspQryPosition + 240);

            // OptionsMarketValue at 248 ends the run of doubles at 256.
            _unmanaged_RspQryPosition.OptionsMarketValue = *(double*)((byte*)pRspQryPosition + 248);

            // UnderlyingInstrID is text starting at 256, right after the last double, and is read
            // up to its first zero byte.
            IntPtr _pUnderlyingInstrID = new IntPtr((byte*)pRspQryPosition + 256);
            _unmanaged_RspQryPosition.UnderlyingInstrID = Marshal.PtrToStringAnsi(_pUnderlyingInstrID);
        }
        // Passes the position reply, error info, request id and last flag to the handler found
        // through GetTradeSpi.
        GetTradeSpi((el*)((byte*)a + 4)).OnRspQryPosition(_unmanaged_RspQryPosition, _unmanaged_RspInfo, nRequestID, bIsLast);
    }
    // OnRspQryTradingAccount
    internal static unsafe void SpiOnRspQryTradingAccount(Y.JT* a, Y.db* pRspQryTradingAccount, Y.af* pRspInfo, int nRequestID,
        [MarshalAs(UnmanagedType.U1)]bool bIsLast)
    {
        // Trading account query reply: an account id followed by a long run of doubles and a
        // one-byte currency code.
        CSHSRspQryTradingAccountField _unmanaged_RspQryTradingAccount = null;
        CSHSRspInfoField _unmanaged_RspInfo = null;

        if (pRspInfo != null)
        {
            _unmanaged_RspInfo = new CSHSRspInfoField();
            _unmanaged_RspInfo.ErrorID = *(int*)pRspInfo;
            IntPtr _pErrorMsg = new IntPtr((byte*)pRspInfo + 4);
            _unmanaged_RspInfo.ErrorMsg = Marshal.PtrToStringAnsi(_pErrorMsg);
        }
        _unmanaged_RspQryTradingAccount = null;

        if (pRspQryTradingAccount != null)
        {
            // AccountID is text from 0 with room for 20 bytes. From 20 every field up to
            // UnFrozenBalance is a double placed 8 bytes after the previous one.
            _unmanaged_RspQryTradingAccount = new CSHSRspQryTradingAccountField();
            IntPtr _pErrorMsg1 = new IntPtr((byte*)pRspQryTradingAccount + 0);
            _unmanaged_RspQryTradingAccount.AccountID = Marshal.PtrToStringAnsi(_pErrorMsg1);
            // These doubles start at 20, which is not a multiple of 8. Each dereference reads 8
            // bytes from the given address: YdBalance covers 20 to 28, then YdPositionMargin 28 to
            // 36, and so on.
            _unmanaged_RspQryTradingAccount.YdBalance = *(double*)((byte*)pRspQryTradingAccount + 20);

            _unmanaged_RspQryTradingAccount.YdPositionMargin = *(double*)((byte*)pRspQryTradingAccount + 28);

            _unmanaged_RspQryTradingAccount.YdFundEquity = *(double*)((byte*)pRspQryTradingAccount + 36);

            _unmanaged_RspQryTradingAccount.FundEquity = *(double*)((byte*)pRspQryTradingAccount + 44);

            _unmanaged_RspQryTradingAccount.OptionsMarketValue = *(double*)((byte*)pRspQryTradingAccount + 52);

            _unmanaged_RspQryTradingAccount.Equity = *(double*)((byte*)pRspQryTradingAccount + 60);

            _unmanaged_RspQryTradingAccount.AvailableBalance = *(double*)((byte*)pRspQryTradingAccount + 68);

            _unmanaged_RspQryTradingAccount.WithdrawBalance = *(double*)((byte*)pRspQryTradingAccount + 76);

            _unmanaged_RspQryTradingAccount.Margin = *(double*)((byte*)pRspQryTradingAccount + 84);

            _unmanaged_RspQryTradingAccount.FrozenMargin = *(double*)((byte*)pRspQryTradingAccount + 92);

            _unmanaged_RspQryTradingAccount.ExerciseFrozenMargin = *(double*)((byte*)pRspQryTradingAccount + 100);

            // RiskDegree at 108 is copied as the raw double with no scaling applied.
            _unmanaged_RspQryTradingAccount.RiskDegree = *(double*)((byte*)pRspQryTradingAccount + 108);
            _unmanaged_RspQryTradingAccount.Premium = *(double*)((byte*)pRspQryTradingAccount + 116);

            _unmanaged_RspQryTradingAccount.FrozenPremium = *(double*)((byte*)pRspQryTradingAccount + 124);

            _unmanaged_RspQryTradingAccount.Commission = *(double*)((byte*)pRspQryTradingAccount + 132);

            _unmanaged_RspQryTradingAccount.FrozenCommission = *(double*)((byte*)pRspQryTradingAccount + 140);

            _unmanaged_RspQryTradingAccount.CloseProfit = *(double*)((byte*)pRspQryTradingAccount + 148);

            _unmanaged_RspQryTradingAccount.PositionProfit = *(double*)((byte*)pRspQryTradingAccount + 156);

            _unmanaged_RspQryTradingAccount.CloseProfitByDate = *(double*)((byte*)pRspQryTradingAccount + 164);

            _unmanaged_RspQryTradingAccount.PositionProfitByDate = *(double*)((byte*)pRspQryTradingAccount + 172);

            _unmanaged_RspQryTradingAccount.Deposit = *(double*)((byte*)pRspQryTradingAccount + 180);

            _unmanaged_RspQryTradingAccount.Withdraw = *(double*)((byte*)pRspQryTradingAccount + 188);

            _unmanaged_RspQryTradingAccount.FundMortgage = *(double*)((byte*)pRspQryTradingAccount + 196);

            _unmanaged_RspQryTradingAccount.WarrantMortgage = *(double*)((byte*)pRspQryTradingAccount + 204);

            _unmanaged_RspQryTradingAccount.FrozenBalance = *(double*)((byte*)pRspQryTradingAccount + 212);

            // UnFrozenBalance at 220 ends at 228, where the single-byte CurrencyID sits.
            _unmanaged_RspQryTradingAccount.UnFrozenBalance = *(double*)((byte*)pRspQryTradingAccount + 220);

            // HedgeRiskDegree is the double at 232, after CurrencyID's byte at 228 and three
            // unread bytes. The two reads are independent, so their statement order does not
            // matter.
            _unmanaged_RspQryTradingAccount.HedgeRiskDegree = *(double*)((byte*)pRspQryTradingAccount + 232);
            _unmanaged_RspQryTradingAccount.CurrencyID = (char)(*(sbyte*)((byte*)pRspQryTradingAccount + 228));
        }
        // Dispatches the account reply with the request id and last flag unchanged.
        GetTradeSpi((el*)((byte*)a + 4)).OnRspQryTradingAccount(_unmanaged_RspQryTradingAccount, _unmanaged_RspInfo, nRequestID, bIsLast);
    }
    #endregion 响应代理函数
}
