using System;
using System.Runtime.InteropServices;

// The CRT start-up state and helpers the decompiled glue refers to; they were native code or
// data of the mixed-mode image.
internal unsafe partial class Module1
{
	internal static bool ce;
	internal static bool cl;
	internal static bool ci;
	internal static bool cc;
	internal static int domainCount;
	internal static delegate*<void>* __onexitbegin_m;
	internal static delegate*<void>* __onexitend_m;
	internal static uint __exit_list_size;
	internal static int __scrt_native_dllmain_reason;
	internal static __scrt_native_startup_state __scrt_current_native_startup_state;

	// Whether the managed (em) or native (en) part of the module still has to be started.
	internal static bool em() => !ce;
	internal static bool en() => !cl;
	internal static void eq() { }
	internal static void fe(LanguageSupport* t) { ce = true; }
	internal static void fh() { cl = false; }
	internal static void _app_exit_callback() { }
	internal static void _exit_callback() { }

	// Destructor of the native SPI object: frees the GCHandle slot behind its first field.
	internal static void DestructSpiImpl(CCLRHSInsMdSpi_impl* t)
	{
		if (*(int*)((byte*)t + 4) != 0)
		{
			FreeSpiHandle((m*)((byte*)t + 4));
		}
	}

	// The lock object of the exit lists, kept in lockHandle.
	internal static object GetLockObject() => lockHandle == null ? null : GCHandle.FromIntPtr(new IntPtr(lockHandle)).Target;
	internal static void AllocLockHandle(object value) => lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	internal static void FreeLockHandle()
	{
		if (lockHandle != null)
		{
			GCHandle.FromIntPtr(new IntPtr(lockHandle)).Free();
			lockHandle = null;
		}
	}
}

internal enum __scrt_native_startup_state { uninitialized, initializing, initialized }

internal class ThisModule { }

internal class ModuleLoadException : Exception
{
	public ModuleLoadException(string message) : base(message) { }
	public ModuleLoadException(string message, Exception inner) : base(message, inner) { }
}

internal class ModuleLoadExceptionHandlerException : ModuleLoadException
{
	public Exception NestedException { get; }
	public ModuleLoadExceptionHandlerException(string message, Exception inner, Exception nested) : base(message, inner) { NestedException = nested; }
}

internal class ModuleUninitializer
{
	internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();
	internal void AddHandler(EventHandler handler)
	{
		AppDomain.CurrentDomain.ProcessExit += handler;
	}
}
