internal partial class Module1
{
    // Methods
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsManagedCodeAllowed()
    {
        // The result depends on two fields: __native_dllmain_reason still at uint.MaxValue allows
        // managed code at once. Otherwise a __native_vcclrit_reason other than uint.MaxValue
        // allows it.
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        if (__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }
        // Managed code is refused only when __native_vcclrit_reason is uint.MaxValue and the
        // DllMain reason is 0 or 1. For example, reason 1 gives false and reason 3 gives true.
        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }

    /// <summary>
    /// The cookie is ignored. The only work is a GC.KeepAlive call on a boxed constant, and the
    /// method always returns 0, so a caller gets the same result every time.
    /// </summary>
    internal static unsafe int KeepAliveCallback(void* cookie)
    {
        System.GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// This only reads the per-process and native flags and the native startup state, and changes
    /// nothing. Callers can therefore ask it again after any step without side effects.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        // && binds tighter than ||, so the uninitialized startup-state test applies only to the
        // HasNative branch; when HasPerProcess() holds and perProcessInitialized is false, this
        // returns true whatever the startup state is.
        return HasPerProcess() && !perProcessInitialized || HasNative() && !nativeInitialized && __native_startup_state == __enative_startup_state.__uninitialized;
    }

    /// <summary>
    /// unloadRegistered is the first condition in OnDomainUnload. With it at zero, a later
    /// DomainUnload event passes through without running any exit callbacks.
    /// </summary>
    internal static void ResetUnloadRegistered()
    {
        unloadRegistered = 0;
    }

    /// <summary>
    /// Clearing unloadStarted reopens the Interlocked.Exchange gate in OnDomainUnload, so the next
    /// unload event in this domain can run the exit callbacks again.
    /// </summary>
    internal static void ResetUnloadStarted()
    {
        unloadStarted = 0;
    }

    internal static void ResetInitializedFlag()
    {
        runtimeInitialized = false;
    }

    /// <summary>
    /// Each of the four Reset*Progress methods puts exactly one progress field back to NotStarted
    /// and touches no other state.
    /// </summary>
    internal static void ResetFirstProgress()
    {
        firstProgress = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetSecondProgress()
    {
        secondProgress = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetThirdProgress()
    {
        thirdProgress = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetFourthProgress()
    {
        fourthProgress = CrtImplementationDetails.Progress.State.NotStarted;
    }

    /// <summary>
    /// The handle text is set before InitializeNative runs. If that call throws, Initialize's catch
    /// reads this message through GetHandleText and passes it to ThrowModuleLoadException.
    /// </summary>
    internal static unsafe void InitializeDefaultDomain(CrtImplementationDetails.LanguageSupport* support)
    {
        // support must already own a handle from ConstructLanguageSupport, because SetHandleText
        // rebuilds the GCHandle from the first four bytes of support.
        SetHandleText((gcroot*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeNative();
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* support)
    {
        SetHandleText((gcroot*)support, "The C++ module failed to load during registration for the unload events.\n");
        // OnDomainUnload is attached here, but it does nothing while unloadRegistered is zero.
        AddDomainUnloadHandler(new System.EventHandler(OnDomainUnload));
    }

    internal static void RunAppExitCallback()
    {
        // Cleanup calls this wrapper. OnDomainUnload calls _app_exit_callback directly.
        _app_exit_callback();
    }

    internal static unsafe int ExitCallback(void* cookie)
    {
        // The cookie is not used. The per-process exit callback runs first, and the per-process
        // flag is cleared after it whatever native path follows.
        _exit_callback();
        perProcessInitialized = false;
        // _cexit and the reset of the startup state happen only when native initialization came
        // from the module constructor. Otherwise only nativeInitialized is cleared below.
        if (nativeInitializedFromModuleConstructor)
        {
            _cexit();
            // With the state back at __uninitialized and nativeInitialized cleared,
            // NeedsInitialization can again report true for the native part.
            __native_startup_state = __enative_startup_state.__uninitialized;
            nativeInitializedFromModuleConstructor = false;
        }
        nativeInitialized = false;
        return 0;
    }

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    internal static void OnDomainUnload(object source, System.EventArgs arguments)
    {
        // Runs only if unload handling was registered (unloadRegistered non-zero); the exchange on
        // unloadStarted lets just the first caller in this domain through, even if the event fires
        // again.
        if (unloadRegistered != 0 && System.Threading.Interlocked.Exchange(ref unloadStarted, 1) == 0)
        {
            // Only the domain whose decrement of liveDomains reaches zero runs
            // UninitializeDefaultDomain after its own exit callbacks.
            bool lastDomain = System.Threading.Interlocked.Decrement(ref liveDomains) == 0;
            // _app_exit_callback runs in every domain that passes the gate. It runs before the
            // last domain's UninitializeDefaultDomain, so per-domain exit work finishes first.
            _app_exit_callback();
            if (lastDomain)
            {
                UninitializeDefaultDomain();
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void Cleanup(CrtImplementationDetails.LanguageSupport* support, System.Exception innerException)
    {
        // Cleanup is only reached from Initialize's catch, and only after liveDomains was
        // incremented there. Its decrement therefore balances that increment.
        try
        {
            // Mirrors OnDomainUnload for a failed start; an exception raised here is passed to
            // ThrowNestedModuleLoadException together with the original startup exception rather
            // than replacing it.
            bool lastDomain = System.Threading.Interlocked.Decrement(ref liveDomains) == 0;
            RunAppExitCallback();
            if (lastDomain)
            {
                UninitializeDefaultDomain();
            }
        }
        catch (System.Exception exception)
        {
            // The original startup exception is passed first and the exception from cleanup
            // second, so neither is lost.
            ThrowNestedModuleLoadException(innerException, exception);
        }
    }

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void Initialize(CrtImplementationDetails.LanguageSupport* support)
    {
        // cleanupNeeded stays false if anything throws before the increment. In that case the
        // catch skips Cleanup and liveDomains is not lowered below its value before this call.
        bool cleanupNeeded = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // The message is a default. Later steps such as InitializeDefaultDomain and
            // RegisterUnloadEvents overwrite it, so the text read in the catch names the last step
            // that started.
            SetHandleText((gcroot*)support, "The C++ module failed to load.\n");
            // The increment sits in the finally of an empty try inside a constrained region, so
            // liveDomains and cleanupNeeded are set together and a thread abort cannot separate
            // them; Cleanup then runs only if the count was actually raised.
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                System.Threading.Interlocked.Increment(ref liveDomains);
                cleanupNeeded = true;
            }
            // Any exception from the initialization steps lands in the catch below with whatever
            // handle text the failing step last set.
            RunInitializationSteps(support);
        }
        catch (System.Exception exception)
        {
            if (cleanupNeeded)
            {
                Cleanup(support, exception);
            }
            // This runs after Cleanup when the count was raised. The message comes from the handle
            // rather than from the exception, so it reflects the stage that failed.
            ThrowModuleLoadException(GetHandleText((gcroot*)support), exception);
        }
    }

    internal static unsafe CrtImplementationDetails.LanguageSupport* ConstructLanguageSupport(CrtImplementationDetails.LanguageSupport* support)
    {
        // The handle is allocated with a null target. Until SetHandleText runs, GetHandleText
        // returns null.
        AllocHandle((gcroot*)support);
        return support;
    }

    internal static unsafe void DestroyLanguageSupport(CrtImplementationDetails.LanguageSupport* support)
    {
        // The handle is freed and its four bytes are zeroed. Any later SetHandleText or
        // GetHandleText on this support would rebuild a handle from zero.
        FreeHandle((gcroot*)support);
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe gcroot* AllocHandle(gcroot* holder)
    {
        // A normal GCHandle with a null target is allocated, and its IntPtr value is stored as an
        // int in the first four bytes of holder. FreeHandle, SetHandleText, GetHandleText and
        // GetGCHandle all read it back from that same place.
        System.IntPtr handle = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        *(int*)holder = handle.ToInt32();
        return holder;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(gcroot* holder)
    {
        // The handle is rebuilt from the stored int and freed. The zero written afterwards makes
        // GetGCHandle return null for this holder.
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)holder));
        handle.Free();
        *(int*)holder = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe gcroot* SetHandleText(gcroot* holder, string text)
    {
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)holder));
        // Only the target changes; the handle value in holder stays the same. The holder is
        // returned so that calls can be chained.
        handle.Target = text;
        return holder;
    }

    internal static unsafe string GetHandleText(gcroot* holder)
    {
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)holder));
        // The cast to string accepts a null target, so a handle that never got text yields null
        // rather than an exception.
        return (string)handle.Target;
    }

