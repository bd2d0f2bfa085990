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
    internal static bool DefaultDomainInitialized, NativeInitialized, DomainStarted, NativeRuntimeStarted;
    internal static int DomainCount;
    internal static delegate*<void>* __onexitbegin_m, __onexitend_m;
    internal static uint __exit_list_size;
    private static object s_exitCallbackTarget;

    // Native start-up has run for this process / for this domain.
    internal static bool HasProcessStartup() => __scrt_current_native_startup_state == StartupState.Initialized;
    internal static bool HasDomainStartup() => DomainStarted;

    internal static void MarkDefaultDomainInitialized() { DefaultDomainInitialized = true; }

    internal static void CompleteStartup(ModuleLoadContext* context)
    {
        __scrt_current_native_startup_state = StartupState.Initialized;
        Initialized = true;
        DomainStarted = true;
    }

    internal static void ResetStartup() { __scrt_current_native_startup_state = StartupState.Uninitialized; DomainStarted = false; }

    internal static void StoreExitCallbackTarget(object value) { s_exitCallbackTarget = value; }
    internal static object ReadExitCallbackTarget() => s_exitCallbackTarget;
    internal static void ClearExitCallbackTarget() { s_exitCallbackTarget = null; }

    internal static void _app_exit_callback() { __onexitend_app_domain = __onexitbegin_app_domain; }
    internal static void _exit_callback() { __onexitend_m = __onexitbegin_m; }
}
