using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    // How many domains hold the module: Initialize raises it, the unload path lowers it.
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int domainCount;

    // The native part is up.
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool nativeInitialized;

    // The per-process part is up.
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool perProcessInitialized;

    // This module did the native startup itself.
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool nativeStartupOwned;

    // The default domain is ready.
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool defaultDomainReady;

    // The per-process exit list: encoded begin and end, and its size in entries. Held as void*,
    // like the per-domain list: Mono cannot load a field typed as a pointer to a function pointer.
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* __onexitbegin_m;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* __onexitend_m;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static ulong __exit_list_size;

    // No entry reason has been given yet.
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;

    internal static unsafe void InitializeStages(CrtImplementationDetails.LanguageSupport* self)
    {
        // Each stage sets its failure message first, so a load exception names the stage it
        // failed in. Only the default domain initializes the native part.
        initializedFlag = AppDomain.CurrentDomain.IsDefaultAppDomain();
        if (initializedFlag)
        {
            InitializeDefaultAppDomain(self);
        }

        SetHandleString((gcroot*)self, "The C++ module failed to load during native initialization.\n");
        initProgressC = CrtImplementationDetails.Progress.Started;
        _initatexit_m();
        initProgressC = CrtImplementationDetails.Progress.Finished;
        SetHandleString((gcroot*)self, "The C++ module failed to load during appdomain initialization.\n");
        initProgressD = CrtImplementationDetails.Progress.Started;
        _initatexit_app_domain();
        initProgressD = CrtImplementationDetails.Progress.Finished;
        moduleInitialized = 1;
        // The unload events are registered last, once every list they tear down exists.
        RegisterUnloadEvents(self);
    }

    internal static void InitializeNative()
    {
        // The startup state moves to initialized only when nobody started it before, and then
        // this module owns it and resets it at exit.
        if (NeedsNativeInitialization())
        {
            nativeInitialized = true;
            perProcessInitialized = true;
            if (__scrt_current_native_startup_state == __scrt_native_startup_state.__scrt_uninitialized)
            {
                __scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_initialized;
                nativeStartupOwned = true;
            }
        }

        defaultDomainReady = true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasNative()
    {
        // The module has a native part.
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasPerProcess()
    {
        // The module has per-process state.
        return true;
    }

    internal static unsafe void UninitializeDefaultDomain()
    {
        // The native exit work runs only while some part is still up.
        if (nativeInitialized || perProcessInitialized)
        {
            NativeExitCallback(null);
        }
    }

    internal static unsafe void _exit_callback()
    {
        RunExitList(ref __onexitbegin_m, ref __onexitend_m, ref __exit_list_size);
    }

    internal static unsafe void _app_exit_callback()
    {
        RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
    }

    internal static unsafe void RunExitList(ref void* begin, ref void* end, ref ulong size)
    {
        // A list that was never set up has nothing to run. Otherwise the entries run newest
        // first, each slot cleared before its call, then the block is freed, the list left empty
        // and the lock reference taken when the list was set up is released.
        if (begin == null)
        {
            return;
        }

        // Each slot holds an encoded function pointer.
        void** first = (void**)DecodePointer(begin);
        void** slot = (void**)DecodePointer(end);
        while (slot > first)
        {
            slot--;
            delegate*<void> callback = (delegate*<void>)DecodePointer(*slot);
            *slot = null;
            if (callback != null)
            {
                callback();
            }
        }

        Marshal.FreeHGlobal((IntPtr)first);
        begin = null;
        end = null;
        size = 0ul;
        TerminateLock();
    }

    internal static unsafe void StoreLockObject(object value)
    {
        // The handle is allocated on the first store and reused after that.
        if (lockHandle == null)
        {
            lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
        }
        else
        {
            GCHandle handle = (GCHandle)GetLockHandle();
            handle.Target = value;
        }
    }

    internal static object GetLockObject()
    {
        ValueType handle = GetLockHandle();
        return handle == null ? null : ((GCHandle)handle).Target;
    }

    internal static unsafe void FreeLockHandle()
    {
        ((GCHandle)GetLockHandle()).Free();
        lockHandle = null;
    }

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void __ehvec_dtor(void* ptr, ulong size, ulong count, delegate*<void*, void> destructor)
    {
        // The elements are destroyed in the reverse of their construction, last first.
        while (count > 0ul)
        {
            count--;
            destructor((byte*)ptr + count * size);
        }
    }
}
