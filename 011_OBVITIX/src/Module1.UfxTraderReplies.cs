/*
 * Turns native response and push callbacks from a trader API into managed field objects and passes
 * each one to a handler. Each method gets raw pointers to native structs and reads every field at
 * a fixed byte offset from the struct start. Char arrays are copied as ANSI strings, single-byte
 * codes become chars, and ints and doubles are read directly. The shared error block is decoded
 * the same way in every response method. A null native pointer leaves its managed counterpart
 * null, and that null is still passed on. Last of all, each method finds the handler through
 * GetTradeSpi, using the address four bytes into the native API object, and passes nRequestID and
 * bIsLast through unchanged.
 */
using System;
using System.Runtime.InteropServices;

using OBVITIX;

internal partial class Module1
{
    /// <summary>
    /// The offsets must match the native struct layout byte for byte, because a wrong offset reads
    /// a neighbouring field without any error. The gap between two string offsets bounds each
    /// buffer. For example, BankID runs from 4 to 12, which is 8 bytes, and BankName and
    /// BusinessName each take 64 bytes (12 to 76 and 76 to 140).
    /// </summary>
    unsafe internal static void UfxOnRspQryTransfer(CHSUFXTraderApi* pTraderApi, CHSRspTransfer_C* pRspQryTransfer, CHSRspInfo_C* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        // Both results start as null, so a missing native struct reaches the handler as null and
        // not as an object with empty fields.
        CSHSRspQryTransferField pRspQryTransfer_CS = null;
        CSHSRspInfoField pRspInfo_CS = null;
        //回调参数转换
        if (pRspInfo != null)
        {
            pRspInfo_CS = new CSHSRspInfoField();
            // The error block starts with the four-byte ErrorID, so the message text begins right
            // after it at offset 4.
            pRspInfo_CS.ErrorID = *(int*)pRspInfo;
            IntPtr pErrorMsgGlobal;
            pErrorMsgGlobal = new IntPtr((byte*)pRspInfo + 4);
            // PtrToStringAnsi copies bytes up to the first zero byte and decodes them with the
            // system ANSI code page. The message therefore ends at its terminator, not at a fixed
            // length.
            pRspInfo_CS.ErrorMsg = Marshal.PtrToStringAnsi(pErrorMsgGlobal);
        }

        if (pRspQryTransfer != null)
        {
            pRspQryTransfer_CS = new CSHSRspQryTransferField();
            // TransferSerialID is the int in the struct's first four bytes, which is why BankID
            // starts at offset 4.
            pRspQryTransfer_CS.TransferSerialID = *(int*)pRspQryTransfer;
            IntPtr pBankIDGlobal;
            pBankIDGlobal = new IntPtr((byte*)pRspQryTransfer + 4);
            pRspQryTransfer_CS.BankID = Marshal.PtrToStringAnsi(pBankIDGlobal);
            IntPtr pBankNameGlobal;
            pBankNameGlobal = new IntPtr((byte*)pRspQryTransfer + 12);
            pRspQryTransfer_CS.BankName = Marshal.PtrToStringAnsi(pBankNameGlobal);
            IntPtr pBusinessNameGlobal;
            pBusinessNameGlobal = new IntPtr((byte*)pRspQryTransfer + 76);
            pRspQryTransfer_CS.BusinessName = Marshal.PtrToStringAnsi(pBusinessNameGlobal);
            // The two doubles sit at 140 and 148, right after BusinessName ends. TransferTime
            // follows at 156, and two one-byte codes sit at 160 and 161, so Remarks starts at 162.
            pRspQryTransfer_CS.OccurBalance = *(double*)((byte*)pRspQryTransfer + 140);
            pRspQryTransfer_CS.PostBalance = *(double*)((byte*)pRspQryTransfer + 148);
            pRspQryTransfer_CS.TransferTime = *(int*)((byte*)pRspQryTransfer + 156);
            // Each code byte is read as sbyte and then cast to char. A byte above 127 therefore
            // turns negative first: in the default unchecked context, 0xC1 becomes -63 and then
            // char 0xFFC1, not U+00C1.
            pRspQryTransfer_CS.TransferStatus = (char)*(sbyte*)((byte*)pRspQryTransfer + 160);
            pRspQryTransfer_CS.TransferSource = (char)*(sbyte*)((byte*)pRspQryTransfer + 161);
            IntPtr pRemarksGlobal;
            pRemarksGlobal = new IntPtr((byte*)pRspQryTransfer + 162);
            pRspQryTransfer_CS.Remarks = Marshal.PtrToStringAnsi(pRemarksGlobal);
            // Remarks takes 256 bytes (162 + 256 = 418), so CurrencyID is the byte at 418. Byte
            // 419 is padding, which puts OrderSourceDate on the 4-byte boundary at 420.
            pRspQryTransfer_CS.CurrencyID = (char)*(sbyte*)((byte*)pRspQryTransfer + 418);
            pRspQryTransfer_CS.OrderSourceDate = *(int*)((byte*)pRspQryTransfer + 420);
            pRspQryTransfer_CS.TradingDay = *(int*)((byte*)pRspQryTransfer + 424);
            IntPtr pTransferOccasionGlobal;
            // TransferOccasion is the last field read. It starts right after TradingDay, which
            // takes 424 to 428.
            pTransferOccasionGlobal = new IntPtr((byte*)pRspQryTransfer + 428);
            pRspQryTransfer_CS.TransferOccasion = Marshal.PtrToStringAnsi(pTransferOccasionGlobal);
        }

        //调用处理对象的句柄
        GetTradeSpi((TraderSpiHandle*)((byte*)pTraderApi + 4)).OnRspQryTransfer(pRspQryTransfer_CS, pRspInfo_CS, nRequestID, bIsLast);
    }

