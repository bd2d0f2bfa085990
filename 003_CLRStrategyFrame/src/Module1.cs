internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these statics at one address for its whole lifetime, so
	/// native code can keep a pointer to it. The b.Progress fields start at b.Progress.NotStarted
	/// through the Init* methods further down.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static b.Progress InitializedPerProcess;

	/// <summary>
	/// DomainUnload sets this to 1 with Interlocked.Exchange. Only the call that sees the old value
	/// 0 goes on to tear down, so a repeated unload notification does nothing. InitUninitialized
	/// resets it to 0.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int Uninitialized;

	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static b.Progress InitializedPerAppDomain;

	/// <summary>
	/// DomainUnload tears down only while this is nonzero. InitInitialized resets it to 0.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int Initialized;

	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static b.Progress InitializedNative;

	/// <summary>
	/// InitIsDefaultDomain resets this to false.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static bool IsDefaultDomain;

	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static b.Progress InitializedVtables;

	/// <summary>
	/// End marker of the app-domain exit list. _initatexit_app_domain sets it equal to the begin
	/// pointer, which marks the list as empty.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Holds the IntPtr form of a GCHandle to the lock object, or null when there is none.
	/// GetLockHandle turns it back into a GCHandle, and SetLockObject clears it before storing a
	/// new object.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static unsafe void* LockHandle;

	/// <summary>
	/// Counts InitializeLock calls not yet matched by ReleaseLock. It is updated with plain
	/// arithmetic, not Interlocked. When RemoveLockReference brings it back to 0, xn is called.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int LockRefCount;

	/// <summary>
	/// Capacity of the app-domain exit list in entries: 32, which is the 128-byte block divided by
	/// 4-byte pointers.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// __onexitbegin_app_domain and __onexitend_app_domain hold pointers into the 128-byte block
	/// that _initatexit_app_domain allocates. Both are stored in EncodePointer form and must pass
	/// through DecodePointer before they are dereferenced. The list is empty while begin equals
	/// end.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Pointers stored through EncodePointer must be decoded with this call before use. The
	/// exit-list pointers written by _initatexit_m and _initatexit_app_domain are stored in encoded
	/// form.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Security.SecurityCritical]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Security.SecurityCritical]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	/// <summary>
	/// GetComputerNameA reads the buffer size in chars from p1. On success it writes the name and
	/// puts the count of chars copied, without the terminator, back into p1. It returns nonzero on
	/// success.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "GetComputerNameA", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetComputerNameA(sbyte* p0, uint* p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	/// <summary>
	/// Returns the id of the current process. GetPid casts it to int.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "GetCurrentProcessId", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern uint GetCurrentProcessId();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void free(void* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int mkdir(sbyte* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	/// <summary>
	/// Fills the _SYSTEMTIME at p0 with the current local date and time.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "GetLocalTime", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void GetLocalTime(_SYSTEMTIME* p0);

	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "ResetEvent", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ResetEvent(void* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	/// <summary>
	/// Closes a Win32 handle. CEventDestruct and CThreadDestruct use it to release the handle held
	/// in the first pointer slot of their object.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "CloseHandle", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CloseHandle(void* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "SetEvent", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SetEvent(void* p0);

	/// <summary>
	/// strncpy writes no terminator when src is at least as long as the count. This is why
	/// hs_strncpy writes the final zero byte itself.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __ExceptionPtrDestroy(void* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int system(sbyte* p0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0, uint p1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0);

	/// <summary>
	/// Returns a new event handle, or null when the call fails. CEventConstruct stores the result
	/// without checking it.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "CreateEventW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* CreateEventW(_SECURITY_ATTRIBUTES* p0, int p1, int p2, char* p3);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe long _mktime64(tm* p0);

	/// <summary>
	/// The result is 0 when the object is signaled and 258 when the timeout runs out. A timeout of
	/// uint.MaxValue waits without limit. CEventWait and CThreadDestruct rely on these values.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "WaitForSingleObject", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint WaitForSingleObject(void* p0, uint p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ThrowLengthError(sbyte* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ThrowOutOfRange(sbyte* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void ThrowBadAlloc();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(uint p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int _localtime64_s(tm* p0, long* p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* strdup(sbyte* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	/// <summary>
	/// memmove copies correctly even when the two ranges overlap, which is why CharTraitsMove uses
	/// it instead of a plain copy.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DeleteArray(void* p0, uint p1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DeleteArray(void* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* NewArray(uint p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int atoi(sbyte* p0);

	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "lstrcpyA", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* lstrcpyA(sbyte* p0, sbyte* p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CTradeCmdFrm* GetTradeCmdFrm();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "Sleep", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	/// <summary>
	/// Forwards to the 64-bit _mktime64, so the result is a 64-bit time value. Under the C
	/// library's rule it is -1 when the time cannot be represented.
	/// </summary>
	internal static unsafe long mktime(tm* _Tm)
	{
		return _mktime64(_Tm);
	}

	/// <summary>
	/// Forwards to the 64-bit _localtime64_s. The result is 0 on success and an error code
	/// otherwise.
	/// </summary>
	internal static unsafe int localtime_s(tm* _Tm, long* _Time)
	{
		return _localtime64_s(_Tm, _Time);
	}

	/// <summary>
	/// These l-suffixed helpers take and return double, so they do plain double math through
	/// System.Math.
	/// </summary>
	internal static double fabsl(double _X)
	{
		return System.Math.Abs(_X);
	}

	internal static double floorl(double _X)
	{
		return System.Math.Floor(_X);
	}

	/// <summary>
	/// The C# % operator on doubles keeps the sign of the dividend, like C fmod. For example, -7.5
	/// % 2 gives -1.5, and a zero divisor gives NaN.
	/// </summary>
	internal static double fmodl(double _X, double _Y)
	{
		return _X % _Y;
	}

	/// <summary>
	/// Integer-exponent power through PowInt. For example, pow(2, -3) gives 0.125.
	/// </summary>
	internal static double pow(double _Xx, int _Yx)
	{
		return PowInt(_Xx, _Yx);
	}

	internal static double fabs(double _Xx)
	{
		return System.Math.Abs(_Xx);
	}

	internal static double floor(double _Xx)
	{
		return System.Math.Floor(_Xx);
	}

	internal static double fmod(double _Xx, double _Yx)
	{
		return _Xx % _Yx;
	}

	internal static unsafe void ExceptionPtrDestruct(std.exception_ptr* self)
	{
		__ExceptionPtrDestroy((void*)self);
	}

	/// <summary>
	/// Copies _Rhs into self through __ExceptionPtrCopy and returns self so assignments can be
	/// chained.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.exception_ptr* ExceptionPtrAssign(std.exception_ptr* self, std.exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy((void*)self, (void*)_Rhs);
		return self;
	}

	/// <summary>
	/// Placement form: returns _Where unchanged. It ignores _Size and allocates nothing.
	/// </summary>
	internal static unsafe void* @new(uint _Size, void* _Where)
	{
		return _Where;
	}

	/// <summary>
	/// With a count of 0 it returns _First1 without calling memmove. Empty moves therefore never
	/// reach memmove, whatever the pointers hold.
	/// </summary>
	internal static unsafe sbyte* CharTraitsMove(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		sbyte* result;
		if (_Count == 0u) {
			result = _First1;
		} else {
			result = (sbyte*)memmove((void*)_First1, (void*)_First2, _Count);
		}
		return result;
	}

	/// <summary>
	/// Copies exactly one char from _Right to _Left.
	/// </summary>
	internal static unsafe void CharTraitsAssign(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	/// <summary>
	/// Zeroes only the first 4 bytes of self. It never reads other, so nothing is copied from it.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std._Container_base12* ContainerBaseConstruct(std._Container_base12* self, std._Container_base12* other)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// Copies the first 4-byte word of _Parent into the iterator. A null parent leaves self
	/// untouched.
	/// </summary>
	internal static unsafe void IteratorAdopt(std._Iterator_base12* self, std._Container_base12* _Parent)
	{
		if (_Parent != null) {
			*(int*)self = *(int*)_Parent;
		}
	}

	internal static unsafe void* AllocateBytes(uint _Count, uint _Sz, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Try_aligned_allocation)
	{
		if (_Count == 0u) {
			return null;
		}
		// Overflow is tested by division before the multiply. For example, with _Sz 8 and _Count
		// 536870912, uint.MaxValue / 8 is 536870911, which is smaller than the count, so
		// ThrowBadAlloc runs.
		if (uint.MaxValue / _Sz < _Count) {
			ThrowBadAlloc();
		}
		void* result;
		uint bytes = _Count * _Sz;
		if (_Try_aligned_allocation && 4096u <= bytes) {
			uint raw;
			// The 35 extra bytes are up to 31 bytes to reach a 32-byte boundary plus 4 bytes to
			// store the raw pointer in front of the result. If the addition wraps around, padded
			// is not greater than bytes and ThrowBadAlloc runs.
			uint padded = bytes + 35u;
			if (padded <= bytes) {
				ThrowBadAlloc();
			}
			raw = (uint)@new(padded);
			if (raw == 0u) {
				_invalid_parameter_noinfo_noreturn();
			}
			// The mask 4294967264 clears the low 5 bits. For example, raw 0x1004 plus 35 is
			// 0x1027, which masks to 0x1020. The raw 0x1004 is then stored at 0x101C, which always
			// lies inside the padded block because the result is at least raw + 4.
			result = (void*)(raw + 35u & 4294967264u);
			*(int*)((nint)result - 4) = (int)raw;
		} else {
			result = @new(bytes);
			if (result == null) {
				_invalid_parameter_noinfo_noreturn();
			}
		}
		return result;
	}

	/// <summary>
	/// Must receive the same _Count and _Sz used for the allocation so that it picks the same path.
	/// At 4096 bytes or more it expects the aligned layout from AllocateBytes and frees the raw
	/// pointer stored 4 bytes before _Ptr. It does not know the aligned flag; every caller here
	/// allocates with that flag set to true.
	/// </summary>
	internal static unsafe void DeallocateBytes(void* _Ptr, uint _Count, uint _Sz)
	{
		if (_Count > uint.MaxValue / _Sz) {
			_invalid_parameter_noinfo_noreturn();
		}
		if (4096u <= _Count * _Sz) {
			// Each check catches a block that did not come from the aligned path: a pointer not on
			// a 32-byte boundary, a stored raw address not below _Ptr, or a gap outside 4 to 35
			// bytes. For example, _Ptr 0x1020 with stored 0x1004 gives a gap of 28, which passes.
			if (((nint)_Ptr & 31) != 0) {
				_invalid_parameter_noinfo_noreturn();
			}
			uint raw = (uint)(*(int*)((nint)_Ptr - 4));
			if (!(raw < (nuint)(nint)_Ptr)) {
				_invalid_parameter_noinfo_noreturn();
			}
			uint offset = (uint)(int)((nint)_Ptr - (int)raw);
			if (4u > offset) {
				_invalid_parameter_noinfo_noreturn();
			}
			if (offset > 35u) {
				_invalid_parameter_noinfo_noreturn();
			}
			_Ptr = (void*)raw;
		}
		// After the aligned branch, _Ptr holds the raw block address, so delete always receives
		// the pointer that @new returned.
		delete(_Ptr);
	}

	/// <summary>
	/// Copies nothing and returns self. BuCopyConstruct, DbCopyConstruct, DfCopyConstruct,
	/// CxCopyConstruct and CzCopyConstruct below behave the same way.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.bk* BkCopyConstruct(std.bk* self, std.bk* other)
	{
		return self;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.bu* BuCopyConstruct(std.bu* self, std.bu* other)
	{
		return self;
	}

	/// <summary>
	/// A bounded copy that always leaves dest terminated within size bytes. For example, size 8
	/// with src "ABCDEFGHIJ" copies 7 chars and writes 0 at dest[7]. It returns strncpy's result,
	/// or null when dest is null, src is null or size is 0.
	/// </summary>
	internal static unsafe sbyte* hs_strncpy(sbyte* dest, sbyte* src, uint size)
	{
		if (dest == null) {
			return null;
		}
		// With a null src, dest still becomes an empty string, but the method returns null.
		if (src == null) {
			*dest = 0;
			return null;
		}
		// With size 0, size - 1 would wrap around to uint.MaxValue, so the method returns before
		// writing anything.
		if (size == 0u) {
			return null;
		}
		sbyte* result = strncpy(dest, src, size - 1u);
		*(sbyte*)((int)size + (nint)dest - 1) = 0;
		return result;
	}

	/// <summary>
	/// Reads the pointer in *pRetData as a 32-bit value, matching a layout with 4-byte pointers. If
	/// it is nonzero, the method frees it with DeleteArray and zeroes the slot, so a second call
	/// sees 0 and does nothing.
	/// </summary>
	internal static unsafe void retDataRelease(void** pRetData)
	{
		uint data = (uint)(*(int*)pRetData);
		if (data != 0u) {
			DeleteArray((void*)data);
			*(int*)pRetData = 0;
		}
	}

	/// <summary>
	/// Creates every directory along path in turn, because one mkdir call creates only the last
	/// component. For example, "a/b\c" leads to mkdir on "a", then "a/b", then "a/b\c". The mkdir
	/// results are ignored, so existing directories do not stop the walk. The work is done on a
	/// strdup copy, which is freed at the end, so the caller's string is never changed.
	/// </summary>
	internal static unsafe void mkdirFullPath(sbyte* path)
	{
		sbyte* cursor;
		sbyte* copy = strdup(path);
		if (*copy != 0) {
			cursor = copy;
			do {
				sbyte ch = *cursor;
				// 92 and 47 are the backslash and slash characters, so both kinds of separator
				// split the path.
				if (ch == 92 || ch == 47) {
					sbyte saved = ch;
					*cursor = 0;
					mkdir(copy);
					*cursor = saved;
				}
				cursor = (sbyte*)((nint)cursor + 1);
			} while (*cursor != 0);
		}
		// The last call creates the full path. It also runs for a path with no separators and for
		// an empty string.
		mkdir(copy);
		free((void*)copy);
	}

	/// <summary>
	/// Maps a zero char to 32, a space, and returns any other value unchanged.
	/// </summary>
	internal static sbyte IsCharNULL(sbyte val)
	{
		sbyte result;
		if (val == 0) {
			result = 32;
		} else {
			result = val;
		}
		return result;
	}

	/// <summary>
	/// Converts a packed HHMMSS time into seconds since midnight. For example, with 93000 the hours
	/// are 9, the first term is (324 - 930) * 100 = -60600, and the second is 93000 + 30 * 60 =
	/// 94800. The sum is 34200, which is 9 * 3600 + 30 * 60.
	/// </summary>
	internal static long IntToSeconds(int nTime)
	{
		int hours = nTime / 10000;
		return (hours * 36 - nTime / 100) * 100 + (nTime + (nTime - hours * 10000) / 100 * 60);
	}

	/// <summary>
	/// Scales by 10^p, adds 0.5 and truncates to int. For example, v 1.2345 with p 2 gives 123.45 +
	/// 0.5, truncated to 123, so the result is 1.23. The cast truncates toward zero, so -1.2345
	/// gives -122.95, truncated to -122, and the result is -1.22.
	/// </summary>
	internal static double round(double v, int p)
	{
		v = (int)(PowInt(10d, p) * v + 0.5);
		return v / PowInt(10d, p);
	}

	/// <summary>
	/// Returns 1 when d_str is non-null and non-empty, and 0 when it is null or empty. So 1 means
	/// the string has content.
	/// </summary>
	internal static unsafe int isnull(sbyte* d_str)
	{
		if (d_str != null && *d_str != 0) {
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Returns -1 when either string is null or empty, and 1 when the lengths differ. Otherwise it
	/// returns the signed byte difference at the first mismatch, or 0 when the strings are equal.
	/// For example, "ab" against "ac" compares 'a' with 'a', then 'b' with 'c', giving -1. Length
	/// is checked before content, so "b" against "aa" gives 1.
	/// </summary>
	internal static unsafe int hs_strcmp(sbyte* d_str, sbyte* s_str)
	{
		if (d_str != null) {
			sbyte dch = *d_str;
			if (dch != 0 && s_str != null) {
				sbyte diff;
				sbyte* sEnd, dEnd;
				sbyte sch = *s_str;
				if (sch != 0) {
					dEnd = d_str;
					do {
						dEnd = (sbyte*)((nint)dEnd + 1);
					} while (*dEnd != 0);
					sbyte prev;
					int offset, sLen;
					int dLen = (int)((nint)dEnd - (nint)d_str);
					sEnd = s_str;
					do {
						sEnd = (sbyte*)((nint)sEnd + 1);
					} while (*sEnd != 0);
					sLen = (int)((nint)sEnd - (nint)s_str);
					if (dLen != sLen) {
						return 1;
					}
					diff = (sbyte)(dch - sch);
					if (diff == 0) {
						// offset is the distance from d_str to s_str, so d_str + offset addresses
						// the matching char of s_str as d_str moves forward.
						offset = (int)((nint)s_str - (nint)d_str);
						do {
							prev = dch;
							d_str = (sbyte*)((nint)d_str + 1);
							// The loop stops after the terminators have been compared. Because the
							// lengths are equal, reaching this point means every char matched and
							// diff is 0.
							if (prev == 0) {
								break;
							}
							dch = *d_str;
							diff = (sbyte)(dch - *(sbyte*)(offset + (nint)d_str));
						} while (diff == 0);
					}
					return diff;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Rounds half away from zero to the given number of decimal digits. A negative digits value
	/// returns the input unchanged. The method works on the absolute value and puts the sign back
	/// in the last step.
	/// </summary>
	internal static double hs_round(double value, int digits)
	{
		double scaled, epsilon, factor, fraction;
		int sign = 1;
		if (digits < 0) {
			return value;
		}
		if (value < 0d) {
			sign = -1;
		}
		value = System.Math.Abs(value);
		factor = System.Math.Pow(10d, (double)digits);
		// The nudge is 1 / (factor * 100), capped at 1e-8. It lifts values whose binary form falls
		// just short of a halfway point.
		epsilon = 1d / (factor * 100d);
		if (epsilon > 0.00000001) {
			epsilon = 0.00000001;
		}
		value = epsilon + value;
		// For example, 2.345 with 2 digits: factor is 100, epsilon is 1e-8 and scaled is
		// 234.500001. fraction is not negative, so scaled becomes 235.500001, the floor is 235 and
		// the result is 2.35. With 2.344, fraction is negative, the floor is 234 and the result is
		// 2.34.
		scaled = factor * value;
		double remainder = scaled % 1d;
		fraction = remainder - 0.5;
		if (fraction >= 0d) {
			scaled = scaled + 1d;
		} else if (fraction + 1d < 0d) {
			scaled = scaled - 1d;
		}
		if (value < 0d) {
			scaled = scaled + 1d;
		}
		return System.Math.Floor(scaled) / factor * (double)sign;
	}

	/// <summary>
	/// The CDate layout is read as 4-byte ints: year at offset 0, month at 4, day at 8, hour at 12,
	/// minute at 16, second at 20 and millisecond at 24, as the getters below use them. This
	/// constructor sets only the first three.
	/// </summary>
	internal static unsafe CDate* CDateConstruct(CDate* self, int year, int month, int day)
	{
		*(int*)((nint)self) = year;
		*(int*)((nint)self + 4) = month;
		*(int*)((nint)self + 8) = day;
		return self;
	}

	/// <summary>
	/// Splits a packed eight-digit value. For example, 12345678 puts 1234 at offset 0, 56 at offset
	/// 4 and 78 at offset 8. The time fields are left untouched.
	/// </summary>
	internal static unsafe CDate* CDateConstruct(CDate* self, int date)
	{
		*(int*)((nint)self) = date / 10000;
		int yearMonth = date / 100;
		*(int*)((nint)self + 4) = yearMonth % 100;
		*(int*)((nint)self + 8) = date - yearMonth * 100;
		return self;
	}

	/// <summary>
	/// Reverses the packing: (1234 * 100 + 56) * 100 + 78 gives back 12345678.
	/// </summary>
	internal static unsafe int CDateGetDate(CDate* self)
	{
		return ((*(int*)((nint)self) * 100 + *(int*)((nint)self + 4)) * 100 + *(int*)((nint)self + 8));
	}

	/// <summary>
	/// Packs the time fields as HHMMSS. For example, 9, 30 and 15 give 93015.
	/// </summary>
	internal static unsafe int CDateGetTime(CDate* self)
	{
		return ((*(int*)((nint)self + 12) * 100 + *(int*)((nint)self + 16)) * 100 + *(int*)((nint)self + 20));
	}

	/// <summary>
	/// For example, 9:30:15 with 250 ms gives ((9 * 60 + 30) * 60 + 15) * 1000 + 250 = 34215250.
	/// The largest value in a day, 86399999, fits in an int.
	/// </summary>
	internal static unsafe int CDateGetMillisecondsOfDay(CDate* self)
	{
		return (((*(int*)((nint)self + 12) * 60 + *(int*)((nint)self + 16)) * 60 + *(int*)((nint)self + 20)) * 1000 + *(int*)((nint)self + 24));
	}

	internal static unsafe int CDateGetSecondsOfDay(CDate* self)
	{
		return ((*(int*)((nint)self + 12) * 60 + *(int*)((nint)self + 16)) * 60 + *(int*)((nint)self + 20));
	}

	internal static int GetPid()
	{
		return (int)GetCurrentProcessId();
	}

	/// <summary>
	/// CreateEventW with bManualReset 0 and bInitialState 0 makes an unnamed auto-reset event that
	/// starts unsignaled, so each successful wait resets it. The handle goes into the first pointer
	/// slot, where CEventSet, CEventWait, CEventReset and CEventDestruct read it.
	/// </summary>
	internal static unsafe CEvent* CEventConstruct(CEvent* self)
	{
		*(void**)self = CreateEventW(null, 0, 0, null);
		return self;
	}

	internal static unsafe void CEventSet(CEvent* self)
	{
		SetEvent(*(void**)self);
	}

	/// <summary>
	/// The timeout is cast to uint, so -1 becomes uint.MaxValue, which waits without limit. A
	/// result of 0 maps to Signaled and 258 to Timeout. Every other result, including a failed
	/// call, maps to Failed.
	/// </summary>
	internal static unsafe CEvent.EventWaitState CEventWait(CEvent* self, int timeout)
	{
		int waitResult = (int)WaitForSingleObject(*(void**)self, (uint)timeout);
		if (waitResult == 0) {
			return CEvent.EventWaitState.Signaled;
		}
		CEvent.EventWaitState state;
		if (waitResult != 258) {
			state = CEvent.EventWaitState.Failed;
		} else {
			state = CEvent.EventWaitState.Timeout;
		}
		return state;
	}

	internal static unsafe void CEventReset(CEvent* self)
	{
		ResetEvent(*(void**)self);
	}

	internal static unsafe void CEventDestruct(CEvent* self)
	{
		CloseHandle(*(void**)self);
	}

	/// <summary>
	/// When the byte at offset 12 is 1, the method blocks without a time limit on the handle at
	/// offset 0 before closing it. Otherwise it closes the handle at once.
	/// </summary>
	internal static unsafe void CThreadDestruct(CThread* self)
	{
		if (*(byte*)((nint)self + 12) == 1) {
			WaitForSingleObject(*(void**)self, uint.MaxValue);
		}
		CloseHandle(*(void**)self);
	}

	internal static unsafe void StringDestruct(std.bl* self)
	{
		rj(self, true, 0u);
	}

	/// <summary>
	/// The words at offsets 16 and 20, which StringMysize and StringMyres point to, are zeroed
	/// first. Then self is handed to rj, and rl receives _Right with 0 and uint.MaxValue.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.bl* StringCopyConstruct(std.bl* self, std.bl* _Right)
	{
		*(int*)((nint)self + 16) = 0;
		*(int*)((nint)self + 20) = 0;
		rj(self, false, 0u);
		rl(self, _Right, 0u, uint.MaxValue);
		return self;
	}

	/// <summary>
	/// Returns the allocator that was passed in. It ignores self and the unused tag.
	/// </summary>
	internal static unsafe std.dc* AllocSelectOnCopy(std.dc* self, std.dc* allocator, std._Nil unused)
	{
		return allocator;
	}

	/// <summary>
	/// Offset 16 is the same word that StringSize reads and that the constructors zero. StringMyres
	/// points at offset 20.
	/// </summary>
	internal static unsafe uint* StringMysize(std.de* self)
	{
		return (uint*)((nint)self + 16);
	}

	internal static unsafe std.dc* StringGetAlloc(std.de* self)
	{
		return (std.dc*)self;
	}

	internal static unsafe std.dc* StringGetAllocConst(std.de* self)
	{
		return (std.dc*)self;
	}

	/// <summary>
	/// Zeroes only the words at offsets 16 and 20. The first 16 bytes and _Al are not touched.
	/// </summary>
	internal static unsafe std.de* StringValConstruct(std.de* self, std.df* _Al)
	{
		*(int*)((nint)self + 16) = 0;
		*(int*)((nint)self + 20) = 0;
		return self;
	}

	internal static unsafe uint StringSize(std.bl* self)
	{
		return (uint)(*(int*)((nint)self + 16));
	}

	internal static unsafe std.dc* PairGetFirst(std.dt* self)
	{
		return (std.dc*)self;
	}

	internal static unsafe std.dc* PairGetFirstConst(std.dt* self)
	{
		return (std.dc*)self;
	}

	internal static unsafe std.df* AllocatorCopy(std.df* self, std.df* _Al)
	{
		return self;
	}

	internal static unsafe void AllocatorDeallocate(std.dc* self, sbyte* _Ptr, uint _Count)
	{
		DeallocateBytes((void*)_Ptr, _Count, 1u);
	}

	internal static unsafe std.dc* AllocatorConvertConstruct(std.dc* self, std.df* _Right)
	{
		return self;
	}

	internal static unsafe uint* StringMyres(std.de* self)
	{
		return (uint*)((nint)self + 20);
	}

	internal static unsafe uint* StringMysizeConst(std.de* self)
	{
		return (uint*)((nint)self + 16);
	}

	internal static unsafe std.du._Bxty* StringBx(std.de* self)
	{
		return (std.du._Bxty*)self;
	}

	internal static unsafe std.du* StringVal(std.de* self)
	{
		return (std.du*)self;
	}

	internal static unsafe std.du* StringValConst(std.de* self)
	{
		return (std.du*)self;
	}

	internal static unsafe std.du* PairGetSecond(std.dt* self)
	{
		return (std.du*)self;
	}

	internal static unsafe std.du* PairGetSecondConst(std.dt* self)
	{
		return (std.du*)self;
	}

	/// <summary>
	/// 4294967294 is uint.MaxValue minus 1.
	/// </summary>
	internal static unsafe uint StringMaxSize(std.bl* self)
	{
		return 4294967294u;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.db* DbCopyConstruct(std.db* self, std.db* other)
	{
		return self;
	}

	internal static unsafe void CharAllocatorDeallocate(std.df* self, sbyte* _Ptr, uint _Count)
	{
		DeallocateBytes((void*)_Ptr, _Count, 1u);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.df* DfCopyConstruct(std.df* self, std.df* other)
	{
		return self;
	}

	internal static unsafe uint AllocatorMaxSize(std.dc* self, std._Nil unused)
	{
		return uint.MaxValue;
	}

	/// <summary>
	/// Always requests the aligned path, so blocks of 4096 bytes or more get the layout that
	/// DeallocateBytes expects when AllocatorDeallocate passes the same count.
	/// </summary>
	internal static unsafe sbyte* AllocatorAllocate(std.dc* self, uint _Count)
	{
		return (sbyte*)AllocateBytes(_Count, 1u, true);
	}

	internal static unsafe uint AllocTraitsMaxSize(std.df* _Al)
	{
		return uint.MaxValue;
	}

	internal static unsafe sbyte* CharAllocatorAllocate(std.df* self, uint _Count)
	{
		return (sbyte*)AllocateBytes(_Count, 1u, true);
	}

	internal static unsafe uint CharAllocatorMaxSize(std.df* self)
	{
		return uint.MaxValue;
	}

	/// <summary>
	/// Exponentiation by squaring on the absolute exponent. For example, 10^3: the exponent 3 is
	/// binary 11, so the first bit gives product 10, x is squared to 100, and the next bit gives
	/// 1000. Then the exponent reaches 0 and the loop stops. An exponent of 0 returns 1. For a
	/// negative exponent the positive power is computed and inverted, so 2^-3 gives 1/8. Negating
	/// int.MinValue wraps back to itself, but the uint cast still gives 2147483648, the correct
	/// magnitude.
	/// </summary>
	internal static double PowInt(double _Xx, int _Yx)
	{
		uint exponent;
		if (_Yx >= 0) {
			exponent = (uint)_Yx;
		} else {
			exponent = (uint)(-_Yx);
		}
		double product = 1d;
		while (true) {
			if ((exponent & 1u) != 0u) {
				product = product * _Xx;
			}
			exponent = exponent >> 1;
			if (exponent == 0u) {
				break;
			}
			// Squaring happens only when more exponent bits remain, so the base is never squared
			// after the last multiply.
			_Xx = _Xx * _Xx;
		}
		double result;
		if (_Yx < 0) {
			result = 1d / product;
		} else {
			result = product;
		}
		return result;
	}

	internal static void NoOp()
	{
	}

	internal static double PowIntDouble(int _Left, double _Right)
	{
		return System.Math.Pow((double)_Left, _Right);
	}

	/// <summary>
	/// The int divisor is widened to double. A zero divisor gives NaN rather than throwing.
	/// </summary>
	internal static double FmodDoubleInt(double _Left, int _Right)
	{
		return _Left % (double)_Right;
	}

	internal static unsafe std.df* ForwardAllocator(std.df* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Zeroes only the words at offsets 16 and 20. The tag argument and _Val1 are ignored.
	/// </summary>
	internal static unsafe std.dt* CompressedPairConstruct(std.dt* self, std._One_then_variadic_args_t __unnamed000, std.df* _Val1)
	{
		*(int*)((nint)self + 16) = 0;
		*(int*)((nint)self + 20) = 0;
		return self;
	}

	/// <summary>
	/// Destroying a char pointer needs no work, so this method and the other Destroy methods below
	/// are empty.
	/// </summary>
	internal static unsafe void AllocatorDestroy(std.dc* self, sbyte** _Ptr)
	{
	}

	internal static unsafe sbyte* ForwardPointer(sbyte* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// When _Ptr is non-null, copies the 4-byte value at source into it. A null destination is
	/// skipped. AllocTraitsConstruct and CharAllocatorConstruct behave the same way.
	/// </summary>
	internal static unsafe void AllocatorConstructPointer(std.dc* self, sbyte** _Ptr, sbyte** source)
	{
		if (_Ptr != null) {
			*(int*)_Ptr = *(int*)source;
		}
	}

	internal static unsafe std.du* StringValInit(std.du* self)
	{
		*(int*)((nint)self + 16) = 0;
		*(int*)((nint)self + 20) = 0;
		return self;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.cx* CxCopyConstruct(std.cx* self, std.cx* other)
	{
		return self;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.cz* CzCopyConstruct(std.cz* self, std.cz* other)
	{
		return self;
	}

	internal static unsafe std.df* ForwardCharAllocator(std.df* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void AllocTraitsDestroy(std.df* _Al, sbyte** _Ptr)
	{
	}

	/// <summary>
	/// Returns _Val unchanged. The second argument only selects this overload.
	/// </summary>
	internal static unsafe sbyte* UnfancyPointer(sbyte* _Val, std.al __unnamed001)
	{
		return _Val;
	}

	internal static unsafe sbyte** ForwardPointerRef(sbyte** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void AllocTraitsConstruct(std.df* _Al, sbyte** _Ptr, sbyte** source)
	{
		if (_Ptr != null) {
			*(int*)_Ptr = *(int*)source;
		}
	}

	internal static unsafe void CharAllocatorDestroy(std.df* self, sbyte** _Ptr)
	{
	}

	internal static unsafe void CharAllocatorConstruct(std.df* self, sbyte** _Ptr, sbyte** source)
	{
		if (_Ptr != null) {
			*(int*)_Ptr = *(int*)source;
		}
	}

	/// <summary>
	/// The word at self + 4 is the GCHandle slot for the managed CSDBAdapter. This method and the
	/// DBOperator forwarders after it return the adapter's int result unchanged.
	/// </summary>
	internal static unsafe int DBOperatorGetLastCmdSequence(CLRStrategyFrame.CCLRDBOperator* self, int initDate)
	{
		return DBAdapterRootGet((gw*)((nint)self + 4)).GetLastCmdSequence(initDate);
	}

	internal static unsafe int DBOperatorGetLastCmdSerialID(CLRStrategyFrame.CCLRDBOperator* self)
	{
		return DBAdapterRootGet((gw*)((nint)self + 4)).GetLastCmdSerialID();
	}

	internal static unsafe int DBOperatorInitDate(CLRStrategyFrame.CCLRDBOperator* self, int initDate)
	{
		return DBAdapterRootGet((gw*)((nint)self + 4)).InitDate(initDate);
	}

	internal static unsafe int DBOperatorRestartDataReset(CLRStrategyFrame.CCLRDBOperator* self)
	{
		return DBAdapterRootGet((gw*)((nint)self + 4)).RestartDataReset();
	}

	/// <summary>
	/// Both native structs are turned into new managed objects before the call, so the adapter sees
	/// copies and never reads native memory.
	/// </summary>
	internal static unsafe int DBOperatorTradeCmdInsert(CLRStrategyFrame.CCLRDBOperator* self, CSTCmdDBField* pCmdDB, CSTCmdField* pCmd)
	{
		CLRStrategyFrame.CSSTCmdField cmd;
		CLRStrategyFrame.CSSTCmdDBField cmdDB = new CLRStrategyFrame.CSSTCmdDBField();
		DBOperatorFillCmdDB(self, cmdDB, pCmdDB);
		cmd = new CLRStrategyFrame.CSSTCmdField();
		DBOperatorFillCmd(self, cmd, pCmd);
		return DBAdapterRootGet((gw*)((nint)self + 4)).TradeCmdInsert(cmdDB, cmd);
	}

	internal static unsafe int DBOperatorTradeCmdUpdate(CLRStrategyFrame.CCLRDBOperator* self, CSTCmdDBField* pCmdDB, CSTCmdField* pCmd)
	{
		CLRStrategyFrame.CSSTCmdField cmd;
		CLRStrategyFrame.CSSTCmdDBField cmdDB = new CLRStrategyFrame.CSSTCmdDBField();
		DBOperatorFillCmdDB(self, cmdDB, pCmdDB);
		cmd = new CLRStrategyFrame.CSSTCmdField();
		DBOperatorFillCmd(self, cmd, pCmd);
		return DBAdapterRootGet((gw*)((nint)self + 4)).TradeCmdUpdate(cmdDB, cmd);
	}

	/// <summary>
	/// QryTradeCmd receives the incoming *reqNum. If it returns nonzero, that value is returned at
	/// once and *reqNum and pRecords are left as they were. On success, each list item is written
	/// into pRecords at 976-byte steps and *reqNum becomes the number written. The loop is not
	/// bounded by the incoming *reqNum, so pRecords must have room for every item returned. For
	/// example, 3 items fill offsets 0, 976 and 1952, and *reqNum becomes 3.
	/// </summary>
	internal static unsafe int DBOperatorQryTradeCmd(CLRStrategyFrame.CCLRDBOperator* self, CSTCmdDBField* pCmdDB, int* reqNum, CSTCmdField* pRecords)
	{
		CSTCmdField* record;
		int count, ret;
		System.Collections.Generic.List<CLRStrategyFrame.CSSTCmdField> list;
		CLRStrategyFrame.CSSTCmdDBField cmdDB = new CLRStrategyFrame.CSSTCmdDBField();
		DBOperatorFillCmdDB(self, cmdDB, pCmdDB);
		list = new System.Collections.Generic.List<CLRStrategyFrame.CSSTCmdField>();
		ret = DBAdapterRootGet((gw*)((nint)self + 4)).QryTradeCmd(cmdDB, *reqNum, list);
		if (ret != 0) {
			return ret;
		}
		count = 0;
		CLRStrategyFrame.CSSTCmdField item;
		System.Collections.Generic.List<CLRStrategyFrame.CSSTCmdField>.Enumerator enumerator = list.GetEnumerator();
		// An empty list skips the copy and leaves count at 0, so *reqNum becomes 0.
		if (enumerator.MoveNext()) {
			record = pRecords;
			do {
				item = enumerator.Current;
				DBOperatorCopyCmdToNative(self, record, item);
				count = count + 1;
				record = (CSTCmdField*)((nint)record + 976);
			} while (enumerator.MoveNext());
		}
		*reqNum = count;
		return 0;
	}

	/// <summary>
	/// Copies the order fields at fixed byte offsets into a new managed order. EntrustNo is parsed
	/// from text at offset 260 with atoi, so text that does not start with a number yields 0.
	/// </summary>
	internal static unsafe int DBOperatorTradeCmdOrderInsert(CLRStrategyFrame.CCLRDBOperator* self, CSTCmdDBField* pCmdDB, CSTCmdOrderField* pCmdOrder)
	{
		CLRStrategyFrame.CSSTCmdOrderField order;
		CLRStrategyFrame.CSSTCmdDBField cmdDB = new CLRStrategyFrame.CSSTCmdDBField();
		DBOperatorFillCmdDB(self, cmdDB, pCmdDB);
		order = new CLRStrategyFrame.CSSTCmdOrderField();
		order.CmdId = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdOrder + 96));
		order.ChildCmdId = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdOrder + 128));
		order.EntrustNo = atoi((sbyte*)((nint)pCmdOrder + 260));
		order.SessionNo = *(int*)((nint)pCmdOrder + 292);
		order.EntrustReference = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdOrder + 296));
		order.ConfirmNo = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdOrder + 228));
		order.FundAccount = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdOrder + 210));
		order.ExchangeType = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdOrder + 360));
		order.Code = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdOrder + 364));
		order.EntrustBs = *(sbyte*)((nint)pCmdOrder + 396);
		order.EntrustPrice = *(double*)((nint)pCmdOrder + 400);
		order.EntrustAmount = *(int*)((nint)pCmdOrder + 408);
		order.BusinessAmount = *(int*)((nint)pCmdOrder + 416);
		order.WithdrawAmount = *(int*)((nint)pCmdOrder + 420);
		order.FuturesDirection = *(sbyte*)((nint)pCmdOrder + 397);
		order.EntrustStatus = *(sbyte*)((nint)pCmdOrder + 412);
		order.InitDate = *(int*)((nint)pCmdOrder + 432);
		order.EntrustTime = *(int*)((nint)pCmdOrder + 440);
		return DBAdapterRootGet((gw*)((nint)self + 4)).TradeCmdOrderInsert(cmdDB, order);
	}

	/// <summary>
	/// Reads the text fields at offsets 0, 32, 64 and 104, the action byte at 96 and the int at 100
	/// into the managed object.
	/// </summary>
	internal static unsafe void DBOperatorFillCmdDB(CLRStrategyFrame.CCLRDBOperator* self, CLRStrategyFrame.CSSTCmdDBField csCmdDB, CSTCmdDBField* pCmdDB)
	{
		csCmdDB.UserID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)pCmdDB);
		csCmdDB.StrategyID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdDB + 32));
		csCmdDB.CmdID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdDB + 64));
		csCmdDB.UpdateTradeCmdAction = *(sbyte*)((nint)pCmdDB + 96);
		csCmdDB.ReqNum = *(int*)((nint)pCmdDB + 100);
		csCmdDB.PositionStr = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdDB + 104));
	}

	/// <summary>
	/// Copies field by field from fixed byte offsets. It does not read PositionStr, although
	/// DBOperatorCopyCmdToNative writes it at offset 542 and the callbacks below read it there.
	/// </summary>
	internal static unsafe void DBOperatorFillCmd(CLRStrategyFrame.CCLRDBOperator* self, CLRStrategyFrame.CSSTCmdField csCmd, CSTCmdField* pCmd)
	{
		csCmd.UserID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)pCmd);
		csCmd.TradeAddress = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 96));
		csCmd.OperatorID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 128));
		csCmd.AccountID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 146));
		csCmd.CmdID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 64));
		csCmd.ExchangeID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 164));
		csCmd.InstrumentID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 168));
		csCmd.Direction = *(sbyte*)((nint)pCmd + 200);
		csCmd.OrderVolume = *(int*)((nint)pCmd + 216);
		csCmd.OrderPrice = *(double*)((nint)pCmd + 208);
		csCmd.TriggerID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 32));
		csCmd.TriggerExtraParamLen = *(int*)((nint)pCmd + 220);
		csCmd.TriggerExtraParam = *(int*)((nint)pCmd + 224);
		csCmd.StrategyID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 936));
		csCmd.ExtraParamLen = *(int*)((nint)pCmd + 968);
		csCmd.ExtraParam = *(int*)((nint)pCmd + 972);
		csCmd.TraderId = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 228));
		csCmd.ProdAccount = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 252));
		csCmd.CombiNo = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 270));
		csCmd.CmdRunStatus = *(sbyte*)((nint)pCmd + 642);
		csCmd.StrategyStatus = *(sbyte*)((nint)pCmd + 643);
		csCmd.CmdMessage = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 644));
		csCmd.TradingDay = *(int*)((nint)pCmd + 908);
		csCmd.OrderDate = *(int*)((nint)pCmd + 900);
		csCmd.OrderTime = *(int*)((nint)pCmd + 904);
		csCmd.TradeAmount = *(int*)((nint)pCmd + 912);
		csCmd.CancelAmount = *(int*)((nint)pCmd + 916);
		csCmd.TradePrice = *(double*)((nint)pCmd + 920);
		csCmd.Remarks = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 286));
		csCmd.UpdateTime = *(int*)((nint)pCmd + 932);
	}

	/// <summary>
	/// Reverses DBOperatorFillCmd: each managed field is written back at the offset it was read
	/// from, plus PositionStr at 542. The order of the writes does not matter, because each targets
	/// its own offset.
	/// </summary>
	internal static unsafe void DBOperatorCopyCmdToNative(CLRStrategyFrame.CCLRDBOperator* self, CSTCmdField* cmdField, CLRStrategyFrame.CSSTCmdField csCmdField)
	{
		CLRStrategyFrame.CCLRTools.StringCopyToCpp((sbyte*)cmdField, csCmdField.UserID);
		CLRStrategyFrame.CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 96), csCmdField.TradeAddress);
		CLRStrategyFrame.CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 128), csCmdField.OperatorID);
		CLRStrategyFrame.CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 146), csCmdField.AccountID);
		CLRStrategyFrame.CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 64), csCmdField.CmdID);
		CLRStrategyFrame.CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 542), csCmdField.PositionStr);
		CLRStrategyFrame.CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 32), csCmdField.TriggerID);
		*(int*)((nint)cmdField + 220) = csCmdField.TriggerExtraParamLen;
		*(int*)((nint)cmdField + 224) = csCmdField.TriggerExtraParam;
		CLRStrategyFrame.CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 936), csCmdField.StrategyID);
		*(int*)((nint)cmdField + 968) = csCmdField.ExtraParamLen;
		*(int*)((nint)cmdField + 972) = csCmdField.ExtraParam;
		CLRStrategyFrame.CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 228), csCmdField.TraderId);
		CLRStrategyFrame.CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 252), csCmdField.ProdAccount);
		CLRStrategyFrame.CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 164), csCmdField.ExchangeID);
		CLRStrategyFrame.CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 168), csCmdField.InstrumentID);
		*(sbyte*)((nint)cmdField + 200) = csCmdField.Direction;
		*(int*)((nint)cmdField + 216) = csCmdField.OrderVolume;
		*(double*)((nint)cmdField + 208) = csCmdField.OrderPrice;
		CLRStrategyFrame.CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 270), csCmdField.CombiNo);
		*(sbyte*)((nint)cmdField + 642) = csCmdField.CmdRunStatus;
		*(sbyte*)((nint)cmdField + 643) = csCmdField.StrategyStatus;
		CLRStrategyFrame.CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 644), csCmdField.CmdMessage);
		*(int*)((nint)cmdField + 908) = csCmdField.TradingDay;
		*(int*)((nint)cmdField + 900) = csCmdField.OrderDate;
		*(int*)((nint)cmdField + 904) = csCmdField.OrderTime;
		*(int*)((nint)cmdField + 912) = csCmdField.TradeAmount;
		*(double*)((nint)cmdField + 920) = csCmdField.TradePrice;
		*(int*)((nint)cmdField + 916) = csCmdField.CancelAmount;
		CLRStrategyFrame.CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 286), csCmdField.Remarks);
		*(int*)((nint)cmdField + 932) = csCmdField.UpdateTime;
	}

	/// <summary>
	/// Reads the first 4 bytes of the slot as the IntPtr of a GCHandle, which assumes 4-byte
	/// pointers, and returns its target cast to CSDBAdapter. Before DBAdapterRootAssign runs, the
	/// target is null.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe CLRStrategyFrame.CSDBAdapter DBAdapterRootGet(gw* self)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		return (CLRStrategyFrame.CSDBAdapter)handle.Target;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot so it no longer holds the freed handle. It must run at
	/// most once for each construct.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void DBAdapterRootDestruct(gw* self)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		handle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Allocates a normal GCHandle with a null target and stores it in the slot. The object is set
	/// later through DBAdapterRootAssign. The construct must come before Assign, Get or Destruct,
	/// which all read this slot.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe gw* DBAdapterRootConstruct(gw* self)
	{
		System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
		*(void**)self = handle.ToPointer();
		return self;
	}

	/// <summary>
	/// Wraps pSpi in a new managed CCLRMdAdapterSpi and registers it with the adapter whose handle
	/// is at self + 4.
	/// </summary>
	internal static unsafe void MdApiRegisterSpi(CLRStrategyFrame.CCLRMdAdapterApi_impl* self, CMdAdapterSpi* pSpi)
	{
		CLRStrategyFrame.CCLRMdAdapterSpi spi = new CLRStrategyFrame.CCLRMdAdapterSpi(pSpi);
		MdAdapterRootGet((hh*)((nint)self + 4)).RegisterSpi(spi);
	}

	/// <summary>
	/// Each native request is 36 bytes, with exchange text at offset 0 and instrument text at
	/// offset 4. For example, nCount 2 reads entries at offsets 0 and 36. An nCount of 0 or less
	/// sends an empty list. The result is always 0, whatever SubscribeQuote does.
	/// </summary>
	internal static unsafe int MdApiSubscribeMarketData(CLRStrategyFrame.CCLRMdAdapterApi_impl* self, CSTReqDepthMarketDataField* reqData, int nCount)
	{
		CSTReqDepthMarketDataField* item;
		CLRStrategyFrame.CSHSSubscribeMarketField field;
		int remaining;
		System.Collections.Generic.List<CLRStrategyFrame.CSHSSubscribeMarketField> list = new System.Collections.Generic.List<CLRStrategyFrame.CSHSSubscribeMarketField>();
		if (0 < nCount) {
			item = reqData;
			remaining = nCount;
			do {
				field = new CLRStrategyFrame.CSHSSubscribeMarketField();
				field.ExchangeID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)item);
				field.InstrumentID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)item + 4));
				list.Add(field);
				item = (CSTReqDepthMarketDataField*)((nint)item + 36);
				remaining = remaining - 1;
			} while ((uint)remaining > 0u);
		}
		MdAdapterRootGet((hh*)((nint)self + 4)).SubscribeQuote(list);
		return 0;
	}

	/// <summary>
	/// Returns 0 and forwards nothing to the adapter.
	/// </summary>
	internal static unsafe int MdApiUnSubscribeMarketData(CLRStrategyFrame.CCLRMdAdapterApi_impl* self, CSTReqDepthMarketDataField* reqData, int nCount)
	{
		return 0;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe CLRStrategyFrame.CCLRMdAdapterApi MdAdapterRootGet(hh* self)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		return (CLRStrategyFrame.CCLRMdAdapterApi)handle.Target;
	}

	/// <summary>
	/// Returns 0 without reading its arguments or calling the adapter.
	/// </summary>
	internal static unsafe int TradeApiLogin(CLRStrategyFrame.CCLRTradeAdapterApi_impl* self, sbyte* szTradeAddress, sbyte* szOperator, sbyte* szPassword)
	{
		return 0;
	}

	/// <summary>
	/// Both native strings are converted to managed strings, and the adapter's result is returned
	/// unchanged.
	/// </summary>
	internal static unsafe int TradeApiGetUserConnectionSessionID(CLRStrategyFrame.CCLRTradeAdapterApi_impl* self, sbyte* szTradeAddress, sbyte* szOperator)
	{
		return TradeAdapterRootGet((hx*)((nint)self + 4)).GetUserConnectionSessionID(CLRStrategyFrame.CCLRTools.PtrCharToString(szTradeAddress), CLRStrategyFrame.CCLRTools.PtrCharToString(szOperator));
	}

	internal static unsafe void TradeApiRegisterSpi(CLRStrategyFrame.CCLRTradeAdapterApi_impl* self, CTradeAdapterSpi* pSpi)
	{
		CLRStrategyFrame.CCLRTradeAdapterSpi spi = new CLRStrategyFrame.CCLRTradeAdapterSpi(pSpi);
		TradeAdapterRootGet((hx*)((nint)self + 4)).RegisterSpi(spi);
	}

	internal static unsafe int TradeApiReqQryDepthMarketData(CLRStrategyFrame.CCLRTradeAdapterApi_impl* self, CSTReqQryDepthMarketDataField* pReqQryDepthMarketData)
	{
		CLRStrategyFrame.CSHSReqMarketSnapshotField req = new CLRStrategyFrame.CSHSReqMarketSnapshotField();
		req.ExchangeID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)pReqQryDepthMarketData);
		req.InstrumentID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pReqQryDepthMarketData + 4));
		return TradeAdapterRootGet((hx*)((nint)self + 4)).ReqQryMarketData(req);
	}

	/// <summary>
	/// Maps the native insert request into a new managed entrust request at fixed offsets.
	/// nRequestID and the adapter's result pass through unchanged.
	/// </summary>
	internal static unsafe int TradeApiReqCmdInsert(CLRStrategyFrame.CCLRTradeAdapterApi_impl* self, CSTCmdInsertField* pCmdInsert, int nRequestID)
	{
		CLRStrategyFrame.CSHSReqEntrustField req = new CLRStrategyFrame.CSHSReqEntrustField();
		req.TradeAddress = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)pCmdInsert);
		req.OperatorNo = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 32));
		req.FundAccount = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 50));
		req.ExchangeType = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 68));
		req.EntrustCode = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 72));
		req.EntrustBs = *(sbyte*)((nint)pCmdInsert + 104);
		req.EntrustKp = *(sbyte*)((nint)pCmdInsert + 105);
		req.EntrustAmount = *(int*)((nint)pCmdInsert + 120);
		req.EntrustPrice = *(double*)((nint)pCmdInsert + 112);
		req.Hedge = *(sbyte*)((nint)pCmdInsert + 106);
		req.EntrustReference = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 124));
		req.StpOrderRef = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 156));
		req.TraderId = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 209));
		req.ProdAccount = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 233));
		req.CombiNo = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 251));
		return TradeAdapterRootGet((hx*)((nint)self + 4)).ReqOrderInsert(req, nRequestID);
	}

	/// <summary>
	/// Same mapping for a withdraw request. EntrustNo is parsed from text at offset 100 with atoi.
	/// </summary>
	internal static unsafe int TradeApiReqCmdAction(CLRStrategyFrame.CCLRTradeAdapterApi_impl* self, CSTCmdActionField* pCmdAction, int nRequestID)
	{
		CLRStrategyFrame.CSHSReqWithdrawField req = new CLRStrategyFrame.CSHSReqWithdrawField();
		req.OperatorNo = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 32));
		req.ProdAccount = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 316));
		req.FundAccount = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 50));
		req.EntrustNo = atoi((sbyte*)((nint)pCmdAction + 100));
		req.ExchangeType = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 232));
		req.EntrustCode = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 236));
		req.ConfirmId = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 68));
		req.SessionNo = *(int*)((nint)pCmdAction + 132);
		req.EntrustReference = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 136));
		req.StpOrderRef = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 168));
		req.WithdrawReference = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 200));
		req.ActionFlag = *(sbyte*)((nint)pCmdAction + 284);
		req.EntrustAmount = *(int*)((nint)pCmdAction + 280);
		req.EntrustPrice = *(double*)((nint)pCmdAction + 272);
		req.InitDate = *(int*)((nint)pCmdAction + 288);
		return TradeAdapterRootGet((hx*)((nint)self + 4)).ReqOrderAction(req, nRequestID);
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe CLRStrategyFrame.CCLRTradeAdapterApi TradeAdapterRootGet(hx* self)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		return (CLRStrategyFrame.CCLRTradeAdapterApi)handle.Target;
	}

	/// <summary>
	/// These CTradeCmdFrmSpi handlers are empty, so calling them has no effect. The ClrCmdSpi
	/// versions further down are the ones that forward to managed code.
	/// </summary>
	internal static unsafe void CmdFrmSpiOnRspCmdInsert(CTradeCmdFrmSpi* self, CSTRspCmdInsertField* pRspCmdInsert, CSTRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal static unsafe void CmdFrmSpiOnRspCmdAction(CTradeCmdFrmSpi* self, CSTRspCmdActionField* pRspCmdAction, CSTRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal static unsafe void CmdFrmSpiOnRspQryCmd(CTradeCmdFrmSpi* self, CSTCmdField* pCmd, CSTRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal static unsafe void CmdFrmSpiOnRtnCmd(CTradeCmdFrmSpi* self, CSTCmdField* pCmd, CSTRspInfoField* pRspInfo)
	{
	}

	internal static unsafe void CmdFrmSpiOnRtnTradeCmdRisk(CTradeCmdFrmSpi* self, CSTCmdField* pCmd, CSTCmdRiskField* pCmdRisk)
	{
	}

	internal static unsafe void CmdFrmSpiOnRspQryCmdStatus(CTradeCmdFrmSpi* self, CSTCmdStatusField* pCmdStatus, CSTRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal static unsafe void CmdFrmSpiOnRspQryCmdOrder(CTradeCmdFrmSpi* self, CSTCmdOrderField* pCmdOrder, CSTRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal static unsafe void CmdFrmSpiOnRtnCmdOrder(CTradeCmdFrmSpi* self, CSTCmdOrderField* pCmdOrder)
	{
	}

	/// <summary>
	/// pRspInfo is read without a null check, so it must point to a valid record: error id at
	/// offset 0 and message text at offset 4. A null pRspCmdInsert still delivers the error info,
	/// paired with a null response object. Run status, dates and StrategyID sit at offsets 542 to
	/// 592 in this response layout, unlike CSTCmdField.
	/// </summary>
	internal static unsafe void ClrCmdSpiOnRspCmdInsert(CLRStrategyFrame.CCLRTradeCmdFrmSpi* self, CSTRspCmdInsertField* pRspCmdInsert, CSTRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast)
	{
		CLRStrategyFrame.CSSTRspCmdInsertField rsp;
		CLRStrategyFrame.CSHSAnsInfoField info = new CLRStrategyFrame.CSHSAnsInfoField();
		info.ErrorID = *(int*)pRspInfo;
		info.ErrorMsg = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspInfo + 4));
		if (pRspCmdInsert != null) {
			rsp = new CLRStrategyFrame.CSSTRspCmdInsertField();
			rsp.UserID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)pRspCmdInsert);
			rsp.TradeAddress = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 96));
			rsp.OperatorID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 128));
			rsp.AccountID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 146));
			rsp.CmdID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 64));
			rsp.ExchangeID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 164));
			rsp.InstrumentID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 168));
			rsp.Direction = *(sbyte*)((nint)pRspCmdInsert + 200);
			rsp.OrderPrice = *(double*)((nint)pRspCmdInsert + 208);
			rsp.OrderVolume = *(int*)((nint)pRspCmdInsert + 216);
			rsp.TraderId = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 228));
			rsp.ProdAccount = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 252));
			rsp.CombiNo = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 270));
			rsp.Remarks = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 286));
			rsp.CmdRunStatus = *(sbyte*)((nint)pRspCmdInsert + 542);
			rsp.StrategyStatus = *(sbyte*)((nint)pRspCmdInsert + 543);
			rsp.OrderDate = *(int*)((nint)pRspCmdInsert + 544);
			rsp.OrderTime = *(int*)((nint)pRspCmdInsert + 548);
			rsp.TradingDay = *(int*)((nint)pRspCmdInsert + 552);
			rsp.StrategyID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 556));
			rsp.ExtraParamLen = *(int*)((nint)pRspCmdInsert + 588);
			rsp.ExtraParam = *(int*)((nint)pRspCmdInsert + 592);
			rsp.TriggerID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 32));
			rsp.TriggerExtraParamLen = *(int*)((nint)pRspCmdInsert + 220);
			rsp.TriggerExtraParam = *(int*)((nint)pRspCmdInsert + 224);
			CmdSpiRootGet((iq*)((nint)self + 4)).OnRspCmdInsert(rsp, info, nRequestID, bIsLast);
		} else {
			CmdSpiRootGet((iq*)((nint)self + 4)).OnRspCmdInsert(null, info, nRequestID, bIsLast);
		}
	}

	/// <summary>
	/// Same contract as ClrCmdSpiOnRspCmdInsert. Offsets follow the action response layout: price
	/// at 200, StrategyID at 478 and run status at 476.
	/// </summary>
	internal static unsafe void ClrCmdSpiOnRspCmdAction(CLRStrategyFrame.CCLRTradeCmdFrmSpi* self, CSTRspCmdActionField* pRspCmdAction, CSTRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast)
	{
		CLRStrategyFrame.CSSTRspCmdActionField rsp;
		CLRStrategyFrame.CSHSAnsInfoField info = new CLRStrategyFrame.CSHSAnsInfoField();
		info.ErrorID = *(int*)pRspInfo;
		info.ErrorMsg = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspInfo + 4));
		if (pRspCmdAction != null) {
			rsp = new CLRStrategyFrame.CSSTRspCmdActionField();
			rsp.UserID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)pRspCmdAction);
			rsp.CmdID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 64));
			rsp.TradeAddress = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 96));
			rsp.OperatorID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 128));
			rsp.AccountID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 146));
			rsp.ExchangeID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 164));
			rsp.InstrumentID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 168));
			rsp.OrderPrice = *(double*)((nint)pRspCmdAction + 200);
			rsp.OrderVolume = *(int*)((nint)pRspCmdAction + 208);
			rsp.StrategyID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 478));
			rsp.ExtraParamLen = *(int*)((nint)pRspCmdAction + 512);
			rsp.ExtraParam = *(int*)((nint)pRspCmdAction + 516);
			rsp.TriggerID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 32));
			rsp.TriggerExtraParamLen = *(int*)((nint)pRspCmdAction + 212);
			rsp.TriggerExtraParam = *(int*)((nint)pRspCmdAction + 216);
			rsp.CmdRunStatus = *(sbyte*)((nint)pRspCmdAction + 476);
			rsp.StrategyStatus = *(sbyte*)((nint)pRspCmdAction + 477);
			CmdSpiRootGet((iq*)((nint)self + 4)).OnRspCmdAction(rsp, info, nRequestID, bIsLast);
		} else {
			CmdSpiRootGet((iq*)((nint)self + 4)).OnRspCmdAction(null, info, nRequestID, bIsLast);
		}
	}

	/// <summary>
	/// Same contract. A null pCmd forwards null, and PositionStr is read at offset 542 here.
	/// </summary>
	internal static unsafe void ClrCmdSpiOnRspQryCmd(CLRStrategyFrame.CCLRTradeCmdFrmSpi* self, CSTCmdField* pCmd, CSTRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast)
	{
		CLRStrategyFrame.CSSTCmdField cmd;
		CLRStrategyFrame.CSHSAnsInfoField info = new CLRStrategyFrame.CSHSAnsInfoField();
		info.ErrorID = *(int*)pRspInfo;
		info.ErrorMsg = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspInfo + 4));
		if (pCmd != null) {
			cmd = new CLRStrategyFrame.CSSTCmdField();
			cmd.UserID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)pCmd);
			cmd.TradeAddress = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 96));
			cmd.OperatorID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 128));
			cmd.AccountID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 146));
			cmd.CmdID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 64));
			cmd.ExchangeID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 164));
			cmd.InstrumentID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 168));
			cmd.Direction = *(sbyte*)((nint)pCmd + 200);
			cmd.OrderPrice = *(double*)((nint)pCmd + 208);
			cmd.OrderVolume = *(int*)((nint)pCmd + 216);
			cmd.StrategyID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 936));
			cmd.ExtraParamLen = *(int*)((nint)pCmd + 968);
			cmd.ExtraParam = *(int*)((nint)pCmd + 972);
			cmd.TriggerID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 32));
			cmd.TriggerExtraParamLen = *(int*)((nint)pCmd + 220);
			cmd.TriggerExtraParam = *(int*)((nint)pCmd + 224);
			cmd.TraderId = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 228));
			cmd.ProdAccount = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 252));
			cmd.CombiNo = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 270));
			cmd.PositionStr = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 542));
			cmd.CmdRunStatus = *(sbyte*)((nint)pCmd + 642);
			cmd.StrategyStatus = *(sbyte*)((nint)pCmd + 643);
			cmd.CmdMessage = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 644));
			cmd.OrderDate = *(int*)((nint)pCmd + 900);
			cmd.OrderTime = *(int*)((nint)pCmd + 904);
			cmd.TradingDay = *(int*)((nint)pCmd + 908);
			cmd.TradeAmount = *(int*)((nint)pCmd + 912);
			cmd.CancelAmount = *(int*)((nint)pCmd + 916);
			cmd.TradePrice = *(double*)((nint)pCmd + 920);
			cmd.Remarks = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 286));
			cmd.UpdateTime = *(int*)((nint)pCmd + 932);
			CmdSpiRootGet((iq*)((nint)self + 4)).OnRspQryCmd(cmd, info, nRequestID, bIsLast);
		} else {
			CmdSpiRootGet((iq*)((nint)self + 4)).OnRspQryCmd(null, info, nRequestID, bIsLast);
		}
	}

	/// <summary>
	/// Neither pCmd nor pRspInfo is checked for null, so both must be valid.
	/// </summary>
	internal static unsafe void ClrCmdSpiOnRtnCmd(CLRStrategyFrame.CCLRTradeCmdFrmSpi* self, CSTCmdField* pCmd, CSTRspInfoField* pRspInfo)
	{
		CLRStrategyFrame.CSSTCmdField cmd;
		CLRStrategyFrame.CSHSAnsInfoField info = new CLRStrategyFrame.CSHSAnsInfoField();
		info.ErrorID = *(int*)pRspInfo;
		info.ErrorMsg = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspInfo + 4));
		cmd = new CLRStrategyFrame.CSSTCmdField();
		cmd.UserID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)pCmd);
		cmd.TradeAddress = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 96));
		cmd.OperatorID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 128));
		cmd.AccountID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 146));
		cmd.CmdID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 64));
		cmd.ExchangeID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 164));
		cmd.InstrumentID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 168));
		cmd.Direction = *(sbyte*)((nint)pCmd + 200);
		cmd.OrderPrice = *(double*)((nint)pCmd + 208);
		cmd.OrderVolume = *(int*)((nint)pCmd + 216);
		cmd.StrategyID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 936));
		cmd.ExtraParamLen = *(int*)((nint)pCmd + 968);
		cmd.ExtraParam = *(int*)((nint)pCmd + 972);
		cmd.TriggerID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 32));
		cmd.TriggerExtraParamLen = *(int*)((nint)pCmd + 220);
		cmd.TriggerExtraParam = *(int*)((nint)pCmd + 224);
		cmd.TraderId = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 228));
		cmd.ProdAccount = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 252));
		cmd.CombiNo = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 270));
		cmd.PositionStr = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 542));
		cmd.CmdRunStatus = *(sbyte*)((nint)pCmd + 642);
		cmd.StrategyStatus = *(sbyte*)((nint)pCmd + 643);
		cmd.CmdMessage = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 644));
		cmd.OrderDate = *(int*)((nint)pCmd + 900);
		cmd.OrderTime = *(int*)((nint)pCmd + 904);
		cmd.TradingDay = *(int*)((nint)pCmd + 908);
		cmd.TradeAmount = *(int*)((nint)pCmd + 912);
		cmd.CancelAmount = *(int*)((nint)pCmd + 916);
		cmd.TradePrice = *(double*)((nint)pCmd + 920);
		cmd.Remarks = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 286));
		cmd.UpdateTime = *(int*)((nint)pCmd + 932);
		CmdSpiRootGet((iq*)((nint)self + 4)).OnRtnCmd(cmd, info);
	}

	/// <summary>
	/// The risk record holds a type byte at offset 0, an id at 4 and content text at 8. Unlike
	/// ClrCmdSpiOnRtnCmd, Remarks and UpdateTime are not copied into cmd.
	/// </summary>
	internal static unsafe void ClrCmdSpiOnRtnTradeCmdRisk(CLRStrategyFrame.CCLRTradeCmdFrmSpi* self, CSTCmdField* pCmd, CSTCmdRiskField* pCmdRisk)
	{
		CLRStrategyFrame.CSSTCmdField cmd;
		CLRStrategyFrame.CSHSCmdRiskField risk = new CLRStrategyFrame.CSHSCmdRiskField();
		risk.RiskType = *(sbyte*)pCmdRisk;
		risk.RiskID = *(int*)((nint)pCmdRisk + 4);
		risk.RiskContent = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmdRisk + 8));
		cmd = new CLRStrategyFrame.CSSTCmdField();
		cmd.UserID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)pCmd);
		cmd.TradeAddress = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 96));
		cmd.OperatorID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 128));
		cmd.AccountID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 146));
		cmd.CmdID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 64));
		cmd.ExchangeID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 164));
		cmd.InstrumentID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 168));
		cmd.Direction = *(sbyte*)((nint)pCmd + 200);
		cmd.OrderPrice = *(double*)((nint)pCmd + 208);
		cmd.OrderVolume = *(int*)((nint)pCmd + 216);
		cmd.StrategyID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 936));
		cmd.ExtraParamLen = *(int*)((nint)pCmd + 968);
		cmd.ExtraParam = *(int*)((nint)pCmd + 972);
		cmd.TriggerID = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 32));
		cmd.TriggerExtraParamLen = *(int*)((nint)pCmd + 220);
		cmd.TriggerExtraParam = *(int*)((nint)pCmd + 224);
		cmd.TraderId = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 228));
		cmd.ProdAccount = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 252));
		cmd.CombiNo = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 270));
		cmd.PositionStr = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 542));
		cmd.CmdRunStatus = *(sbyte*)((nint)pCmd + 642);
		cmd.StrategyStatus = *(sbyte*)((nint)pCmd + 643);
		cmd.CmdMessage = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 644));
		cmd.OrderDate = *(int*)((nint)pCmd + 900);
		cmd.OrderTime = *(int*)((nint)pCmd + 904);
		cmd.TradingDay = *(int*)((nint)pCmd + 908);
		cmd.TradeAmount = *(int*)((nint)pCmd + 912);
		cmd.CancelAmount = *(int*)((nint)pCmd + 916);
		cmd.TradePrice = *(double*)((nint)pCmd + 920);
		CmdSpiRootGet((iq*)((nint)self + 4)).OnRtnTradeCmdRisk(cmd, risk);
	}

	/// <summary>
	/// Empty, so a status query response reaches no managed handler.
	/// </summary>
	internal static unsafe void ClrCmdSpiOnRspQryCmdStatus(CLRStrategyFrame.CCLRTradeCmdFrmSpi* self, CSTCmdStatusField* pCmdStatus, CSTRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// STOrderFieldToCSHSEntrust builds the managed order from pCmdOrder. A null order forwards
	/// null together with the error info.
	/// </summary>
	internal static unsafe void ClrCmdSpiOnRspQryCmdOrder(CLRStrategyFrame.CCLRTradeCmdFrmSpi* self, CSTCmdOrderField* pCmdOrder, CSTRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast)
	{
		CLRStrategyFrame.CSHSAnsInfoField info = new CLRStrategyFrame.CSHSAnsInfoField();
		info.ErrorID = *(int*)pRspInfo;
		info.ErrorMsg = CLRStrategyFrame.CCLRTools.PtrCharToString((sbyte*)((nint)pRspInfo + 4));
		if (pCmdOrder != null) {
			CmdSpiRootGet((iq*)((nint)self + 4)).OnRspQryCmdOrder(CLRStrategyFrame.CCLRTools.STOrderFieldToCSHSEntrust(pCmdOrder), info, nRequestID, bIsLast);
		} else {
			CmdSpiRootGet((iq*)((nint)self + 4)).OnRspQryCmdOrder(null, info, nRequestID, bIsLast);
		}
	}

	/// <summary>
	/// pCmdOrder is passed on without a null check.
	/// </summary>
	internal static unsafe void ClrCmdSpiOnRtnCmdOrder(CLRStrategyFrame.CCLRTradeCmdFrmSpi* self, CSTCmdOrderField* pCmdOrder)
	{
		CmdSpiRootGet((iq*)((nint)self + 4)).OnRtnCmdOrder(CLRStrategyFrame.CCLRTools.STOrderFieldToCSHSEntrust(pCmdOrder));
	}

	/// <summary>
	/// Same GCHandle slot scheme as DBAdapterRootGet, with CSCMDSpi as the target type.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe CLRStrategyFrame.CSCMDSpi CmdSpiRootGet(iq* self)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		return (CLRStrategyFrame.CSCMDSpi)handle.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void CmdSpiRootDestruct(iq* self)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		handle.Free();
		*(int*)self = 0;
	}

	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe iq* CmdSpiRootConstruct(iq* self)
	{
		System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
		*(void**)self = handle.ToPointer();
		return self;
	}

	/// <summary>
	/// Returns unmanaged ANSI memory that must be released with MarshalFreeAnsi. A null string
	/// gives IntPtr.Zero.
	/// </summary>
	internal static nint MarshalStringToAnsi(string src)
	{
		return System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(src);
	}

	internal static void MarshalFreeAnsi(nint src)
	{
		System.Runtime.InteropServices.Marshal.FreeHGlobal(src);
	}

	/// <summary>
	/// Runs vd(self), then deletes the 8-byte object only when bit 0 of flags is set. It returns
	/// self either way. For example, flags 1 frees the object, while 0 only runs vd.
	/// </summary>
	internal static unsafe void* TradeApiScalarDeletingDestructor(CLRStrategyFrame.CCLRTradeAdapterApi_impl* self, uint flags)
	{
		vd(self);
		if ((flags & 1u) != 0u) {
			delete((void*)self, 8u);
		}
		return (void*)self;
	}

	internal static unsafe void* MdApiScalarDeletingDestructor(CLRStrategyFrame.CCLRMdAdapterApi_impl* self, uint flags)
	{
		vg(self);
		if ((flags & 1u) != 0u) {
			delete((void*)self, 8u);
		}
		return (void*)self;
	}

	/// <summary>
	/// Same as MdAdapterRootGet: returns the target of the handle in the slot.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe CLRStrategyFrame.CCLRMdAdapterApi MdAdapterRootTarget(hh* self)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		return (CLRStrategyFrame.CCLRMdAdapterApi)handle.Target;
	}

	/// <summary>
	/// Replaces only the handle's target. The handle in the slot stays the same, so other readers
	/// see the new object.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe hh* MdAdapterRootAssign(hh* self, CLRStrategyFrame.CCLRMdAdapterApi value)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		handle.Target = (object)value;
		return self;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void MdAdapterRootDestruct(hh* self)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		handle.Free();
		*(int*)self = 0;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe hh* MdAdapterRootConstruct(hh* self)
	{
		System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
		*(void**)self = handle.ToPointer();
		return self;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe CLRStrategyFrame.CCLRTradeAdapterApi TradeAdapterRootTarget(hx* self)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		return (CLRStrategyFrame.CCLRTradeAdapterApi)handle.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe hx* TradeAdapterRootAssign(hx* self, CLRStrategyFrame.CCLRTradeAdapterApi value)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		handle.Target = (object)value;
		return self;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void TradeAdapterRootDestruct(hx* self)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		handle.Free();
		*(int*)self = 0;
	}

	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe hx* TradeAdapterRootConstruct(hx* self)
	{
		System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
		*(void**)self = handle.ToPointer();
		return self;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe gw* DBAdapterRootAssign(gw* self, CLRStrategyFrame.CSDBAdapter value)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		handle.Target = (object)value;
		return self;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe iq* CmdSpiRootAssign(iq* self, CLRStrategyFrame.CSCMDSpi value)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		handle.Target = (object)value;
		return self;
	}

	/// <summary>
	/// Each of the three throw helpers always throws and never returns.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException)
	{
		throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new b.ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, System.Exception innerException)
	{
		throw new b.ModuleLoadException(errorMessage, innerException);
	}

	internal static void RegisterModuleUninitializer(System.EventHandler handler)
	{
		b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// The native GUID holds a 32-bit value at offset 0, 16-bit values at 4 and 6, and 8 single
	/// bytes at 8 to 15, matching the argument order of the System.Guid constructor.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe System.Guid FromGUID(_GUID* guid)
	{
		System.Guid result = new System.Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
		return result;
	}

	/// <summary>
	/// Returns true only when __scrt_native_dllmain_reason is greater than 1. The values 0 and 1
	/// give false.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		int result;
		if (__scrt_native_dllmain_reason > 1u) {
			result = 1;
		} else {
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// Only returns 0. The KeepAlive call changes no state.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe int DoNothing(void* cookie)
	{
		System.GC.KeepAlive((object)int.MaxValue);
		return 0;
	}

	/// <summary>
	/// Because &amp;&amp; binds tighter than ||, the result is true when wd() is true and of is
	/// false. It is also true when we() is true, om is false and the native startup state is
	/// uninitialized.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		int result;
		if (wd() && !of || we() && !om && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized) {
			result = 1;
		} else {
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool NeedsUninitialization()
	{
		return od;
	}

	/// <summary>
	/// InitInitialized and the Init* methods after it reset their field to 0, false or
	/// b.Progress.NotStarted.
	/// </summary>
	internal static void InitInitialized()
	{
		Initialized = 0;
	}

	internal static void InitUninitialized()
	{
		Uninitialized = 0;
	}

	internal static void InitIsDefaultDomain()
	{
		IsDefaultDomain = false;
	}

	internal static void InitInitializedVtables()
	{
		InitializedVtables = b.Progress.NotStarted;
	}

	internal static void InitInitializedNative()
	{
		InitializedNative = b.Progress.NotStarted;
	}

	internal static void InitInitializedPerProcess()
	{
		InitializedPerProcess = b.Progress.NotStarted;
	}

	internal static void InitInitializedPerAppDomain()
	{
		InitializedPerAppDomain = b.Progress.NotStarted;
	}

	/// <summary>
	/// The message is stored first so that, if wh throws, LanguageSupportInitialize reports this
	/// stage.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe void InitializeDefaultAppDomain(b.LanguageSupport* self)
	{
		StringRootAssign((jl*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		wh();
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void InitializeUninitializer(b.LanguageSupport* self)
	{
		// Stores the message for this stage, then registers DomainUnload with the module
		// uninitializer.
		StringRootAssign((jl*)self, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(new System.EventHandler(Module1.DomainUnload));
	}

	[System.Security.SecurityCritical]
	internal static void UninitializeAppDomain()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs _exit_callback and clears of. Only when oj is set does it run _cexit and mark the
	/// native startup state uninitialized, clearing oj so that happens once. om is always cleared,
	/// and the result is always 0.
	/// </summary>
	[System.Security.SecurityCritical]
	internal static unsafe int UninitializeDefaultDomain(void* cookie)
	{
		_exit_callback();
		of = false;
		if (oj) {
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			oj = false;
		}
		om = false;
		return 0;
	}

	[System.Runtime.ConstrainedExecution.PrePrepareMethod]
	[System.Security.SecurityCritical]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	internal static void DomainUnload(object source, System.EventArgs arguments)
	{
		if (Initialized != 0 && System.Threading.Interlocked.Exchange(ref Uninitialized, 1) == 0) {
			// og is decremented first, and only the call that takes it to 0 runs wy after the
			// app-domain teardown. For example, og 2 becomes 1, and wy is skipped.
			bool lastReference = System.Threading.Interlocked.Decrement(ref og) == 0;
			UninitializeAppDomain();
			if (lastReference) {
				wy();
			}
		}
	}

	/// <summary>
	/// Undoes the og increment made in LanguageSupportInitialize. Any exception raised here is
	/// turned into a nested load exception that carries both the original and the new exception.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	internal static unsafe void Cleanup(b.LanguageSupport* self, System.Exception innerException)
	{
		try {
			bool lastReference = System.Threading.Interlocked.Decrement(ref og) == 0;
			UninitializeAppDomain();
			if (lastReference) {
				wy();
			}
		} catch (System.Exception nested) {
			ThrowNestedModuleLoadException(innerException, nested);
		} catch {
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// The string slot sits at the start of LanguageSupport. The construct and destruct here must
	/// be paired like the other root slots.
	/// </summary>
	[System.Security.SecurityCritical]
	internal static unsafe b.LanguageSupport* LanguageSupportConstruct(b.LanguageSupport* self)
	{
		StringRootConstruct((jl*)self);
		return self;
	}

	[System.Security.SecurityCritical]
	internal static unsafe void LanguageSupportDestruct(b.LanguageSupport* self)
	{
		StringRootDestruct((jl*)self);
	}

	[System.Security.SecurityCritical]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void LanguageSupportInitialize(b.LanguageSupport* self)
	{
		// referenced records whether og was incremented, so a failure before the increment does
		// not call Cleanup and decrement it.
		bool referenced = false;
		System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
		try {
			StringRootAssign((jl*)self, "The C++ module failed to load.\n");
			// The increment sits in the finally block of a constrained region. A thread abort
			// cannot cut into a finally block, so og and referenced stay in step.
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try {
			} finally {
				System.Threading.Interlocked.Increment(ref og);
				referenced = true;
			}
			wv(self);
		} catch (System.Exception ex) {
			if (referenced) {
				Cleanup(self, ex);
			}
			// The message comes from the slot, so it names the last stage that stored a message
			// before the failure.
			ThrowModuleLoadException(StringRootGet((jl*)self), ex);
		} catch {
			if (referenced) {
				Cleanup(self, null);
			}
			ThrowModuleLoadException(StringRootGet((jl*)self), (System.Exception)null);
		}
	}

	/// <summary>
	/// StringRootGet, StringRootAssign, StringRootDestruct and StringRootConstruct use the same
	/// GCHandle slot scheme as the adapter roots, with a string as the target.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe string StringRootGet(jl* self)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		return (string)handle.Target;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe jl* StringRootAssign(jl* self, string value)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		handle.Target = (object)value;
		return self;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void StringRootDestruct(jl* self)
	{
		nint ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		handle.Free();
		*(int*)self = 0;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe jl* StringRootConstruct(jl* self)
	{
		System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
		*(void**)self = handle.ToPointer();
		return self;
	}

	/// <summary>
	/// Forwards to the overload that takes a uint count, with count converted to uint.
	/// </summary>
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	[System.Security.SecurityCritical]
	internal static unsafe void __ehvec_dtor(void* ptr, uint size, int count, delegate*<void*, void> destructor)
	{
		__ehvec_dtor(ptr, size, (uint)count, destructor);
	}

	/// <summary>
	/// Turns LockHandle back into a GCHandle and boxes it. It returns null when no handle is
	/// stored.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe System.ValueType GetLockHandle()
	{
		if (LockHandle != null) {
			nint ptr = new System.IntPtr(LockHandle);
			return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(ptr);
		}
		return null;
	}

	/// <summary>
	/// LockHandle is cleared before xl(value) runs.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void SetLockObject(object value)
	{
		LockHandle = null;
		xl(value);
	}

	/// <summary>
	/// True when xm() returns a non-null object.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsLockInitialized()
	{
		int result;
		if (xm() == null) {
			result = 0;
		} else {
			result = 1;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// The first reference creates a new lock object and resets the count to 0 before the
	/// increment, so the count is 1 after that call.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static void AddLockReference()
	{
		if (!Module1.IsLockInitialized()) {
			Module1.SetLockObject(new object());
			LockRefCount = 0;
		}
		LockRefCount = LockRefCount + 1;
	}

	/// <summary>
	/// When the count reaches 0, xn is called. Each call must match an earlier AddLockReference: an
	/// extra call drives the count below 0, and xn is then skipped.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static void RemoveLockReference()
	{
		LockRefCount = LockRefCount - 1;
		if (LockRefCount == 0) {
			Module1.xn();
		}
	}

	/// <summary>
	/// Monitor.Enter on the object from xm(). The lock must already exist, and ExitLock must later
	/// run on the same thread, as Monitor requires.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static void EnterLock()
	{
		System.Threading.Monitor.Enter(Module1.xm());
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static void ExitLock()
	{
		System.Threading.Monitor.Exit(Module1.xm());
	}

	/// <summary>
	/// Enters only when the lock exists and reports whether it did. A caller that gets false must
	/// not call ExitLock.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool entered = false;
		if (Module1.IsLockInitialized()) {
			Module1.EnterLock();
			entered = true;
		}
		return entered;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool exited = false;
		if (Module1.IsLockInitialized()) {
			Module1.ExitLock();
			exited = true;
		}
		return exited;
	}

	/// <summary>
	/// Adds a reference and reports whether the lock exists afterwards. Each call needs a matching
	/// ReleaseLock.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		Module1.AddLockReference();
		return Module1.IsLockInitialized();
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static void ReleaseLock()
	{
		Module1.RemoveLockReference();
	}

	/// <summary>
	/// When the lock is ready, allocates 128 bytes, stores the EncodePointer form in oy and pc, and
	/// sets oz to 32, which is 128 bytes of 4-byte pointers. It returns 1 in that case and 0
	/// otherwise. AllocHGlobal throws OutOfMemoryException if the memory cannot be allocated.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe int _initatexit_m()
	{
		bool expected = true;
		int result = 0;
		if (Module1.InitializeLock() == expected) {
			System.IntPtr block = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
			Module1.oy = (delegate*<void>*)EncodePointer(block.ToPointer());
			Module1.pc = Module1.oy;
			Module1.oz = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same setup for the app-domain exit list. It returns 1 even when the lock is not ready, and
	/// in that case the list fields are left as they were.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe int _initatexit_app_domain()
	{
		bool expected = true;
		if (Module1.InitializeLock() == expected) {
			System.IntPtr block = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(block.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// Returns the handle of the module that contains b.ThisModule, which ResolveFunctionPointer
	/// uses to resolve tokens.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	internal static System.ModuleHandle GetThisModuleHandle()
	{
		return typeof(b.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the value of methodToken as a metadata token, resolves it in this module, and returns
	/// the native entry point the runtime gives for that method.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		System.IntPtr functionPointer;
		System.RuntimeMethodHandle methodHandle;
		System.ModuleHandle module = Module1.GetThisModuleHandle();
		methodHandle = module.ResolveMethodHandle((int)methodToken);
		functionPointer = methodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
