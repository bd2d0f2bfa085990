/*
 * Bridges native market-data and trading callbacks to managed handler objects, and supplies small
 * C-runtime-style helpers for byte strings and memory. Each callback gets a pointer to a native
 * object, and the value four bytes into that object is a GCHandle. GetMdSpi or GetTradeSpi turns
 * that value back into the managed handler. The callback then copies fields out of the native
 * struct at fixed byte offsets into a new managed field object, or passes null when the native
 * pointer is null, and forwards it with the request ID and last-flag unchanged. The string helpers
 * convert between ANSI buffers and .NET strings, copying with truncation and ending the
 * destination with a zero byte.
 */
using System;
using System.Runtime;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using OBVITIX;

internal partial class Module1
{
	[FixedAddressValueType]
	internal static NR qu;

	[FixedAddressValueType]
	internal static int qw;

	[FixedAddressValueType]
	internal static NR qx;

	[FixedAddressValueType]
	internal static int rc;

	[FixedAddressValueType]
	internal static NR rd;

	[FixedAddressValueType]
	internal static bool rf;

	[FixedAddressValueType]
	internal static NR rg;

	/// <summary>
	/// [FixedAddressValueType] keeps each of these statics at one fixed address, so native code can
	/// hold a pointer to it for the life of the process.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	[FixedAddressValueType]
	internal unsafe static void* rt;

	[FixedAddressValueType]
	internal static int ru;

	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Windows pointer-encoding pair: a pointer passed through EncodePointer must go through
	/// DecodePointer in the same process before it can be used.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	public extern static unsafe void* DecodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public extern static unsafe void* EncodePointer(void* _Ptr);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal extern static void _invalid_parameter_noinfo_noreturn();