    /// <summary>
    /// Same shape as the transfer query, but only one int is copied from the response struct.
    /// </summary>
    unsafe internal static void UfxOnRspQueryBankBalance(CHSUFXTraderApi* pTraderApi, CHSRspQueryBankBalance_C* pRspQueryBankBalance, CHSRspInfo_C* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        // Here the error object is declared first. Declaration order has no effect, because each
        // local is filled on its own.
        CSHSRspInfoField pRspInfo_CS = null;
        CSHSRspQueryBankBalanceField pRspQueryBankBalance_CS = null;
        //回调参数转换
        if (pRspInfo != null)
        {
            pRspInfo_CS = new CSHSRspInfoField();
            pRspInfo_CS.ErrorID = *(int*)pRspInfo;
            IntPtr pErrorMsgGlobal;
            pErrorMsgGlobal = new IntPtr((byte*)pRspInfo + 4);
            pRspInfo_CS.ErrorMsg = Marshal.PtrToStringAnsi(pErrorMsgGlobal);
        }

        if (pRspQueryBankBalance != null)
        {
            pRspQueryBankBalance_CS = new CSHSRspQueryBankBalanceField();
            // TransferSerialID at offset 0 is the only field taken from the native struct. The
            // managed object gets nothing else.
            pRspQueryBankBalance_CS.TransferSerialID = *(int*)pRspQueryBankBalance;
        }

        //调用处理对象的句柄
        GetTradeSpi((TraderSpiHandle*)((byte*)pTraderApi + 4)).OnRspQueryBankBalance(pRspQueryBankBalance_CS, pRspInfo_CS, nRequestID, bIsLast);
    }

    /// <summary>
    /// The layout is BankID (8 bytes from 0), BankName (64 bytes from 8), BankAccountID (32 bytes
    /// from 72) and then the one-byte CurrencyID at 104.
    /// </summary>
    unsafe internal static void UfxOnRspQueryBankAccount(CHSUFXTraderApi* pTraderApi, CHSRspQueryBankAccountMoneyRequest_C* pRspQueryBankAccount, CHSRspInfo_C* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSRspQueryBankAccountField pRspQueryBankAccount_CS = null;
        CSHSRspInfoField pRspInfo_CS = null;
        //回调参数转换
        if (pRspInfo != null)
        {
            pRspInfo_CS = new CSHSRspInfoField();
            pRspInfo_CS.ErrorID = *(int*)pRspInfo;
            IntPtr pErrorMsgGlobal;
            pErrorMsgGlobal = new IntPtr((byte*)pRspInfo + 4);
            pRspInfo_CS.ErrorMsg = Marshal.PtrToStringAnsi(pErrorMsgGlobal);
        }

        if (pRspQueryBankAccount != null)
        {
            // No numeric field is read before the strings here, so BankID starts at offset 0
            // rather than 4.
            pRspQueryBankAccount_CS = new CSHSRspQueryBankAccountField();
            IntPtr pBankIDGlobal;
            pBankIDGlobal = new IntPtr((byte*)pRspQueryBankAccount + 0);
            pRspQueryBankAccount_CS.BankID = Marshal.PtrToStringAnsi(pBankIDGlobal);
            IntPtr pBankNameGlobal;
            pBankNameGlobal = new IntPtr((byte*)pRspQueryBankAccount + 8);
            pRspQueryBankAccount_CS.BankName = Marshal.PtrToStringAnsi(pBankNameGlobal);
            IntPtr pBankAccountIDGlobal;
            pBankAccountIDGlobal = new IntPtr((byte*)pRspQueryBankAccount + 72);
            pRspQueryBankAccount_CS.BankAccountID = Marshal.PtrToStringAnsi(pBankAccountIDGlobal);
            pRspQueryBankAccount_CS.CurrencyID = (char)*(sbyte*)((byte*)pRspQueryBankAccount + 104);
        }

        //调用处理对象的句柄
        GetTradeSpi((TraderSpiHandle*)((byte*)pTraderApi + 4)).OnRspQueryBankAccount(pRspQueryBankAccount_CS, pRspInfo_CS, nRequestID, bIsLast);
    }

    /// <summary>
    /// AccountID fills the first 18 bytes. After it come one byte at 18 and a double at 20, with a
    /// byte at 28 and two ints at 32 and 36.
    /// </summary>
    unsafe internal static void UfxOnRspFundTransfer(CHSUFXTraderApi* pTraderApi, CHSRspFundTransfer_C* pRspFundTransfer, CHSRspInfo_C* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSRspFundTransferField pRspFundTransfer_CS = null;
        CSHSRspInfoField pRspInfo_CS = null;
        //回调参数转换
        if (pRspInfo != null)
        {
            pRspInfo_CS = new CSHSRspInfoField();
            pRspInfo_CS.ErrorID = *(int*)pRspInfo;
            IntPtr pErrorMsgGlobal;
            pErrorMsgGlobal = new IntPtr((byte*)pRspInfo + 4);
            pRspInfo_CS.ErrorMsg = Marshal.PtrToStringAnsi(pErrorMsgGlobal);
        }

        if (pRspFundTransfer != null)
        {
            pRspFundTransfer_CS = new CSHSRspFundTransferField();
            IntPtr pAccountIDGlobal;
            pAccountIDGlobal = new IntPtr((byte*)pRspFundTransfer + 0);
            pRspFundTransfer_CS.AccountID = Marshal.PtrToStringAnsi(pAccountIDGlobal);
            // CurrencyID and TransDirection (two lines down) are assigned the raw signed byte with
            // no char cast. The stored value is the numeric byte, in the range -128 to 127.
            pRspFundTransfer_CS.CurrencyID = *(sbyte*)((byte*)pRspFundTransfer + 18);
            pRspFundTransfer_CS.OccurBalance = *(double*)((byte*)pRspFundTransfer + 20);
            pRspFundTransfer_CS.TransDirection = *(sbyte*)((byte*)pRspFundTransfer + 28);
            // After the byte at 28, three padding bytes bring the first int to 32, and the second
            // int follows at 36.
            pRspFundTransfer_CS.LocalTransferSerialID = *(int*)((byte*)pRspFundTransfer + 32);
            pRspFundTransfer_CS.OppositeTransferSerialID = *(int*)((byte*)pRspFundTransfer + 36);
        }

        //调用处理对象的句柄
        GetTradeSpi((TraderSpiHandle*)((byte*)pTraderApi + 4)).OnRspFundTransfer(pRspFundTransfer_CS, pRspInfo_CS, nRequestID, bIsLast);
    }

