/*
 * Bridges native command, trade and market-data structures to managed adapter objects. It also
 * carries the module's load and unload bookkeeping and a set of small C-runtime-style helpers.
 * Native records are read and written at fixed byte offsets and turned into managed field objects
 * (or back), then forwarded to a managed adapter or callback. That adapter is found through a
 * GCHandle whose 32-bit value sits at offset 4 of the native object. The root helpers (Init,
 * Assign, Of, Free) manage those handles and must be called in that order. Load support counts
 * domains in domainCount, records failure messages the same way, and undoes a counted load on
 * failure or domain unload. A reference-counted shared lock guards the encoded exit-function
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using CMDBridge;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these statics at one address for the life of the domain,
	/// so native code can hold pointers to them. The InitProgress fields are set back to NotStarted
	/// by the matching reset methods near the end of the class.
	/// </summary>
	[FixedAddressValueType]
	internal static InitProgress vtableInitProgress;

	/// <summary>
	/// onDomainUnload sets this to 1 with Interlocked.Exchange, so its unload work runs at most
	/// once until resetUnloadHandled clears it again.
	/// </summary>
	[FixedAddressValueType]
	internal static int unloadHandled;

	[FixedAddressValueType]
	internal static InitProgress nativeInitProgress;

	/// <summary>
	/// onDomainUnload does nothing while this is 0. resetUnloadRegistered sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int unloadRegistered;

	[FixedAddressValueType]
	internal static InitProgress processInitProgress;

	[FixedAddressValueType]
	internal static bool domainFlag;

	[FixedAddressValueType]
	internal static InitProgress domainInitProgress;

	/// <summary>
	/// End of the app-domain exit list, stored EncodePointer-encoded. It equals
	/// __onexitbegin_app_domain while the list is empty.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// getLock turns this raw value into a GCHandle. setLock sets it to null before handing the new
	/// lock object to storeLockObject.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* lockHandle;

	/// <summary>
	/// Counts addLockRef calls not yet matched by releaseLockRef. When it falls to 0 the lock
	/// object is cleared, and the next addLockRef creates a fresh one.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;

	/// <summary>
	/// Capacity of the app-domain exit list in entries, not bytes. _initatexit_app_domain starts it
	/// at 32 entries in a 128-byte block.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// EncodePointer and DecodePointer keep the exit-list bounds encoded while stored.
	/// _atexit_helper decodes both bounds, edits the list, then re-encodes both.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public unsafe static extern void* DecodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public unsafe static extern void* EncodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int GetComputerNameA(sbyte* p0, uint* p1);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint GetCurrentProcessId();

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void free(void* p0);

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int mkdir(sbyte* p0);

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void _CxxThrowException(void* p0, ThrowInfo* p1);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void GetLocalTime(_SYSTEMTIME* p0);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int ResetEvent(void* p0);

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxDetectRethrow(void* p0);

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int CloseHandle(void* p0);

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int SetEvent(void* p0);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __ExceptionPtrDestroy(void* p0);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int system(sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void delete(void* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void delete(void* p0);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* CreateEventW(_SECURITY_ATTRIBUTES* p0, int p1, int p2, char* p3);

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern long _mktime64(tm* p0);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint WaitForSingleObject(void* p0, uint p1);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void yj(sbyte* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void yk(sbyte* p0);

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void yl();

	[DllImport("msvcp140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __ExceptionPtrCopy(void* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* @new(uint p0);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int _localtime64_s(tm* p0, long* p1);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* strdup(sbyte* p0);

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* memmove(void* p0, void* p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ym(void* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ym(void* p0);

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __std_exception_destroy(__std_exception_data* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* yn(uint p0);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int atoi(sbyte* p0);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* lstrcpyA(sbyte* p0, sbyte* p1);

	// The command engine now comes from the managed stand-in (see NativeMethods).
	internal unsafe static StTradeCmdFrm* GetTradeCmdFrm() => NativeMethods.GetTradeCmdFrm();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* _getFiberPtrId();

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __FrameUnwindFilter(FrameInfo* p0);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	/// <summary>
	/// Forwards to _mktime64 unchanged. The return value, including any error value, comes straight
	/// from the C runtime.
	/// </summary>
	internal unsafe static long mktime64(tm* _Tm)
	{
		return _mktime64(_Tm);
	}

	internal unsafe static int localtime64_s(tm* _Tm, long* _Time)
	{
		return _localtime64_s(_Tm, _Time);
	}

	/// <summary>
	/// The 'l' variants and the plain ones both work on double, so fabsl and fabs, floorl and
	/// floor, and fmodl and fmod give identical results.
	/// </summary>
	internal static double fabsl(double _X)
	{
		return Math.Abs(_X);
	}

	internal static double floorl(double _X)
	{
		return Math.Floor(_X);
	}

	/// <summary>
	/// The % operator on doubles keeps the sign of the dividend, as C fmod does: fmodl(-7.5, 2)
	/// gives -1.5.
	/// </summary>
	internal static double fmodl(double _X, double _Y)
	{
		return _X % _Y;
	}

	/// <summary>
	/// An integer exponent goes through intPow's repeated squaring, not Math.Pow. round below
	/// relies on this overload with base 10.
	/// </summary>
	internal static double pow(double _Xx, int _Yx)
	{
		return intPow(_Xx, _Yx);
	}

	internal static double fabs(double _Xx)
	{
		return Math.Abs(_Xx);
	}

	internal static double floor(double _Xx)
	{
		return Math.Floor(_Xx);
	}

	internal static double fmod(double _Xx, double _Yx)
	{
		return _Xx % _Yx;
	}

	internal unsafe static void destroyExceptionPtr(exception_ptr* a)
	{
		__ExceptionPtrDestroy(a);
	}

	/// <summary>
	/// Copies _Rhs into a through __ExceptionPtrCopy and returns a, so the caller can use the
	/// result of the assignment.
	/// </summary>
	[SpecialName]
	internal unsafe static exception_ptr* assignExceptionPtr(exception_ptr* a, exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy(a, _Rhs);
		return a;
	}

	/// <summary>
	/// Placement form. It allocates nothing, ignores _Size and returns _Where, so the object is
	/// built in memory the caller already owns.
	/// </summary>
	internal unsafe static void* @new(uint _Size, void* _Where)
	{
		return _Where;
	}

	/// <summary>
	/// memmove is skipped for a zero count, and _First1 is returned either way, the same value
	/// memmove itself returns. memmove copes with overlapping ranges.
	/// </summary>
	internal unsafe static sbyte* moveChars(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		sbyte* result;
		if (_Count != 0)
		{
			result = (sbyte*)memmove(_First1, _First2, _Count);
		}
		else
		{
			result = _First1;
		}
		return result;
	}

	internal unsafe static void assignChar(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	/// <summary>
	/// Only the first 4 bytes of a are zeroed. A_ is never read.
	/// </summary>
	[SpecialName]
	internal unsafe static SLIST_HEADER* assignHeader(SLIST_HEADER* a, SLIST_HEADER* A_)
	{
		*(int*)a = 0;
		return a;
	}

	/// <summary>
	/// Copies the first 4 bytes of the parent header into the entry. A null _Parent leaves the
	/// entry as it was.
	/// </summary>
	internal unsafe static void adoptParent(SLIST_ENTRY* a, SLIST_HEADER* _Parent)
	{
		if (_Parent != null)
		{
			*(int*)a = *(int*)_Parent;
		}
	}

	/// <summary>
	/// Returns a untouched and copies nothing from A_. assignBlockB through assignBlockE below
	/// behave the same way.
	/// </summary>
	[SpecialName]
	internal unsafe static NativeBlockA* assignBlockA(NativeBlockA* a, NativeBlockA* A_)
	{
		return a;
	}

	[SpecialName]
	internal unsafe static NativeBlockB* assignBlockB(NativeBlockB* a, NativeBlockB* A_)
	{
		return a;
	}

	/// <summary>
	/// Returns null whenever nothing is copied. A null dest is left alone. A null src still gets
	/// dest terminated, so dest reads as an empty string. A size of 0 writes nothing at all.
	/// </summary>
	internal unsafe static sbyte* hs_strncpy(sbyte* dest, sbyte* src, uint size)
	{
		sbyte* result;
		if (dest == null)
		{
			result = null;
		}
		else if (src == null)
		{
			*dest = 0;
			result = null;
		}
		else if (0U == size)
		{
			result = null;
		}
		else
		{
			// Copying size - 1 bytes and then writing a terminator at index size - 1 always leaves
			// dest terminated, even when src is longer. With size 8, at most 7 characters are
			// kept.
			result = strncpy(dest, src, size - 1U);
			dest[size - 1U] = 0;
		}
		return result;
	}

	/// <summary>
	/// The slot holds a 32-bit pointer. A zero slot is left alone. Otherwise the pointer is passed
	/// to ym and the slot is zeroed, so a second call does nothing.
	/// </summary>
	internal unsafe static void retDataRelease(void** pRetData)
	{
		uint num = (uint)(*(int*)pRetData);
		if (num != 0U)
		{
			ym((void*)num);
			*(int*)pRetData = 0;
		}
	}

	/// <summary>
	/// Creates every directory along a path. It works on a strdup copy, because separators are
	/// overwritten in place.
	/// </summary>
	internal unsafe static void mkdirFullPath(sbyte* path)
	{
		sbyte* ptr = strdup(path);
		if (*ptr != 0)
		{
			sbyte* ptr2 = ptr;
			do
			{
				// At each backslash (92) or slash (47) the prefix ends there. For "a/b/c" the loop
				// calls mkdir on "a" and then "a/b".
				sbyte b = *ptr2;
				if (b == 92 || b == 47)
				{
					// The separator is saved and written back, so the copy is whole again before
					// the scan moves on to the next prefix.
					sbyte b2 = b;
					*ptr2 = 0;
					mkdir(ptr);
					*ptr2 = b2;
				}
				ptr2++;
			}
			while (*ptr2 != 0);
		}
		// The full path is created last. mkdir results are ignored, so an existing directory does
		// not stop the walk. The copy is then released with free.
		mkdir(ptr);
		free(ptr);
	}

	/// <summary>
	/// Maps a NUL byte to a space (32) and returns any other byte unchanged, so an unset character
	/// field prints as a blank.
	/// </summary>
	internal static sbyte IsCharNULL(sbyte val)
	{
		sbyte result;
		if (val == 0)
		{
			result = 32;
		}
		else
		{
			result = val;
		}
		return result;
	}

	/// <summary>
	/// Converts an HHMMSS integer to seconds since midnight without splitting out each part. For
	/// 93015: num is 9, giving (9*36 - 930)*100 = -60600, plus 93015 + 30*60 = 94815, for a total
	/// of 34215 = 9*3600 + 30*60 + 15.
	/// </summary>
	internal static long IntToSeconds(int nTime)
	{
		int num = nTime / 10000;
		return ((long)num * 36L - (long)(nTime / 100)) * 100L + (long)(nTime + (nTime - num * 10000) / 100 * 60);
	}

	/// <summary>
	/// Scales by 10^p, adds 0.5 and truncates through an int cast. For round(1.234, 2): 123.4 + 0.5
	/// = 123.9, truncated to 123, giving 1.23. The scaled value must fit in an int.
	/// </summary>
	internal static double round(double v, int p)
	{
		v = (int)(pow(10.0, p) * v + 0.5);
		return v / pow(10.0, p);
	}

	/// <summary>
	/// Returns 1 when d_str is non-null and non-empty. It returns 0 for a null pointer or an empty
	/// string.
	/// </summary>
	internal unsafe static int isnull(sbyte* d_str)
	{
		int result;
		if (d_str != null && *d_str != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Returns -1 if either string is null or empty. It returns 1 if both are present but differ in
	/// length. Otherwise it returns the signed difference of the first pair of characters that
	/// differ, or 0 when the strings match.
	/// </summary>
	internal unsafe static int hs_strcmp(sbyte* d_str, sbyte* s_str)
	{
		if (d_str != null && *d_str != 0 && s_str != null && *s_str != 0)
		{
			uint num = 0U;
			while (d_str[num] != 0)
			{
				num += 1U;
			}
			uint num2 = 0U;
			while (s_str[num2] != 0)
			{
				num2 += 1U;
			}
			if (num == num2)
			{
				sbyte b = (sbyte)(*d_str - *s_str);
				if (b == 0)
				{
					// num3 is the distance between the two buffers, so d_str[num3] reads s_str's
					// character at the same index. For "abc" against "abd" the loop stops at 'c' -
					// 'd' = -1.
					long num3 = s_str - d_str;
					while (*d_str != 0)
					{
						d_str++;
						b = (sbyte)(*d_str - d_str[num3]);
						if (b != 0)
						{
							break;
						}
					}
				}
				return b;
			}
			return 1;
		}
		return -1;
	}

	/// <summary>
	/// Rounds half away from zero to n decimals. It works on the magnitude and restores the sign at
	/// the end. A negative n returns f unchanged.
	/// </summary>
	internal static double hs_round(double f, int n)
	{
		if (n < 0)
		{
			return f;
		}
		int num = 1;
		if (f < 0.0)
		{
			num = -1;
		}
		f = Math.Abs(f);
		double num2 = Math.Pow(10.0, n);
		// The nudge is 1/(10^n * 100), capped at 1e-8. It lifts a value stored just below a half,
		// such as 2.345 held as 2.34499..., over the rounding point.
		double num3 = 1.0 / (num2 * 100.0);
		if (num3 > 1E-08)
		{
			num3 = 1E-08;
		}
		f = num3 + f;
		double num4 = num2 * f;
		double num5 = num4;
		double num6 = num4 % 1.0;
		// Trace for f = 2.345 and n = 2: num4 = 234.500001, the fraction minus 0.5 is about
		// 0.000001, which is not negative, so num5 becomes 235.500001. The floor is 235, and
		// 235/100 gives 2.35.
		double num7 = num6 - 0.5;
		if (num7 >= 0.0)
		{
			num5 += 1.0;
		}
		else if (num7 + 1.0 < 0.0)
		{
			num5 -= 1.0;
		}
		if (f < 0.0)
		{
			num5 += 1.0;
		}
		// num holds +1 or -1, so -2.345 comes out as -2.35.
		return Math.Floor(num5) / num2 * (double)num;
	}

	/// <summary>
	/// CDate keeps its fields as consecutive ints: year at offset 0, month at 4, day at 8. The time
	/// fields at 12, 16, 20 and 24 are read by the getters below but not set here.
	/// </summary>
	internal unsafe static CDate* CDateInit(CDate* a, int year, int month, int day)
	{
		*(int*)a = year;
		*(int*)((IntPtr)a + 4) = month;
		*(int*)((IntPtr)a + 8) = day;
		return a;
	}

	/// <summary>
	/// Splits a YYYYMMDD-style integer. Tracing 123456 gives year 12, num 1234, month 34 and day
	/// 123456 - 123400 = 56.
	/// </summary>
	internal unsafe static CDate* CDateInit(CDate* a, int date)
	{
		*(int*)a = date / 10000;
		int num = date / 100;
		*(int*)((IntPtr)a + 4) = num % 100;
		*(int*)((IntPtr)a + 8) = date - num * 100;
		return a;
	}

	/// <summary>
	/// Inverse of the packed-int CDateInit: (year*100 + month)*100 + day.
	/// </summary>
	internal unsafe static int CDateGetDate(CDate* a)
	{
		return (*(int*)a * 100 + *(int*)((IntPtr)a + 4)) * 100 + *(int*)((IntPtr)a + 8);
	}

	/// <summary>
	/// Packs the ints at offsets 12, 16 and 20 into one HHMMSS-style value, for example 9, 30 and
	/// 15 give 93015.
	/// </summary>
	internal unsafe static int CDateGetTime(CDate* a)
	{
		return (*(int*)((IntPtr)a + 12) * 100 + *(int*)((IntPtr)a + 16)) * 100 + *(int*)((IntPtr)a + 20);
	}

	/// <summary>
	/// Converts the time fields to milliseconds, adding the int at offset 24. With 1, 2, 3 and 4
	/// the result is ((60 + 2)*60 + 3)*1000 + 4 = 3723004.
	/// </summary>
	internal unsafe static int CDateGetTimeMillis(CDate* a)
	{
		return ((*(int*)((IntPtr)a + 12) * 60 + *(int*)((IntPtr)a + 16)) * 60 + *(int*)((IntPtr)a + 20)) * 1000 + *(int*)((IntPtr)a + 24);
	}

	internal unsafe static int CDateGetSeconds(CDate* a)
	{
		return (*(int*)((IntPtr)a + 12) * 60 + *(int*)((IntPtr)a + 16)) * 60 + *(int*)((IntPtr)a + 20);
	}

	internal static int getProcessId()
	{
		return (int)GetCurrentProcessId();
	}

	/// <summary>
	/// The event handle lives at offset 0. It is created auto-reset (second argument 0), initially
	/// unsignaled and unnamed. The result of CreateEventW is stored without a check.
	/// </summary>
	internal unsafe static CEvent* CEventInit(CEvent* a)
	{
		*(void**)a = CreateEventW(null, 0, 0, null);
		return a;
	}

	internal unsafe static void CEventSet(CEvent* a)
	{
		SetEvent(*(void**)a);
	}

	/// <summary>
	/// WaitForSingleObject returns 0 when signaled and 258 on timeout. Any other code maps to
	/// WAIT_FAILED. A timeout of -1 becomes 0xFFFFFFFF after the cast, which waits without limit.
	/// </summary>
	internal unsafe static CEvent.EWAIT CEventWait(CEvent* a, int timeout)
	{
		uint num = WaitForSingleObject(*(void**)a, (uint)timeout);
		CEvent.EWAIT result;
		if (num == 0U)
		{
			result = CEvent.EWAIT.WAIT_SIGNALED;
		}
		else
		{
			CEvent.EWAIT ewait;
			if (num == 258U)
			{
				ewait = CEvent.EWAIT.WAIT_TIMEOUT;
			}
			else
			{
				ewait = CEvent.EWAIT.WAIT_FAILED;
			}
			result = ewait;
		}
		return result;
	}

	internal unsafe static void CEventReset(CEvent* a)
	{
		ResetEvent(*(void**)a);
	}

	internal unsafe static void CEventClose(CEvent* a)
	{
		CloseHandle(*(void**)a);
	}

	/// <summary>
	/// When the byte at offset 12 is 1, the method first waits without limit (uint.MaxValue) for
	/// the thread handle. The handle is closed in either case.
	/// </summary>
	internal unsafe static void CThreadClose(CThread* a)
	{
		if (*(byte*)((IntPtr)a + 12) == 1)
		{
			WaitForSingleObject(*(void**)a, uint.MaxValue);
		}
		CloseHandle(*(void**)a);
	}

	/// <summary>
	/// Calls stringReset with true and 0 on the string.
	/// </summary>
	internal unsafe static void stringDestroy(StdString* a)
	{
		stringReset(a, true, 0U);
	}

	/// <summary>
	/// Size and capacity at offsets 16 and 20 are zeroed before stringReset and stringAssign run.
	/// Passing uint.MaxValue as the count asks stringAssign for all of _Right from position 0.
	/// </summary>
	[SpecialName]
	internal unsafe static StdString* stringCopy(StdString* a, StdString* _Right)
	{
		*(int*)((IntPtr)a + 16) = 0;
		*(int*)((IntPtr)a + 20) = 0;
		stringReset(a, false, 0U);
		stringAssign(a, _Right, 0U, uint.MaxValue);
		return a;
	}

	internal unsafe static StringAllocator* getAllocator(StringAllocator* a, StringAllocator* b, SelectTag A_)
	{
		return b;
	}

	/// <summary>
	/// In these string layouts the size sits at offset 16 and the capacity at offset 20. The Alloc
	/// and Value accessors below reinterpret the same base address.
	/// </summary>
	internal unsafe static uint* stringSizePtr(StringPair* a)
	{
		return (uint*)((IntPtr)a + 16);
	}

	internal unsafe static StringAllocator* stringAllocOf(StringPair* a)
	{
		return (StringAllocator*)a;
	}

	internal unsafe static StringAllocator* stringAllocOf2(StringPair* a)
	{
		return (StringAllocator*)a;
	}

	internal unsafe static StringPair* stringPairInit(StringPair* a, allocator* _Al)
	{
		*(int*)((IntPtr)a + 16) = 0;
		*(int*)((IntPtr)a + 20) = 0;
		return a;
	}

	/// <summary>
	/// Reads the same offset-16 field that stringSizePtr points at.
	/// </summary>
	internal unsafe static uint stringSize(StdString* a)
	{
		return (uint)(*(int*)((IntPtr)a + 16));
	}

	internal unsafe static StringAllocator* stringAltAllocOf(StringPairAlt* a)
	{
		return (StringAllocator*)a;
	}

	internal unsafe static StringAllocator* stringAltAllocOf2(StringPairAlt* a)
	{
		return (StringAllocator*)a;
	}

	internal unsafe static allocator* allocatorCopy(allocator* a, allocator* _Al)
	{
		return a;
	}

	internal unsafe static void stringDeallocate(StringAllocator* a, sbyte* _Ptr, uint _Count)
	{
		deallocateBytes(_Ptr, _Count);
	}

	internal unsafe static StringAllocator* stringAllocInit(StringAllocator* a, allocator* _Right)
	{
		return a;
	}

	internal unsafe static uint* stringCapacityPtr(StringPair* a)
	{
		return (uint*)((IntPtr)a + 20);
	}

	internal unsafe static uint* stringSizePtr2(StringPair* a)
	{
		return (uint*)((IntPtr)a + 16);
	}

	internal unsafe static StringValue._Bxty* stringBuffer(StringPair* a)
	{
		return (StringValue._Bxty*)a;
	}

	internal unsafe static StringValue* stringValueOf(StringPair* a)
	{
		return (StringValue*)a;
	}

	internal unsafe static StringValue* stringValueOf2(StringPair* a)
	{
		return (StringValue*)a;
	}

	internal unsafe static StringValue* stringAltValueOf(StringPairAlt* a)
	{
		return (StringValue*)a;
	}

	internal unsafe static StringValue* stringAltValueOf2(StringPairAlt* a)
	{
		return (StringValue*)a;
	}

	/// <summary>
	/// 4294967294 is one below uint.MaxValue.
	/// </summary>
	internal unsafe static uint stringMaxSize(StdString* a)
	{
		return 4294967294U;
	}

	[SpecialName]
	internal unsafe static NativeBlockC* assignBlockC(NativeBlockC* a, NativeBlockC* A_)
	{
		return a;
	}

	internal unsafe static void allocatorDeallocate(allocator* a, sbyte* _Ptr, uint _Count)
	{
		deallocateBytes(_Ptr, _Count);
	}

	[SpecialName]
	internal unsafe static allocator* allocatorAssign(allocator* a, allocator* A_)
	{
		return a;
	}

	/// <summary>
	/// Returns uint.MaxValue and ignores both a and A_. allocatorMaxSizeOf and allocatorMaxSize
	/// below return the same value.
	/// </summary>
	internal unsafe static uint stringAllocMaxSize(StringAllocator* a, SelectTag A_)
	{
		return uint.MaxValue;
	}

	/// <summary>
	/// Always asks allocateBytes for the aligned path, so a block of 4096 bytes or more carries the
	/// header that deallocateBytes checks. Such a block must be released with the same count.
	/// </summary>
	internal unsafe static sbyte* stringAllocate(StringAllocator* a, uint _Count)
	{
		return allocateBytes(_Count, null, true);
	}

	internal unsafe static uint allocatorMaxSizeOf(allocator* _Al)
	{
		return uint.MaxValue;
	}

	internal unsafe static sbyte* allocatorAllocate(allocator* a, uint _Count)
	{
		return allocateBytes(_Count, null, true);
	}

	internal unsafe static uint allocatorMaxSize(allocator* a)
	{
		return uint.MaxValue;
	}

	/// <summary>
	/// Binary exponentiation: each set bit of the exponent multiplies in the current square. For
	/// 3^5 (binary 101) num2 goes 3, then 3*81 = 243. An exponent of 0 returns 1, and a negative
	/// exponent returns the reciprocal.
	/// </summary>
	internal static double intPow(double _Xx, int _Yx)
	{
		uint num;
		if (_Yx >= 0)
		{
			num = (uint)_Yx;
		}
		else
		{
			num = (uint)(-_Yx);
		}
		double num2 = 1.0;
		for (;;)
		{
			if ((num & 1U) != 0U)
			{
				num2 *= _Xx;
			}
			num >>= 1;
			if (num == 0U)
			{
				break;
			}
			_Xx *= _Xx;
		}
		double result;
		if (_Yx < 0)
		{
			result = 1.0 / num2;
		}
		else
		{
			result = num2;
		}
		return result;
	}

	internal static void noop()
	{
	}

	internal static double powIntBase(int _Left, double _Right)
	{
		return Math.Pow((double)_Left, _Right);
	}

	internal static double fmodInt(double _Left, int _Right)
	{
		return _Left % (double)_Right;
	}

	internal unsafe static allocator* forwardAllocator(allocator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Zeroes the size and capacity words at offsets 16 and 20. The tag and allocator arguments are
	/// not read.
	/// </summary>
	internal unsafe static StringPairAlt* stringAltInit(StringPairAlt* a, ArgsTag tag, allocator* _Val1)
	{
		*(int*)((IntPtr)a + 16) = 0;
		*(int*)((IntPtr)a + 20) = 0;
		return a;
	}

	/// <summary>
	/// Does nothing. A char pointer stored in a string slot needs no destruction, and
	/// allocatorDestroyPtr and allocatorDestroyPtr2 match this.
	/// </summary>
	internal unsafe static void stringDestroyPtr(StringAllocator* a, sbyte** _Ptr)
	{
	}

	internal unsafe static sbyte* forwardChars(sbyte* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Writes the 4-byte value from _Val into the slot _Ptr points at. A null _Ptr skips the write.
	/// allocatorConstructPtr and allocatorConstructPtr2 do the same.
	/// </summary>
	internal unsafe static void stringConstructPtr(StringAllocator* a, sbyte** _Ptr, sbyte** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// Undoes allocateBytes. A block of 4096 bytes or more is expected to be 32-byte aligned, with
	/// the address of the raw allocation stored in the 4 bytes before it.
	/// </summary>
	internal unsafe static void deallocateBytes(sbyte* _Ptr, uint _Count)
	{
		if (_Count > uint.MaxValue)
		{
			_invalid_parameter_noinfo_noreturn();
		}
		if (_Count >= 4096U)
		{
			if (((ulong)_Ptr & 31UL) != 0UL)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			// The stored raw address must lie below _Ptr. The gap between them must be between 4
			// and 35 bytes, the most that the 35-byte padding in allocateBytes can produce.
			uint num = (uint)(*(int*)((IntPtr)_Ptr - 4));
			if (num >= (uint)_Ptr)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			uint num2 = (uint)_Ptr - num;
			if (num2 < 4U)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			if (num2 > 35U)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			// The aligned pointer is swapped for the raw allocation, because the raw allocation is
			// what @new returned and what delete must receive.
			_Ptr = (sbyte*)num;
		}
		delete(_Ptr);
	}

	internal unsafe static sbyte* allocateBytes(uint _Count, sbyte* hint, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
	{
		if (_Count == 0U)
		{
			return null;
		}
		if (_Count <= uint.MaxValue)
		{
			sbyte* result;
			if (_Try_aligned_allocation && _Count >= 4096U)
			{
				// Adding 35 bytes leaves room for 32-byte alignment plus the 4-byte header. If the
				// sum wraps and is no larger than _Count, yl is called.
				uint num = _Count + 35U;
				if (num <= _Count)
				{
					yl();
				}
				uint num2 = (uint)@new(num);
				if (num2 == 0U)
				{
					_invalid_parameter_noinfo_noreturn();
				}
				// Rounds up to the next multiple of 32 and stores the raw address just below. Raw
				// 1000 gives 1035 & ~31 = 1024, with the header at 1020 and a gap of 24 bytes.
				void* value = (void*)(num2 + 35U & 4294967264U);
				*(int*)((IntPtr)value - 4) = (int)num2;
				result = (sbyte*)value;
			}
			else
			{
				result = (sbyte*)@new(_Count);
				if (result == null)
				{
					_invalid_parameter_noinfo_noreturn();
				}
			}
			return result;
		}
		yl();
		return null;
	}

	/// <summary>
	/// Zeroes only the size and capacity words. The buffer bytes at offsets 0 to 15 are left as
	/// they are.
	/// </summary>
	internal unsafe static StringValue* stringValueInit(StringValue* a)
	{
		*(int*)((IntPtr)a + 16) = 0;
		*(int*)((IntPtr)a + 20) = 0;
		return a;
	}

	[SpecialName]
	internal unsafe static NativeBlockD* assignBlockD(NativeBlockD* a, NativeBlockD* A_)
	{
		return a;
	}

	[SpecialName]
	internal unsafe static NativeBlockE* assignBlockE(NativeBlockE* a, NativeBlockE* A_)
	{
		return a;
	}

	internal unsafe static allocator* forwardAllocator2(allocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void allocatorDestroyPtr(allocator* _Al, sbyte** _Ptr)
	{
	}

	internal unsafe static sbyte* forwardCharsTag(sbyte* _Val, NoInitTag tag)
	{
		return _Val;
	}

	internal unsafe static sbyte** forwardCharPtr(sbyte** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void allocatorConstructPtr(allocator* _Al, sbyte** _Ptr, sbyte** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal unsafe static void allocatorDestroyPtr2(allocator* a, sbyte** _Ptr)
	{
	}

	internal unsafe static void allocatorConstructPtr2(allocator* a, sbyte** _Ptr, sbyte** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// Each Db method reads the GCHandle value at offset 4 of the native adapter, turns it into the
	/// managed CSDBAdapter and returns that adapter's result unchanged.
	/// </summary>
	internal unsafe static int dbGetLastCmdSequence(CsapiDBAdapter* a, int initDate)
	{
		return dbAdapterOf((DbAdapterRoot*)((IntPtr)a + 4)).GetLastCmdSequence(initDate);
	}

	internal unsafe static int dbGetLastCmdSerialID(CsapiDBAdapter* a)
	{
		return dbAdapterOf((DbAdapterRoot*)((IntPtr)a + 4)).GetLastCmdSerialID();
	}

	internal unsafe static int dbInitDate(CsapiDBAdapter* a, int initDate)
	{
		return dbAdapterOf((DbAdapterRoot*)((IntPtr)a + 4)).InitDate(initDate);
	}

	internal unsafe static int dbRestartDataReset(CsapiDBAdapter* a)
	{
		return dbAdapterOf((DbAdapterRoot*)((IntPtr)a + 4)).RestartDataReset();
	}

	/// <summary>
	/// Both native records are copied into fresh managed field objects before the call, so the
	/// adapter never touches native memory. dbTradeCmdUpdate follows the same path.
	/// </summary>
	internal unsafe static int dbTradeCmdInsert(CsapiDBAdapter* a, CmdDBField* pCmdDB, CmdField* pCmd)
	{
		CSSTCmdDBField cSSTCmdDBField = new CSSTCmdDBField();
		dbFillCmdDB(a, cSSTCmdDBField, pCmdDB);
		CSSTCmdField cSSTCmdField = new CSSTCmdField();
		dbFillCmd(a, cSSTCmdField, pCmd);
		return dbAdapterOf((DbAdapterRoot*)((IntPtr)a + 4)).TradeCmdInsert(cSSTCmdDBField, cSSTCmdField);
	}

	internal unsafe static int dbTradeCmdUpdate(CsapiDBAdapter* a, CmdDBField* pCmdDB, CmdField* pCmd)
	{
		CSSTCmdDBField cSSTCmdDBField = new CSSTCmdDBField();
		dbFillCmdDB(a, cSSTCmdDBField, pCmdDB);
		CSSTCmdField cSSTCmdField = new CSSTCmdField();
		dbFillCmd(a, cSSTCmdField, pCmd);
		return dbAdapterOf((DbAdapterRoot*)((IntPtr)a + 4)).TradeCmdUpdate(cSSTCmdDBField, cSSTCmdField);
	}

	/// <summary>
	/// *reqNum goes in as the requested count and comes back as the number of records written. A
	/// nonzero adapter result is returned as is, and then neither pRecords nor *reqNum is written.
	/// </summary>
	internal unsafe static int dbQryTradeCmd(CsapiDBAdapter* a, CmdDBField* pCmdDB, int* reqNum, CmdField* pRecords)
	{
		CSSTCmdDBField cSSTCmdDBField = new CSSTCmdDBField();
		dbFillCmdDB(a, cSSTCmdDBField, pCmdDB);
		List<CSSTCmdField> list = new List<CSSTCmdField>();
		int num = dbAdapterOf((DbAdapterRoot*)((IntPtr)a + 4)).QryTradeCmd(cSSTCmdDBField, *reqNum, list);
		int result;
		if (num != 0)
		{
			result = num;
		}
		else
		{
			int num2 = 0;
			List<CSSTCmdField>.Enumerator enumerator = list.GetEnumerator();
			if (enumerator.MoveNext())
			{
				CmdField* ptr = pRecords;
				do
				{
					CSSTCmdField cSSTCmdField = enumerator.Current;
					dbCopyCmdToNative(a, ptr, cSSTCmdField);
					num2++;
					// Native CmdField records are 976 bytes apart. pRecords must have room for
					// every record in the list the adapter fills.
					ptr = (CmdField*)((IntPtr)ptr + 976);
				}
				while (enumerator.MoveNext());
			}
			*reqNum = num2;
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Builds the order record field by field from fixed offsets and hands it with the command key
	/// to TradeCmdOrderInsert.
	/// </summary>
	internal unsafe static int dbTradeCmdOrderInsert(CsapiDBAdapter* a, CmdDBField* pCmdDB, CmdOrderField* pCmdOrder)
	{
		CSSTCmdDBField cSSTCmdDBField = new CSSTCmdDBField();
		dbFillCmdDB(a, cSSTCmdDBField, pCmdDB);
		CSSTCmdOrderField cSSTCmdOrderField = new CSSTCmdOrderField();
		cSSTCmdOrderField.CmdId = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdOrder + 96));
		cSSTCmdOrderField.ChildCmdId = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdOrder + 128));
		// The entrust number is stored as text and parsed with atoi, so a non-numeric field
		// becomes 0.
		cSSTCmdOrderField.EntrustNo = atoi((sbyte*)((IntPtr)pCmdOrder + 260));
		cSSTCmdOrderField.SessionNo = *(int*)((IntPtr)pCmdOrder + 292);
		cSSTCmdOrderField.EntrustReference = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdOrder + 296));
		cSSTCmdOrderField.ConfirmNo = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdOrder + 228));
		cSSTCmdOrderField.FundAccount = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdOrder + 210));
		cSSTCmdOrderField.ExchangeType = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdOrder + 360));
		cSSTCmdOrderField.Code = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdOrder + 364));
		cSSTCmdOrderField.EntrustBs = *(sbyte*)((IntPtr)pCmdOrder + 396);
		cSSTCmdOrderField.EntrustPrice = *(double*)((IntPtr)pCmdOrder + 400);
		cSSTCmdOrderField.EntrustAmount = *(int*)((IntPtr)pCmdOrder + 408);
		cSSTCmdOrderField.BusinessAmount = *(int*)((IntPtr)pCmdOrder + 416);
		cSSTCmdOrderField.WithdrawAmount = *(int*)((IntPtr)pCmdOrder + 420);
		cSSTCmdOrderField.FuturesDirection = *(sbyte*)((IntPtr)pCmdOrder + 397);
		cSSTCmdOrderField.EntrustStatus = *(sbyte*)((IntPtr)pCmdOrder + 412);
		cSSTCmdOrderField.InitDate = *(int*)((IntPtr)pCmdOrder + 432);
		cSSTCmdOrderField.EntrustTime = *(int*)((IntPtr)pCmdOrder + 440);
		return dbAdapterOf((DbAdapterRoot*)((IntPtr)a + 4)).TradeCmdOrderInsert(cSSTCmdDBField, cSSTCmdOrderField);
	}

	/// <summary>
	/// Reads the command key: user ID at 0, strategy ID at 32 and command ID at 64, the action byte
	/// at 96, the request count at 100 and the position string at 104.
	/// </summary>
	internal unsafe static void dbFillCmdDB(CsapiDBAdapter* a, CSSTCmdDBField csCmdDB, CmdDBField* pCmdDB)
	{
		csCmdDB.UserID = CCLRTools.PtrCharToString((sbyte*)pCmdDB);
		csCmdDB.StrategyID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdDB + 32));
		csCmdDB.CmdID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdDB + 64));
		csCmdDB.UpdateTradeCmdAction = *(sbyte*)((IntPtr)pCmdDB + 96);
		csCmdDB.ReqNum = *(int*)((IntPtr)pCmdDB + 100);
		csCmdDB.PositionStr = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdDB + 104));
	}

	/// <summary>
	/// Command fields are read from fixed offsets. Remarks comes from 286, and the int trio at 900,
	/// 904 and 908 fills OrderDate, OrderTime and TradingDay. PositionStr at 542 is not read here.
	/// </summary>
	internal unsafe static void dbFillCmd(CsapiDBAdapter* a, CSSTCmdField csCmd, CmdField* pCmd)
	{
		csCmd.UserID = CCLRTools.PtrCharToString((sbyte*)pCmd);
		csCmd.TradeAddress = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 96));
		csCmd.OperatorID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 128));
		csCmd.AccountID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 146));
		csCmd.CmdID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 64));
		csCmd.StrategyID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 32));
		csCmd.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 164));
		csCmd.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 168));
		csCmd.Direction = *(sbyte*)((IntPtr)pCmd + 200);
		csCmd.OrderVolume = *(int*)((IntPtr)pCmd + 216);
		csCmd.OrderPrice = *(double*)((IntPtr)pCmd + 208);
		csCmd.TraderId = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 228));
		csCmd.ProdAccount = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 252));
		csCmd.CombiNo = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 270));
		csCmd.CmdRunStatus = *(sbyte*)((IntPtr)pCmd + 642);
		csCmd.StrategyStatus = *(sbyte*)((IntPtr)pCmd + 643);
		csCmd.CmdMessage = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 644));
		csCmd.TradingDay = *(int*)((IntPtr)pCmd + 908);
		csCmd.OrderDate = *(int*)((IntPtr)pCmd + 900);
		csCmd.OrderTime = *(int*)((IntPtr)pCmd + 904);
		csCmd.TradeAmount = *(int*)((IntPtr)pCmd + 912);
		csCmd.CancelAmount = *(int*)((IntPtr)pCmd + 916);
		csCmd.TradePrice = *(double*)((IntPtr)pCmd + 920);
		csCmd.Remarks = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 286));
		csCmd.UpdateTime = *(int*)((IntPtr)pCmd + 932);
		csCmd.ExtraParamLen = *(int*)((IntPtr)pCmd + 220);
		// ExtraParam is held as a 32-bit value and widened back into a pointer. The pointer is
		// passed along as is, and ExtraParamLen only travels beside it.
		csCmd.ExtraParam = (void*)*(int*)((IntPtr)pCmd + 224);
	}

	/// <summary>
	/// Mirror of dbFillCmd for query results, writing each managed field back at the same offsets.
	/// PositionStr is written here at 542, an offset dbFillCmd does not read.
	/// </summary>
	internal unsafe static void dbCopyCmdToNative(CsapiDBAdapter* a, CmdField* cmdField, CSSTCmdField csCmdField)
	{
		CCLRTools.StringCopyToCpp((sbyte*)cmdField, csCmdField.UserID);
		CCLRTools.StringCopyToCpp((sbyte*)((IntPtr)cmdField + 96), csCmdField.TradeAddress);
		CCLRTools.StringCopyToCpp((sbyte*)((IntPtr)cmdField + 128), csCmdField.OperatorID);
		CCLRTools.StringCopyToCpp((sbyte*)((IntPtr)cmdField + 146), csCmdField.AccountID);
		CCLRTools.StringCopyToCpp((sbyte*)((IntPtr)cmdField + 64), csCmdField.CmdID);
		CCLRTools.StringCopyToCpp((sbyte*)((IntPtr)cmdField + 542), csCmdField.PositionStr);
		*(int*)((IntPtr)cmdField + 220) = csCmdField.ExtraParamLen;
		*(int*)((IntPtr)cmdField + 224) = (int)csCmdField.ExtraParam;
		CCLRTools.StringCopyToCpp((sbyte*)((IntPtr)cmdField + 32), csCmdField.StrategyID);
		CCLRTools.StringCopyToCpp((sbyte*)((IntPtr)cmdField + 228), csCmdField.TraderId);
		CCLRTools.StringCopyToCpp((sbyte*)((IntPtr)cmdField + 252), csCmdField.ProdAccount);
		CCLRTools.StringCopyToCpp((sbyte*)((IntPtr)cmdField + 164), csCmdField.ExchangeID);
		CCLRTools.StringCopyToCpp((sbyte*)((IntPtr)cmdField + 168), csCmdField.InstrumentID);
		*(sbyte*)((IntPtr)cmdField + 200) = csCmdField.Direction;
		*(int*)((IntPtr)cmdField + 216) = csCmdField.OrderVolume;
		*(double*)((IntPtr)cmdField + 208) = csCmdField.OrderPrice;
		CCLRTools.StringCopyToCpp((sbyte*)((IntPtr)cmdField + 270), csCmdField.CombiNo);
		*(sbyte*)((IntPtr)cmdField + 642) = csCmdField.CmdRunStatus;
		*(sbyte*)((IntPtr)cmdField + 643) = csCmdField.StrategyStatus;
		CCLRTools.StringCopyToCpp((sbyte*)((IntPtr)cmdField + 644), csCmdField.CmdMessage);
		*(int*)((IntPtr)cmdField + 908) = csCmdField.TradingDay;
		*(int*)((IntPtr)cmdField + 900) = csCmdField.OrderDate;
		*(int*)((IntPtr)cmdField + 904) = csCmdField.OrderTime;
		*(int*)((IntPtr)cmdField + 912) = csCmdField.TradeAmount;
		*(double*)((IntPtr)cmdField + 920) = csCmdField.TradePrice;
		*(int*)((IntPtr)cmdField + 916) = csCmdField.CancelAmount;
		CCLRTools.StringCopyToCpp((sbyte*)((IntPtr)cmdField + 286), csCmdField.Remarks);
		*(int*)((IntPtr)cmdField + 932) = csCmdField.UpdateTime;
	}

	/// <summary>
	/// Turns the 32-bit handle value at a back into a GCHandle and casts its target. The slot must
	/// have been set up by dbRootInit and filled by dbRootAssign.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static CSDBAdapter dbAdapterOf(DbAdapterRoot* a)
	{
		return (CSDBAdapter)GCHandle.FromIntPtr(new IntPtr(*(int*)a)).Target;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot. After this, the Of and Assign methods fail for this
	/// slot, because a zero handle value cannot be turned back into a GCHandle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void dbRootFree(DbAdapterRoot* a)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		gcHandle.Free();
		*(int*)a = 0;
	}

	/// <summary>
	/// Allocates a handle with a null target and stores its 32-bit value. dbRootAssign later sets
	/// the target without allocating again.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static DbAdapterRoot* dbRootInit(DbAdapterRoot* a)
	{
		*(int*)a = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
		return a;
	}

	/// <summary>
	/// Wraps the native callback pointer in a CCLRMdAdapterSpi and registers the wrapper with the
	/// managed market-data API held at offset 4.
	/// </summary>
	internal unsafe static void mdRegisterSpi(StMdAdapter* a, ThostFtdcMdSpi* pSpi)
	{
		CCLRMdAdapterSpi t = new CCLRMdAdapterSpi(pSpi);
		mdAdapterOf((MdAdapterRoot*)((IntPtr)a + 4)).RegisterSpi(t);
	}

	/// <summary>
	/// Reads nCount records 36 bytes apart, each with an exchange ID at 0 and an instrument ID at
	/// 4. A count of 0 or less still sends an empty list. The result is always 0.
	/// </summary>
	internal unsafe static int mdSubscribeMarketData(StMdAdapter* a, SStapiSubscribeMarketField* reqData, int nCount)
	{
		List<CSHSSubscribeMarketField> list = new List<CSHSSubscribeMarketField>();
		if (nCount > 0)
		{
			SStapiSubscribeMarketField* ptr = reqData;
			uint num = (uint)nCount;
			do
			{
				CSHSSubscribeMarketField item = new CSHSSubscribeMarketField
				{
					ExchangeID = CCLRTools.PtrCharToString((sbyte*)ptr),
					InstrumentID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)ptr + 4))
				};
				list.Add(item);
				ptr = (SStapiSubscribeMarketField*)((IntPtr)ptr + 36);
				num -= 1U;
			}
			while (num > 0U);
		}
		mdAdapterOf((MdAdapterRoot*)((IntPtr)a + 4)).SubscribeQuote(list);
		return 0;
	}

	/// <summary>
	/// Returns 0 without reading the request or contacting the adapter.
	/// </summary>
	internal unsafe static int mdUnsubscribeMarketData(StMdAdapter* a, SStapiSubscribeMarketField* reqData, int nCount)
	{
		return 0;
	}

	[SecuritySafeCritical]
	internal unsafe static CCLRMdAdapterApi mdAdapterOf(MdAdapterRoot* a)
	{
		return (CCLRMdAdapterApi)GCHandle.FromIntPtr(new IntPtr(*(int*)a)).Target;
	}

	/// <summary>
	/// Returns 0 without reading the arguments or calling the managed adapter.
	/// </summary>
	internal unsafe static int tradeUserLogin(StTradeAdapter* a, sbyte* szTradeAddress, sbyte* szOperator, sbyte* szPassword)
	{
		return 0;
	}

	/// <summary>
	/// The trade address is passed as MTSystemID alongside the operator. The session ID comes from
	/// GetUserConnectionSessionID unchanged.
	/// </summary>
	internal unsafe static int tradeGetSessionID(StTradeAdapter* a, sbyte* szTradeAddress, sbyte* szOperator)
	{
		return tradeAdapterOf((TradeAdapterRoot*)((IntPtr)a + 4)).GetUserConnectionSessionID(new CSHSUserInfoField { MTSystemID = CCLRTools.PtrCharToString(szTradeAddress), OperatorID = CCLRTools.PtrCharToString(szOperator) });
	}

	internal unsafe static void tradeRegisterSpi(StTradeAdapter* a, StTradeSpi* pSpi)
	{
		CCLRTradeAdapterSpi t = new CCLRTradeAdapterSpi(pSpi);
		tradeAdapterOf((TradeAdapterRoot*)((IntPtr)a + 4)).RegisterSpi(t);
	}

	/// <summary>
	/// The request carries an exchange ID at offset 0 and an instrument ID at offset 4, the same
	/// layout as the subscription records.
	/// </summary>
	internal unsafe static int tradeReqQryMarketData(StTradeAdapter* a, MarketDataReq* pReqQryDepthMarketData)
	{
		CSHSReqMarketSnapshotField cSHSReqMarketSnapshotField = new CSHSReqMarketSnapshotField();
		cSHSReqMarketSnapshotField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pReqQryDepthMarketData);
		cSHSReqMarketSnapshotField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pReqQryDepthMarketData + 4));
		return tradeAdapterOf((TradeAdapterRoot*)((IntPtr)a + 4)).ReqQryMarketData(cSHSReqMarketSnapshotField);
	}

	/// <summary>
	/// Converts a native command-insert request into an entrust request. Both nRequestID and the
	/// adapter's return value pass through unchanged.
	/// </summary>
	internal unsafe static int tradeReqCmdInsert(StTradeAdapter* a, CmdInsert* pCmdInsert, int nRequestID)
	{
		CSHSReqEntrustField cSHSReqEntrustField = new CSHSReqEntrustField();
		cSHSReqEntrustField.TradeAddress = CCLRTools.PtrCharToString((sbyte*)pCmdInsert);
		cSHSReqEntrustField.OperatorNo = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdInsert + 32));
		cSHSReqEntrustField.FundAccount = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdInsert + 50));
		cSHSReqEntrustField.ExchangeType = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdInsert + 68));
		cSHSReqEntrustField.EntrustCode = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdInsert + 72));
		cSHSReqEntrustField.EntrustBs = *(sbyte*)((IntPtr)pCmdInsert + 104);
		cSHSReqEntrustField.EntrustKp = *(sbyte*)((IntPtr)pCmdInsert + 105);
		cSHSReqEntrustField.EntrustAmount = *(int*)((IntPtr)pCmdInsert + 120);
		cSHSReqEntrustField.EntrustPrice = *(double*)((IntPtr)pCmdInsert + 112);
		cSHSReqEntrustField.Hedge = *(sbyte*)((IntPtr)pCmdInsert + 106);
		cSHSReqEntrustField.EntrustReference = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdInsert + 124));
		cSHSReqEntrustField.StpOrderRef = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdInsert + 156));
		cSHSReqEntrustField.TraderId = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdInsert + 209));
		cSHSReqEntrustField.ProdAccount = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdInsert + 233));
		cSHSReqEntrustField.CombiNo = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdInsert + 251));
		return tradeAdapterOf((TradeAdapterRoot*)((IntPtr)a + 4)).ReqOrderInsert(cSHSReqEntrustField, nRequestID);
	}

	internal unsafe static int tradeReqCmdAction(StTradeAdapter* a, CmdAction* pCmdAction, int nRequestID)
	{
		CSHSReqWithdrawField cSHSReqWithdrawField = new CSHSReqWithdrawField();
		cSHSReqWithdrawField.OperatorNo = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdAction + 32));
		cSHSReqWithdrawField.ProdAccount = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdAction + 316));
		cSHSReqWithdrawField.FundAccount = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdAction + 50));
		// As in dbTradeCmdOrderInsert, the entrust number is stored as text and parsed with atoi.
		cSHSReqWithdrawField.EntrustNo = atoi((sbyte*)((IntPtr)pCmdAction + 100));
		cSHSReqWithdrawField.ExchangeType = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdAction + 232));
		cSHSReqWithdrawField.EntrustCode = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdAction + 236));
		cSHSReqWithdrawField.ConfirmId = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdAction + 68));
		cSHSReqWithdrawField.SessionNo = *(int*)((IntPtr)pCmdAction + 132);
		cSHSReqWithdrawField.EntrustReference = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdAction + 136));
		cSHSReqWithdrawField.StpOrderRef = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdAction + 168));
		cSHSReqWithdrawField.WithdrawReference = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdAction + 200));
		cSHSReqWithdrawField.ActionFlag = *(sbyte*)((IntPtr)pCmdAction + 284);
		cSHSReqWithdrawField.EntrustAmount = *(int*)((IntPtr)pCmdAction + 280);
		cSHSReqWithdrawField.EntrustPrice = *(double*)((IntPtr)pCmdAction + 272);
		cSHSReqWithdrawField.InitDate = *(int*)((IntPtr)pCmdAction + 288);
		return tradeAdapterOf((TradeAdapterRoot*)((IntPtr)a + 4)).ReqOrderAction(cSHSReqWithdrawField, nRequestID);
	}

	[SecuritySafeCritical]
	internal unsafe static CCLRTradeAdapterApi tradeAdapterOf(TradeAdapterRoot* a)
	{
		return (CCLRTradeAdapterApi)GCHandle.FromIntPtr(new IntPtr(*(int*)a)).Target;
	}

	/// <summary>
	/// The base callbacks from here to spiOnRtnCmdOrder have empty bodies, so an event delivered to
	/// the base is dropped. The bridge methods below do the forwarding.
	/// </summary>
	internal unsafe static void spiOnRspCmdInsert(StTradeSpiBase* a, RspCmdInsert* pRspCmdInsert, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void spiOnRspCmdAction(StTradeSpiBase* a, RspCmdAction* pRspCmdAction, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void spiOnRspQryCmd(StTradeSpiBase* a, CmdField* pCmd, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void spiOnRtnCmd(StTradeSpiBase* a, CmdField* pCmd, RspInfoField* pRspInfo)
	{
	}

	internal unsafe static void spiOnRtnTradeCmdRisk(StTradeSpiBase* a, CmdField* pCmd, CmdRiskField* pCmdRisk)
	{
	}

	internal unsafe static void spiOnRspQryCmdStatus(StTradeSpiBase* a, CmdStatusField* pCmdStatus, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void spiOnRspQryCmdOrder(StTradeSpiBase* a, CmdOrderField* pCmdOrder, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void spiOnRtnCmdOrder(StTradeSpiBase* a, CmdOrderField* pCmdOrder)
	{
	}

	/// <summary>
	/// pRspInfo is dereferenced without a check and must be non-null. A null response record is
	/// still forwarded, as null data with the error info.
	/// </summary>
	internal unsafe static void bridgeOnRspCmdInsert(CTradeSpiBridge* a, RspCmdInsert* pRspCmdInsert, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSAnsInfoField cSHSAnsInfoField = new CSHSAnsInfoField();
		cSHSAnsInfoField.ErrorID = *(int*)pRspInfo;
		cSHSAnsInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspInfo + 4));
		if (pRspCmdInsert != null)
		{
			CSSTRspCmdInsertField cSSTRspCmdInsertField = new CSSTRspCmdInsertField();
			cSSTRspCmdInsertField.UserID = CCLRTools.PtrCharToString((sbyte*)pRspCmdInsert);
			cSSTRspCmdInsertField.TradeAddress = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdInsert + 96));
			cSSTRspCmdInsertField.OperatorID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdInsert + 128));
			cSSTRspCmdInsertField.AccountID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdInsert + 146));
			cSSTRspCmdInsertField.CmdID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdInsert + 64));
			cSSTRspCmdInsertField.StrategyID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdInsert + 32));
			cSSTRspCmdInsertField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdInsert + 164));
			cSSTRspCmdInsertField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdInsert + 168));
			cSSTRspCmdInsertField.Direction = *(sbyte*)((IntPtr)pRspCmdInsert + 200);
			cSSTRspCmdInsertField.OrderPrice = *(double*)((IntPtr)pRspCmdInsert + 208);
			cSSTRspCmdInsertField.OrderVolume = *(int*)((IntPtr)pRspCmdInsert + 216);
			cSSTRspCmdInsertField.ExtraParamLen = *(int*)((IntPtr)pRspCmdInsert + 220);
			cSSTRspCmdInsertField.ExtraParam = (void*)*(int*)((IntPtr)pRspCmdInsert + 224);
			cSSTRspCmdInsertField.TraderId = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdInsert + 228));
			cSSTRspCmdInsertField.ProdAccount = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdInsert + 252));
			cSSTRspCmdInsertField.CombiNo = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdInsert + 270));
			cSSTRspCmdInsertField.Remarks = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdInsert + 286));
			// The response layout differs from CmdField after offset 286: the status bytes sit at
			// 542 and 543, and the dates at 544, 548 and 552.
			cSSTRspCmdInsertField.CmdRunStatus = *(sbyte*)((IntPtr)pRspCmdInsert + 542);
			cSSTRspCmdInsertField.StrategyStatus = *(sbyte*)((IntPtr)pRspCmdInsert + 543);
			cSSTRspCmdInsertField.OrderDate = *(int*)((IntPtr)pRspCmdInsert + 544);
			cSSTRspCmdInsertField.OrderTime = *(int*)((IntPtr)pRspCmdInsert + 548);
			cSSTRspCmdInsertField.TradingDay = *(int*)((IntPtr)pRspCmdInsert + 552);
			cmdSpiOf((CmdSpiRoot*)((IntPtr)a + 4)).OnRspCmdInsert(cSSTRspCmdInsertField, cSHSAnsInfoField, nRequestID, bIsLast);
		}
		else
		{
			cmdSpiOf((CmdSpiRoot*)((IntPtr)a + 4)).OnRspCmdInsert(null, cSHSAnsInfoField, nRequestID, bIsLast);
		}
	}

	/// <summary>
	/// The action record keeps the CmdField offsets up to 168, then packs price at 200, volume at
	/// 208, extra-parameter length at 212 and pointer at 216, and the status bytes at 476 and 477.
	/// </summary>
	internal unsafe static void bridgeOnRspCmdAction(CTradeSpiBridge* a, RspCmdAction* pRspCmdAction, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSAnsInfoField cSHSAnsInfoField = new CSHSAnsInfoField();
		cSHSAnsInfoField.ErrorID = *(int*)pRspInfo;
		cSHSAnsInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspInfo + 4));
		if (pRspCmdAction != null)
		{
			CSSTRspCmdActionField cSSTRspCmdActionField = new CSSTRspCmdActionField();
			cSSTRspCmdActionField.UserID = CCLRTools.PtrCharToString((sbyte*)pRspCmdAction);
			cSSTRspCmdActionField.StrategyID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdAction + 32));
			cSSTRspCmdActionField.CmdID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdAction + 64));
			cSSTRspCmdActionField.TradeAddress = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdAction + 96));
			cSSTRspCmdActionField.OperatorID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdAction + 128));
			cSSTRspCmdActionField.AccountID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdAction + 146));
			cSSTRspCmdActionField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdAction + 164));
			cSSTRspCmdActionField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspCmdAction + 168));
			cSSTRspCmdActionField.OrderPrice = *(double*)((IntPtr)pRspCmdAction + 200);
			cSSTRspCmdActionField.OrderVolume = *(int*)((IntPtr)pRspCmdAction + 208);
			cSSTRspCmdActionField.ExtraParamLen = *(int*)((IntPtr)pRspCmdAction + 212);
			cSSTRspCmdActionField.ExtraParam = (void*)*(int*)((IntPtr)pRspCmdAction + 216);
			cSSTRspCmdActionField.CmdRunStatus = *(sbyte*)((IntPtr)pRspCmdAction + 476);
			cSSTRspCmdActionField.StrategyStatus = *(sbyte*)((IntPtr)pRspCmdAction + 477);
			cmdSpiOf((CmdSpiRoot*)((IntPtr)a + 4)).OnRspCmdAction(cSSTRspCmdActionField, cSHSAnsInfoField, nRequestID, bIsLast);
		}
		else
		{
			cmdSpiOf((CmdSpiRoot*)((IntPtr)a + 4)).OnRspCmdAction(null, cSHSAnsInfoField, nRequestID, bIsLast);
		}
	}

	/// <summary>
	/// Copies the same fields as dbFillCmd, and also reads PositionStr at 542, so a query result
	/// keeps its position string.
	/// </summary>
	internal unsafe static void bridgeOnRspQryCmd(CTradeSpiBridge* a, CmdField* pCmd, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSAnsInfoField cSHSAnsInfoField = new CSHSAnsInfoField();
		cSHSAnsInfoField.ErrorID = *(int*)pRspInfo;
		cSHSAnsInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspInfo + 4));
		if (pCmd != null)
		{
			CSSTCmdField cSSTCmdField = new CSSTCmdField();
			cSSTCmdField.UserID = CCLRTools.PtrCharToString((sbyte*)pCmd);
			cSSTCmdField.TradeAddress = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 96));
			cSSTCmdField.OperatorID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 128));
			cSSTCmdField.AccountID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 146));
			cSSTCmdField.CmdID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 64));
			cSSTCmdField.StrategyID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 32));
			cSSTCmdField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 164));
			cSSTCmdField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 168));
			cSSTCmdField.Direction = *(sbyte*)((IntPtr)pCmd + 200);
			cSSTCmdField.OrderPrice = *(double*)((IntPtr)pCmd + 208);
			cSSTCmdField.OrderVolume = *(int*)((IntPtr)pCmd + 216);
			cSSTCmdField.ExtraParamLen = *(int*)((IntPtr)pCmd + 220);
			cSSTCmdField.ExtraParam = (void*)*(int*)((IntPtr)pCmd + 224);
			cSSTCmdField.TraderId = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 228));
			cSSTCmdField.ProdAccount = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 252));
			cSSTCmdField.CombiNo = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 270));
			cSSTCmdField.PositionStr = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 542));
			cSSTCmdField.CmdRunStatus = *(sbyte*)((IntPtr)pCmd + 642);
			cSSTCmdField.StrategyStatus = *(sbyte*)((IntPtr)pCmd + 643);
			cSSTCmdField.CmdMessage = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 644));
			cSSTCmdField.OrderDate = *(int*)((IntPtr)pCmd + 900);
			cSSTCmdField.OrderTime = *(int*)((IntPtr)pCmd + 904);
			cSSTCmdField.TradingDay = *(int*)((IntPtr)pCmd + 908);
			cSSTCmdField.TradeAmount = *(int*)((IntPtr)pCmd + 912);
			cSSTCmdField.CancelAmount = *(int*)((IntPtr)pCmd + 916);
			cSSTCmdField.TradePrice = *(double*)((IntPtr)pCmd + 920);
			cSSTCmdField.Remarks = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 286));
			cSSTCmdField.UpdateTime = *(int*)((IntPtr)pCmd + 932);
			cmdSpiOf((CmdSpiRoot*)((IntPtr)a + 4)).OnRspQryCmd(cSSTCmdField, cSHSAnsInfoField, nRequestID, bIsLast);
		}
		else
		{
			cmdSpiOf((CmdSpiRoot*)((IntPtr)a + 4)).OnRspQryCmd(null, cSHSAnsInfoField, nRequestID, bIsLast);
		}
	}

	/// <summary>
	/// Unlike the query path, pCmd is read without a null check, so both pointers must be non-null.
	/// </summary>
	internal unsafe static void bridgeOnRtnCmd(CTradeSpiBridge* a, CmdField* pCmd, RspInfoField* pRspInfo)
	{
		CSHSAnsInfoField cSHSAnsInfoField = new CSHSAnsInfoField();
		cSHSAnsInfoField.ErrorID = *(int*)pRspInfo;
		cSHSAnsInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspInfo + 4));
		CSSTCmdField cSSTCmdField = new CSSTCmdField();
		cSSTCmdField.UserID = CCLRTools.PtrCharToString((sbyte*)pCmd);
		cSSTCmdField.TradeAddress = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 96));
		cSSTCmdField.OperatorID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 128));
		cSSTCmdField.AccountID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 146));
		cSSTCmdField.CmdID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 64));
		cSSTCmdField.StrategyID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 32));
		cSSTCmdField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 164));
		cSSTCmdField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 168));
		cSSTCmdField.Direction = *(sbyte*)((IntPtr)pCmd + 200);
		cSSTCmdField.OrderPrice = *(double*)((IntPtr)pCmd + 208);
		cSSTCmdField.OrderVolume = *(int*)((IntPtr)pCmd + 216);
		cSSTCmdField.ExtraParamLen = *(int*)((IntPtr)pCmd + 220);
		cSSTCmdField.ExtraParam = (void*)*(int*)((IntPtr)pCmd + 224);
		cSSTCmdField.TraderId = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 228));
		cSSTCmdField.ProdAccount = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 252));
		cSSTCmdField.CombiNo = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 270));
		cSSTCmdField.PositionStr = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 542));
		cSSTCmdField.CmdRunStatus = *(sbyte*)((IntPtr)pCmd + 642);
		cSSTCmdField.StrategyStatus = *(sbyte*)((IntPtr)pCmd + 643);
		cSSTCmdField.CmdMessage = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 644));
		cSSTCmdField.OrderDate = *(int*)((IntPtr)pCmd + 900);
		cSSTCmdField.OrderTime = *(int*)((IntPtr)pCmd + 904);
		cSSTCmdField.TradingDay = *(int*)((IntPtr)pCmd + 908);
		cSSTCmdField.TradeAmount = *(int*)((IntPtr)pCmd + 912);
		cSSTCmdField.CancelAmount = *(int*)((IntPtr)pCmd + 916);
		cSSTCmdField.TradePrice = *(double*)((IntPtr)pCmd + 920);
		cSSTCmdField.Remarks = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 286));
		cSSTCmdField.UpdateTime = *(int*)((IntPtr)pCmd + 932);
		cmdSpiOf((CmdSpiRoot*)((IntPtr)a + 4)).OnRtnCmd(cSSTCmdField, cSHSAnsInfoField);
	}

	/// <summary>
	/// The risk record holds a type byte at 0, an int ID at 4 and text at 8. Remarks and UpdateTime
	/// are not copied into the command passed with it.
	/// </summary>
	internal unsafe static void bridgeOnRtnTradeCmdRisk(CTradeSpiBridge* a, CmdField* pCmd, CmdRiskField* pCmdRisk)
	{
		CSHSCmdRiskField cSHSCmdRiskField = new CSHSCmdRiskField();
		cSHSCmdRiskField.RiskType = *(sbyte*)pCmdRisk;
		cSHSCmdRiskField.RiskID = *(int*)((IntPtr)pCmdRisk + 4);
		cSHSCmdRiskField.RiskContent = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmdRisk + 8));
		CSSTCmdField cSSTCmdField = new CSSTCmdField();
		cSSTCmdField.UserID = CCLRTools.PtrCharToString((sbyte*)pCmd);
		cSSTCmdField.TradeAddress = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 96));
		cSSTCmdField.OperatorID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 128));
		cSSTCmdField.AccountID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 146));
		cSSTCmdField.CmdID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 64));
		cSSTCmdField.StrategyID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 32));
		cSSTCmdField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 164));
		cSSTCmdField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 168));
		cSSTCmdField.Direction = *(sbyte*)((IntPtr)pCmd + 200);
		cSSTCmdField.OrderPrice = *(double*)((IntPtr)pCmd + 208);
		cSSTCmdField.OrderVolume = *(int*)((IntPtr)pCmd + 216);
		cSSTCmdField.ExtraParamLen = *(int*)((IntPtr)pCmd + 220);
		cSSTCmdField.ExtraParam = (void*)*(int*)((IntPtr)pCmd + 224);
		cSSTCmdField.TraderId = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 228));
		cSSTCmdField.ProdAccount = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 252));
		cSSTCmdField.CombiNo = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 270));
		cSSTCmdField.PositionStr = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 542));
		cSSTCmdField.CmdRunStatus = *(sbyte*)((IntPtr)pCmd + 642);
		cSSTCmdField.StrategyStatus = *(sbyte*)((IntPtr)pCmd + 643);
		cSSTCmdField.CmdMessage = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pCmd + 644));
		cSSTCmdField.OrderDate = *(int*)((IntPtr)pCmd + 900);
		cSSTCmdField.OrderTime = *(int*)((IntPtr)pCmd + 904);
		cSSTCmdField.TradingDay = *(int*)((IntPtr)pCmd + 908);
		cSSTCmdField.TradeAmount = *(int*)((IntPtr)pCmd + 912);
		cSSTCmdField.CancelAmount = *(int*)((IntPtr)pCmd + 916);
		cSSTCmdField.TradePrice = *(double*)((IntPtr)pCmd + 920);
		cmdSpiOf((CmdSpiRoot*)((IntPtr)a + 4)).OnRtnTradeCmdRisk(cSSTCmdField, cSHSCmdRiskField);
	}

	/// <summary>
	/// Empty body, so status query responses are not forwarded to the managed callback.
	/// </summary>
	internal unsafe static void bridgeOnRspQryCmdStatus(CTradeSpiBridge* a, CmdStatusField* pCmdStatus, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// Order records are converted by CCLRTools.STOrderFieldToCSHSEntrust. A null record is
	/// forwarded as null with the error info.
	/// </summary>
	internal unsafe static void bridgeOnRspQryCmdOrder(CTradeSpiBridge* a, CmdOrderField* pCmdOrder, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSAnsInfoField cSHSAnsInfoField = new CSHSAnsInfoField();
		cSHSAnsInfoField.ErrorID = *(int*)pRspInfo;
		cSHSAnsInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((IntPtr)pRspInfo + 4));
		if (pCmdOrder != null)
		{
			cmdSpiOf((CmdSpiRoot*)((IntPtr)a + 4)).OnRspQryCmdOrder(CCLRTools.STOrderFieldToCSHSEntrust(pCmdOrder), cSHSAnsInfoField, nRequestID, bIsLast);
		}
		else
		{
			cmdSpiOf((CmdSpiRoot*)((IntPtr)a + 4)).OnRspQryCmdOrder(null, cSHSAnsInfoField, nRequestID, bIsLast);
		}
	}

	/// <summary>
	/// pCmdOrder is converted without a null check.
	/// </summary>
	internal unsafe static void bridgeOnRtnCmdOrder(CTradeSpiBridge* a, CmdOrderField* pCmdOrder)
	{
		cmdSpiOf((CmdSpiRoot*)((IntPtr)a + 4)).OnRtnCmdOrder(CCLRTools.STOrderFieldToCSHSEntrust(pCmdOrder));
	}

	/// <summary>
	/// Returns the managed callback object that the bridge methods forward to. The slot at offset 4
	/// of the bridge must be initialized and assigned first.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static CSCMDSpi cmdSpiOf(CmdSpiRoot* a)
	{
		return (CSCMDSpi)GCHandle.FromIntPtr(new IntPtr(*(int*)a)).Target;
	}

	/// <summary>
	/// Frees the callback handle and zeroes the slot. Nothing can be forwarded through this bridge
	/// afterwards.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void cmdSpiRootFree(CmdSpiRoot* a)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		gcHandle.Free();
		*(int*)a = 0;
	}

	/// <summary>
	/// Reserves a handle with a null target. cmdSpiRootAssign sets the callback later.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static CmdSpiRoot* cmdSpiRootInit(CmdSpiRoot* a)
	{
		*(int*)a = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
		return a;
	}

	/// <summary>
	/// Returns unmanaged memory holding an ANSI copy of src. Each result must be released with
	/// freeAnsi.
	/// </summary>
	internal unsafe static IntPtr stringToAnsi(string src)
	{
		return Marshal.StringToHGlobalAnsi(src);
	}

	internal unsafe static void freeAnsi(IntPtr src)
	{
		Marshal.FreeHGlobal(src);
	}

	/// <summary>
	/// Runs tradeAdapterDestroy and frees the 8-byte object only when bit 0 of flags is set, so
	/// flags 0 tears down in place and flags 1 also releases memory. mdAdapterDelete follows the
	/// same rule.
	/// </summary>
	internal unsafe static void* tradeAdapterDelete(StTradeAdapter* a, uint flags)
	{
		tradeAdapterDestroy(a);
		if ((flags & 1U) != 0U)
		{
			delete(a, 8U);
		}
		return (void*)a;
	}

	internal unsafe static void* mdAdapterDelete(StMdAdapter* a, uint flags)
	{
		mdAdapterDestroy(a);
		if ((flags & 1U) != 0U)
		{
			delete(a, 8U);
		}
		return (void*)a;
	}

	[SecuritySafeCritical]
	internal unsafe static CCLRMdAdapterApi mdAdapterOf2(MdAdapterRoot* a)
	{
		return (CCLRMdAdapterApi)GCHandle.FromIntPtr(new IntPtr(*(int*)a)).Target;
	}

	/// <summary>
	/// Changes the target of the existing handle instead of allocating a new one, so the native
	/// slot value stays the same. The other Assign methods work the same way.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static MdAdapterRoot* mdRootAssign(MdAdapterRoot* a, CCLRMdAdapterApi t)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		gcHandle.Target = t;
		return a;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void mdRootFree(MdAdapterRoot* a)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		gcHandle.Free();
		*(int*)a = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static MdAdapterRoot* mdRootInit(MdAdapterRoot* a)
	{
		*(int*)a = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
		return a;
	}

	[SecuritySafeCritical]
	internal unsafe static CCLRTradeAdapterApi tradeAdapterOf2(TradeAdapterRoot* a)
	{
		return (CCLRTradeAdapterApi)GCHandle.FromIntPtr(new IntPtr(*(int*)a)).Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static TradeAdapterRoot* tradeRootAssign(TradeAdapterRoot* a, CCLRTradeAdapterApi t)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		gcHandle.Target = t;
		return a;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void tradeRootFree(TradeAdapterRoot* a)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		gcHandle.Free();
		*(int*)a = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static TradeAdapterRoot* tradeRootInit(TradeAdapterRoot* a)
	{
		*(int*)a = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
		return a;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static DbAdapterRoot* dbRootAssign(DbAdapterRoot* a, CSDBAdapter t)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		gcHandle.Target = t;
		return a;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static CmdSpiRoot* cmdSpiRootAssign(CmdSpiRoot* a, CSCMDSpi t)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		gcHandle.Target = t;
		return a;
	}

	/// <summary>
	/// Carries both the exception that stopped the load and the one raised while cleaning up after
	/// it.
	/// </summary>
	internal static void throwNestedException(Exception innerException, Exception nestedException)
	{
		throw new NestedModuleLoadException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void throwModuleLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void throwModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Adds the handler to DomainUnload.Registry. registerUnload uses this for onDomainUnload.
	/// </summary>
	internal static void registerUnloadHandler(EventHandler handler)
	{
		DomainUnload.Registry.Add(handler);
	}

	/// <summary>
	/// Reads the 16-byte native GUID as a uint, two ushorts and eight single bytes at their fixed
	/// offsets.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Guid toManagedGuid(_GUID* guid)
	{
		return new Guid((uint)(*(int*)guid), *(ushort*)((IntPtr)guid + 4), *(ushort*)((IntPtr)guid + 6), *(byte*)((IntPtr)guid + 8), *(byte*)((IntPtr)guid + 9), *(byte*)((IntPtr)guid + 10), *(byte*)((IntPtr)guid + 11), *(byte*)((IntPtr)guid + 12), *(byte*)((IntPtr)guid + 13), *(byte*)((IntPtr)guid + 14), *(byte*)((IntPtr)guid + 15));
	}

	/// <summary>
	/// Returns true only when __scrt_native_dllmain_reason is greater than 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		return __scrt_native_dllmain_reason > 1U;
	}

	/// <summary>
	/// Passes int.MaxValue to GC.KeepAlive and always returns 0. The cookie is not read.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static int keepAliveCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// Native init is needed on the first process-level startup before the default domain is set
	/// up. It is also needed on a domain startup while native init has not run and the startup
	/// state is still Uninitialized.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	[SecuritySafeCritical]
	internal unsafe static bool shouldRunNativeInit()
	{
		int result;
		if ((hasProcessStartup() && !defaultDomainInitialized) || (hasDomainStartup() && !nativeInitialized && __scrt_current_native_startup_state == NativeStartupState.Uninitialized))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool getInitFlag()
	{
		return domainStarted;
	}

	internal static void resetUnloadRegistered()
	{
		unloadRegistered = 0;
	}

	internal static void resetUnloadHandled()
	{
		unloadHandled = 0;
	}

	internal static void resetDomainFlag()
	{
		domainFlag = false;
	}

	internal static void resetDomainInitProgress()
	{
		domainInitProgress = InitProgress.NotStarted;
	}

	internal static void resetProcessInitProgress()
	{
		processInitProgress = InitProgress.NotStarted;
	}

	internal static void resetVtableInitProgress()
	{
		vtableInitProgress = InitProgress.NotStarted;
	}

	internal static void resetNativeInitProgress()
	{
		nativeInitProgress = InitProgress.NotStarted;
	}

	/// <summary>
	/// The failure message is stored before the step runs. If markDefaultDomainInitialized throws,
	/// loadSupportInitialize reports this stage.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static void initDefaultDomain(LoadSupport* a)
	{
		messageAssign((MessageRoot*)a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		markDefaultDomainInitialized();
	}

	/// <summary>
	/// As in initDefaultDomain, the message is stored before registering, so a failure here is
	/// reported as a registration failure.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void registerUnload(LoadSupport* a)
	{
		messageAssign((MessageRoot*)a, "The C++ module failed to load during registration for the unload events.\n");
		registerUnloadHandler(new EventHandler(onDomainUnload));
	}

	[SecurityCritical]
	internal static void runAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callbacks, then clears the domain and native flags. _cexit runs only when the
	/// native runtime was started, and the startup state returns to Uninitialized so a later load
	/// can start it again.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int domainExitCallback(void* cookie)
	{
		_exit_callback();
		defaultDomainInitialized = false;
		if (nativeRuntimeStarted)
		{
			_cexit();
			__scrt_current_native_startup_state = NativeStartupState.Uninitialized;
			nativeRuntimeStarted = false;
		}
		nativeInitialized = false;
		return 0;
	}

	/// <summary>
	/// Does nothing unless unloadRegistered is set. The exchange on unloadHandled lets only one
	/// call proceed. The domain that brings domainCount to 0 also resets the shared startup.
	/// </summary>
	[PrePrepareMethod]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void onDomainUnload(object sender, EventArgs e)
	{
		if (unloadRegistered != 0 && Interlocked.Exchange(ref unloadHandled, 1) == 0)
		{
			bool last = Interlocked.Decrement(ref domainCount) == 0;
			runAppExitCallback();
			if (last)
			{
				resetStartup();
			}
		}
	}

	/// <summary>
	/// Undoes a counted load, with the same decrement and reset as onDomainUnload. Any exception
	/// raised during cleanup is rethrown wrapped together with the original one.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal unsafe static void cleanupOnFailure(LoadSupport* a, Exception innerException)
	{
		try
		{
			bool last = Interlocked.Decrement(ref domainCount) == 0;
			runAppExitCallback();
			if (last)
			{
				resetStartup();
			}
		}
		catch (Exception nestedException)
		{
			throwNestedException(innerException, nestedException);
		}
		catch
		{
			throwNestedException(innerException, null);
		}
	}

	/// <summary>
	/// The load-support object starts with a message root, so these casts reach the handle slot at
	/// offset 0.
	/// </summary>
	[SecurityCritical]
	internal unsafe static LoadSupport* loadSupportInit(LoadSupport* a)
	{
		messageRootInit((MessageRoot*)a);
		return a;
	}

	[SecurityCritical]
	internal unsafe static void loadSupportFree(LoadSupport* a)
	{
		messageRootFree((MessageRoot*)a);
	}

	/// <summary>
	/// The count in domainCount is raised inside a finally block, so it cannot be lost to an asynchronous
	/// abort. flag records the raise so that only a counted load is undone when something fails.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal unsafe static void loadSupportInitialize(LoadSupport* a)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			messageAssign((MessageRoot*)a, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref domainCount);
				flag = true;
			}
			// completeStartup runs only after the count is raised, so any failure it throws can be
			// undone by cleanupOnFailure.
			completeStartup(a);
		}
		catch (Exception innerException)
		{
			if (flag)
			{
				cleanupOnFailure(a, innerException);
			}
			// The message reported is whatever the last messageAssign stored, so it names the
			// stage that was running when the failure occurred.
			throwModuleLoadException(messageOf((MessageRoot*)a), innerException);
		}
		catch
		{
			// Throws that are not Exception objects take the same path, with no inner exception.
			if (flag)
			{
				cleanupOnFailure(a, null);
			}
			throwModuleLoadException(messageOf((MessageRoot*)a), null);
		}
	}

	/// <summary>
	/// Reads the current failure message from the handle slot. The root must have been initialized
	/// by messageRootInit.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string messageOf(MessageRoot* a)
	{
		return (string)GCHandle.FromIntPtr(new IntPtr(*(int*)a)).Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static MessageRoot* messageAssign(MessageRoot* a, string t)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		gcHandle.Target = t;
		return a;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void messageRootFree(MessageRoot* a)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		gcHandle.Free();
		*(int*)a = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static MessageRoot* messageRootInit(MessageRoot* a)
	{
		*(int*)a = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
		return a;
	}

	/// <summary>
	/// Forwards to the overload that takes an unsigned count. A negative count becomes a very large
	/// unsigned value after the cast.
	/// </summary>
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void __ehvec_dtor(void* ptr, uint size, int count, delegate*<void*, void> destructor)
	{
		__ehvec_dtor(ptr, size, (uint)count, destructor);
	}

	/// <summary>
	/// Returns the raw handle stored in lockHandle, boxed, or null when none is stored.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ValueType getLock()
	{
		if (lockHandle != null)
		{
			return (ValueType)GCHandle.FromIntPtr(new IntPtr(lockHandle));
		}
		return null;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void setLock(object value)
	{
		lockHandle = null;
		storeLockObject(value);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool isLockCreated()
	{
		int result;
		if (getLockObject() == null)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// The first reference creates the lock object and restarts the count at 0, so after the
	/// increment a fresh lock always holds one reference.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void addLockRef()
	{
		if (!isLockCreated())
		{
			setLock(new object());
			lockRefCount = 0;
		}
		lockRefCount++;
	}

	/// <summary>
	/// Dropping to 0 clears the lock object, so tryEnterLock fails until addLockRef runs again.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void releaseLockRef()
	{
		lockRefCount--;
		if (lockRefCount == 0)
		{
			clearLockObject();
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void enterLock()
	{
		Monitor.Enter(getLockObject());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void exitLock()
	{
		Monitor.Exit(getLockObject());
	}

	/// <summary>
	/// Takes the lock only when it exists and reports whether it did. tryExitLock mirrors this, so
	/// the two must be paired against the same lock.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool tryEnterLock()
	{
		bool result = false;
		if (isLockCreated())
		{
			enterLock();
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool tryExitLock()
	{
		bool result = false;
		if (isLockCreated())
		{
			exitLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Adds a reference and reports whether a lock object now exists. Each successful call needs a
	/// later releaseLock.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool initLock()
	{
		addLockRef();
		return isLockCreated();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void releaseLock()
	{
		releaseLockRef();
	}

	/// <summary>
	/// Appends func to an encoded exit list under the shared lock. It returns 0 on success and -1
	/// when func is null, no lock exists or memory runs out.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
	{
		bool expected = true;
		if (func == null)
		{
			return -1;
		}
		if (tryEnterLock() == expected)
		{
			try
			{
				delegate*<void>* ptr = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
				delegate*<void>* ptr2 = (delegate*<void>*)DecodePointer(*__ponexitend_e);
				// num is the used length in bytes. Shifting it right by 2 gives the entry count
				// for 4-byte pointers.
				int num = (int)((byte*)ptr2 - (byte*)ptr);
				// Grows the list once the entry count reaches the capacity in *__pexit_list_size.
				if (*__pexit_list_size - 1U < (uint)num >> 2)
				{
					try
					{
						// Grows by the current byte size, capped at 2048 bytes, and by at most 512
						// entries. From 32 entries, 128 bytes become 256 and the capacity 64. From
						// 600 entries, 2400 bytes become 4448 and the capacity 1112.
						uint num2 = *__pexit_list_size * 4U;
						uint num3 = (num2 < 2048U) ? num2 : 2048U;
						IntPtr intPtr = new IntPtr((int)(num2 + num3));
						IntPtr intPtr2 = new IntPtr(ptr);
						IntPtr intPtr3 = Marshal.ReAllocHGlobal(intPtr2, intPtr);
						ptr2 = (delegate*<void>*)((byte*)intPtr3.ToPointer() + num);
						ptr = (delegate*<void>*)intPtr3.ToPointer();
						uint num4 = *__pexit_list_size;
						uint num5 = (num4 > 512U) ? 512U : num4;
						*__pexit_list_size = num4 + num5;
					}
					catch (OutOfMemoryException)
					{
						// If the larger request runs out of memory, the list grows by only 16
						// bytes (4 entries). The end pointer is rebuilt from its old offset.
						IntPtr intPtr = new IntPtr((int)(*__pexit_list_size * 4U + 16U));
						IntPtr intPtr2 = new IntPtr(ptr);
						IntPtr intPtr3 = Marshal.ReAllocHGlobal(intPtr2, intPtr);
						ptr2 = (delegate*<void>*)((byte*)intPtr3.ToPointer() + ((byte*)ptr2 - (byte*)ptr));
						ptr = (delegate*<void>*)intPtr3.ToPointer();
						*__pexit_list_size += 4U;
					}
				}
				*ptr2 = func;
				// The new function takes the slot at the old end and the end moves past it. Both
				// bounds are then re-encoded, so the stored values stay encoded.
				ptr2++;
				*__ponexitbegin_e = (delegate*<void>*)EncodePointer(ptr);
				*__ponexitend_e = (delegate*<void>*)EncodePointer(ptr2);
				return 0;
			}
			catch (OutOfMemoryException)
			{
			}
			finally
			{
				// Releases the lock on every path out of the try, including success and a
				// swallowed OutOfMemoryException.
				tryExitLock();
			}
		}
		return -1;
	}

	/// <summary>
	/// Sets up the module exit list with 128 bytes, or 32 four-byte entries. Begin and end are
	/// equal, which marks the list empty. It returns 1 only when the lock exists.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_m()
	{
		bool expected = true;
		int result = 0;
		if (initLock() == expected)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_m = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32U;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same setup for the app-domain list, but it returns 1 even when no lock exists and the list
	/// is left untouched.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool expected = true;
		if (initLock() == expected)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32U;
		}
		return 1;
	}

	/// <summary>
	/// Uses ModuleMarker's module, the module that holds this code, so the tokens resolved below
	/// belong to it.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle getModuleHandle()
	{
		return typeof(ModuleMarker).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the pointer value as a metadata method token, resolves it in this module and returns
	/// that method's native entry point.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static delegate*<void*> resolveFunctionPointer(delegate*<void*> methodToken)
	{
		return (delegate*<void*>)getModuleHandle().ResolveMethodHandle((int)(void*)methodToken).GetFunctionPointer().ToPointer();
	}
}
