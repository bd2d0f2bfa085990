// Start-up state and helpers of the C++ runtime that the decompiled glue names but the image kept in native code.
using System;
using Utilities;

internal enum StartupState { Uninitialized, Initializing, Initialized }

internal sealed class ModuleAnchor { }

/// <summary>Keeps the nested exception of a failed module load beside the first one.</summary>
internal class ChainedException : SerializableException
{
    public Exception NestedException { get; }
    public ChainedException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
    {
        NestedException = nestedException;
    }
}

/// <summary>Runs the module's unload handlers when the process ends.</summary>
internal sealed class ShutdownHandlerStack
{
    public static readonly ShutdownHandlerStack instance = new ShutdownHandlerStack();
    public void AddHandler(EventHandler handler)
    {
        AppDomain.CurrentDomain.ProcessExit += handler;
    }
}

unsafe internal partial class Module1
{
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;
    internal static StartupState __scrt_current_native_startup_state;
    internal static bool bl, bs, bj, bp;
    internal static int bm;
    internal static delegate*<void>* cd, ch;
    internal static uint ce;
    private static object s_exitCallbackTarget;

    // Native start-up has run for this process / for this domain.
    internal static bool dh() => __scrt_current_native_startup_state == StartupState.Initialized;
    internal static bool di() => bj;

    internal static void dl() { bl = true; }

    internal static void ea(ModuleLoadContext* context)
    {
        __scrt_current_native_startup_state = StartupState.Initialized;
        Initialized = true;
        bj = true;
    }

    internal static void ed() { __scrt_current_native_startup_state = StartupState.Uninitialized; bj = false; }

    internal static void ep(object value) { s_exitCallbackTarget = value; }
    internal static object eq() => s_exitCallbackTarget;
    internal static void er() { s_exitCallbackTarget = null; }

    internal static void _app_exit_callback() { __onexitend_app_domain = __onexitbegin_app_domain; }
    internal static void _exit_callback() { ch = cd; }
}