    /// <summary>
    /// The response carries one string at offset 0. Its length is set only by where the native side
    /// puts the first zero byte.
    /// </summary>
    unsafe internal static void UfxOnRspQueryBillContent(CHSUFXTraderApi* pTraderApi, CHSRspQueryBillContent_C* pRspQueryBillContent, CHSRspInfo_C* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSRspQueryBillContentField pRspQueryBillContent_CS = null;
        CSHSRspInfoField pRspInfo_CS = null;
        //回调参数转换
        if (pRspInfo != null)
        {
            pRspInfo_CS = new CSHSRspInfoField();
            pRspInfo_CS.ErrorID = *(int*)pRspInfo;
            IntPtr pErrorMsgGlobal;
            pErrorMsgGlobal = new IntPtr((byte*)pRspInfo + 4);
            pRspInfo_CS.ErrorMsg = Marshal.PtrToStringAnsi(pErrorMsgGlobal);
        }

        if (pRspQueryBillContent != null)
        {
            // If the native struct is present but its first byte is zero, BillContent becomes an
            // empty string, not null.
            pRspQueryBillContent_CS = new CSHSRspQueryBillContentField();
            IntPtr pBillContentGlobal;
            pBillContentGlobal = new IntPtr((byte*)pRspQueryBillContent + 0);
            pRspQueryBillContent_CS.BillContent = Marshal.PtrToStringAnsi(pBillContentGlobal);
        }

        //调用处理对象的句柄
        GetTradeSpi((TraderSpiHandle*)((byte*)pTraderApi + 4)).OnRspQueryBillContent(pRspQueryBillContent_CS, pRspInfo_CS, nRequestID, bIsLast);
    }

    /// <summary>
    /// AccountID fills 18 bytes, BillConfirmStatus is the byte at 18, and one padding byte puts
    /// ConfirmDate on the int boundary at 20, with ConfirmTime at 24.
    /// </summary>
    unsafe internal static void UfxOnRspBillConfirm(CHSUFXTraderApi* pTraderApi, CHSRspBillConfirm_C* pRspBillConfirm, CHSRspInfo_C* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSRspBillConfirmField pRspBillConfirm_CS = null;
        CSHSRspInfoField pRspInfo_CS = null;
        //回调参数转换
        if (pRspInfo != null)
        {
            pRspInfo_CS = new CSHSRspInfoField();
            pRspInfo_CS.ErrorID = *(int*)pRspInfo;
            IntPtr pErrorMsgGlobal;
            pErrorMsgGlobal = new IntPtr((byte*)pRspInfo + 4);
            pRspInfo_CS.ErrorMsg = Marshal.PtrToStringAnsi(pErrorMsgGlobal);
        }

        if (pRspBillConfirm != null)
        {
            pRspBillConfirm_CS = new CSHSRspBillConfirmField();
            IntPtr pAccountIDGlobal;
            pAccountIDGlobal = new IntPtr((byte*)pRspBillConfirm + 0);
            pRspBillConfirm_CS.AccountID = Marshal.PtrToStringAnsi(pAccountIDGlobal);
            // The status is a one-byte code cast to char, so it follows the same sbyte-to-char
            // widening as the other code bytes.
            pRspBillConfirm_CS.BillConfirmStatus = (char)*(sbyte*)((byte*)pRspBillConfirm + 18);
            pRspBillConfirm_CS.ConfirmDate = *(int*)((byte*)pRspBillConfirm + 20);
            pRspBillConfirm_CS.ConfirmTime = *(int*)((byte*)pRspBillConfirm + 24);
        }

        //调用处理对象的句柄
        GetTradeSpi((TraderSpiHandle*)((byte*)pTraderApi + 4)).OnRspBillConfirm(pRspBillConfirm_CS, pRspInfo_CS, nRequestID, bIsLast);
    }

    /// <summary>
    /// The assignments follow the managed names, not memory order. In memory the order is AccountID
    /// 0, ExchangeID 18, InstrumentID 22, UnderlyingInstrID 54, HedgeType 86, then four doubles
    /// from 88. Each read is independent, so reordering the lines changes nothing.
    /// </summary>
    unsafe internal static void UfxOnRspQryMargin(CHSUFXTraderApi* pTraderApi, CHSRspQryMargin_C* pRspQryMargin, CHSRspInfo_C* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSRspInfoField pRspInfo_CS = null;
        CSHSRspQryMarginField pRspQryMargin_CS = null;
        //回调参数转换
        if (pRspInfo != null)
        {
            pRspInfo_CS = new CSHSRspInfoField();
            pRspInfo_CS.ErrorID = *(int*)pRspInfo;
            IntPtr pErrorMsgGlobal;
            pErrorMsgGlobal = new IntPtr((byte*)pRspInfo + 4);
            pRspInfo_CS.ErrorMsg = Marshal.PtrToStringAnsi(pErrorMsgGlobal);
        }

        if (pRspQryMargin != null)
        {
            pRspQryMargin_CS = new CSHSRspQryMarginField();
            IntPtr pAccountIDGlobal;
            pAccountIDGlobal = new IntPtr((byte*)pRspQryMargin + 0);
            pRspQryMargin_CS.AccountID = Marshal.PtrToStringAnsi(pAccountIDGlobal);
            IntPtr pExchangeIDGlobal;
            pExchangeIDGlobal = new IntPtr((byte*)pRspQryMargin + 18);
            pRspQryMargin_CS.ExchangeID = Marshal.PtrToStringAnsi(pExchangeIDGlobal);
            // HedgeType is the byte at 86, right after UnderlyingInstrID (54 to 86), and one
            // padding byte follows it before the doubles.
            pRspQryMargin_CS.HedgeType = (char)*(sbyte*)((byte*)pRspQryMargin + 86);
            IntPtr pInstrumentIDGlobal;
            pInstrumentIDGlobal = new IntPtr((byte*)pRspQryMargin + 22);
            pRspQryMargin_CS.InstrumentID = Marshal.PtrToStringAnsi(pInstrumentIDGlobal);
            // Each ratio is stored before its amount. LongMarginRatio is at 88 and LongMargin at
            // 96, and ShortMarginRatio is at 104 and ShortMargin at 112.
            pRspQryMargin_CS.LongMargin = *(double*)((byte*)pRspQryMargin + 96);
            pRspQryMargin_CS.LongMarginRatio = *(double*)((byte*)pRspQryMargin + 88);
            pRspQryMargin_CS.ShortMargin = *(double*)((byte*)pRspQryMargin + 112);
            pRspQryMargin_CS.ShortMarginRatio = *(double*)((byte*)pRspQryMargin + 104);
            IntPtr pUnderlyingInstrIDGlobal;
            pUnderlyingInstrIDGlobal = new IntPtr((byte*)pRspQryMargin + 54);
            pRspQryMargin_CS.UnderlyingInstrID = Marshal.PtrToStringAnsi(pUnderlyingInstrIDGlobal);
        }

        //调用处理对象的句柄
        GetTradeSpi((TraderSpiHandle*)((byte*)pTraderApi + 4)).OnRspQryMargin(pRspQryMargin_CS, pRspInfo_CS, nRequestID, bIsLast);
    }

