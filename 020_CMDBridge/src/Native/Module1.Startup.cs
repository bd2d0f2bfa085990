// Start-up state and helpers of the C++ runtime that the decompiled glue names but the image kept in native code.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;

internal enum NativeStartupState { Uninitialized, Initializing, Initialized }

internal sealed class ModuleMarker { }

[Serializable]
internal class ModuleLoadException : Exception
{
    public ModuleLoadException(string message) : base(message) { }
    public ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
}

/// <summary>Keeps the nested exception of a failed module load beside the first one.</summary>
[Serializable]
internal class NestedModuleLoadException : ModuleLoadException
{
    public Exception NestedException { get; }
    public NestedModuleLoadException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
    {
        NestedException = nestedException;
    }
}

/// <summary>The module's unload handlers, run when the process ends.</summary>
internal static class DomainUnload
{
    internal static readonly HandlerList Registry = new HandlerList();

    internal sealed class HandlerList
    {
        public void Add(EventHandler handler) { AppDomain.CurrentDomain.ProcessExit += handler; }
    }
}

internal partial class Module1
{
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;
    internal static NativeStartupState __scrt_current_native_startup_state;
    internal static bool defaultDomainInitialized, nativeInitialized, domainStarted, nativeRuntimeStarted;
    internal static int domainCount;
    internal unsafe static delegate*<void>* __onexitbegin_m, __onexitend_m;
    internal static uint __exit_list_size;
    private static object s_lockTarget;

    // Native start-up has run for this process / for this domain.
    internal static bool hasProcessStartup() => __scrt_current_native_startup_state == NativeStartupState.Initialized;
    internal static bool hasDomainStartup() => domainStarted;

    internal static void markDefaultDomainInitialized() { defaultDomainInitialized = true; }

    internal unsafe static void completeStartup(LoadSupport* a)
    {
        __scrt_current_native_startup_state = NativeStartupState.Initialized;
        domainFlag = true;
        domainStarted = true;
    }

    internal static void resetStartup() { __scrt_current_native_startup_state = NativeStartupState.Uninitialized; domainStarted = false; }

    internal static void storeLockObject(object value) { s_lockTarget = value; }
    internal static object getLockObject() => s_lockTarget;
    internal static void clearLockObject() { s_lockTarget = null; }

    internal unsafe static void _app_exit_callback() { __onexitend_app_domain = __onexitbegin_app_domain; }
    internal unsafe static void _exit_callback() { __onexitend_m = __onexitbegin_m; }

    /// <summary>Runs the destructor on each of count elements of size bytes, last first.</summary>
    internal unsafe static void __ehvec_dtor(void* ptr, uint size, uint count, delegate*<void*, void> destructor)
    {
        for (uint i = count; i > 0; i--)
        {
            destructor((byte*)ptr + (i - 1) * size);
        }
    }

    /// <summary>Empties a string: frees a heap buffer (capacity 16 or more) when built, then leaves the inline buffer empty.</summary>
    internal unsafe static void stringReset(StdString* a, bool built, uint newSize)
    {
        uint* capacity = stringCapacityPtr((StringPair*)a);
        if (built && *capacity >= 16U)
        {
            deallocateBytes((sbyte*)*(int*)a, *capacity + 1U);
        }
        *capacity = 15U;
        *stringSizePtr((StringPair*)a) = newSize;
        *(sbyte*)a = 0;
    }

    // The adapters' destructors release the managed-object slot that sits 4 bytes in.
    internal unsafe static void tradeAdapterDestroy(StTradeAdapter* a) { tradeRootFree((TradeAdapterRoot*)((IntPtr)a + 4)); }
    internal unsafe static void mdAdapterDestroy(StMdAdapter* a) { mdRootFree((MdAdapterRoot*)((IntPtr)a + 4)); }
}
