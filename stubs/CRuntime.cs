// Stand-in for the Microsoft C runtime pieces that the bridge calls: memory (new, delete, free),
// the invalid-parameter report, the exit lists, and the mixed-mode start-up internals
// (<CrtImplementationDetails>, here namespace e) with the module constructor that ran them.
// Written from the bridge's callers; not the runtime's own code.
using System;
using System.Runtime.InteropServices;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace e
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
    // ll: unload handling registered; lb: unload started; lw: live domains.
    internal static int ll, lb, lw;
    // lt: per-process start done; lv: native start done; lz: native start ran from the module
    // constructor; lg: the runtime itself is initialized.
    internal static bool lt, lv, lz, lg;
    internal static e.Progress.State le, lj, lo, lr;
    // The process exit list (mg..mh, room for mf) and the app-domain one: arrays of function
    // pointers, typed void* because the 32-bit Mono cannot load pointer-to-function-pointer types.
    internal static unsafe void* mg, mh, __onexitbegin_app_domain, __onexitend_app_domain;
    internal static uint mf, __exit_list_size_app_domain;
    static unsafe e.LanguageSupport* moduleSupport;

    /// <summary>The module constructor: starts language support when the assembly loads.</summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static unsafe void Start()
    {
        moduleSupport = ConstructLanguageSupport((e.LanguageSupport*)@new(4u));
        Initialize(moduleSupport);
        RegisterAppDomainExit();
    }

    /// <summary>Registered for app-domain exit: releases the module's language support.</summary>
    internal static unsafe void aqj()
    {
        DestroyLanguageSupport(moduleSupport);
        free(moduleSupport);
        moduleSupport = null;
    }

    internal static unsafe void aps(e.LanguageSupport* support)
    {
        lo = e.Progress.State.Started;
        InitializeDefaultDomain(support);
        lo = e.Progress.State.Finished;
        lj = e.Progress.State.Started;
        RegisterUnloadEvents(support);
        lj = e.Progress.State.Finished;
    }

    /// <summary>Runs the default domain's initializers, once: the two exit lists.</summary>
    internal static void ape()
    {
        if (__native_startup_state != __enative_startup_state.__uninitialized)
            throw new InvalidOperationException("The native start-up has already run.");
        __native_startup_state = __enative_startup_state.__initializing;
        _initatexit_m();
        _initatexit_app_domain();
        lt = lv = lz = true;
        __native_startup_state = __enative_startup_state.__initialized;
    }

    internal static bool apb() => true;
    internal static bool apc() => true;
    internal static bool aqh() => lg;
    internal static void aqg() => lg = true;
    internal static unsafe void apv() => ExitCallback(null);

    internal static void cvn(EventHandler handler)
    {
        AppDomain.CurrentDomain.DomainUnload += handler;
        AppDomain.CurrentDomain.ProcessExit += handler;
        ll = 1;
    }

    internal static void cvk(string message, Exception inner) => throw new TypeLoadException(message, inner);
    internal static void cvm(Exception inner, Exception nested) => throw new AggregateException(inner, nested);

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
    internal static unsafe void _exit_callback() => RunExitList(ref mg, ref mh, ref mf);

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

    internal static unsafe void ___CxxCallUnwindDelDtor(delegate*<PT.bs*, void> destructor, PT.bs* memory) => destructor(memory);

    internal static void _invalid_parameter_noinfo() => throw new ArgumentOutOfRangeException(null, "Invalid parameter passed to a C runtime function.");

    /// <summary>operator new; the block comes zero-filled.</summary>
    internal static unsafe void* @new(uint size)
    {
        byte* memory = (byte*)Marshal.AllocHGlobal((int)size);
        for (uint i = 0; i < size; i++) memory[i] = 0;
        return memory;
    }

    internal static unsafe void* cvp(uint size) => @new(size);
    internal static unsafe void delete(void* memory) => Marshal.FreeHGlobal((IntPtr)memory);
    internal static void delete(int memory) => Marshal.FreeHGlobal((IntPtr)memory);
    /// <summary>Placement delete: the storage belongs to the caller, so nothing is freed.</summary>
    internal static unsafe void delete(void* memory, void* place) { }
    internal static unsafe void free(void* memory) => Marshal.FreeHGlobal((IntPtr)memory);
}