    /// <summary>
    /// In memory the order is AccountID 0, ExchangeID 18, a one-byte ProductType at 22,
    /// InstrumentID at 23 and UnderlyingInstrID at 55. Then come fourteen doubles from 88 to 192
    /// and two more at 200 and 208.
    /// </summary>
    unsafe internal static void UfxOnRspQryCommission(CHSUFXTraderApi* pTraderApi, CHSRspQryCommission_C* pRspQryCommission, CHSRspInfo_C* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSRspQryCommissionField pRspQryCommission_CS = null;
        CSHSRspInfoField pRspInfo_CS = null;
        //回调参数转换
        if (pRspInfo != null)
        {
            pRspInfo_CS = new CSHSRspInfoField();
            pRspInfo_CS.ErrorID = *(int*)pRspInfo;
            IntPtr pErrorMsgGlobal;
            pErrorMsgGlobal = new IntPtr((byte*)pRspInfo + 4);
            pRspInfo_CS.ErrorMsg = Marshal.PtrToStringAnsi(pErrorMsgGlobal);
        }

        if (pRspQryCommission != null)
        {
            pRspQryCommission_CS = new CSHSRspQryCommissionField();
            IntPtr pAccountIDGlobal;
            pAccountIDGlobal = new IntPtr((byte*)pRspQryCommission + 0);
            pRspQryCommission_CS.AccountID = Marshal.PtrToStringAnsi(pAccountIDGlobal);
            IntPtr pExchangeIDGlobal;
            pExchangeIDGlobal = new IntPtr((byte*)pRspQryCommission + 18);
            pRspQryCommission_CS.ExchangeID = Marshal.PtrToStringAnsi(pExchangeIDGlobal);
            // The doubles come in ratio-then-amount pairs, 16 bytes per pair. LongOpen is at
            // 88/96, LongClose at 104/112, LongCloseToday at 120/128, ShortOpen at 136/144,
            // ShortClose at 152/160, ShortCloseToday at 168/176 and Exercise at 184/192.
            pRspQryCommission_CS.ExerciseCommission = *(double*)((byte*)pRspQryCommission + 192);
            pRspQryCommission_CS.ExerciseCommissionRatio = *(double*)((byte*)pRspQryCommission + 184);
            IntPtr pInstrumentIDGlobal;
            // InstrumentID starts at the odd offset 23 because ProductType takes only the single
            // byte at 22.
            pInstrumentIDGlobal = new IntPtr((byte*)pRspQryCommission + 23);
            pRspQryCommission_CS.InstrumentID = Marshal.PtrToStringAnsi(pInstrumentIDGlobal);
            pRspQryCommission_CS.LongCloseCommission = *(double*)((byte*)pRspQryCommission + 112);
            pRspQryCommission_CS.LongCloseCommissionRatio = *(double*)((byte*)pRspQryCommission + 104);
            pRspQryCommission_CS.LongCloseTodayCommission = *(double*)((byte*)pRspQryCommission + 128);
            pRspQryCommission_CS.LongCloseTodayCommissionRatio = *(double*)((byte*)pRspQryCommission + 120);
            pRspQryCommission_CS.LongOpenCommission = *(double*)((byte*)pRspQryCommission + 96);
            pRspQryCommission_CS.LongOpenCommissionRatio = *(double*)((byte*)pRspQryCommission + 88);
            // ProductType is read near the end of the list but lives at byte 22, between
            // ExchangeID and InstrumentID.
            pRspQryCommission_CS.ProductType = (char)*(sbyte*)((byte*)pRspQryCommission + 22);
            pRspQryCommission_CS.ShortCloseCommission = *(double*)((byte*)pRspQryCommission + 160);
            pRspQryCommission_CS.ShortCloseCommissionRatio = *(double*)((byte*)pRspQryCommission + 152);
            pRspQryCommission_CS.ShortCloseTodayCommission = *(double*)((byte*)pRspQryCommission + 176);
            pRspQryCommission_CS.ShortCloseTodayCommissionRatio = *(double*)((byte*)pRspQryCommission + 168);
            pRspQryCommission_CS.ShortOpenCommission = *(double*)((byte*)pRspQryCommission + 144);
            pRspQryCommission_CS.ShortOpenCommissionRatio = *(double*)((byte*)pRspQryCommission + 136);
            // TradeValueRatio (200) and StockValue (208) close the struct, and here the ratio
            // again comes first.
            pRspQryCommission_CS.StockValue = *(double*)((byte*)pRspQryCommission + 208);
            pRspQryCommission_CS.TradeValueRatio = *(double*)((byte*)pRspQryCommission + 200);
            IntPtr pUnderlyingInstrIDGlobal;
            pUnderlyingInstrIDGlobal = new IntPtr((byte*)pRspQryCommission + 55);
            pRspQryCommission_CS.UnderlyingInstrID = Marshal.PtrToStringAnsi(pUnderlyingInstrIDGlobal);
        }

        //调用处理对象的句柄
        GetTradeSpi((TraderSpiHandle*)((byte*)pTraderApi + 4)).OnRspQryCommission(pRspQryCommission_CS, pRspInfo_CS, nRequestID, bIsLast);
    }