	[DllImport("OBVITIX.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe extern static void ast(sbyte* p0);

	[DllImport("OBVITIX.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void asu(sbyte* p0);

	/// <summary>
	/// Declared without DllImport; the Unmanaged flag marks its implementation as native code
	/// inside this image rather than an export of another DLL.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe extern static void* @new(uint p0);

	[DllImport("OBVITIX.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal extern static void asv();

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal extern static int __CxxQueryExceptionSize();

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe extern static int __CxxDetectRethrow(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe extern static int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void _CxxThrowException(void* p0, _s_ThrowInfo* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe extern static void delete(void* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe extern static void __ExceptionPtrCopy(void* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe extern static void __ExceptionPtrDestroy(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void asw(void* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void delete(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe extern static void __std_exception_destroy(_s_std_exception_data* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void __std_exception_copy(_s_std_exception_data* p0, _s_std_exception_data* p1);

	/// <summary>
	/// Used by CharTraitsMove; memmove copies correctly even when the source and destination ranges
	/// overlap.
	/// </summary>
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void* memmove(void* p0, void* p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe extern static void asw(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void* asx(uint p0);

	/// <summary>
	/// Returns a pointer to a native API object built from an ANSI string argument; the object
	/// lives in native memory, outside the garbage collector.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("OBVITIX.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static CThostFtdcMdApi* NewMdApi(sbyte* p0);

	[DllImport("OBVITIX.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static CThostFtdcTraderApi* NewTradeApi(sbyte* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe extern static void* _getFiberPtrId();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal extern static void _cexit();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal extern static void Sleep(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal extern static void abort();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal extern static void __security_init_cookie();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe extern static int __FrameUnwindFilter(_s_FuncInfo* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal extern static void terminate();

	/// <summary>
	/// The managed handler's GCHandle sits four bytes past the start of the native object, so a +
	/// 4, not a, is passed to GetMdSpi.
	/// </summary>
	internal unsafe static void MdSpiOnFrontConnected(_anon_struct* a)
	{
		GetMdSpi((_anon_struct*)((nint)a + 4)).OnFrontConnected();
	}

	internal unsafe static void MdSpiOnFrontDisconnected(_anon_struct* a, int nResult)
	{
		GetMdSpi((_anon_struct*)((nint)a + 4)).OnFrontDisconnected(nResult);
	}

	/// <summary>
	/// The response-info layout is a 32-bit error ID at offset 0 followed by a NUL-terminated ANSI
	/// message at offset 4. A null pRspInfo reaches the handler as a null CSHSRspInfoField, not an
	/// empty one.
	/// </summary>
	internal unsafe static void MdSpiOnRspDepthMarketDataSubscribe(_anon_struct* a, _anon_struct_2* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSRspInfoField cSHSRspInfoField = null;
		if (pRspInfo != null)
		{
			cSHSRspInfoField = new CSHSRspInfoField();
			cSHSRspInfoField.ErrorID = *(int*)pRspInfo;
			cSHSRspInfoField.ErrorMsg = PtrCharToString((sbyte*)((nint)pRspInfo + 4));
		}
		GetMdSpi((_anon_struct*)((nint)a + 4)).OnRspDepthMarketDataSubscribe(cSHSRspInfoField, nRequestID, bIsLast);
	}

	/// <summary>
	/// Decoding matches the subscribe response; only the handler method differs.
	/// </summary>
	internal unsafe static void MdSpiOnRspDepthMarketDataCancel(_anon_struct* a, _anon_struct_2* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSRspInfoField cSHSRspInfoField = null;
		if (pRspInfo != null)
		{
			cSHSRspInfoField = new CSHSRspInfoField();
			cSHSRspInfoField.ErrorID = *(int*)pRspInfo;
			cSHSRspInfoField.ErrorMsg = PtrCharToString((sbyte*)((nint)pRspInfo + 4));
		}
		GetMdSpi((_anon_struct*)((nint)a + 4)).OnRspDepthMarketDataCancel(cSHSRspInfoField, nRequestID, bIsLast);
	}

	/// <summary>
	/// Every field is read at a fixed offset, so these numbers must match the native struct layout
	/// byte for byte. Any shift silently reads neighbouring bytes and raises no error.
	/// </summary>
	internal unsafe static void MdSpiOnRtnDepthMarketData(_anon_struct* a, CShsQutoFtdcDepthMarketDataField* pDepthMarketData)
	{
		CSHSDepthMarketDataField cSHSDepthMarketDataField = null;
		if (pDepthMarketData != null)
		{
			cSHSDepthMarketDataField = new CSHSDepthMarketDataField();
			cSHSDepthMarketDataField.TradingDay = *(int*)pDepthMarketData;
			cSHSDepthMarketDataField.InstrumentID = PtrCharToString((sbyte*)((nint)pDepthMarketData + 4));
			cSHSDepthMarketDataField.ExchangeID = PtrCharToString((sbyte*)((nint)pDepthMarketData + 36));
			// The doubles start at 40 and step by 8, from LastPrice at 40 through CurrDelta at
			// 152.
			cSHSDepthMarketDataField.LastPrice = *(double*)((nint)pDepthMarketData + 40);
			cSHSDepthMarketDataField.PreSettlementPrice = *(double*)((nint)pDepthMarketData + 48);
			cSHSDepthMarketDataField.PreClosePrice = *(double*)((nint)pDepthMarketData + 56);
			cSHSDepthMarketDataField.OpenPrice = *(double*)((nint)pDepthMarketData + 64);
			cSHSDepthMarketDataField.HighestPrice = *(double*)((nint)pDepthMarketData + 72);
			cSHSDepthMarketDataField.LowestPrice = *(double*)((nint)pDepthMarketData + 80);
			cSHSDepthMarketDataField.TradeVolume = *(double*)((nint)pDepthMarketData + 88);
			cSHSDepthMarketDataField.TradeBalance = *(double*)((nint)pDepthMarketData + 96);
			cSHSDepthMarketDataField.OpenInterest = *(double*)((nint)pDepthMarketData + 104);
			cSHSDepthMarketDataField.ClosePrice = *(double*)((nint)pDepthMarketData + 112);
			cSHSDepthMarketDataField.SettlementPrice = *(double*)((nint)pDepthMarketData + 120);
			cSHSDepthMarketDataField.UpperLimitPrice = *(double*)((nint)pDepthMarketData + 128);
			cSHSDepthMarketDataField.LowerLimitPrice = *(double*)((nint)pDepthMarketData + 136);
			cSHSDepthMarketDataField.PreDelta = *(double*)((nint)pDepthMarketData + 144);
			cSHSDepthMarketDataField.CurrDelta = *(double*)((nint)pDepthMarketData + 152);
			// UpdateTime is a 4-byte int at 160, so the order book begins at 164 rather than 168.
			cSHSDepthMarketDataField.UpdateTime = *(int*)((nint)pDepthMarketData + 160);
			// Each book level is 32 bytes holding four doubles in the order bid price, bid volume,
			// ask price, ask volume. Level n starts at 164 + 32·(n−1). For example, level 3 has
			// its bid price at 228, bid volume at 236, ask price at 244 and ask volume at 252.
			cSHSDepthMarketDataField.BidPrice1 = *(double*)((nint)pDepthMarketData + 164);
			cSHSDepthMarketDataField.BidPrice2 = *(double*)((nint)pDepthMarketData + 196);
			cSHSDepthMarketDataField.BidPrice3 = *(double*)((nint)pDepthMarketData + 228);
			cSHSDepthMarketDataField.BidPrice4 = *(double*)((nint)pDepthMarketData + 260);
			cSHSDepthMarketDataField.BidPrice5 = *(double*)((nint)pDepthMarketData + 292);
			cSHSDepthMarketDataField.BidVolume1 = *(double*)((nint)pDepthMarketData + 172);
			cSHSDepthMarketDataField.BidVolume2 = *(double*)((nint)pDepthMarketData + 204);
			cSHSDepthMarketDataField.BidVolume3 = *(double*)((nint)pDepthMarketData + 236);
			cSHSDepthMarketDataField.BidVolume4 = *(double*)((nint)pDepthMarketData + 268);
			cSHSDepthMarketDataField.BidVolume5 = *(double*)((nint)pDepthMarketData + 300);
			cSHSDepthMarketDataField.AskPrice1 = *(double*)((nint)pDepthMarketData + 180);
			cSHSDepthMarketDataField.AskPrice2 = *(double*)((nint)pDepthMarketData + 212);
			cSHSDepthMarketDataField.AskPrice3 = *(double*)((nint)pDepthMarketData + 244);
			cSHSDepthMarketDataField.AskPrice4 = *(double*)((nint)pDepthMarketData + 276);
			cSHSDepthMarketDataField.AskPrice5 = *(double*)((nint)pDepthMarketData + 308);
			cSHSDepthMarketDataField.AskVolume1 = *(double*)((nint)pDepthMarketData + 188);
			cSHSDepthMarketDataField.AskVolume2 = *(double*)((nint)pDepthMarketData + 220);
			cSHSDepthMarketDataField.AskVolume3 = *(double*)((nint)pDepthMarketData + 252);
			cSHSDepthMarketDataField.AskVolume4 = *(double*)((nint)pDepthMarketData + 284);
			cSHSDepthMarketDataField.AskVolume5 = *(double*)((nint)pDepthMarketData + 316);
			// Five 32-byte levels end at 164 + 160 = 324, where AveragePrice starts, followed by
			// PreOpenInterest at 332.
			cSHSDepthMarketDataField.AveragePrice = *(double*)((nint)pDepthMarketData + 324);
			cSHSDepthMarketDataField.PreOpenInterest = *(double*)((nint)pDepthMarketData + 332);
			// A one-byte code at 340 is followed by a NUL-terminated string starting at 341.
			cSHSDepthMarketDataField.InstrumentTradeStatus = (char)(*(sbyte*)((nint)pDepthMarketData + 340));
			cSHSDepthMarketDataField.OpenRestriction = PtrCharToString((sbyte*)((nint)pDepthMarketData + 341));
		}
		// The handler is still called when pDepthMarketData is null, and then receives null.
		GetMdSpi((_anon_struct*)((nint)a + 4)).OnRtnDepthMarketData(cSHSDepthMarketDataField);
	}

	/// <summary>
	/// Reads the 32-bit value at a as the GCHandle's IntPtr and returns the handle's target. A zero
	/// value makes the conversion to GCHandle throw, and a target of another type makes the cast
	/// throw.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static CSHSMdSpi GetMdSpi(_anon_struct* a)
	{
		IntPtr handlePtr = new IntPtr(*(int*)(void*)a);
		GCHandle gCHandle = (GCHandle)handlePtr;
		return (CSHSMdSpi)gCHandle.Target;
	}

	/// <summary>
	/// Ignores all of its arguments and returns at once.
	/// </summary>
	internal unsafe static void sd(_anon_struct* a, CshsQutoFtdcDisseminationField* pRspUserSystemInfo, _anon_struct_2* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void si(_s_ThrowInfo* a)
	{
		__ExceptionPtrDestroy(a);
	}

	/// <summary>
	/// Copies _Rhs into a and returns a, so calls can chain like an assignment.
	/// </summary>
	[SpecialName]
	internal unsafe static _s_ThrowInfo* sj(_s_ThrowInfo* a, _s_ThrowInfo* _Rhs)
	{
		__ExceptionPtrCopy(a, _Rhs);
		return a;
	}

	/// <summary>
	/// Placement form: allocates nothing and returns _Where as given, ignoring _Size.
	/// </summary>
	internal unsafe static void* @new(uint _Size, void* _Where)
	{
		return _Where;
	}

	/// <summary>
	/// Matches the placement form above; nothing was allocated, so nothing is freed.
	/// </summary>
	internal unsafe static void delete(void* A_0, void* A_1)
	{
	}

	/// <summary>
	/// Compares exactly _Count bytes as unsigned values and does not stop at a zero byte. For
	/// example, bytes 0x41 and 0xC1 give -1 because 65 &lt; 193, whereas a signed compare would
	/// rank 0xC1 first. A _Count of 0 returns 0.
	/// </summary>
	internal unsafe static int CharTraitsCompare(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		while (_Count != 0)
		{
			byte left = (byte)(*_First1);
			byte right = (byte)(*_First2);
			if (left < right)
			{
				return -1;
			}
			if (left > right)
			{
				return 1;
			}
			_First1++;
			_First2++;
			_Count--;
		}
		return 0;
	}

	/// <summary>
	/// Counts the bytes before the first zero. For "abc", ptr ends three past _First and the result
	/// is 3. An empty string returns 0 without entering the loop.
	/// </summary>
	internal unsafe static uint CharTraitsLength(sbyte* _First)
	{
		sbyte* ptr;
		uint num;
		if (*(sbyte*)_First != 0)
		{
			ptr = _First;
			do
			{
				ptr++;
			}
			while (*(sbyte*)ptr != 0);
			num = (uint)(ptr - _First);
		}
		else
		{
			num = 0u;
		}
		return num;
	}

	/// <summary>
	/// A zero count returns _First1 without calling memmove. Otherwise memmove's return value, the
	/// destination pointer, is passed back.
	/// </summary>
	internal unsafe static sbyte* CharTraitsMove(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		sbyte* result;
		if (_Count == 0)
		{
			result = _First1;
			return result;
		}
		result = (sbyte*)((void*)memmove(_First1, _First2, _Count));
		return result;
	}

	internal unsafe static void CharTraitsAssign(sbyte* _Left, sbyte* _Right)
	{
		*(sbyte*)_Left = *(sbyte*)_Right;
	}

	internal unsafe static void sp(type_info* a, void* A_0)
	{
	}

	/// <summary>
	/// Sets the pointer-sized field at a to null, ignores A_0, and returns a.
	/// </summary>
	[SpecialName]
	internal unsafe static _Container_base* sq(_Container_base* a, _Container_base* A_0)
	{
		*(_Container_base**)a = null;
		return a;
	}

	/// <summary>
	/// Copies the first pointer-sized field of _Parent into a; with a null _Parent, a is left as it
	/// was.
	/// </summary>
	internal unsafe static void st(_Iterator_base* a, _Container_base* _Parent)
	{
		if (_Parent != null)
		{
			*(_Container_base**)a = *(_Container_base**)_Parent;
		}
	}

	/// <summary>
	/// Returns a unchanged; A_0 is never read.
	/// </summary>
	[SpecialName]
	internal unsafe static _Iterator_base* su(_Iterator_base* a, _Iterator_base* A_0)
	{
		return a;
	}

	internal unsafe static _List_node* uk(_List_node* a)
	{
		return a;
	}

	[SpecialName]
	internal unsafe static _List_node* uk(_List_node* a, _List_node* A_0)
	{
		return a;
	}

	/// <summary>
	/// A zero capacity, or one above int.MaxValue, produces a negative failure code and no copy. In
	/// that case a capacity above the limit still gets an empty string written at pszDest, while a
	/// zero capacity leaves every byte untouched. Valid sizes go to StringCopyWorkerA with a source
	/// limit of 2147483646 characters.
	/// </summary>
	internal unsafe static int StringCchCopyA(sbyte* pszDest, uint cchDest, sbyte* pszSrc)
	{
		int hr = 0;
		if (cchDest == 0 || cchDest > 2147483647u)
		{
			hr = -2147024809;
		}
		int result = hr;
		if (hr >= 0)
		{
			result = StringCopyWorkerA(pszDest, cchDest, null, pszSrc, 2147483646u);
			return result;
		}
		if (cchDest > 0)
		{
			*(sbyte*)pszDest = 0;
		}
		return result;
	}

	/// <summary>
	/// Returns the negative code when cchDest is zero or exceeds cchMax, and 0 otherwise; pszDest
	/// is not read.
	/// </summary>
	internal unsafe static int StringValidateDestA(sbyte* pszDest, uint cchDest, uint cchMax)
	{
		int result = 0;
		if (cchDest == 0 || cchDest > cchMax)
		{
			result = -2147024809;
		}
		return result;
	}

	/// <summary>
	/// Copies until the destination is full, cchToCopy runs out, or a source zero byte is reached.
	/// If the destination filled, the last copied byte is replaced by the terminator and a
	/// different negative code reports truncation. For example, cchDest 4 with source "hello"
	/// copies "hell", backs up one place, and leaves "hel" with length 3. A source exactly as long
	/// as the buffer, such as "abcd", is also cut to "abc", because no room is left for the
	/// terminator.
	/// </summary>
	internal unsafe static int StringCopyWorkerA(sbyte* pszDest, uint cchDest, uint* pcchNewDestLength, sbyte* pszSrc, uint cchToCopy)
	{
		int result = 0;
		uint cchNewDestLength = 0u;
		while (cchDest != 0 && cchToCopy != 0 && *pszSrc != 0)
		{
			*pszDest = *pszSrc;
			pszDest++;
			pszSrc++;
			cchDest--;
			cchToCopy--;
			cchNewDestLength++;
		}
		if (cchDest == 0)
		{
			pszDest--;
			cchNewDestLength--;
			result = -2147024774;
		}
		*(sbyte*)pszDest = 0;
		// The length is written only when the caller supplies a pointer; StringCchCopyA and
		// StringToPtr both pass null.
		if (pcchNewDestLength != null)
		{
			*(int*)pcchNewDestLength = (int)cchNewDestLength;
		}
		return result;
	}

	/// <summary>
	/// Marshals src into a temporary ANSI block on the unmanaged heap, copies at most size − 1
	/// characters plus a terminator into dest, then frees the block. A null src makes
	/// StringToHGlobalAnsi return IntPtr.Zero, so dest is left untouched.
	/// </summary>
	internal unsafe static void StringToPtr(sbyte* dest, int size, string src)
	{
		IntPtr intPtr = Marshal.StringToHGlobalAnsi(src);
		if (intPtr == IntPtr.Zero)
		{
			return;
		}
		sbyte* ptr = (sbyte*)(void*)intPtr;
		// A size of 0, or a negative size that turns into a large uint, skips the copy. Only the
		// negative case writes a terminator at dest.
		if (size == 0 || (uint)size > 2147483647u)
		{
			if ((uint)size > 0u)
			{
				*(sbyte*)dest = 0;
			}
		}
		else
		{
			StringCopyWorkerA(dest, (uint)size, null, ptr, 2147483646u);
		}
		Marshal.FreeHGlobal(intPtr);
	}

	/// <summary>
	/// Reads ANSI bytes up to the first zero into a new .NET string; a null pointer gives null.
	/// </summary>
	internal unsafe static string PtrCharToString(sbyte* src)
	{
		return Marshal.PtrToStringAnsi((IntPtr)(void*)src);
	}

	/// <summary>
	/// Trader callbacks follow the market-data pattern: the value four bytes into the native object
	/// goes to GetTradeSpi, and the call is made on the object it returns.
	/// </summary>
	internal unsafe static void TraderSpiOnFrontConnected(CThostFtdcTraderSpi* a)
	{
		GetTradeSpi((_anon_struct_236*)((nint)a + 4)).OnFrontConnected();
	}

	internal unsafe static void TraderSpiOnFrontDisconnected(CThostFtdcTraderSpi* a, int nResult)
	{
		GetTradeSpi((_anon_struct_236*)((nint)a + 4)).OnFrontDisconnected(nResult);
	}

	/// <summary>
	/// The authentication struct holds AccountID at 0, AppID at 18 and AuthCode at 50, each read as
	/// a NUL-terminated ANSI string. These offsets leave 18 bytes for AccountID and 32 for AppID.
	/// </summary>
	internal unsafe static void TraderSpiOnRspAuthenticate(CThostFtdcTraderSpi* a, _anon_struct_3* pRspAuthenticate, _anon_struct_2* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSRspInfoField cSHSRspInfoField = null;
		if (pRspInfo != null)
		{
			cSHSRspInfoField = new CSHSRspInfoField();
			cSHSRspInfoField.ErrorID = *(int*)pRspInfo;
			// Same decoding as PtrCharToString, written inline.
			IntPtr intPtr = (IntPtr)(void*)((nint)pRspInfo + 4);
			cSHSRspInfoField.ErrorMsg = Marshal.PtrToStringAnsi(intPtr);
		}
		CSHSRspAuthenticateField cSHSRspAuthenticateField = null;
		if (pRspAuthenticate != null)
		{
			cSHSRspAuthenticateField = new CSHSRspAuthenticateField();
			IntPtr intPtr2 = (IntPtr)(void*)pRspAuthenticate;
			cSHSRspAuthenticateField.AccountID = Marshal.PtrToStringAnsi(intPtr2);
			IntPtr intPtr3 = (IntPtr)(void*)((nint)pRspAuthenticate + 18);
			cSHSRspAuthenticateField.AppID = Marshal.PtrToStringAnsi(intPtr3);
			IntPtr intPtr4 = (IntPtr)(void*)((nint)pRspAuthenticate + 50);
			cSHSRspAuthenticateField.AuthCode = Marshal.PtrToStringAnsi(intPtr4);
		}
		GetTradeSpi((_anon_struct_236*)((nint)a + 4)).OnRspAuthenticate(cSHSRspAuthenticateField, cSHSRspInfoField, nRequestID, bIsLast);
	}

	/// <summary>
	/// The login struct mixes types: BranchID is an int at 0, AccountID a string at 4, UserName a
	/// string at 22, then TradingDay and PreTradingDay are ints at 56 and 60.
	/// </summary>
	internal unsafe static void TraderSpiOnRspUserLogin(CThostFtdcTraderSpi* a, _anon_struct_4* pRspUserLogin, _anon_struct_2* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSRspInfoField cSHSRspInfoField = null;
		if (pRspInfo != null)
		{
			cSHSRspInfoField = new CSHSRspInfoField();
			cSHSRspInfoField.ErrorID = *(int*)pRspInfo;
			IntPtr intPtr = (IntPtr)(void*)((nint)pRspInfo + 4);
			cSHSRspInfoField.ErrorMsg = Marshal.PtrToStringAnsi(intPtr);
		}
		CSHSRspUserLoginField cSHSRspUserLoginField = null;
		if (pRspUserLogin != null)
		{
			cSHSRspUserLoginField = new CSHSRspUserLoginField();
			cSHSRspUserLoginField.BranchID = *(int*)pRspUserLogin;
			IntPtr intPtr2 = (IntPtr)(void*)((nint)pRspUserLogin + 4);
			cSHSRspUserLoginField.AccountID = Marshal.PtrToStringAnsi(intPtr2);
			IntPtr intPtr3 = (IntPtr)(void*)((nint)pRspUserLogin + 22);
			cSHSRspUserLoginField.UserName = Marshal.PtrToStringAnsi(intPtr3);
			cSHSRspUserLoginField.TradingDay = *(int*)((nint)pRspUserLogin + 56);
			cSHSRspUserLoginField.PreTradingDay = *(int*)((nint)pRspUserLogin + 60);
			// BillConfirmFlag takes one byte at 64, yet the next int, SessionID, is read at 68
			// rather than 65.
			cSHSRspUserLoginField.BillConfirmFlag = (char)(*(sbyte*)((nint)pRspUserLogin + 64));
			cSHSRspUserLoginField.SessionID = *(int*)((nint)pRspUserLogin + 68);
			cSHSRspUserLoginField.UserApplicationType = (char)(*(sbyte*)((nint)pRspUserLogin + 72));
			IntPtr intPtr4 = (IntPtr)(void*)((nint)pRspUserLogin + 73);
			cSHSRspUserLoginField.UserApplicationInfo = Marshal.PtrToStringAnsi(intPtr4);
			IntPtr intPtr5 = (IntPtr)(void*)((nint)pRspUserLogin + 105);
			cSHSRspUserLoginField.RiskLevel = Marshal.PtrToStringAnsi(intPtr5);
			IntPtr intPtr6 = (IntPtr)(void*)((nint)pRspUserLogin + 109);
			cSHSRspUserLoginField.LastMacAddress = Marshal.PtrToStringAnsi(intPtr6);
			IntPtr intPtr7 = (IntPtr)(void*)((nint)pRspUserLogin + 141);
			cSHSRspUserLoginField.LastIPAddress = Marshal.PtrToStringAnsi(intPtr7);
			// The exchange time ints follow in 4-byte steps from 212 to 228. The bytes between the
			// LastIPAddress string at 141 and offset 212 are never read.
			cSHSRspUserLoginField.CZCETime = *(int*)((nint)pRspUserLogin + 212);
			cSHSRspUserLoginField.DCETime = *(int*)((nint)pRspUserLogin + 216);
			cSHSRspUserLoginField.SHFETime = *(int*)((nint)pRspUserLogin + 220);
			cSHSRspUserLoginField.CFFEXTime = *(int*)((nint)pRspUserLogin + 224);
			cSHSRspUserLoginField.INETime = *(int*)((nint)pRspUserLogin + 228);
		}
		GetTradeSpi((_anon_struct_236*)((nint)a + 4)).OnRspUserLogin(cSHSRspUserLoginField, cSHSRspInfoField, nRequestID, bIsLast);
	}

	/// <summary>
	/// Only the presence of pRspUserPasswordUpdate is passed on. A non-null pointer yields an empty
	/// CSHSRspUserPasswordUpdateField with no fields copied, and a null pointer yields null.
	/// </summary>
	internal unsafe static void TraderSpiOnRspUserPasswordUpdate(CThostFtdcTraderSpi* a, _anon_struct_6* pRspUserPasswordUpdate, _anon_struct_2* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSRspInfoField cSHSRspInfoField = null;
		if (pRspInfo != null)
		{
			cSHSRspInfoField = new CSHSRspInfoField();
			cSHSRspInfoField.ErrorID = *(int*)pRspInfo;
			IntPtr intPtr = (IntPtr)(void*)((nint)pRspInfo + 4);
			cSHSRspInfoField.ErrorMsg = Marshal.PtrToStringAnsi(intPtr);
		}
		CSHSRspUserPasswordUpdateField cSHSRspUserPasswordUpdateField = null;
		if (pRspUserPasswordUpdate != null)
		{
			cSHSRspUserPasswordUpdateField = new CSHSRspUserPasswordUpdateField();
		}
		GetTradeSpi((_anon_struct_236*)((nint)a + 4)).OnRspUserPasswordUpdate(cSHSRspUserPasswordUpdateField, cSHSRspInfoField, nRequestID, bIsLast);
	}
}