    internal static unsafe void RegisterAppDomainExit()
    {
        // The address of ReleaseModuleSupport is registered with _atexit_m_appdomain, which ties
        // release of module support to the app-domain exit list.
        _atexit_m_appdomain(&ReleaseModuleSupport);
    }

    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool EnsureInitialized()
    {
        // InitializeRuntime is only attempted when the runtime is not already initialized, so
        // repeated calls do not start it twice.
        if (!IsRuntimeInitialized())
        {
            InitializeRuntime();
        }
        // IsRuntimeInitialized is read again after InitializeRuntime, so the result reflects
        // whether initialization succeeded.
        return IsRuntimeInitialized();
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        // result stays 0 when EnsureInitialized fails, and in that case the exit-list fields are
        // left untouched.
        int result = 0;
        if (EnsureInitialized())
        {
            // A 128-byte unmanaged block is allocated for the exit list. It is not freed in this
            // method.
            System.IntPtr memory = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            // The begin pointer is stored only in the form _encode_pointer returns. End starts
            // equal to begin, which marks an empty list.
            __onexitbegin_m = (delegate*<void>*)_encode_pointer(memory.ToPointer());
            __onexitend_m = __onexitbegin_m;
            // The recorded capacity of 32 entries fills the 128 bytes at four bytes per entry.
            __exit_list_size = 32u;
            result = 1;
        }
        return result;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        // Unlike _initatexit_m, this returns 1 even when EnsureInitialized fails and no list was
        // set up.
        if (EnsureInitialized())
        {
            System.IntPtr memory = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(memory.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe System.ValueType GetGCHandle(gcroot* holder)
    {
        // The first four bytes of holder are read as a handle value. Zero, which FreeHandle
        // writes, yields null instead of a GCHandle.
        uint handle = *(uint*)holder;
        if (handle != 0u)
        {
            // A valid handle is returned boxed as System.ValueType, so callers must unbox it to
            // GCHandle.
            return System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(handle));
        }
        return null;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetThisModuleHandle()
    {
        // The handle belongs to the module that defines ThisModule, which is also the module
        // ResolveMethodPointer resolves tokens against.
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        System.ModuleHandle module = GetThisModuleHandle();
        // The incoming pointer value is not called. Its bits are cast to int and resolved as a
        // metadata method token in this module, and the method's native entry point is returned in
        // its place.
        System.RuntimeMethodHandle method = module.ResolveMethodHandle((int)(void*)methodToken);
        System.IntPtr pointer = method.GetFunctionPointer();
        return (delegate*<void*>)pointer.ToPointer();
    }

    internal static unsafe void DestroyProxyBase(cdl.proxy_base* proxy)
    {
    }

    internal static unsafe void FreeMemory(void* p)
    {
        free(p);
    }

    internal static unsafe void DestroyVertexHolder(PT.VertexHolder* holder)
    {
        // The vertex vector starts at byte 8 of the holder. Inside it, the first, last and end
        // pointers sit at offsets 4, 8 and 12.
        CPT.VertexVector* vertices = (CPT.VertexVector*)((byte*)holder + 8);
        int* first = (int*)((byte*)vertices + 4);
        uint memory = (uint)*first;
        // The buffer is deleted only when the first pointer is non-zero. The three pointers are
        // zeroed in any case, so GetVertexCount then reports 0.
        if (memory != 0u)
        {
            delete((void*)memory);
        }
        *first = 0;
        *(int*)((byte*)vertices + 8) = 0;
        *(int*)((byte*)vertices + 12) = 0;
    }

    internal static unsafe void DestroyVertexVector(CPT.VertexVector* vertices)
    {
        // This uses the same layout and steps as DestroyVertexHolder, applied to a vector given
        // directly.
        int* first = (int*)((byte*)vertices + 4);
        uint memory = (uint)*first;
        if (memory != 0u)
        {
            delete((void*)memory);
        }
        *first = 0;
        *(int*)((byte*)vertices + 8) = 0;
        *(int*)((byte*)vertices + 12) = 0;
    }

    internal static unsafe void ReleaseSubPolyReference(PT.SubPolyReference* reference)
    {
        // The reference count of a SubPoly is the int at byte 4. A null reference is ignored.
        CPT.SubPoly* subPoly = *(CPT.SubPoly**)reference;
        if (subPoly != null)
        {
            int count = *(int*)((byte*)subPoly + 4);
            bool released;
            // The count is lowered only when it is positive, and the SubPoly is destroyed and
            // freed only when that step reaches zero. For example, 2 becomes 1 and is kept, 1
            // becomes 0 and is freed, and 0 or a negative count is left alone.
            if (count > 0)
            {
                int remaining = count - 1;
                *(int*)((byte*)subPoly + 4) = remaining;
                released = remaining == 0;
            }
            else
            {
                released = false;
            }
            if (released)
            {
                DestroySubPoly(subPoly);
                free(subPoly);
            }
        }
    }

    internal static unsafe void DestroySubPolyEntryVector(CPT.SubPolyEntryVector* entries)
    {
        // The sub-poly entries are 48 bytes apart. Each one between first and last is released
        // before the buffer itself is deleted.
        int* first = (int*)((byte*)entries + 4);
        uint memory = (uint)*first;
        if (memory != 0u)
        {
            std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
            // The vector itself is passed as the allocator argument, and DestroySubPolyEntries
            // does not use that argument.
            DestroySubPolyEntries((CPT.SubPolyEntry*)memory, *(CPT.SubPolyEntry**)((byte*)entries + 8), (std.SubPolyEntryAllocator*)entries, tag);
            delete((void*)*first);
        }
        *first = 0;
        *(int*)((byte*)entries + 8) = 0;
        *(int*)((byte*)entries + 12) = 0;
    }

    internal static unsafe void DestroyPolygonBody(CPT.Polygon* polygon)
    {
        // Only the sub-poly entry vector at byte 8 of the polygon is torn down. The polygon's own
        // memory is not freed here, unlike in ReleasePolygon.
        CPT.SubPolyEntryVector* entries = (CPT.SubPolyEntryVector*)((byte*)polygon + 8);
        DestroySubPolyEntryVector(entries);
    }

    internal static unsafe CPT.PolygonEntry* ConstructPolygonEntry(CPT.PolygonEntry* entry)
    {
        *(int*)entry = 0;
        return entry;
    }

    internal static unsafe void DestroyPolygons(PT.Polygons* polygons)
    {
        // The polygon entry vector starts at byte 8 of Polygons. Each entry is a four-byte Polygon
        // pointer, which is why GetPolygonEntryCount shifts by 2.
        CPT.PolygonEntryVector* entries = (CPT.PolygonEntryVector*)((byte*)polygons + 8);
        int* first = (int*)((byte*)entries + 4);
        uint memory = (uint)*first;
        if (memory != 0u)
        {
            // Every polygon in use is released first, and only then is the buffer deleted. The
            // pointers are zeroed afterwards so the vector reads as empty.
            DestroyPolygonEntryRange(entries, (CPT.PolygonEntry*)memory, *(CPT.PolygonEntry**)((byte*)entries + 8));
            delete((void*)*first);
        }
        *first = 0;
        *(int*)((byte*)entries + 8) = 0;
        *(int*)((byte*)entries + 12) = 0;
    }

    internal static unsafe CCutObject* AssignCutObject(CCutObject* target, CCutObject* source)
    {
        // A CCutObject holds a Polygons pointer at byte 8, a CQColor at 16, the page int at 72 and
        // the line width double at 80. Elements are 88 bytes apart in every vector helper.
        cdl.PolygonsPointer* sourcePolygons = (cdl.PolygonsPointer*)((byte*)source + 8);
        cdl.PolygonsPointer* targetPolygons = (cdl.PolygonsPointer*)((byte*)target + 8);
        // The slot addresses are compared, not their contents. Assigning an object to itself
        // therefore skips the reference-count work but still copies the color, page and width.
        if (targetPolygons != sourcePolygons)
        {
            PT.Polygons* previous = *(PT.Polygons**)targetPolygons;
            PT.Polygons* polygons = *(PT.Polygons**)sourcePolygons;
            *(PT.Polygons**)targetPolygons = polygons;
            // The new count is raised before the old pointer is released. If both slots share one
            // Polygons with count 1, it goes to 2 and back to 1 and is never destroyed in between.
            if (polygons != null)
            {
                int count = *(int*)((byte*)polygons + 4);
                // A negative count is not raised, matching ReleasePolygons, which does not lower a
                // count that is not positive.
                if (count >= 0)
                {
                    *(int*)((byte*)polygons + 4) = count + 1;
                }
            }
            ReleasePolygons(previous);
        }
        // The color is copied through CQColor_Assign, while the page and line width are copied as
        // plain values.
        CQColor_Assign((CQColor*)((byte*)target + 16), (CQColor*)((byte*)source + 16));
        *(int*)((byte*)target + 72) = *(int*)((byte*)source + 72);
        *(double*)((byte*)target + 80) = *(double*)((byte*)source + 80);
        return target;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.CutObjectVectorBase* ConstructAllocator(std.CutObjectVectorBase* allocator, std.CutObjectVectorBase* other)
    {
        // No state is read or stored. The allocator pointer is returned as passed, and other is
        // ignored.
        return allocator;
    }

    internal static unsafe void DestroyAllocator(std.CutObjectVectorBase* allocator)
    {
    }

    internal static unsafe CCutObjects* AssignCutObjects(CCutObjects* target, CCutObjects* source)
    {
        CCutObjects* sourceItems;
        // A null source is passed on to Assign as a null item vector; the items live at offset 4.
        if (source != null)
        {
            sourceItems = (CCutObjects*)((byte*)source + 4);
        }
        else
        {
            sourceItems = null;
        }
        Assign((std.CutObjectVector*)((byte*)target + 4), (std.CutObjectVector*)sourceItems);
        return target;
    }

    internal static unsafe int GetPage(CCutObject* cutObject)
    {
        // This reads the same int at byte 72 that SetPage writes and AssignCutObject copies.
        return *(int*)((byte*)cutObject + 72);
    }

    internal static unsafe double GetLineWidth(CCutObject* cutObject)
    {
        // This reads the double at byte 80 that SetLineWidth writes.
        return *(double*)((byte*)cutObject + 80);
    }

    internal static unsafe void SetColor(CCutObject* cutObject, CQColor* Color)
    {
        // The color is replaced through CQColor_Assign instead of a raw copy, the same way
        // AssignCutObject copies it.
        CQColor_Assign((CQColor*)((byte*)cutObject + 16), Color);
    }

    internal static unsafe void SetPage(CCutObject* cutObject, int nPage)
    {
        *(int*)((byte*)cutObject + 72) = nPage;
    }

    internal static unsafe void SetLineWidth(CCutObject* cutObject, double dLineWidth)
    {
        *(double*)((byte*)cutObject + 80) = dLineWidth;
    }

    internal static unsafe void ReleasePolygonsPointer(cdl.PolygonsPointer* pointer)
    {
        // The counting rule here is the same as in ReleasePolygons. The slot keeps its old pointer
        // value after a release, and only DetachPolygonsPointer clears it.
        PT.Polygons* polygons = *(PT.Polygons**)pointer;
        if (polygons != null)
        {
            int count = *(int*)((byte*)polygons + 4);
            bool released;
            if (count > 0)
            {
                int remaining = count - 1;
                *(int*)((byte*)polygons + 4) = remaining;
                released = remaining == 0;
            }
            else
            {
                released = false;
            }
            if (released)
            {
                DestroyPolygons(polygons);
                delete(polygons);
            }
        }
    }

    internal static unsafe PT.Polygons* DetachPolygonsPointer(cdl.PolygonsPointer* pointer)
    {
        // The count is lowered when positive, but the object is never destroyed here, even when
        // the count reaches zero.
        PT.Polygons* polygons = *(PT.Polygons**)pointer;
        if (polygons != null)
        {
            int count = *(int*)((byte*)polygons + 4);
            if (count > 0)
            {
                *(int*)((byte*)polygons + 4) = count - 1;
            }
        }
        // The old pointer is read again, returned, and the slot is zeroed. A later
        // ReleasePolygonsPointer on the same slot then does nothing.
        PT.Polygons* detached = *(PT.Polygons**)pointer;
        *(int*)pointer = 0;
        return detached;
    }

    internal static unsafe std.CutObjectVector* ConstructCutObjectVector(std.CutObjectVector* vector)
    {
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        *(int*)((byte*)vector + 12) = 0;
        return vector;
    }

    internal static unsafe std.CutObjectVector* ConstructCutObjectVector(std.CutObjectVector* vector, std.CutObjectAllocator* _Al)
    {
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        *(int*)((byte*)vector + 12) = 0;
        return vector;
    }

    internal static unsafe std.CutObjectVector* ConstructCutObjectVector(std.CutObjectVector* vector, uint _Count, CCutObject* _Val)
    {
        // _Construct_n fills the vector with _Count copies of _Val.
        _Construct_n(vector, _Count, _Val);
        return vector;
    }

    internal static unsafe std.CutObjectVector* ConstructCutObjectVector(std.CutObjectVector* vector, uint _Count, CCutObject* _Val, std.CutObjectAllocator* _Al)
    {
        // The allocator argument is ignored here too; construction is the same as in the
        // three-argument overload.
        _Construct_n(vector, _Count, _Val);
        return vector;
    }

    internal static unsafe void DestroyCutObjectVector(std.CutObjectVector* vector)
    {
        // _Tidy handles both the elements and the buffer, so callers need no separate release of
        // the elements.
        _Tidy(vector);
    }

    internal static unsafe uint GetCapacity(std.CutObjectVector* vector)
    {
        // With no buffer the capacity is 0. Otherwise it is the byte span from first to end
        // divided by 88; for example, a span of 264 bytes gives 3.
        int first = *(int*)((byte*)vector + 4);
        int capacity;
        if (first == 0)
        {
            capacity = 0;
        }
        else
        {
            capacity = (*(int*)((byte*)vector + 12) - first) / 88;
        }
        return (uint)capacity;
    }

    internal static unsafe std.CutObjectVector.iterator* Begin(std.CutObjectVector* vector, std.CutObjectVector.iterator* iterator)
    {
        *(int*)iterator = *(int*)((byte*)vector + 4);
        return iterator;
    }

    internal static unsafe std.CutObjectVector.const_iterator* Begin(std.CutObjectVector* vector, std.CutObjectVector.const_iterator* iterator)
    {
        *(int*)iterator = *(int*)((byte*)vector + 4);
        return iterator;
    }

    internal static unsafe std.CutObjectVector.iterator* End(std.CutObjectVector* vector, std.CutObjectVector.iterator* iterator)
    {
        *(int*)iterator = *(int*)((byte*)vector + 8);
        return iterator;
    }

    internal static unsafe std.CutObjectVector.const_iterator* End(std.CutObjectVector* vector, std.CutObjectVector.const_iterator* iterator)
    {
        *(int*)iterator = *(int*)((byte*)vector + 8);
        return iterator;
    }

    internal static unsafe uint GetSize(std.CutObjectVector* vector)
    {
        // The size is computed like the capacity but up to the last pointer. For example, first
        // 0x1000 and last 0x10B0 give 176 bytes, which is 2 elements.
        int first = *(int*)((byte*)vector + 4);
        int size;
        if (first == 0)
        {
            size = 0;
        }
        else
        {
            size = (*(int*)((byte*)vector + 8) - first) / 88;
        }
        return (uint)size;
    }

    internal static unsafe uint GetMaxSize(std.CutObjectVector* vector)
    {
        // AllocateStorage checks requests against this same constant.
        return 48806446u;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEmpty(std.CutObjectVector* vector)
    {
        // The vector counts as empty when it has no buffer or when last equals first.
        int first = *(int*)((byte*)vector + 4);
        return first == 0 || (*(int*)((byte*)vector + 8) - first) / 88 == 0;
    }

    internal static unsafe std.CutObjectAllocator* GetAllocator(std.CutObjectVector* vector, std.CutObjectAllocator* allocator)
    {
        // The vector is not read. The allocator given by the caller is returned.
        return allocator;
    }

    internal static unsafe CCutObject* GetAt(std.CutObjectVector* vector, uint _Pos)
    {
        // _Pos must be below GetSize, and nothing here checks it. For example, position 2 resolves
        // to first plus 176 bytes.
        return (CCutObject*)(*(byte**)((byte*)vector + 4) + _Pos * 88u);
    }

    internal static unsafe CCutObject* ElementAt(std.CutObjectVector* vector, uint _Pos)
    {
        // This computes the same address as GetAt, with the same unchecked position.
        return (CCutObject*)(*(byte**)((byte*)vector + 4) + _Pos * 88u);
    }

    internal static unsafe CCutObject* GetFront(std.CutObjectVector* vector)
    {
        // The result is the first pointer, so it is null when the vector has no buffer.
        return *(CCutObject**)((byte*)vector + 4);
    }

    internal static unsafe CCutObject* Front(std.CutObjectVector* vector)
    {
        return *(CCutObject**)((byte*)vector + 4);
    }

    internal static unsafe void Assign(std.CutObjectVector* vector, uint _Count, CCutObject* _Val)
    {
        // All of the work is done by _Assign_n.
        _Assign_n(vector, _Count, _Val);
    }

    internal static unsafe void Insert(std.CutObjectVector* vector, std.CutObjectVector.iterator _Where, uint _Count, CCutObject* _Val)
    {
        // The iterator is passed by value to _Insert_n.
        _Insert_n(vector, _Where, _Count, _Val);
    }

    internal static unsafe void Swap(std.CutObjectVector* vector, std.CutObjectVector* _Right)
    {
        // Only the three buffer pointers are exchanged. No element is copied, and no reference
        // count changes.
        int first = *(int*)((byte*)vector + 4);
        *(int*)((byte*)vector + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)_Right + 4) = first;
        int last = *(int*)((byte*)vector + 8);
        *(int*)((byte*)vector + 8) = *(int*)((byte*)_Right + 8);
        *(int*)((byte*)_Right + 8) = last;
        int end = *(int*)((byte*)vector + 12);
        *(int*)((byte*)vector + 12) = *(int*)((byte*)_Right + 12);
        *(int*)((byte*)_Right + 12) = end;
    }

    /// <summary>
    /// The pointers are cleared first so a zero capacity leaves an empty vector and returns false.
    /// Capacities above GetMaxSize go to _Xlen.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AllocateStorage(std.CutObjectVector* vector, uint _Capacity)
    {
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        *(int*)((byte*)vector + 12) = 0;
        // The pointers were already zeroed above, so an empty request leaves a valid empty vector.
        if (_Capacity == 0u)
        {
            return false;
        }
        if (48806446u < _Capacity)
        {
            _Xlen();
        }
        // The vector is passed as the allocator. Last starts at first, meaning no elements yet,
        // and end lies capacity times 88 bytes further on; for example, capacity 4 puts end 352
        // bytes after first.
        CCutObject* memory = allocate((std.CutObjectAllocator*)vector, _Capacity);
        *(CCutObject**)((byte*)vector + 4) = memory;
        *(CCutObject**)((byte*)vector + 8) = memory;
        *(CCutObject**)((byte*)vector + 12) = (CCutObject*)((byte*)memory + _Capacity * 88u);
        return true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.CutObjectVectorBase* ConstructAllocator(std.CutObjectVectorBase* allocator, std.CutObjectAllocator* _Al)
    {
        // The allocator argument is ignored, and the pointer passed in is returned as is.
        return allocator;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorsDiffer(std.CutObjectVector.const_iterator* iterator, std.CutObjectVector.const_iterator* _Right)
    {
        // Iterators are compared by their stored four-byte pointer values only.
        return *(int*)iterator != *(int*)_Right;
    }

    internal static unsafe void ReleasePolygons(PT.Polygons* pT)
    {
        // The rule is the same as in ReleaseSubPoly: a null pointer is ignored, and a positive
        // count is lowered. Reaching zero destroys the entries and deletes the Polygons block, and
        // AssignCutObject uses this for the replaced pointer.
        if (pT != null)
        {
            int count = *(int*)((byte*)pT + 4);
            bool released;
            if (count > 0)
            {
                int remaining = count - 1;
                *(int*)((byte*)pT + 4) = remaining;
                released = remaining == 0;
            }
            else
            {
                released = false;
            }
            if (released)
            {
                DestroyPolygons(pT);
                delete(pT);
            }
        }
    }

    internal static unsafe void DeallocateCutObjects(std.CutObjectAllocator* allocator, CCutObject* _Ptr, uint count)
    {
        // The count is not used. The whole buffer goes to a single delete, and the same holds for
        // the other Deallocate methods below.
        delete(_Ptr);
    }

    internal static unsafe void DeallocateVertices(std.VertexAllocator* allocator, WI.Simple.Vertex* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    internal static unsafe void ReleaseSubPoly(CPT.SubPoly* pT)
    {
        // This works like ReleaseSubPolyReference, but the SubPoly pointer is given directly
        // instead of through an entry.
        if (pT != null)
        {
            int count = *(int*)((byte*)pT + 4);
            bool released;
            if (count > 0)
            {
                int remaining = count - 1;
                *(int*)((byte*)pT + 4) = remaining;
                released = remaining == 0;
            }
            else
            {
                released = false;
            }
            if (released)
            {
                DestroySubPoly(pT);
                free(pT);
            }
        }
    }

    internal static unsafe void DestroySubPolyEntryRange(CPT.SubPolyEntryVector* vector, CPT.SubPolyEntry* _First, CPT.SubPolyEntry* _Last)
    {
        // The entries in the range are released, but the buffer holding them is not freed here.
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        DestroySubPolyEntries(_First, _Last, (std.SubPolyEntryAllocator*)vector, tag);
    }

    internal static unsafe void DeallocateSubPolyEntries(std.SubPolyEntryAllocator* allocator, CPT.SubPolyEntry* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    internal static unsafe void ReleasePolygon(CPT.Polygon* pT)
    {
        if (pT != null)
        {
            // The count of a Polygon is also the int at byte 4. When it reaches zero, the sub-poly
            // entry vector at byte 8 is torn down, and then the Polygon block is freed.
            int count = *(int*)((byte*)pT + 4);
            bool released;
            if (count > 0)
            {
                int remaining = count - 1;
                *(int*)((byte*)pT + 4) = remaining;
                released = remaining == 0;
            }
            else
            {
                released = false;
            }
            if (released)
            {
                CPT.SubPolyEntryVector* entries = (CPT.SubPolyEntryVector*)((byte*)pT + 8);
                DestroySubPolyEntryVector(entries);
                free(pT);
            }
        }
    }

    internal static unsafe void DestroyPolygonEntryRange(CPT.PolygonEntryVector* vector, CPT.PolygonEntry* _First, CPT.PolygonEntry* _Last)
    {
        // The walk goes in four-byte steps, releasing each entry's polygon. An empty range does
        // nothing, and the entry buffer and the vector argument are left alone.
        CPT.PolygonEntry* current = _First;
        if (_First != _Last)
        {
            do
            {
                ReleasePolygon(*(CPT.Polygon**)current);
                current = (CPT.PolygonEntry*)((byte*)current + 4);
            } while (current != _Last);
        }
    }

    internal static unsafe void DeallocatePolygonEntries(std.PolygonEntryAllocator* allocator, CPT.PolygonEntry* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    internal static unsafe void DestroySubPoly(CPT.SubPoly* subPoly)
    {
        // Only the vertex buffer held at byte 8 of the SubPoly is deleted. Callers such as
        // ReleaseSubPoly free the SubPoly itself afterwards.
        CPT.VertexVector* vertices = (CPT.VertexVector*)((byte*)subPoly + 8);
        int* first = (int*)((byte*)vertices + 4);
        uint memory = (uint)*first;
        if (memory != 0u)
        {
            delete((void*)memory);
        }
        *first = 0;
        *(int*)((byte*)vertices + 8) = 0;
        *(int*)((byte*)vertices + 12) = 0;
    }

    internal static unsafe CCutObject* CopyCutObjects(CCutObject* _First, CCutObject* _Last, CCutObject* _Dest)
    {
        CCutObject* target = _Dest;
        CCutObject* source = _First;
        // The copy runs forward one 88-byte element at a time and returns the position just past
        // the last written element; for example, three elements give _Dest plus 264. For
        // overlapping ranges, a forward copy only works when the destination starts at or before
        // the source.
        if (_First != _Last)
        {
            do
            {
                AssignCutObject(target, source);
                target = (CCutObject*)((byte*)target + 88);
                source = (CCutObject*)((byte*)source + 88);
            } while (source != _Last);
        }
        return target;
    }

    internal static unsafe CCutObject* UninitializedCopyCutObjects(std.CutObjectVector* vector, std.CutObjectVector.iterator _First, std.CutObjectVector.iterator _Last, CCutObject* _Ptr)
    {
        // The vector is passed to _Ucopy as its allocator.
        return _Ucopy(_First, _Last, _Ptr, (std.CutObjectAllocator*)vector);
    }

    internal static unsafe CCutObject* CopyCutObjectsBackward(CCutObject* _First, CCutObject* _Last, CCutObject* _Dest)
    {
        CCutObject* target = _Dest;
        CCutObject* source = _Last;
        // _Dest marks one past the end of the target range, and the loop steps both pointers back
        // before each assignment. The result is the start of the written range; for example, two
        // elements give _Dest minus 176.
        if (_First != _Last)
        {
            do
            {
                source = (CCutObject*)((byte*)source - 88);
                target = (CCutObject*)((byte*)target - 88);
                AssignCutObject(target, source);
            } while (source != _First);
        }
        return target;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsFlagSet(PT.VertexHolder* holder)
    {
        // This tests the single byte at offset 24 of the holder; any non-zero value counts as set.
        return *((byte*)holder + 24) != 0;
    }

    internal static unsafe int GetEntryValue(CPT.SubPolyEntry* entry)
    {
        // The value is the int stored four bytes into a sub-poly entry.
        return *(int*)((byte*)entry + 4);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CreatePolygonsIfMissing(cdl.PolygonsPointer* pointer)
    {
        // An occupied slot is left exactly as it is.
        if (*(int*)pointer != 0)
        {
            return false;
        }
        // The 24-byte block is freed through delete if ConstructPolygons throws. The new pointer's
        // count is raised once to account for the reference now held by this slot.
        PT.Polygons* memory = (PT.Polygons*)@new(24u);
        PT.Polygons* polygons;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                polygons = ConstructPolygons(memory);
            }
            else
            {
                polygons = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&delete, memory);
            }
        }
        *(PT.Polygons**)pointer = polygons;
        int count = *(int*)((byte*)polygons + 4);
        if (count >= 0)
        {
            *(int*)((byte*)polygons + 4) = count + 1;
        }
        return true;
    }

    internal static unsafe uint GetVertexCount(CPT.VertexVector* vector)
    {
        // Vertices are 24 bytes apart, matching the three doubles AssignVertex copies. For
        // example, a span of 72 bytes gives 3 vertices.
        int first = *(int*)((byte*)vector + 4);
        int size;
        if (first == 0)
        {
            size = 0;
        }
        else
        {
            size = (*(int*)((byte*)vector + 8) - first) / 24;
        }
        return (uint)size;
    }

    internal static unsafe uint GetSubPolyEntryCount(CPT.SubPolyEntryVector* vector)
    {
        // Sub-poly entries are 48 bytes apart, the same stride DestroySubPolyEntries walks.
        int first = *(int*)((byte*)vector + 4);
        int size;
        if (first == 0)
        {
            size = 0;
        }
        else
        {
            size = (*(int*)((byte*)vector + 8) - first) / 48;
        }
        return (uint)size;
    }

    internal static unsafe uint GetPolygonEntryCount(CPT.PolygonEntryVector* vector)
    {
        // Polygon entries are four-byte pointers, so shifting the byte span right by 2 divides it
        // by 4; for example, 12 bytes give 3.
        int first = *(int*)((byte*)vector + 4);
        int size;
        if (first == 0)
        {
            size = 0;
        }
        else
        {
            size = *(int*)((byte*)vector + 8) - first >> 2;
        }
        return (uint)size;
    }

    internal static unsafe void DestroySubPolyEntry(CPT.SubPolyEntry* entry)
    {
        // The entry's first four bytes are the SubPoly pointer that ReleaseSubPolyReference reads.
        ReleaseSubPolyReference((PT.SubPolyReference*)entry);
    }

    internal static unsafe void DestroyPolygonEntry(CPT.PolygonEntry* entry)
    {
        // Only the entry's polygon is released; the entry slot keeps its pointer.
        ReleasePolygon(*(CPT.Polygon**)entry);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe WI.Simple.Vertex* AssignVertex(WI.Simple.Vertex* target, WI.Simple.Vertex* value)
    {
        *(double*)target = *(double*)value;
        *(double*)((byte*)target + 8) = *(double*)((byte*)value + 8);
        *(double*)((byte*)target + 16) = *(double*)((byte*)value + 16);
        return target;
    }

    internal static unsafe void DestroySubPolyEntries(CPT.SubPolyEntry* _First, CPT.SubPolyEntry* _Last, std.SubPolyEntryAllocator* _Al, std._Nonscalar_ptr_iterator_tag iteratorTag)
    {
        // The loop uses the same counting rule as ReleaseSubPoly for each entry's SubPoly and
        // advances 48 bytes at a time. The allocator and tag are not used, and the buffer itself
        // is not freed.
        if (_First != _Last)
        {
            do
            {
                CPT.SubPoly* subPoly = *(CPT.SubPoly**)_First;
                if (subPoly != null)
                {
                    int count = *(int*)((byte*)subPoly + 4);
                    bool released;
                    if (count > 0)
                    {
                        int remaining = count - 1;
                        *(int*)((byte*)subPoly + 4) = remaining;
                        released = remaining == 0;
                    }
                    else
                    {
                        released = false;
                    }
                    if (released)
                    {
                        DestroySubPoly(subPoly);
                        free(subPoly);
                    }
                }
                _First = (CPT.SubPolyEntry*)((byte*)_First + 48);
            } while (_First != _Last);
        }
    }

    internal static unsafe CPT.SubPolyEntry* CopySubPolyEntriesBackward(CPT.SubPolyEntry* _First, CPT.SubPolyEntry* _Last, CPT.SubPolyEntry* _Dest)
    {
        // This copies backward like CopyCutObjectsBackward, but with 48-byte entries and
        // CopySubPolyEntry. It returns the start of the written range.
        CPT.SubPolyEntry* target = _Dest;
        CPT.SubPolyEntry* source = _Last;
        if (_First != _Last)
        {
            do
            {
                source = (CPT.SubPolyEntry*)((byte*)source - 48);
                target = (CPT.SubPolyEntry*)((byte*)target - 48);
                CopySubPolyEntry(target, source);
            } while (source != _First);
        }
        return target;
    }

    internal static unsafe void DestroySubPolyEntryAt(std.SubPolyEntryAllocator* allocator, CPT.SubPolyEntry* _Ptr)
    {
        // The allocator is not used; only the SubPoly referenced by the entry is released.
        ReleaseSubPolyReference((PT.SubPolyReference*)_Ptr);
    }

    internal static unsafe void DestroyPolygonEntryAt(std.PolygonEntryAllocator* allocator, CPT.PolygonEntry* _Ptr)
    {
        // The allocator is not used; only the polygon referenced by the entry is released.
        ReleasePolygon(*(CPT.Polygon**)_Ptr);
    }

    internal static unsafe void ConstructCutObject(std.CutObjectAllocator* allocator, CCutObject* _Ptr, CCutObject* _Val)
    {
        // If CCutObject_CCutObject throws, the storage at _Ptr is released; a null _Ptr is skipped
        // and still counts as constructed.
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CCutObject_CCutObject(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                // If construction fails, the storage is released here and the exception carries on
                // from the finally block.
                delete(_Ptr, _Ptr);
            }
        }
    }

    internal static unsafe CPT.PolygonEntry* CopyPolygonEntries(CPT.PolygonEntry* _First, CPT.PolygonEntry* _Last, CPT.PolygonEntry* _Dest, std.random_access_iterator_tag categoryTag, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        // Entries are copied forward in four-byte steps, and the three tag arguments are not used.
        // The result is _Dest just past the last copied entry.
        if (_First != _Last)
        {
            do
            {
                // An entry copied onto itself is skipped, so its count is not raised and lowered
                // for nothing.
                if (_Dest != _First)
                {
                    CPT.Polygon* previous = *(CPT.Polygon**)_Dest;
                    CPT.Polygon* polygon = *(CPT.Polygon**)_First;
                    *(CPT.Polygon**)_Dest = polygon;
                    // The new polygon's count is raised before the old one is released, so sharing
                    // one polygon never drops its count to zero in between.
                    if (polygon != null)
                    {
                        int count = *(int*)((byte*)polygon + 4);
                        if (count >= 0)
                        {
                            *(int*)((byte*)polygon + 4) = count + 1;
                        }
                    }
                    ReleasePolygon(previous);
                }
                _Dest = (CPT.PolygonEntry*)((byte*)_Dest + 4);
                _First = (CPT.PolygonEntry*)((byte*)_First + 4);
            } while (_First != _Last);
        }
        return _Dest;
    }

    internal static unsafe void FillPolygonEntries(CPT.PolygonEntry* _First, CPT.PolygonEntry* _Last, CPT.PolygonEntry* _Val)
    {
        // Every entry in the range receives _Val's polygon, and each one raises its count by one.
        // For example, filling three entries that held other polygons takes a count of 1 to 4.
        if (_First != _Last)
        {
            do
            {
                // The entry that is _Val itself is skipped, so _Val's own slot is never released
                // while its pointer is being copied.
                if (_First != _Val)
                {
                    CPT.Polygon* previous = *(CPT.Polygon**)_First;
                    CPT.Polygon* polygon = *(CPT.Polygon**)_Val;
                    *(CPT.Polygon**)_First = polygon;
                    if (polygon != null)
                    {
                        int count = *(int*)((byte*)polygon + 4);
                        if (count >= 0)
                        {
                            *(int*)((byte*)polygon + 4) = count + 1;
                        }
                    }
                    ReleasePolygon(previous);
                }
                _First = (CPT.PolygonEntry*)((byte*)_First + 4);
            } while (_First != _Last);
        }
    }

    internal static unsafe CPT.SubPolyEntry* AssignSubPolyEntry(CPT.SubPolyEntry* target, CPT.SubPolyEntry* source)
    {
        // All of the work is done by CopySubPolyEntry.
        CopySubPolyEntry(target, source);
        return target;
    }

    internal static unsafe CPT.PolygonEntry* AssignPolygonEntry(CPT.PolygonEntry* target, CPT.PolygonEntry* source)
    {
        // Self-assignment leaves the entry untouched. Otherwise the new count is raised before the
        // old polygon is released, as in AssignCutObject.
        if (target != source)
        {
            CPT.Polygon* previous = *(CPT.Polygon**)target;
            CPT.Polygon* polygon = *(CPT.Polygon**)source;
            *(CPT.Polygon**)target = polygon;
            if (polygon != null)
            {
                int count = *(int*)((byte*)polygon + 4);
                if (count >= 0)
                {
                    *(int*)((byte*)polygon + 4) = count + 1;
                }
            }
            ReleasePolygon(previous);
        }
        return target;
    }
}