    /// <summary>
    /// In memory the order is AccountID 0, TradeID 18, OpenDate int 52, ExchangeID 56, InstrumentID
    /// 60, two code bytes at 92 and 93, then doubles at 96, 104 and 112. ArbitragePositionID
    /// follows at 120, then LegID 152, TradeType 160, PositionMargin 164 and CombInstrumentID 172.
    /// </summary>
    unsafe internal static void UfxOnRspQryPositionDetail(CHSUFXTraderApi* pTraderApi, CHSRspQryPositionDetail_C* pRspQryPositionDetail, CHSRspInfo_C* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSRspQryPositionDetailField pRspQryPositionDetail_CS = null;
        CSHSRspInfoField pRspInfo_CS = null;
        //回调参数转换
        if (pRspInfo != null)
        {
            pRspInfo_CS = new CSHSRspInfoField();
            pRspInfo_CS.ErrorID = *(int*)pRspInfo;
            IntPtr pErrorMsgGlobal;
            pErrorMsgGlobal = new IntPtr((byte*)pRspInfo + 4);
            pRspInfo_CS.ErrorMsg = Marshal.PtrToStringAnsi(pErrorMsgGlobal);
        }

        if (pRspQryPositionDetail != null)
        {
            pRspQryPositionDetail_CS = new CSHSRspQryPositionDetailField();
            IntPtr pAccountIDGlobal;
            pAccountIDGlobal = new IntPtr((byte*)pRspQryPositionDetail + 0);
            pRspQryPositionDetail_CS.AccountID = Marshal.PtrToStringAnsi(pAccountIDGlobal);
            IntPtr pArbitragePositionIDGlobal;
            pArbitragePositionIDGlobal = new IntPtr((byte*)pRspQryPositionDetail + 120);
            pRspQryPositionDetail_CS.ArbitragePositionID = Marshal.PtrToStringAnsi(pArbitragePositionIDGlobal);
            // Direction (92) and HedgeType (93) are adjacent bytes. Two padding bytes follow them
            // before TradeVolume at 96.
            pRspQryPositionDetail_CS.Direction = (char)*(sbyte*)((byte*)pRspQryPositionDetail + 92);
            IntPtr pExchangeIDGlobal;
            pExchangeIDGlobal = new IntPtr((byte*)pRspQryPositionDetail + 56);
            pRspQryPositionDetail_CS.ExchangeID = Marshal.PtrToStringAnsi(pExchangeIDGlobal);
            pRspQryPositionDetail_CS.HedgeType = (char)*(sbyte*)((byte*)pRspQryPositionDetail + 93);
            IntPtr pInstrumentIDGlobal;
            pInstrumentIDGlobal = new IntPtr((byte*)pRspQryPositionDetail + 60);
            pRspQryPositionDetail_CS.InstrumentID = Marshal.PtrToStringAnsi(pInstrumentIDGlobal);
            // LegID is read as an 8-byte double at 152, directly after the ArbitragePositionID
            // buffer (120 to 152).
            pRspQryPositionDetail_CS.LegID = *(double*)((byte*)pRspQryPositionDetail + 152);
            pRspQryPositionDetail_CS.OpenDate = *(int*)((byte*)pRspQryPositionDetail + 52);
            pRspQryPositionDetail_CS.PositionPrice = *(double*)((byte*)pRspQryPositionDetail + 104);
            pRspQryPositionDetail_CS.TodayCloseVolume = *(double*)((byte*)pRspQryPositionDetail + 112);
            IntPtr pTradeIDGlobal;
            pTradeIDGlobal = new IntPtr((byte*)pRspQryPositionDetail + 18);
            pRspQryPositionDetail_CS.TradeID = Marshal.PtrToStringAnsi(pTradeIDGlobal);
            pRspQryPositionDetail_CS.TradeVolume = *(double*)((byte*)pRspQryPositionDetail + 96);
            pRspQryPositionDetail_CS.TradeType = (char)*(sbyte*)((byte*)pRspQryPositionDetail + 160);
            // PositionMargin sits at 164, which is not a multiple of 8, so doubles in this struct
            // lie on 4-byte boundaries. Changing the native packing would shift this offset and
            // every one after it.
            pRspQryPositionDetail_CS.PositionMargin = *(double*)((byte*)pRspQryPositionDetail + 164);
            IntPtr pCombInstrumentIDGlobal;
            pCombInstrumentIDGlobal = new IntPtr((byte*)pRspQryPositionDetail + 172);
            pRspQryPositionDetail_CS.CombInstrumentID = Marshal.PtrToStringAnsi(pCombInstrumentIDGlobal);
        }

        //调用处理对象的句柄
        GetTradeSpi((TraderSpiHandle*)((byte*)pTraderApi + 4)).OnRspQryPositionDetail(pRspQryPositionDetail_CS, pRspInfo_CS, nRequestID, bIsLast);
    }

    /// <summary>
    /// The struct is small: two one-byte currency codes, two padding bytes, then two doubles at 4
    /// and 12.
    /// </summary>
    unsafe internal static void UfxOnRspQryExchangeRate(CHSUFXTraderApi* pTraderApi, CHSRspQryExchangeRate_C* pRspQryExchangeRate, CHSRspInfo_C* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSRspQryExchangeRateField pRspQryExchangeRate_CS = null;
        CSHSRspInfoField pRspInfo_CS = null;
        //回调参数转换
        if (pRspInfo != null)
        {
            pRspInfo_CS = new CSHSRspInfoField();
            pRspInfo_CS.ErrorID = *(int*)pRspInfo;
            IntPtr pErrorMsgGlobal;
            pErrorMsgGlobal = new IntPtr((byte*)pRspInfo + 4);
            pRspInfo_CS.ErrorMsg = Marshal.PtrToStringAnsi(pErrorMsgGlobal);
        }

        if (pRspQryExchangeRate != null)
        {
            pRspQryExchangeRate_CS = new CSHSRspQryExchangeRateField();
            // The from-currency code is the struct's first byte and the to-currency code is the
            // next one, both cast to char.
            pRspQryExchangeRate_CS.FromCurrencyID = (char)*(sbyte*)pRspQryExchangeRate;
            pRspQryExchangeRate_CS.ToCurrencyID = (char)*(sbyte*)((byte*)pRspQryExchangeRate + 1);
            // The two padding bytes after the codes put ExchangeRate at 4 (a 4-byte boundary) and
            // FromCurrencyUnit at 12.
            pRspQryExchangeRate_CS.ExchangeRate = *(double*)((byte*)pRspQryExchangeRate + 4);
            pRspQryExchangeRate_CS.FromCurrencyUnit = *(double*)((byte*)pRspQryExchangeRate + 12);
        }

        //调用处理对象的句柄
        GetTradeSpi((TraderSpiHandle*)((byte*)pTraderApi + 4)).OnRspQryExchangeRate(pRspQryExchangeRate_CS, pRspInfo_CS, nRequestID, bIsLast);
    }

