// Stand-in for the Microsoft C runtime pieces that the bridge calls: memory (new, delete, free),
// the invalid-parameter report, the exit lists, and the mixed-mode start-up internals
// (<CrtImplementationDetails>) with the module constructor that ran them.
// Written from the bridge's callers; not the runtime's own code.
using System;
using System.Runtime.InteropServices;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace CrtImplementationDetails
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct LanguageSupport { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct s { }
    internal struct ThisModule { }
    internal struct Progress { internal enum State { NotStarted, Started, Finished } }
}

/// <summary>The language support's handle to its current failure message.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct j { }

internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }

internal partial class Module1
{
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;
    internal static int unloadRegistered, unloadStarted, liveDomains;
    internal static bool perProcessInitialized, nativeInitialized, nativeInitializedFromModuleConstructor, runtimeInitialized;
    internal static CrtImplementationDetails.Progress.State firstProgress, secondProgress, thirdProgress, fourthProgress;
    // The process exit list (__onexitbegin_m..__onexitend_m, room for __exit_list_size) and the
    // app-domain one: arrays of function pointers, typed void* because the 32-bit Mono cannot load
    // pointer-to-function-pointer types.
    internal static unsafe void* __onexitbegin_m, __onexitend_m, __onexitbegin_app_domain, __onexitend_app_domain;
    internal static uint __exit_list_size, __exit_list_size_app_domain;
    static unsafe CrtImplementationDetails.LanguageSupport* moduleSupport;

    /// <summary>The module constructor: starts language support when the assembly loads.</summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static unsafe void Start()
    {
        moduleSupport = ConstructLanguageSupport((CrtImplementationDetails.LanguageSupport*)@new(4u));
        Initialize(moduleSupport);
        RegisterAppDomainExit();
    }

    /// <summary>Registered for app-domain exit: releases the module's language support.</summary>
    internal static unsafe void ReleaseModuleSupport()
    {
        DestroyLanguageSupport(moduleSupport);
        free(moduleSupport);
        moduleSupport = null;
    }

    internal static unsafe void RunInitializationSteps(CrtImplementationDetails.LanguageSupport* support)
    {
        firstProgress = CrtImplementationDetails.Progress.State.Started;
        InitializeDefaultDomain(support);
        firstProgress = CrtImplementationDetails.Progress.State.Finished;
        secondProgress = CrtImplementationDetails.Progress.State.Started;
        RegisterUnloadEvents(support);
        secondProgress = CrtImplementationDetails.Progress.State.Finished;
    }

    /// <summary>Runs the default domain's initializers, once: the two exit lists.</summary>
    internal static void InitializeNative()
    {
        if (__native_startup_state != __enative_startup_state.__uninitialized)
            throw new InvalidOperationException("The native start-up has already run.");
        __native_startup_state = __enative_startup_state.__initializing;
        _initatexit_m();
        _initatexit_app_domain();
        perProcessInitialized = nativeInitialized = nativeInitializedFromModuleConstructor = true;
        __native_startup_state = __enative_startup_state.__initialized;
    }

    internal static bool HasPerProcess() => true;
    internal static bool HasNative() => true;
    internal static bool IsRuntimeInitialized() => runtimeInitialized;
    internal static void InitializeRuntime() => runtimeInitialized = true;
    internal static unsafe void UninitializeDefaultDomain() => ExitCallback(null);

    internal static void AddDomainUnloadHandler(EventHandler handler)
    {
        AppDomain.CurrentDomain.DomainUnload += handler;
        AppDomain.CurrentDomain.ProcessExit += handler;
        unloadRegistered = 1;
    }

    internal static void ThrowModuleLoadException(string message, Exception inner) => throw new TypeLoadException(message, inner);
    internal static void ThrowNestedModuleLoadException(Exception inner, Exception nested) => throw new AggregateException(inner, nested);

    internal static unsafe int _atexit_m_appdomain(delegate*<void> function)
    {
        uint used = (uint)((void**)__onexitend_app_domain - (void**)__onexitbegin_app_domain);
        if (used == __exit_list_size_app_domain)
        {
            uint size = used == 0u ? 32u : used * 2u;
            void** list = (void**)@new(size * 4u);
            for (uint i = 0; i < used; i++) list[i] = ((void**)__onexitbegin_app_domain)[i];
            free(__onexitbegin_app_domain);
            __onexitbegin_app_domain = list;
            __onexitend_app_domain = list + used;
            __exit_list_size_app_domain = size;
        }
        *(void**)__onexitend_app_domain = function;
        __onexitend_app_domain = (void**)__onexitend_app_domain + 1;
        return 0;
    }

    internal static unsafe void _app_exit_callback() => RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
    internal static unsafe void _exit_callback() => RunExitList(ref __onexitbegin_m, ref __onexitend_m, ref __exit_list_size);

    /// <summary>Runs a list's functions last first, then frees it, so each runs once.</summary>
    static unsafe void RunExitList(ref void* begin, ref void* end, ref uint size)
    {
        void** first = (void**)begin, last = (void**)end;
        begin = end = null;
        size = 0u;
        while (last > first) ((delegate*<void>)*--last)();
        free(first);
    }

    /// <summary>The native atexit table; this stand-in has no native half that fills it.</summary>
    internal static void _cexit() { }

    internal static unsafe void* _encode_pointer(void* pointer) => pointer;

    internal static unsafe void ___CxxCallUnwindDelDtor(delegate*<void*, void> destructor, void* memory) => destructor(memory);

    internal static void _invalid_parameter_noinfo() => throw new ArgumentOutOfRangeException(null, "Invalid parameter passed to a C runtime function.");

    /// <summary>operator new; the block comes zero-filled.</summary>
    internal static unsafe void* @new(uint size)
    {
        byte* memory = (byte*)Marshal.AllocHGlobal((int)size);
        for (uint i = 0; i < size; i++) memory[i] = 0;
        return memory;
    }

    internal static unsafe void delete(void* memory) => Marshal.FreeHGlobal((IntPtr)memory);
    internal static void delete(int memory) => Marshal.FreeHGlobal((IntPtr)memory);
    /// <summary>Placement delete: the storage belongs to the caller, so nothing is freed.</summary>
    internal static unsafe void delete(void* memory, void* place) { }
    internal static unsafe void free(void* memory) => Marshal.FreeHGlobal((IntPtr)memory);
}
