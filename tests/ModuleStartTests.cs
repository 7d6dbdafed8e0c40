/*
 * Tests the module's startup and shutdown state, all held in Module1's static fields. By the time
 * a test runs, loading has registered the unload handler and both progress stages are finished;
 * OnDomainUnload runs registered exit callbacks once and returns the startup state to
 * uninitialized, and Initialize reports a failing step as a TypeLoadException, adding any exit
 * callback failure. Because every fact reads and writes the same statics, parallel test execution
 * is switched off for the whole assembly.
 */
using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class ModuleStartTests
{
    /// <summary>
    /// Reset before registering, so the unload fact can prove the callback ran once.
    /// </summary>
    static int exitCalls;
    static void CountExit() => exitCalls++;
    static void FailExit() => throw new InvalidOperationException("exit failed");

    [Fact]
    public void LoadStartsTheModuleAndUnloadRunsTheExitCallbacksOnce()
    {
        Assert.Equal(1, Module1.unloadRegistered);
        Assert.False(Module1.NeedsInitialization());
        Assert.Equal(CrtImplementationDetails.Progress.State.Finished, Module1.secondProgress);
        exitCalls = 0;
        Module1._atexit_m_appdomain(&CountExit);

        // Called twice; the second call must not run CountExit again.
        Module1.OnDomainUnload(null, EventArgs.Empty);
        Module1.OnDomainUnload(null, EventArgs.Empty);

        Assert.Equal(1, exitCalls);
        Assert.True(Module1.NeedsInitialization());
        Assert.Equal(__enative_startup_state.__uninitialized, Module1.__native_startup_state);
    }

    [Fact]
    public void AFailingStepIsReportedWithItsOwnMessage()
    {
        // Saved and restored in finally because the startup state is shared by all tests.
        var state = Module1.__native_startup_state;
        Module1.__native_startup_state = __enative_startup_state.__initializing;
        var support = Module1.ConstructLanguageSupport((CrtImplementationDetails.LanguageSupport*)Module1.@new(4u));
        try
        {
            // With the state forced to initializing, the failure arrives as a TypeLoadException
            // naming the default appdomain and wrapping an InvalidOperationException.
            var error = Assert.Throws<TypeLoadException>(() => Module1.Initialize(support));
            Assert.Equal("The C++ module failed to load while attempting to initialize the default appdomain.\n", error.Message);
            Assert.IsType<InvalidOperationException>(error.InnerException);

            // Once FailExit is registered, a second failure reports both, the original
            // InvalidOperationException first and FailExit's exception second.
            Module1._atexit_m_appdomain(&FailExit);
            var nested = Assert.Throws<AggregateException>(() => Module1.Initialize(support));
            Assert.IsType<InvalidOperationException>(nested.InnerExceptions[0]);
            Assert.Equal("exit failed", nested.InnerExceptions[1].Message);
        }
        finally
        {
            Module1.__native_startup_state = state;
            Module1.DestroyLanguageSupport(support);
        }
    }

    [Fact]
    public void ManagedCodeAndInitializationChecksFollowTheStartupState()
    {
        Assert.True(Module1.IsManagedCodeAllowed());
        // A dllmain reason of 1 blocks managed code; a vcclrit reason of 0 allows it again even
        // with dllmain still 1.
        Module1.__native_dllmain_reason = 1u;
        Assert.False(Module1.IsManagedCodeAllowed());
        Module1.__native_vcclrit_reason = 0u;
        Assert.True(Module1.IsManagedCodeAllowed());
        Module1.__native_dllmain_reason = Module1.__native_vcclrit_reason = uint.MaxValue;

        bool perProcess = Module1.perProcessInitialized, native = Module1.nativeInitialized;
        // With both flags set no initialization is needed; with nativeInitialized cleared the
        // answer follows whether the startup state is uninitialized.
        Module1.perProcessInitialized = Module1.nativeInitialized = true;
        Assert.False(Module1.NeedsInitialization());
        Module1.nativeInitialized = false;
        Assert.Equal(Module1.__native_startup_state == __enative_startup_state.__uninitialized, Module1.NeedsInitialization());
        Module1.perProcessInitialized = perProcess;
        Module1.nativeInitialized = native;
    }

    [Fact]
    public void TheExitListsStartEmptyAndRunLastFirst()
    {
        // The module list starts empty, begin equal to end, and the appdomain list reports 32
        // slots.
        Assert.Equal(1, Module1._initatexit_m());
        Assert.True(Module1.__onexitbegin_m == Module1.__onexitend_m);
        Assert.Equal(32u, Module1.__exit_list_size);
        order = "";
        Module1._exit_callback();
        Module1._initatexit_app_domain();
        // 33 registrations exceed those 32 slots, yet all run, last registered first: 32 b's, then
        // the single a.
        for (int i = 0; i < 33; i++) Module1._atexit_m_appdomain(i == 0 ? &First : &Later);
        Module1._app_exit_callback();
        Assert.Equal(new string('b', 32) + "a", order);
    }

    static string order;
    static void First() => order += "a";
    static void Later() => order += "b";
}