    /// <summary>
    /// ConfigNo is a double in the first 8 bytes, and ConfigValue is the string that starts right
    /// after it.
    /// </summary>
    unsafe internal static void UfxOnRspQrySysConfig(CHSUFXTraderApi* pTraderApi, CHSRspSysConfig_C* pRspQrySysConfig, CHSRspInfo_C* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSRspQrySysConfigField pRspQrySysConfig_CS = null;
        CSHSRspInfoField pRspInfo_CS = null;
        //回调参数转换
        if (pRspInfo != null)
        {
            pRspInfo_CS = new CSHSRspInfoField();
            pRspInfo_CS.ErrorID = *(int*)pRspInfo;
            IntPtr pErrorMsgGlobal;
            pErrorMsgGlobal = new IntPtr((byte*)pRspInfo + 4);
            pRspInfo_CS.ErrorMsg = Marshal.PtrToStringAnsi(pErrorMsgGlobal);
        }

        if (pRspQrySysConfig != null)
        {
            pRspQrySysConfig_CS = new CSHSRspQrySysConfigField();
            // The number is copied as a double, so it reaches the handler in floating-point form
            // with no conversion to an integer.
            pRspQrySysConfig_CS.ConfigNo = *(double*)pRspQrySysConfig;
            IntPtr pConfigValueGlobal;
            pConfigValueGlobal = new IntPtr((byte*)pRspQrySysConfig + 8);
            pRspQrySysConfig_CS.ConfigValue = Marshal.PtrToStringAnsi(pConfigValueGlobal);
        }

        //调用处理对象的句柄
        GetTradeSpi((TraderSpiHandle*)((byte*)pTraderApi + 4)).OnRspQrySysConfig(pRspQrySysConfig_CS, pRspInfo_CS, nRequestID, bIsLast);
    }

    /// <summary>
    /// The struct opens with TradingDay (int, 0), InstrumentID (4) and ExchangeID (36). Doubles run
    /// in 8-byte steps from LastPrice at 40 to CurrDelta at 152, and UpdateTime is an int at 160.
    /// Five 32-byte book levels start at 164, then AveragePrice 324, PreOpenInterest 332, the
    /// status byte 340 and OpenRestriction 341.
    /// </summary>
    unsafe internal static void UfxOnRspQryDepthMarketData(CHSUFXTraderApi* pTraderApi, CHSRspQryDepthMarketData_C* pRspQryDepthMarketData, CHSRspInfo_C* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSDepthMarketDataField pRspQryDepthMarketData_CS = null;
        CSHSRspInfoField pRspInfo_CS = null;
        //回调参数转换
        if (pRspInfo != null)
        {
            pRspInfo_CS = new CSHSRspInfoField();
            pRspInfo_CS.ErrorID = *(int*)pRspInfo;
            IntPtr pErrorMsgGlobal;
            pErrorMsgGlobal = new IntPtr((byte*)pRspInfo + 4);
            pRspInfo_CS.ErrorMsg = Marshal.PtrToStringAnsi(pErrorMsgGlobal);
        }

        if (pRspQryDepthMarketData != null)
        {
            pRspQryDepthMarketData_CS = new CSHSDepthMarketDataField();
            // For book level n, bid price is at 164 + 32(n−1), bid volume at +8, ask price at +16
            // and ask volume at +24. For example, AskVolume3 is at 164 + 64 + 24 = 252, and
            // BidPrice5 is at 164 + 128 = 292.
            pRspQryDepthMarketData_CS.AskPrice1 = *(double*)((byte*)pRspQryDepthMarketData + 180);
            pRspQryDepthMarketData_CS.AskPrice2 = *(double*)((byte*)pRspQryDepthMarketData + 212);
            pRspQryDepthMarketData_CS.AskPrice3 = *(double*)((byte*)pRspQryDepthMarketData + 244);
            pRspQryDepthMarketData_CS.AskPrice4 = *(double*)((byte*)pRspQryDepthMarketData + 276);
            pRspQryDepthMarketData_CS.AskPrice5 = *(double*)((byte*)pRspQryDepthMarketData + 308);
            pRspQryDepthMarketData_CS.AskVolume1 = *(double*)((byte*)pRspQryDepthMarketData + 188);
            pRspQryDepthMarketData_CS.AskVolume2 = *(double*)((byte*)pRspQryDepthMarketData + 220);
            pRspQryDepthMarketData_CS.AskVolume3 = *(double*)((byte*)pRspQryDepthMarketData + 252);
            pRspQryDepthMarketData_CS.AskVolume4 = *(double*)((byte*)pRspQryDepthMarketData + 284);
            pRspQryDepthMarketData_CS.AskVolume5 = *(double*)((byte*)pRspQryDepthMarketData + 316);
            // AveragePrice at 324 comes right after level 5, whose last field, AskVolume5, takes
            // 316 to 324.
            pRspQryDepthMarketData_CS.AveragePrice = *(double*)((byte*)pRspQryDepthMarketData + 324);
            pRspQryDepthMarketData_CS.BidPrice1 = *(double*)((byte*)pRspQryDepthMarketData + 164);
            pRspQryDepthMarketData_CS.BidPrice2 = *(double*)((byte*)pRspQryDepthMarketData + 196);
            pRspQryDepthMarketData_CS.BidPrice3 = *(double*)((byte*)pRspQryDepthMarketData + 228);
            pRspQryDepthMarketData_CS.BidPrice4 = *(double*)((byte*)pRspQryDepthMarketData + 260);
            pRspQryDepthMarketData_CS.BidPrice5 = *(double*)((byte*)pRspQryDepthMarketData + 292);
            pRspQryDepthMarketData_CS.BidVolume1 = *(double*)((byte*)pRspQryDepthMarketData + 172);
            pRspQryDepthMarketData_CS.BidVolume2 = *(double*)((byte*)pRspQryDepthMarketData + 204);
            pRspQryDepthMarketData_CS.BidVolume3 = *(double*)((byte*)pRspQryDepthMarketData + 236);
            pRspQryDepthMarketData_CS.BidVolume4 = *(double*)((byte*)pRspQryDepthMarketData + 268);
            pRspQryDepthMarketData_CS.BidVolume5 = *(double*)((byte*)pRspQryDepthMarketData + 300);
            pRspQryDepthMarketData_CS.ClosePrice = *(double*)((byte*)pRspQryDepthMarketData + 112);
            pRspQryDepthMarketData_CS.CurrDelta = *(double*)((byte*)pRspQryDepthMarketData + 152);
            IntPtr pExchangeIDGlobal;
            pExchangeIDGlobal = new IntPtr((byte*)pRspQryDepthMarketData + 36);
            // ExchangeID starts at 36, after the 32-byte InstrumentID buffer that runs from 4. It
            // ends where LastPrice begins at 40.
            pRspQryDepthMarketData_CS.ExchangeID = Marshal.PtrToStringAnsi(pExchangeIDGlobal);
            pRspQryDepthMarketData_CS.HighestPrice = *(double*)((byte*)pRspQryDepthMarketData + 72);
            IntPtr pInstrumentIDGlobal;
            pInstrumentIDGlobal = new IntPtr((byte*)pRspQryDepthMarketData + 4);
            pRspQryDepthMarketData_CS.InstrumentID = Marshal.PtrToStringAnsi(pInstrumentIDGlobal);
            // InstrumentTradeStatus is the single byte at 340, after PreOpenInterest (332 to 340).
            pRspQryDepthMarketData_CS.InstrumentTradeStatus = (char)*(sbyte*)((byte*)pRspQryDepthMarketData + 340);
            pRspQryDepthMarketData_CS.LastPrice = *(double*)((byte*)pRspQryDepthMarketData + 40);
            pRspQryDepthMarketData_CS.LowerLimitPrice = *(double*)((byte*)pRspQryDepthMarketData + 136);
            pRspQryDepthMarketData_CS.LowestPrice = *(double*)((byte*)pRspQryDepthMarketData + 80);
            pRspQryDepthMarketData_CS.OpenInterest = *(double*)((byte*)pRspQryDepthMarketData + 104);
            pRspQryDepthMarketData_CS.OpenPrice = *(double*)((byte*)pRspQryDepthMarketData + 64);
            IntPtr pOpenRestrictionGlobal;
            // OpenRestriction begins at 341, right after the status byte, and it is the last field
            // in the layout.
            pOpenRestrictionGlobal = new IntPtr((byte*)pRspQryDepthMarketData + 341);
            pRspQryDepthMarketData_CS.OpenRestriction = Marshal.PtrToStringAnsi(pOpenRestrictionGlobal);
            pRspQryDepthMarketData_CS.PreClosePrice = *(double*)((byte*)pRspQryDepthMarketData + 56);
            pRspQryDepthMarketData_CS.PreDelta = *(double*)((byte*)pRspQryDepthMarketData + 144);
            // PreOpenInterest is stored after the order book, far from OpenInterest at 104, so its
            // offset cannot be found from the 8-byte run of prices.
            pRspQryDepthMarketData_CS.PreOpenInterest = *(double*)((byte*)pRspQryDepthMarketData + 332);
            pRspQryDepthMarketData_CS.PreSettlementPrice = *(double*)((byte*)pRspQryDepthMarketData + 48);
            pRspQryDepthMarketData_CS.SettlementPrice = *(double*)((byte*)pRspQryDepthMarketData + 120);
            pRspQryDepthMarketData_CS.TradeBalance = *(double*)((byte*)pRspQryDepthMarketData + 96);
            pRspQryDepthMarketData_CS.TradeVolume = *(double*)((byte*)pRspQryDepthMarketData + 88);
            // TradingDay is the int at offset 0, which is why InstrumentID begins at 4.
            pRspQryDepthMarketData_CS.TradingDay = *(int*)pRspQryDepthMarketData;
            pRspQryDepthMarketData_CS.UpdateTime = *(int*)((byte*)pRspQryDepthMarketData + 160);
            pRspQryDepthMarketData_CS.UpperLimitPrice = *(double*)((byte*)pRspQryDepthMarketData + 128);
        }

        //调用处理对象的句柄
        GetTradeSpi((TraderSpiHandle*)((byte*)pTraderApi + 4)).OnRspQryDepthMarketData(pRspQryDepthMarketData_CS, pRspInfo_CS, nRequestID, bIsLast);
    }

    /// <summary>
    /// The error block is decoded inline, as in the other responses. Only the notice body is
    /// converted somewhere else.
    /// </summary>
    unsafe internal static void UfxOnRspQryClientNotice(CHSUFXTraderApi* pTraderApi, CHSRspQryClientNotice_C* pRspQryClientNotice, CHSRspInfo_C* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSRspInfoField pRspInfo_CS = null;
        CSHSClientNoticeField pRspQryClientNotice_CS = null;
        //回调参数转换
        if (pRspInfo != null)
        {
            pRspInfo_CS = new CSHSRspInfoField();
            pRspInfo_CS.ErrorID = *(int*)pRspInfo;
            IntPtr pErrorMsgGlobal;
            pErrorMsgGlobal = new IntPtr((byte*)pRspInfo + 4);
            pRspInfo_CS.ErrorMsg = Marshal.PtrToStringAnsi(pErrorMsgGlobal);
        }

        // Client-notice conversion is left to ConvertClientNotice, which receives the raw pointer even when it is
        // null. Whatever it returns, including null, goes to the handler unchanged.
        pRspQryClientNotice_CS = ConvertClientNotice(pTraderApi, pRspQryClientNotice);

        //调用处理对象的句柄
        GetTradeSpi((TraderSpiHandle*)((byte*)pTraderApi + 4)).OnRspQryClientNotice(pRspQryClientNotice_CS, pRspInfo_CS, nRequestID, bIsLast);
    }

    /// <summary>
    /// A push callback: it has no error block, request id or last-flag, so the handler gets only
    /// the order object. The native struct runs from AccountID at 0 to the OrderSource byte at 534.
    /// </summary>
    unsafe internal static void UfxOnRtnOrder(CHSUFXTraderApi* pTraderApi, CHSOrder_C* pRtnOrder)
    {
        // If the native order pointer is null, nothing is converted, wt is not called, and the
        // handler still receives null.
        CSHSOrderField pRtnOrder_CS = null;
        //回调参数转换
        if (pRtnOrder != null)
        {
            // wt gets both raw pointers before any field is copied, and only for a non-null order.
            // Its return value, if any, is not used by the conversion that follows.
            wt(pTraderApi, pRtnOrder);

            pRtnOrder_CS = new CSHSOrderField();
            IntPtr pAccountIDGlobal;
            pAccountIDGlobal = new IntPtr((byte*)pRtnOrder + 0);
            pRtnOrder_CS.AccountID = Marshal.PtrToStringAnsi(pAccountIDGlobal);
            IntPtr pOrderSysIDGlobal;
            pOrderSysIDGlobal = new IntPtr((byte*)pRtnOrder + 18);
            pRtnOrder_CS.OrderSysID = Marshal.PtrToStringAnsi(pOrderSysIDGlobal);
            IntPtr pBrokerOrderIDGlobal;
            pBrokerOrderIDGlobal = new IntPtr((byte*)pRtnOrder + 50);
            pRtnOrder_CS.BrokerOrderID = Marshal.PtrToStringAnsi(pBrokerOrderIDGlobal);
            // SessionID is an int at 84. The BrokerOrderID buffer from 50 ends there, and OrderRef
            // follows at 88.
            pRtnOrder_CS.SessionID = *(int*)((byte*)pRtnOrder + 84);
            IntPtr pOrderRefGlobal;
            pOrderRefGlobal = new IntPtr((byte*)pRtnOrder + 88);
            pRtnOrder_CS.OrderRef = Marshal.PtrToStringAnsi(pOrderRefGlobal);
            IntPtr pExchangeIDGlobal;
            pExchangeIDGlobal = new IntPtr((byte*)pRtnOrder + 120);
            // ExchangeID has 4 bytes (120 to 124), and InstrumentID runs from 124 up to the code
            // bytes at 156.
            pRtnOrder_CS.ExchangeID = Marshal.PtrToStringAnsi(pExchangeIDGlobal);
            IntPtr pInstrumentIDGlobal;
            pInstrumentIDGlobal = new IntPtr((byte*)pRtnOrder + 124);
            pRtnOrder_CS.InstrumentID = Marshal.PtrToStringAnsi(pInstrumentIDGlobal);
            // Direction, OffsetFlag and HedgeType are the consecutive bytes 156, 157 and 158. One
            // padding byte follows, which puts OrderPrice at 160.
            pRtnOrder_CS.Direction = (char)*(sbyte*)((byte*)pRtnOrder + 156);
            pRtnOrder_CS.OffsetFlag = (char)*(sbyte*)((byte*)pRtnOrder + 157);
            pRtnOrder_CS.HedgeType = (char)*(sbyte*)((byte*)pRtnOrder + 158);
            pRtnOrder_CS.OrderPrice = *(double*)((byte*)pRtnOrder + 160);
            pRtnOrder_CS.OrderVolume = *(double*)((byte*)pRtnOrder + 168);
            // OrderStatus is the byte at 176. Three padding bytes follow, and TradeVolume starts
            // at 180, a 4-byte and not 8-byte boundary.
            pRtnOrder_CS.OrderStatus = (char)*(sbyte*)((byte*)pRtnOrder + 176);
            pRtnOrder_CS.TradeVolume = *(double*)((byte*)pRtnOrder + 180);
            pRtnOrder_CS.CancelVolume = *(double*)((byte*)pRtnOrder + 188);
            pRtnOrder_CS.TradePrice = *(double*)((byte*)pRtnOrder + 196);
            // Four ints follow in order (TradingDay 204, InsertDate 208, InsertTime 212,
            // ReportTime 216), ahead of the 8-byte OrderCommand at 220.
            pRtnOrder_CS.TradingDay = *(int*)((byte*)pRtnOrder + 204);
            pRtnOrder_CS.InsertDate = *(int*)((byte*)pRtnOrder + 208);
            pRtnOrder_CS.InsertTime = *(int*)((byte*)pRtnOrder + 212);
            pRtnOrder_CS.ReportTime = *(int*)((byte*)pRtnOrder + 216);
            IntPtr pOrderCommandGlobal;
            pOrderCommandGlobal = new IntPtr((byte*)pRtnOrder + 220);
            pRtnOrder_CS.OrderCommand = Marshal.PtrToStringAnsi(pOrderCommandGlobal);
            pRtnOrder_CS.MinVolume = *(double*)((byte*)pRtnOrder + 228);
            pRtnOrder_CS.SpringPrice = *(double*)((byte*)pRtnOrder + 236);
            // SwapOrderFlag (244) and ForceCloseReason (245) are adjacent bytes, and the order's
            // own error text starts right after them at 246.
            pRtnOrder_CS.SwapOrderFlag = (char)*(sbyte*)((byte*)pRtnOrder + 244);
            pRtnOrder_CS.ForceCloseReason = (char)*(sbyte*)((byte*)pRtnOrder + 245);
            IntPtr pErrorMsgGlobal;
            pErrorMsgGlobal = new IntPtr((byte*)pRtnOrder + 246);
            // This ErrorMsg belongs to the order itself and has nothing to do with the response
            // error block. Its buffer runs 256 bytes, from 246 to 502.
            pRtnOrder_CS.ErrorMsg = Marshal.PtrToStringAnsi(pErrorMsgGlobal);
            IntPtr pUnderlyingInstrIDGlobal;
            pUnderlyingInstrIDGlobal = new IntPtr((byte*)pRtnOrder + 502);
            pRtnOrder_CS.UnderlyingInstrID = Marshal.PtrToStringAnsi(pUnderlyingInstrIDGlobal);
            // OrderSource is the byte at 534, right after the 32-byte UnderlyingInstrID (502 to
            // 534), and it is the last field copied.
            pRtnOrder_CS.OrderSource = (char)*(sbyte*)((byte*)pRtnOrder + 534);
        }

        //调用处理对象的句柄
        GetTradeSpi((TraderSpiHandle*)((byte*)pTraderApi + 4)).OnRtnOrder(pRtnOrder_CS);
    }
}
