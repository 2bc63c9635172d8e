/*
 * Gathers the program's native imports, its entry point and teardown, the helpers behind its std
 * container types, and the code that loads, unloads and locks the C++ module. wmain checks that an
 * argument was given, then runs Startup, Run and Shutdown in that order and returns Run's result.
 * The container helpers size their allocations as an element count times a fixed element size (1,
 * 2, 4, 8, 16, 56 or 80 bytes) and pass both to AllocateArray and DeallocateArray, while several
 * MaxSize overloads return ulong.MaxValue divided by the element size so that count times size
 * cannot overflow. Initialize counts loaded domains in domainCount and calls Cleanup when a stage
 * fails; OnDomainUnload lowers the count once per domain, and both run the app exit callback.
 * Failure text travels in a GCHandle stored inside the LanguageSupport object, and a
 * reference-counted lock object, reached through lockHandle, must be set up before the _initatexit
 * methods build their exit tables.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
    /// <summary>
    /// OnDomainUnload flips this from 0 to 1 with Interlocked.Exchange, and only the caller that
    /// saw 0 goes on to decrement domainCount and run the exit callback, so a repeated unload
    /// notification does that work once. ResetUnloadHandled writes 0 back.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int domainUnloadHandled;

    /// <summary>
    /// First of four Progress markers, A to D; each returns to NotStarted only when its own Reset
    /// method runs, and no Reset method touches the others.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress initProgressA;

    /// <summary>
    /// Reset to NotStarted by ResetProgressB alone.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress initProgressB;

    /// <summary>
    /// Gate for OnDomainUnload: while this is 0 an unload notification changes nothing, so
    /// domainCount is never lowered for a module that was not marked initialized.
    /// ResetModuleInitialized puts it back to 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int moduleInitialized;

    /// <summary>
    /// Set back to false by ResetInitializedFlag.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool initializedFlag;

    /// <summary>
    /// Reset to NotStarted by ResetProgressC alone.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress initProgressC;

    /// <summary>
    /// Reset to NotStarted by ResetProgressD alone.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress initProgressD;

    /// <summary>
    /// End marker of the per-domain exit table; _initatexit_app_domain gives it the same encoded
    /// value as the start marker, which is how an empty table looks.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    // Held as void*: Mono cannot load a field typed as a pointer to a function pointer.
    internal static unsafe void* __onexitend_app_domain;

    /// <summary>
    /// Address form of the GCHandle that keeps the lock object alive. GetLockHandle rebuilds a
    /// GCHandle from it when it is non-null and reports null otherwise; SetLockObject clears it
    /// before StoreLockObject records the new object.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* lockHandle;

    /// <summary>
    /// Count of InitializeLock calls not yet balanced by TerminateLock. AddLockReference restarts
    /// it at 0 whenever it creates a new lock object, and ReleaseLockReference frees the lock
    /// handle when it comes back to 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int lockRefCount;

    /// <summary>
    /// Capacity of the per-domain exit table in entries. _initatexit_app_domain sets 32 for its
    /// 256-byte block, which is 32 slots of 8 bytes each.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    /// <summary>
    /// Start of the per-domain exit table, kept in EncodePointer form; it must pass through
    /// DecodePointer before the block can be read or written.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    // Held as void*: Mono cannot load a field typed as a pointer to a function pointer.
    internal static unsafe void* __onexitbegin_app_domain;

    /// <summary>
    /// Turns a value produced by EncodePointer back into the usable address; the exit-table start
    /// pointers set by the _initatexit methods are stored encoded and need this step before use.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public static extern unsafe void* DecodePointer(void* _Ptr);

    /// <summary>
    /// Encodes an address so the stored field value is not the raw pointer; _initatexit_m and
    /// _initatexit_app_domain store the start of each freshly allocated table through it.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    [STAThread]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint wmainCRTStartup();

    /// <summary>
    /// Every lcnative import in this class uses the Cdecl convention with SetLastError = true, so
    /// Marshal.GetLastWin32Error read right after a call returns the error code that call left
    /// behind. ThreadDestruct takes the same LcUThread pointer and is the matching teardown call.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcUThread* ThreadConstruct(LcUThread* p0);

    /// <summary>
    /// Standard C runtime handler for invalid parameters; by its contract it does not return to the
    /// caller.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ThreadDestruct(LcUThread* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __ExceptionPtrDestroy(void* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, ulong p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void delete(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void NarrowStringProcA(sbyte* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void NarrowStringProcB(sbyte* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void NativeProc01();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);

    /// <summary>
    /// Raw allocation of p0 bytes; GetHost requests 112 and checks the result for null before
    /// constructing into it.
    /// </summary>
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void* @new(ulong p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    /// <summary>
    /// Takes a byte count and, as memmove does, allows the source and destination to overlap;
    /// CharMove passes its count unchanged, while wmemmove and WideCharMove double theirs for
    /// 2-byte characters.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void* memmove(void* p0, void* p1, ulong p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FreeSized(void* p0, ulong p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

    /// <summary>
    /// One of three WideStringBufferConstruct overloads (empty, from a character pointer, and from
    /// another buffer); a buffer built by any of them is torn down with WideStringBufferDestruct.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe LcUWideStringBuffer* WideStringBufferConstruct(LcUWideStringBuffer* p0, char* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe char* WideStringBufferGetChars(LcUWideStringBuffer* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcUSysDynamicLibHandle* LoadDynamicLibrary(char* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* GetNativeWideString();

    /// <summary>
    /// The U1 marshalling sends the bool as a single byte, 0 or 1, instead of the default four-byte
    /// Windows BOOL; the same attribute is on every bool parameter and bool result in this class.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void BuildWidePath(char* p0, char* p1, LcUWideStringBuffer* p2, [MarshalAs(UnmanagedType.U1)] bool p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void WideStringBufferDestruct(LcUWideStringBuffer* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcUSysPathModifier* PathModifierConstruct(LcUSysPathModifier* p0, char* p1, LcUSysPathModifier.ModifyMode p2);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PathModifierDestruct(LcUSysPathModifier* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe LcUWideStringBuffer* WideStringBufferConstruct(LcUWideStringBuffer* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcOpSceneConvertServerData* ServerDataConstruct(LcOpSceneConvertServerData* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ServerDataSetFileResolver(LcOpSceneConvertServerData* p0, LcOpFileResolverInterface* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcOpModellerInterface* ModellerInterfaceConstruct(LcOpModellerInterface* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void NativeProc02();

    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial SceneListenerTest* SceneListenerTestConstruct(SceneListenerTest* p0, char* p1, char* p2, char* p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void NativeProc03();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void NativeProc04();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void NativeProc05();

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void NativeProc06();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void NativeProc07();

    /// <summary>
    /// Shutdown calls this first among its twelve parameterless teardown routines, right after the
    /// modeller interface is freed.
    /// </summary>
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void NativeProc08();

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void NativeProc09();

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void NativeFlagProc([MarshalAs(UnmanagedType.U1)] bool p0);

    /// <summary>
    /// AssignWeakReference routes through this import after viewing both of its
    /// LcUAnonWeakReference arguments as LcUBaseWeakReference.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcUBaseWeakReference* WeakReferenceCopy(LcUBaseWeakReference* p0, LcUBaseWeakReference* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WideStringToInt(char* p0, int* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void NativeProc10();

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void NativeProc11();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe LcOpPlugin* FindPlugin(sbyte* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void NativeProc12();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void NativeProc13();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void WideStringProc3(char* p0, char* p1, char* p2);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void NativeProc14();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int PluginQueryInt(LcOpPlugin* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void NativeProc15();

    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial SceneListenerRPC* SceneListenerRpcConstruct(SceneListenerRPC* p0, uint p1, char* p2);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void NativeProc16();

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void NativeProc17();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void WideStringProcA(char* p0);

    /// <summary>
    /// Shutdown calls this with a null pointer and ignores the one-byte bool result.
    /// </summary>
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool ShutdownModeller(LcOpModellerInterface* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe bool WideStringCheck(char* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void WideStringBufferProc(LcUWideStringBuffer* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void NativeProc18();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void NativeProc19();

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void WideStringBufferAssign(LcUWideStringBuffer* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void NativeProc20();

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void NativeProc21();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void NativeProc22();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void NativeProc23();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void NativeProc24();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void NativeProc25();

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void WideStringProcB(char* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void NativeProc26();

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void NativeProc27();

    /// <summary>
    /// C runtime accessor for the standard streams: index 0, 1 and 2 give stdin, stdout and stderr.
    /// </summary>
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe _iobuf* __acrt_iob_func(uint p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void NativeProc28();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void NativeProc29();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool NativeBoolQuery();

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe LcUWideString* WideStringConstruct(LcUWideString* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe LcUWideString* WideStringConstruct(LcUWideString* p0, char* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcUWideString* WideStringAssign(LcUWideString* p0, LcUWideString* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcUWideString* WideStringAssign(LcUWideString* p0, LcUWideStringBuffer* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe LcUWideString* WideStringAssign(LcUWideString* p0, char* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void WideStringDestruct(LcUWideString* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe char* WideStringGetChars(LcUWideString* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe LcUWideStringBuffer* WideStringBufferConstruct(LcUWideStringBuffer* p0, LcUWideStringBuffer* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int WideStringBufferLength(LcUWideStringBuffer* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void ProgressSetMessage(LcOpProgress* p0, char* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ProgressSetMessage(LcOpProgress* p0, LcUWideStringBuffer* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void ProgressSetDetail(LcOpProgress* p0, LcUWideStringBuffer* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ProgressDestruct(LcOpProgress* p0);

    /// <summary>
    /// Returned by value; the WriteToErrorLog helpers take a pointer to such a stream only to hand
    /// it back for chaining.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern LcUErrorLogStream GetErrorLogStream();

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe LcUAutoCriticalSection* AutoCriticalSectionConstruct(LcUAutoCriticalSection* p0, LcUCriticalSection* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void AutoCriticalSectionDestruct(LcUAutoCriticalSection* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void ConditionSignal(LcUCondition* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ConditionWait(LcUCondition* p0, LcUCriticalSection* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint PluginGetId(LcOpPlugin* p0);

    /// <summary>
    /// PluginAttachState and PluginDetachState take the same plugin and state pair; a state built
    /// with StateConstruct is torn down with StateDestruct.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void PluginAttachState(LcOpPlugin* p0, LcOpState* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void PluginDetachState(LcOpPlugin* p0, LcOpState* p1);

    /// <summary>
    /// The default constructor, the constructor from another instance, StatusInfoAssign and
    /// StatusInfoDestruct give LcOpSceneConvertStatusInfo a full construct, copy, assign and
    /// destroy set.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe LcOpSceneConvertStatusInfo* StatusInfoConstruct(LcOpSceneConvertStatusInfo* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe LcOpSceneConvertStatusInfo* StatusInfoConstruct(LcOpSceneConvertStatusInfo* p0, LcOpSceneConvertStatusInfo* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StatusInfoDestruct(LcOpSceneConvertStatusInfo* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe LcUWriteStream* ArchiveGetWriteStream(LcOaArchive* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void PartitionSetName(LcOaPartition* p0, char* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcOcTraversable* PartitionGetRoot(LcOaPartition* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcOaPartition* SceneGetPartition(LcOpScene* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void SceneSetMode(LcOpScene* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe LcOpFileResolverInterface* FileResolverConstruct(LcOpFileResolverInterface* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void KernelFileDataDestruct(LcOpKernelFileData* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void StreamFileHandleDestruct(LcUStreamFileHandle* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe LcOpSceneValidData* SceneValidDataConstruct(LcOpSceneValidData* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void SceneValidDataDestruct(LcOpSceneValidData* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe LcOpSceneConvertStatusInfo* StatusInfoAssign(LcOpSceneConvertStatusInfo* p0, LcOpSceneConvertStatusInfo* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe LcUCondition* ConditionConstruct(LcUCondition* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void ConditionDestruct(LcUCondition* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe LcUWideString* WideStringConstructRange(LcUWideString* p0, char* p1, int p2, int p3);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SplitPath(char* p0, LcUWideStringBuffer* p1, LcUWideStringBuffer* p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void JoinPath(char* p0, char* p1, LcUWideStringBuffer* p2);

    /// <summary>
    /// SaveScene and SaveSceneAlternate share one signature and both report their outcome as an
    /// LcOpPlugin.SaveStatus.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe LcOpPlugin.SaveStatus SaveScene(char* p0, char* p1, int p2, LcOpScene* p3, LcOpNavisScene* p4, LcOpSceneValidData* p5, LcOpProgress* p6);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe LcOpPlugin.SaveStatus SaveSceneAlternate(char* p0, char* p1, int p2, LcOpScene* p3, LcOpNavisScene* p4, LcOpSceneValidData* p5, LcOpProgress* p6);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void WriteStreamWriteInt(LcUWriteStream* p0, int p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe LcOpState* StateConstruct(LcOpState* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void StateDestruct(LcOpState* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int NarrowStringQueryA(sbyte* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int NarrowStringQueryB(sbyte* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int SceneProcess(LcOpScene* p0, LcOpProgress* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void ErrorLogWriteNarrow(sbyte* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ErrorLogWriteWide(char* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ErrorLogWriteInt(int p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcUSysExceptionFilterProtector* ExceptionFilterProtectorConstruct(LcUSysExceptionFilterProtector* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ExceptionFilterProtectorDestruct(LcUSysExceptionFilterProtector* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcOpFilePlugin* FindFilePlugin(char* p0, uint p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe LcOpNavisScene* CreateNavisScene(LcOpScene* p0, LcOpSceneValidData* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* NarrowToWide(sbyte* p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe LcOpScene* LoadSceneFromPlugin(LcOpScenePlugin* p0, LcOpState* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcUFile* FileConstruct(LcUFile* p0, char* p1, LcUSysFile.AccessMode p2, LcUSysFile.CreationMode p3, LcUSysFile.TranslationMode p4, LcUSysFile.ShareMode p5, uint p6);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void FileDestruct(LcUFile* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool FileIsOpen(LcUFile* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe _iobuf* FileGetStream(LcUFile* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe LcUCriticalSection* CriticalSectionConstruct(LcUCriticalSection* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void CriticalSectionDestruct(LcUCriticalSection* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcOpKernelFileData* KernelFileDataConstruct(LcOpKernelFileData* p0, char* p1, LcOpProgress* p2, [MarshalAs(UnmanagedType.U1)] bool p3);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* KernelFileDataGetFileName(LcOpKernelFileData* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void KernelFileDataGetPathInto(LcOpKernelFileData* p0, LcUWideStringBuffer* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* KernelFileDataGetOutputName(LcOpKernelFileData* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void KernelFileDataSetName(LcOpKernelFileData* p0, char* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcOpProgress* KernelFileDataGetProgress(LcOpKernelFileData* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void GetFullPath(char* p0, LcUWideStringBuffer* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool ResolvePath(char* p0, char* p1, char* p2, LcUWideStringBuffer* p3);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool WideStringBufferCheck(LcUWideStringBuffer* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe LcUPage.PageOutStatus PageOut(LcUPage.Context p0, LcUPage.Action p1, LcUPageOutProgress* p2);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe LcOpElementWriteContext* ElementWriteContextConstruct(LcOpElementWriteContext* p0, LcUWriteStream* p1, LcOpElementRWContext.Action p2, LcOpState* p3, LcOaPartition* p4, LcOpSceneProps* p5);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ElementWriteContextDestruct(LcOpElementWriteContext* p0);

    /// <summary>
    /// ConfigureHost calls this with 3 and does not keep the returned value.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern uint SetErrorMode(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe LcOpFileInfo* FileInfoConstruct(LcOpFileInfo* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe char* FileInfoGetName(LcOpFileInfo* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int FileInfoRead(LcOpFileInfo* p0, char* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void FileInfoDestruct(LcOpFileInfo* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void FileInfoWrite(LcOpFileInfo* p0, LcUWriteStream* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe LcOpProgress* ProgressConstruct(LcOpProgress* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcUStreamFileHandle* StreamFileHandleConstruct(LcUStreamFileHandle* p0, _iobuf* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PartitionSetPath(LcOaPartition* p0, char* p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe LcUAutoLocaleOverride* AutoLocaleOverrideConstruct(LcUAutoLocaleOverride* p0, int p1, sbyte* p2);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void AutoLocaleOverrideDestruct(LcUAutoLocaleOverride* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ArchiveClose(LcOaArchive* p0);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ArchiveSetOptionA(LcOaArchive* p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ArchiveSetOptionB(LcOaArchive* p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ArchiveSetOptionC(LcOaArchive* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void ArchiveSetOptionD(LcOaArchive* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ArchiveQueryA(LcOaArchive* p0, uint p1);

    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ArchiveQueryB(LcOaArchive* p0);

    /// <summary>
    /// C runtime thread exit using p0 as the thread's exit code; it does not return.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void _endthreadex(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    /// <summary>
    /// C runtime cleanup that runs registered exit handlers without ending the process;
    /// NativeExitCallback calls it only when this module owns native startup.
    /// </summary>
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _cexit();

    /// <summary>
    /// Pauses the calling thread for p0 milliseconds.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void Sleep(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void terminate();

    /// <summary>
    /// Ends the exception_ptr at self through the native destroyer; only the object is ended, the
    /// storage that holds it is not freed here.
    /// </summary>
    internal static unsafe void ExceptionPtrDestroy(std.exception_ptr* self)
    {
        __ExceptionPtrDestroy(self);
    }

    /// <summary>
    /// Copy assignment: __ExceptionPtrCopy gives self the contents of _Rhs, and self is returned so
    /// that assignments chain the way C++ operator= does.
    /// </summary>
    [SpecialName]
    internal static unsafe std.exception_ptr* ExceptionPtrAssign(std.exception_ptr* self, std.exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy(self, _Rhs);
        return self;
    }

    /// <summary>
    /// Placement form of new: nothing is allocated and _Size is not read; the caller's _Where comes
    /// back unchanged, so the caller must already hold at least _Size bytes there.
    /// </summary>
    internal static unsafe void* @new(ulong _Size, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Byte move that tolerates overlapping ranges because it goes through memmove. A zero count
    /// returns _First1 without calling memmove, so neither pointer is touched; for _Count 5 it
    /// moves 5 bytes and returns memmove's result, which is the destination.
    /// </summary>
    internal static unsafe sbyte* CharMove(sbyte* _First1, sbyte* _First2, ulong _Count)
    {
        sbyte* result;
        if (_Count == 0UL)
        {
            result = _First1;
        }
        else
        {
            result = (sbyte*)memmove(_First1, _First2, _Count);
        }

        return result;
    }

    /// <summary>
    /// Copies a single byte from _Right to _Left.
    /// </summary>
    internal static unsafe void CharAssign(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Copy constructor that does not read other: it zeroes the first 8 bytes of self, so the new
    /// object starts with an empty first slot instead of sharing whatever other holds there.
    /// </summary>
    [SpecialName]
    internal static unsafe std._Container_base12* ContainerBase12Construct(std._Container_base12* self, std._Container_base12* other)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// Copies the first 8 bytes of _Parent into self. With a null _Parent nothing is written, so
    /// self keeps its previous contents rather than being cleared.
    /// </summary>
    internal static unsafe void IteratorBase12Adopt(std._Iterator_base12* self, std._Container_base12* _Parent)
    {
        if (_Parent != null)
        {
            *(long*)self = *(long*)_Parent;
        }
    }

    /// <summary>
    /// Copying this type copies nothing: other is never read and self is returned as is. The
    /// CopyAllocator overloads for the other types below behave the same way.
    /// </summary>
    [SpecialName]
    internal static unsafe std.bk* CopyAllocator(std.bk* self, std.bk* other)
    {
        return self;
    }

    /// <summary>
    /// Empty body: destroying this object releases nothing, so whoever owns the storage at self
    /// frees it separately. The other empty Destroy overloads in this class follow the same rule.
    /// </summary>
    internal static unsafe void Destroy(std.cy* self)
    {
    }

    internal static unsafe void Destroy(std.dc* self)
    {
    }

    internal static unsafe void Destroy(std.dg* self)
    {
    }

    internal static unsafe void Destroy(std.dg._Bxty* self)
    {
    }

    /// <summary>
    /// Returns source and ignores self, so the selected value is always the one passed in.
    /// </summary>
    internal static unsafe std.dh* SelectAllocator(std.dh* self, std.dh* source, std._Nil tag)
    {
        return source;
    }

    /// <summary>
    /// Reinterprets self as the other pointer type with no offset, so both views start at the same
    /// address; the Const variant and the overloads for the other type do the same.
    /// </summary>
    internal static unsafe std.dh* GetAllocator(std.cy* self)
    {
        return (std.dh*)self;
    }

    internal static unsafe std.dh* GetAllocatorConst(std.cy* self)
    {
        return (std.dh*)self;
    }

    internal static unsafe std.dh* GetAllocator(std.dc* self)
    {
        return (std.dh*)self;
    }

    internal static unsafe std.dh* GetAllocatorConst(std.dc* self)
    {
        return (std.dh*)self;
    }

    internal static unsafe std.du* RebindAllocator(std.du* self, std.du* _Al)
    {
        return self;
    }

    /// <summary>
    /// Element size 1, so _Count is a plain byte count: freeing 16 chars passes (16, 1) to
    /// DeallocateArray. self is not read.
    /// </summary>
    internal static unsafe void Deallocate(std.dh* self, sbyte* _Ptr, ulong _Count)
    {
        DeallocateArray(_Ptr, _Count, 1UL);
    }

    /// <summary>
    /// The buffer, like the value returned by GetValue, sits at offset 0 of self; only the pointer
    /// type changes.
    /// </summary>
    internal static unsafe std.dg._Bxty* GetBuffer(std.cy* self)
    {
        return (std.dg._Bxty*)self;
    }

    internal static unsafe std.dg* GetValue(std.cy* self)
    {
        return (std.dg*)self;
    }

    internal static unsafe std.dg* GetValueConst(std.cy* self)
    {
        return (std.dg*)self;
    }

    internal static unsafe std.dg* GetValue(std.dc* self)
    {
        return (std.dg*)self;
    }

    internal static unsafe std.dg* GetValueConst(std.dc* self)
    {
        return (std.dg*)self;
    }

    /// <summary>
    /// Returns ulong.MaxValue - 1, which is 18446744073709551614.
    /// </summary>
    internal static unsafe ulong MaxSize(std.bl* self)
    {
        return ulong.MaxValue - 1UL;
    }

    [SpecialName]
    internal static unsafe std.dv* CopyAllocator(std.dv* self, std.dv* other)
    {
        return self;
    }

    internal static unsafe void Deallocate(std.du* self, sbyte* _Ptr, ulong _Count)
    {
        DeallocateArray(_Ptr, _Count, 1UL);
    }

    [SpecialName]
    internal static unsafe std.du* CopyAllocator(std.du* self, std.du* other)
    {
        return self;
    }

    /// <summary>
    /// With 1-byte elements any count up to ulong.MaxValue converts to a byte total without
    /// overflow, so the full range is returned.
    /// </summary>
    internal static unsafe ulong MaxSize(std.dh* self, std._Nil tag)
    {
        return ulong.MaxValue;
    }

    /// <summary>
    /// Requests _Count elements of 1 byte from AllocateArray, passing true as its third argument;
    /// the Allocate overloads for the other element sizes follow the same call shape.
    /// </summary>
    internal static unsafe sbyte* Allocate(std.dh* self, ulong _Count)
    {
        return (sbyte*)AllocateArray(_Count, 1UL, true);
    }

    /// <summary>
    /// Same limit as MaxSize for 1-byte elements: every byte count fits.
    /// </summary>
    internal static unsafe ulong TraitsMaxSize(std.du* _Al)
    {
        return ulong.MaxValue;
    }

    internal static unsafe sbyte* Allocate(std.du* self, ulong _Count)
    {
        return (sbyte*)AllocateArray(_Count, 1UL, true);
    }

    internal static unsafe ulong MaxSize(std.du* self)
    {
        return ulong.MaxValue;
    }

    /// <summary>
    /// The Move, Forward and Identity helpers in this class return their argument unchanged and do
    /// no work of their own.
    /// </summary>
    internal static unsafe std.dh* Move(std.dh* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.dh* ConvertAllocator(std.dh* self, std.du* _Right)
    {
        return self;
    }

    /// <summary>
    /// Returns _Val unchanged; the pointer already is the address.
    /// </summary>
    internal static unsafe sbyte** AddressOf(sbyte** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Pointer elements need no teardown, so this and the matching TraitsDestroy overloads do
    /// nothing.
    /// </summary>
    internal static unsafe void Destroy(std.dh* self, sbyte** _Ptr)
    {
    }

    /// <summary>
    /// Plain pointers need no unwrapping, so _Ptr is returned as is.
    /// </summary>
    internal static unsafe sbyte* Unfancy(sbyte* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Copies the 8-byte pointer value held at source into the slot at _Ptr. A null _Ptr skips the
    /// write entirely and source is then not read; the other pointer-slot Construct and
    /// TraitsConstruct overloads follow the same rule.
    /// </summary>
    internal static unsafe void Construct(std.dh* self, sbyte** _Ptr, sbyte** source)
    {
        if (_Ptr != null)
        {
            *(long*)_Ptr = *(long*)source;
        }
    }

    internal static unsafe std.dg._Bxty* Identity(std.dg._Bxty* self)
    {
        return self;
    }

    internal static unsafe std.dh* Forward(std.dh* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.du* Forward(std.du* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void TraitsDestroy(std.du* _Al, sbyte** _Ptr)
    {
    }

    internal static unsafe sbyte** Forward(sbyte** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void TraitsConstruct(std.du* _Al, sbyte** _Ptr, sbyte** source)
    {
        if (_Ptr != null)
        {
            *(long*)_Ptr = *(long*)source;
        }
    }

    internal static unsafe std.dh* CopyAllocator(std.dh* self, std.dh* _Right)
    {
        return self;
    }

    internal static unsafe void Destroy(std.du* self, sbyte** _Ptr)
    {
    }

    internal static unsafe void Construct(std.du* self, sbyte** _Ptr, sbyte** source)
    {
        if (_Ptr != null)
        {
            *(long*)_Ptr = *(long*)source;
        }
    }

    /// <summary>
    /// Counts are in characters: _N is doubled into a byte count because each char is 2 bytes, so
    /// _N 10 moves 20 bytes. Unlike WideCharMove it calls memmove even when _N is 0.
    /// </summary>
    internal static unsafe char* wmemmove(char* _S1, char* _S2, ulong _N)
    {
        return (char*)memmove(_S1, _S2, _N * 2UL);
    }

    /// <summary>
    /// 2-byte version of CharMove: a zero count returns _First1 with no memmove call, otherwise
    /// _Count * 2 bytes are moved, so 3 characters move 6 bytes. Overlap is allowed because memmove
    /// handles it.
    /// </summary>
    internal static unsafe char* WideCharMove(char* _First1, char* _First2, ulong _Count)
    {
        char* result;
        if (_Count == 0UL)
        {
            result = _First1;
        }
        else
        {
            result = (char*)memmove(_First1, _First2, _Count * 2UL);
        }

        return result;
    }

    /// <summary>
    /// Copies one 2-byte character through a ushort view.
    /// </summary>
    internal static unsafe void WideCharAssign(char* _Left, char* _Right)
    {
        *(ushort*)_Left = *(ushort*)_Right;
    }

    internal static unsafe void Destroy(std._Container_base0* self)
    {
    }

    /// <summary>
    /// Both references are viewed as LcUBaseWeakReference for the native copy, and self is returned
    /// so assignments chain.
    /// </summary>
    [SpecialName]
    internal static unsafe LcUAnonWeakReference* AssignWeakReference(LcUAnonWeakReference* self, LcUAnonWeakReference* other)
    {
        WeakReferenceCopy((LcUBaseWeakReference*)self, (LcUBaseWeakReference*)other);
        return self;
    }

    [SpecialName]
    internal static unsafe std.hs* CopyAllocator(std.hs* self, std.hs* other)
    {
        return self;
    }

    /// <summary>
    /// Fixed teardown order: ShutdownModeller runs with a null argument, the modellerInterface
    /// field is freed with an 8-byte sized delete, and then twelve parameterless native routines
    /// run with no checks between them. It returns true whenever it reaches the end, and wmain does
    /// not look at the result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Shutdown()
    {
        ShutdownModeller(null);
        // modellerInterface still holds the freed address afterwards, so Shutdown must run at most
        // once per Startup, as wmain arranges.
        delete(modellerInterface, 8uL);
        // Keep these twelve calls in the listed sequence; none returns a value, so a problem in
        // one step does not stop the later steps from being called unless it throws.
        NativeProc08();
        NativeProc27();
        NativeProc19();
        NativeProc21();
        NativeProc23();
        NativeProc06();
        NativeProc17();
        NativeProc15();
        NativeProc04();
        NativeProc13();
        NativeProc29();
        NativeProc11();
        return true;
    }

    internal static unsafe void SetValue(MyOptions* self, std.bv* value)
    {
    }

    /// <summary>
    /// Wide-character entry point. With argc below 2, meaning no argument beyond the program name,
    /// it prints usage and returns -1 before Startup, so Shutdown never runs on an unstarted
    /// system. Otherwise Startup, Run and Shutdown run in that order and Run's result becomes the
    /// exit code. Example: argc 1 returns -1; argc 3 calls Run(3, argv).
    /// </summary>
    [STAThread]
    internal static unsafe int wmain(int argc, char** argv)
    {
        if (argc < 2)
        {
            print_usage();
            return -1;
        }
        Startup();
        // Run's value is captured before Shutdown, so teardown cannot alter the exit code.
        int result = Run(argc, argv);
        Shutdown();
        return result;
    }

    /// <summary>
    /// Indexes an array of 80-byte Option records whose start address sits in the first 8 bytes of
    /// self; _Pos 3 yields start + 240. There is no bounds check, so _Pos must be below the element
    /// count.
    /// </summary>
    internal static unsafe CommandLineParser.Option* OptionAt(std.hv* self, ulong _Pos)
    {
        return (CommandLineParser.Option*)(*(long*)self + (long)(_Pos * 80ul));
    }

    /// <summary>
    /// Forwards to Tidy for the whole container; TidyInts below does the same for the int
    /// container.
    /// </summary>
    internal static unsafe void TidyOptions(std.hv* self)
    {
        Tidy(self);
    }

    /// <summary>
    /// Same indexing with 4-byte ints: _Pos 5 yields start + 20, again with no bounds check.
    /// </summary>
    internal static unsafe int* IntAt(std.iz* self, ulong _Pos)
    {
        return (int*)(*(long*)self + (long)(_Pos * 4ul));
    }

    internal static unsafe void TidyInts(std.iz* self)
    {
        Tidy(self);
    }

    /// <summary>
    /// Skips the copy when self and _Right are the same object, so a string is never assigned onto
    /// itself; otherwise Assign copies from position 0 with ulong.MaxValue, the largest possible
    /// count, and self is returned for chaining.
    /// </summary>
    internal static unsafe std.bv* AssignString(std.bv* self, std.bv* _Right)
    {
        if (self != _Right)
        {
            Assign(self, _Right, 0ul, ulong.MaxValue);
        }

        return self;
    }

    internal static unsafe void Destroy(std.cx* self)
    {
    }

    internal static unsafe void Destroy(std.db* self)
    {
    }

    internal static unsafe void Destroy(std.df* self)
    {
    }

    /// <summary>
    /// The first-element pointer is stored at offset 0, so self itself is reinterpreted as the slot
    /// holding it.
    /// </summary>
    internal static unsafe CommandLineParser.Option** GetFirst(std.jl* self)
    {
        return (CommandLineParser.Option**)self;
    }

    internal static unsafe CommandLineParser.Option** GetFirstConst(std.jl* self)
    {
        return (CommandLineParser.Option**)self;
    }

    internal static unsafe std.jm* GetAllocator(std.jl* self)
    {
        return (std.jm*)self;
    }

    /// <summary>
    /// Empty body; no iterators are updated when a range is released.
    /// </summary>
    internal static unsafe void OrphanRange(std.hv* self, CommandLineParser.Option* first, CommandLineParser.Option* last)
    {
    }

    internal static unsafe int** GetFirst(std.jo* self)
    {
        return (int**)self;
    }

    internal static unsafe int** GetFirstConst(std.jo* self)
    {
        return (int**)self;
    }

    internal static unsafe std.jp* GetAllocator(std.jo* self)
    {
        return (std.jp*)self;
    }

    internal static unsafe void Destroy(std.jo* self)
    {
    }

    internal static unsafe void OrphanRange(std.iz* self, int* first, int* last)
    {
    }

    internal static unsafe void DestroyElements(std.iz* self, int* _First, int* _Last)
    {
    }

    internal static unsafe void Destroy(std.df._Bxty* self)
    {
    }

    /// <summary>
    /// Returns source; self plays no part.
    /// </summary>
    internal static unsafe std.dr* SelectAllocator(std.dr* self, std.dr* source, std._Nil tag)
    {
        return source;
    }

    internal static unsafe std.dr* GetAllocator(std.cx* self)
    {
        return (std.dr*)self;
    }

    internal static unsafe std.dr* GetAllocatorConst(std.cx* self)
    {
        return (std.dr*)self;
    }

    internal static unsafe void FreeProxy(std.cx* self, std.dr* _Al)
    {
    }

    /// <summary>
    /// Same pattern: source is returned and self is ignored.
    /// </summary>
    internal static unsafe std.dv* SelectAllocator(std.bv* self, std.dv* source)
    {
        return source;
    }

    /// <summary>
    /// Unlike AssignString this has no self-assignment check; it always calls Assign with position
    /// 0 and count ulong.MaxValue.
    /// </summary>
    internal static unsafe std.bv* Assign(std.bv* self, std.bv* _Right)
    {
        return Assign(self, _Right, 0ul, ulong.MaxValue);
    }

    internal static unsafe std.jm* GetAllocator(std.jr* self)
    {
        return (std.jm*)self;
    }

    /// <summary>
    /// Options are 80 bytes each, so freeing 4 of them passes (4, 80) to DeallocateArray, covering
    /// 320 bytes.
    /// </summary>
    internal static unsafe void Deallocate(std.jm* self, CommandLineParser.Option* _Ptr, ulong _Count)
    {
        DeallocateArray(_Ptr, _Count, 80ul);
    }

    /// <summary>
    /// Data lives at offset 0, so the cast keeps the same address.
    /// </summary>
    internal static unsafe std.js* GetData(std.jl* self)
    {
        return (std.js*)self;
    }

    internal static unsafe std.js* GetDataConst(std.jl* self)
    {
        return (std.js*)self;
    }

    internal static unsafe void Destroy(std.jl* self)
    {
    }

    /// <summary>
    /// 230584300921369395 is ulong.MaxValue / 80 rounded down, the largest Option count whose byte
    /// size (count × 80 = 18446744073709551600) still fits in a ulong.
    /// </summary>
    internal static unsafe ulong MaxSize(std.hv* self)
    {
        return 230584300921369395ul;
    }

    internal static unsafe std.jp* GetAllocator(std.jz* self)
    {
        return (std.jp*)self;
    }

    /// <summary>
    /// 4-byte ints: a count of 10 passes (10, 4) to DeallocateArray, 40 bytes.
    /// </summary>
    internal static unsafe void Deallocate(std.jp* self, int* _Ptr, ulong _Count)
    {
        DeallocateArray(_Ptr, _Count, 4ul);
    }

    internal static unsafe std.ka* GetData(std.jo* self)
    {
        return (std.ka*)self;
    }

    internal static unsafe std.ka* GetDataConst(std.jo* self)
    {
        return (std.ka*)self;
    }

    /// <summary>
    /// 4611686018427387903 is ulong.MaxValue / 4 rounded down, so count × 4 stays at most
    /// 18446744073709551612 and cannot overflow.
    /// </summary>
    internal static unsafe ulong MaxSize(std.iz* self)
    {
        return 4611686018427387903ul;
    }

    internal static unsafe std.dr* GetAllocator(std.db* self)
    {
        return (std.dr*)self;
    }

    internal static unsafe std.dr* GetAllocatorConst(std.db* self)
    {
        return (std.dr*)self;
    }

    internal static unsafe std.dv* RebindAllocator(std.dv* self, std.dv* _Al)
    {
        return self;
    }

    /// <summary>
    /// 2-byte characters: a count of 8 passes (8, 2) to DeallocateArray, 16 bytes.
    /// </summary>
    internal static unsafe void Deallocate(std.dr* self, char* _Ptr, ulong _Count)
    {
        DeallocateArray(_Ptr, _Count, 2ul);
    }

    internal static unsafe std.df._Bxty* GetBuffer(std.cx* self)
    {
        return (std.df._Bxty*)self;
    }

    internal static unsafe std.df* GetValue(std.cx* self)
    {
        return (std.df*)self;
    }

    internal static unsafe std.df* GetValueConst(std.cx* self)
    {
        return (std.df*)self;
    }

    internal static unsafe std.js* GetData(std.jr* self)
    {
        return (std.js*)self;
    }

    internal static unsafe std.js* GetDataConst(std.jr* self)
    {
        return (std.js*)self;
    }

    /// <summary>
    /// Same Option limit as MaxSize above, derived from the 80-byte element size.
    /// </summary>
    internal static unsafe ulong MaxSize(std.jm* self, std._Nil tag)
    {
        return 230584300921369395ul;
    }

    /// <summary>
    /// Asks AllocateArray for _Count 80-byte records, so a count of 2 reserves 160 bytes; Construct
    /// or TraitsConstruct then builds each record in place with OptionCopyConstruct.
    /// </summary>
    internal static unsafe CommandLineParser.Option* Allocate(std.jm* self, ulong _Count)
    {
        return (CommandLineParser.Option*)AllocateArray(_Count, 80ul, true);
    }

    internal static unsafe std.jm* GetAllocatorConst(std.jl* self)
    {
        return (std.jm*)self;
    }

    internal static unsafe void Deallocate(std.kb* self, CommandLineParser.Option* _Ptr, ulong _Count)
    {
        DeallocateArray(_Ptr, _Count, 80ul);
    }

    internal static unsafe std.ka* GetData(std.jz* self)
    {
        return (std.ka*)self;
    }

    internal static unsafe std.ka* GetDataConst(std.jz* self)
    {
        return (std.ka*)self;
    }

    /// <summary>
    /// Same int limit of ulong.MaxValue / 4 as MaxSize for the int container.
    /// </summary>
    internal static unsafe ulong MaxSize(std.jp* self, std._Nil tag)
    {
        return 4611686018427387903ul;
    }

    /// <summary>
    /// Reserves _Count 4-byte ints; a count of 6 asks for 24 bytes.
    /// </summary>
    internal static unsafe int* Allocate(std.jp* self, ulong _Count)
    {
        return (int*)AllocateArray(_Count, 4ul, true);
    }

    internal static unsafe std.jp* GetAllocatorConst(std.jo* self)
    {
        return (std.jp*)self;
    }

    internal static unsafe void Deallocate(std.ki* self, int* _Ptr, ulong _Count)
    {
        DeallocateArray(_Ptr, _Count, 4ul);
    }

    internal static unsafe std.df* GetValue(std.db* self)
    {
        return (std.df*)self;
    }

    internal static unsafe std.df* GetValueConst(std.db* self)
    {
        return (std.df*)self;
    }

    /// <summary>
    /// 9223372036854775806 is one less than the 9223372036854775807 limit that the 2-byte
    /// allocators report.
    /// </summary>
    internal static unsafe ulong MaxSize(std.bv* self)
    {
        return 9223372036854775806ul;
    }

    internal static unsafe void Deallocate(std.dv* self, char* _Ptr, ulong _Count)
    {
        DeallocateArray(_Ptr, _Count, 2ul);
    }

    internal static unsafe std.jm* GetAllocatorConst(std.jr* self)
    {
        return (std.jm*)self;
    }

    /// <summary>
    /// ulong.MaxValue / 80 again, matching the 80-byte Option size.
    /// </summary>
    internal static unsafe ulong TraitsMaxSize(std.kb* _Al)
    {
        return 230584300921369395ul;
    }

    internal static unsafe CommandLineParser.Option* Allocate(std.kb* self, ulong _Count)
    {
        return (CommandLineParser.Option*)AllocateArray(_Count, 80ul, true);
    }

    internal static unsafe std.jp* GetAllocatorConst(std.jz* self)
    {
        return (std.jp*)self;
    }

    /// <summary>
    /// ulong.MaxValue / 4 again, matching the 4-byte int size.
    /// </summary>
    internal static unsafe ulong TraitsMaxSize(std.ki* _Al)
    {
        return 4611686018427387903ul;
    }

    internal static unsafe int* Allocate(std.ki* self, ulong _Count)
    {
        return (int*)AllocateArray(_Count, 4ul, true);
    }

    /// <summary>
    /// 9223372036854775807 is ulong.MaxValue / 2 rounded down, so count × 2 stays at most
    /// 18446744073709551614.
    /// </summary>
    internal static unsafe ulong MaxSize(std.dr* self, std._Nil tag)
    {
        return 9223372036854775807ul;
    }

    /// <summary>
    /// Reserves _Count 2-byte characters; 50 characters ask for 100 bytes.
    /// </summary>
    internal static unsafe char* Allocate(std.dr* self, ulong _Count)
    {
        return (char*)AllocateArray(_Count, 2ul, true);
    }

    internal static unsafe ulong MaxSize(std.kb* self)
    {
        return 230584300921369395ul;
    }

    internal static unsafe ulong MaxSize(std.ki* self)
    {
        return 4611686018427387903ul;
    }

    internal static unsafe ulong TraitsMaxSize(std.dv* _Al)
    {
        return 9223372036854775807ul;
    }

    internal static unsafe char* Allocate(std.dv* self, ulong _Count)
    {
        return (char*)AllocateArray(_Count, 2ul, true);
    }

    internal static unsafe ulong MaxSize(std.dv* self)
    {
        return 9223372036854775807ul;
    }

    /// <summary>
    /// Does nothing when called.
    /// </summary>
    internal static void EmptyHandler()
    {
    }

    /// <summary>
    /// True only when Compare reports 0; any nonzero result, whatever its sign, means unequal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringsEqual(std.bv* _Left, std.bv* _Right)
    {
        return Compare(_Left, _Right) == 0;
    }

    internal static unsafe CommandLineParser.Option* AddressOf(CommandLineParser.Option* _Val)
    {
        return _Val;
    }

    internal static unsafe CommandLineParser.Option* Unfancy(CommandLineParser.Option* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe CommandLineParser.Option* Forward(CommandLineParser.Option* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds an Option at _Ptr as a copy of source through OptionCopyConstruct; a null _Ptr skips
    /// construction, so source is not read.
    /// </summary>
    internal static unsafe void Construct(std.jm* self, CommandLineParser.Option* _Ptr, CommandLineParser.Option* source)
    {
        if (_Ptr != null)
        {
            OptionCopyConstruct(_Ptr, source);
        }
    }

    internal static unsafe int* AddressOf(int* _Val)
    {
        return _Val;
    }

    internal static unsafe int* Unfancy(int* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Copies one int from source to _Ptr, skipping the write when _Ptr is null.
    /// </summary>
    internal static unsafe void Construct(std.jp* self, int* _Ptr, int* source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    internal static unsafe void ConstructCopy(std.jp* self, int* _Ptr, int* source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    /// <summary>
    /// Always false, while AllocatorsEqual is always true: any two instances count as
    /// interchangeable, so memory obtained through one may be released through another.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocatorsDiffer(std.dr* _Left, std.dr* _Right)
    {
        return false;
    }

    /// <summary>
    /// ints need no teardown, so the range is left as is.
    /// </summary>
    internal static unsafe void DestroyRange(int* _First, int* _Last, std.jp* _Al)
    {
    }

    internal static unsafe std.dr* ConvertAllocator(std.dr* self, std.dv* _Right)
    {
        return self;
    }

    internal static unsafe void PropagateAllocator(std.dr* _Left, std.dr* _Right)
    {
    }

    internal static unsafe char** AddressOf(char** _Val)
    {
        return _Val;
    }

    internal static unsafe void Destroy(std.dr* self, char** _Ptr)
    {
    }

    internal static unsafe char* Unfancy(char* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.bv* Forward(std.bv* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reinterprets the container itself as the allocator and forwards the range [_First, _Last)
    /// and destination _Ptr to UninitializedMove, returning its result.
    /// </summary>
    internal static unsafe CommandLineParser.Option* UninitializedMoveOptions(std.hv* self, CommandLineParser.Option* _First, CommandLineParser.Option* _Last, CommandLineParser.Option* _Ptr)
    {
        return UninitializedMove(_First, _Last, _Ptr, (std.jm*)self);
    }

    internal static unsafe void Construct(std.dr* self, char** _Ptr, char** source)
    {
        if (_Ptr != null)
        {
            *(long*)_Ptr = *(long*)source;
        }
    }

    internal static unsafe std.dr* Forward(std.dr* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.jm* Identity(std.jm* self)
    {
        return self;
    }

    internal static unsafe std.jp* Identity(std.jp* self)
    {
        return self;
    }

    internal static unsafe std.dr* Identity(std.dr* self)
    {
        return self;
    }

    internal static unsafe std.dv* Identity(std.dv* self)
    {
        return self;
    }

    internal static unsafe std.kb* Identity(std.kb* _Al)
    {
        return _Al;
    }

    internal static unsafe std.ki* Identity(std.ki* _Al)
    {
        return _Al;
    }

    internal static unsafe std.df._Bxty* Identity(std.df._Bxty* self)
    {
        return self;
    }

    /// <summary>
    /// Three-way comparison of two counted wide strings. WideCharCompare runs over the shorter
    /// length, and any nonzero value it gives is returned unchanged; if that common prefix matches,
    /// the shorter string orders first. Example: sizes 2 and 3 with matching first 2 characters
    /// return -1; sizes 3 and 3 with equal text return 0.
    /// </summary>
    internal static unsafe int CompareChars(char* _Left, ulong _Left_size, char* _Right, ulong _Right_size)
    {
        // Only min(_Left_size, _Right_size) characters exist in both strings; sizes 3 and 5
        // compare 3.
        ulong shorterSize = (_Left_size >= _Right_size) ? _Right_size : _Left_size;
        ulong compareCount = shorterSize;
        int comparison = WideCharCompare(_Left, _Right, compareCount);
        if (comparison != 0)
        {
            return comparison;
        }
        // Reached only when the common prefix is equal, so the lengths decide: shorter gives -1,
        // longer gives 1, equal gives 0.
        if (_Left_size < _Right_size)
        {
            return -1;
        }
        return (_Left_size > _Right_size) ? 1 : 0;
    }

    /// <summary>
    /// Same as Construct for Options: a null _Ptr skips OptionCopyConstruct.
    /// </summary>
    internal static unsafe void TraitsConstruct(std.kb* _Al, CommandLineParser.Option* _Ptr, CommandLineParser.Option* source)
    {
        if (_Ptr != null)
        {
            OptionCopyConstruct(_Ptr, source);
        }
    }

    internal static unsafe int* Forward(int* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void TraitsConstruct(std.ki* _Al, int* _Ptr, int* source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    internal static unsafe int* ForwardArg(int* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void TraitsConstructCopy(std.ki* _Al, int* _Ptr, int* source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocatorsEqual(std.dr* _Left, std.dr* _Right)
    {
        return true;
    }

    internal static unsafe std.dr* Move(std.dr* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Empty: nothing is moved for this tag.
    /// </summary>
    internal static unsafe void UninitializedMove(int* _Dest, int* _Src, std.jp* _Al, std.he tag)
    {
    }

    internal static unsafe std.dv* Move(std.dv* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void PropagateAllocator(std.dr* _Dest, std.dr* _Src, std.al tag)
    {
    }

    internal static unsafe void TraitsDestroy(std.dv* _Al, char** _Ptr)
    {
    }

    internal static unsafe std.dv* Forward(std.dv* _Arg)
    {
        return _Arg;
    }

    internal static unsafe char** Forward(char** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void TraitsConstruct(std.dv* _Al, char** _Ptr, char** source)
    {
        if (_Ptr != null)
        {
            *(long*)_Ptr = *(long*)source;
        }
    }

    internal static unsafe std.dr* CopyAllocator(std.dr* self, std.dr* _Right)
    {
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocatorsEqual(std.dv* _Left, std.dv* _Right)
    {
        return true;
    }

    internal static unsafe void Construct(std.kb* self, CommandLineParser.Option* _Ptr, CommandLineParser.Option* source)
    {
        if (_Ptr != null)
        {
            OptionCopyConstruct(_Ptr, source);
        }
    }

    internal static unsafe void Construct(std.ki* self, int* _Ptr, int* source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    internal static unsafe void ConstructCopy(std.ki* self, int* _Ptr, int* source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    internal static unsafe void Destroy(std.dv* self, char** _Ptr)
    {
    }

    internal static unsafe std.dr* RebindFrom(std.dr* self, std.dv* _Right)
    {
        return self;
    }

    /// <summary>
    /// Move returns its pointer unchanged; the AssignPointer overloads store _Src into the slot at
    /// _Dest and return _Dest.
    /// </summary>
    internal static unsafe CommandLineParser.Option* Move(CommandLineParser.Option* _Src)
    {
        return _Src;
    }

    internal static unsafe CommandLineParser.Option** AssignPointer(CommandLineParser.Option** _Dest, CommandLineParser.Option* _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }

    /// <summary>
    /// Runs the Option destructor only; the 80 bytes stay allocated, and freeing them is left to
    /// Deallocate.
    /// </summary>
    internal static unsafe void Destroy(std.jm* self, CommandLineParser.Option* _Ptr)
    {
        OptionDestruct(_Ptr);
    }

    internal static unsafe int* Move(int* _Src)
    {
        return _Src;
    }

    internal static unsafe int** AssignPointer(int** _Dest, int* _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }

    internal static unsafe void Construct(std.dv* self, char** _Ptr, char** source)
    {
        if (_Ptr != null)
        {
            *(long*)_Ptr = *(long*)source;
        }
    }

    internal static unsafe std._Any_tag* MakeTag(std._Any_tag* self, std.he* tag)
    {
        return self;
    }

    internal static unsafe void TraitsDestroy(std.kb* _Al, CommandLineParser.Option* _Ptr)
    {
        OptionDestruct(_Ptr);
    }

    internal static unsafe std._Really_trivial_ptr_iterator_tag* MakeTag(std._Really_trivial_ptr_iterator_tag* self, int** first, int** last)
    {
        return self;
    }

    internal static unsafe CommandLineParser.Option* ForwardArg(CommandLineParser.Option* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void Destroy(std.kb* self, CommandLineParser.Option* _Ptr)
    {
        OptionDestruct(_Ptr);
    }

    /// <summary>
    /// Destroys the Option at self, then frees its 80 bytes only when bit 0 of flags is set: flags
    /// 1 destroys and frees, flags 0 only destroys. self is returned either way, so after a freeing
    /// call the returned pointer must not be dereferenced.
    /// </summary>
    internal static unsafe void* DeleteOption(CommandLineParser.Option* self, uint flags)
    {
        OptionDestruct(self);
        if ((flags & 1u) != 0u)
        {
            delete(self, 80ul);
        }

        return self;
    }

    /// <summary>
    /// Placement delete pairs with placement new, which allocated nothing, so there is nothing to
    /// free.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place)
    {
    }

    /// <summary>
    /// Default construction zeroes the first 8 bytes of self, the same state the copy constructor
    /// above produces.
    /// </summary>
    internal static unsafe std._Container_base12* ContainerBase12Construct(std._Container_base12* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe void Destroy(std._Container_base12* self)
    {
    }

    internal static unsafe void Destroy(std._Iterator_base12* self)
    {
    }

    internal static unsafe void OrphanAll(std._Container_base12* self)
    {
    }

    /// <summary>
    /// self is not passed on: the text goes to ErrorLogWriteWide and self is returned only so
    /// writes can be chained. The narrow-text and int overloads below use ErrorLogWriteNarrow and
    /// ErrorLogWriteInt the same way.
    /// </summary>
    internal static unsafe LcUErrorLogStream* WriteToErrorLog(LcUErrorLogStream* self, char* text)
    {
        ErrorLogWriteWide(text);
        return self;
    }

    internal static unsafe LcUErrorLogStream* WriteToErrorLog(LcUErrorLogStream* self, sbyte* text)
    {
        ErrorLogWriteNarrow(text);
        return self;
    }

    internal static unsafe LcUErrorLogStream* WriteToErrorLog(LcUErrorLogStream* self, int value)
    {
        ErrorLogWriteInt(value);
        return self;
    }

    /// <summary>
    /// The action is read from the first 4 bytes of the LoadFileData record.
    /// </summary>
    internal static unsafe LoadFileData.LoadAction GetLoadAction(LoadFileData* self)
    {
        return (LoadFileData.LoadAction)(*(int*)self);
    }

    /// <summary>
    /// Destroys the LoadFileData at self, then frees its 64 bytes only when bit 0 of flags is set;
    /// flags 0 destroys without freeing, and self is returned in both cases.
    /// </summary>
    internal static unsafe void* DeleteLoadFileData(LoadFileData* self, uint flags)
    {
        LoadFileDataDestruct(self);
        if ((flags & 1u) != 0u)
        {
            delete(self, 64ul);
        }

        return self;
    }

    internal static unsafe SceneConvertServerHost* GetHost()
    {
        if (hostInstance == null)
        {
            SceneConvertServerHost* ptr = (SceneConvertServerHost*)@new(112ul);
            // Set only after the constructor returns, so the finally block can tell a normal exit
            // from an exception.
            var constructed = false;

            SceneConvertServerHost* result;
            try
            {
                if (ptr != null)
                {
                    result = SceneConvertServerHostConstruct(ptr);
                    constructed = true;
                }
                else
                {
                    // A null allocation counts as handled: there is nothing to free, and null
                    // becomes the cached value.
                    result = null;
                    constructed = true;
                }
            }
            finally
            {
                // Runs only when SceneConvertServerHostConstruct threw; freeing the block here
                // keeps a half-built host from leaking or being cached.
                if (!constructed)
                {
                    delete(ptr, 112ul);
                }
            }

            hostInstance = result;
        }

        return hostInstance;
    }

    /// <summary>
    /// host is not read. The method calls bwy with fixed arguments (null pointers, 1 and 0u), then
    /// SetErrorMode with 3, discarding the value SetErrorMode returns.
    /// </summary>
    internal static unsafe void ConfigureHost(SceneConvertServerHost* host)
    {
        bwy(null, 1, 0u, null, null, null);
        SetErrorMode(3u);
    }

    internal static unsafe void Destroy(std.mn* self)
    {
    }

    internal static unsafe void Destroy(std.mo* self)
    {
    }

    /// <summary>
    /// Views self as the other iterator type at the same address and forwards to its Dereference.
    /// </summary>
    internal static unsafe std.mi* Dereference(std.mn* self)
    {
        return Dereference((std.mo*)self);
    }

    /// <summary>
    /// Reserves _Count 56-byte elements, so 3 elements ask for 168 bytes; the overload for the
    /// other allocator type below does the same.
    /// </summary>
    internal static unsafe std.mi* Allocate(std.mp* self, ulong _Count)
    {
        return (std.mi*)AllocateArray(_Count, 56ul, true);
    }

    internal static unsafe std.mp* GetAllocator(std.mt* self)
    {
        return (std.mp*)self;
    }

    internal static unsafe void Destroy(std.mt* self)
    {
    }

    internal static unsafe void Destroy(std.mu* self)
    {
    }

    internal static unsafe void Destroy(std.mv* self)
    {
    }

    internal static unsafe std.mp* GetAllocator(std.mu* self)
    {
        return (std.mp*)self;
    }

    /// <summary>
    /// Slots of 8 bytes each, one pointer per slot: 4 slots pass (4, 8), 32 bytes.
    /// </summary>
    internal static unsafe void Deallocate(std.mw* self, std.mi** _Ptr, ulong _Count)
    {
        DeallocateArray(_Ptr, _Count, 8ul);
    }

    /// <summary>
    /// Reserves _Count 8-byte pointer slots; 4 slots ask for 32 bytes.
    /// </summary>
    internal static unsafe std.mi** Allocate(std.mw* self, ulong _Count)
    {
        return (std.mi**)AllocateArray(_Count, 8ul, true);
    }

    internal static unsafe void Deallocate(std.mp* self, std.mi* _Ptr, ulong _Count)
    {
        DeallocateArray(_Ptr, _Count, 56ul);
    }

    internal static unsafe std.mv* GetData(std.mt* self)
    {
        return (std.mv*)self;
    }

    internal static unsafe std.mv* GetDataConst(std.mt* self)
    {
        return (std.mv*)self;
    }

    /// <summary>
    /// Frees the one 16-byte block whose address is held in the first 8 bytes of self, then zeroes
    /// that slot so self no longer refers to freed memory.
    /// </summary>
    internal static unsafe void FreeProxy(std.mt* self)
    {
        DeallocateArray((void*)*(long*)self, 1ul, 16ul);
        *(long*)self = 0L;
    }

    /// <summary>
    /// 329406144173384850 is ulong.MaxValue / 56 rounded down, so count × 56 (at most
    /// 18446744073709551600) fits in a ulong.
    /// </summary>
    internal static unsafe ulong MaxSize(std.mj* self)
    {
        return 329406144173384850ul;
    }

    internal static unsafe std.mi* Allocate(std.mx* self, ulong _Count)
    {
        return (std.mi*)AllocateArray(_Count, 56ul, true);
    }

    /// <summary>
    /// 16-byte blocks: a count of 1, as FreeProxy uses, frees 16 bytes.
    /// </summary>
    internal static unsafe void Deallocate(std.my* self, std._Container_proxy* _Ptr, ulong _Count)
    {
        DeallocateArray(_Ptr, _Count, 16ul);
    }

    /// <summary>
    /// Reserves _Count 16-byte blocks.
    /// </summary>
    internal static unsafe std._Container_proxy* Allocate(std.my* self, ulong _Count)
    {
        return (std._Container_proxy*)AllocateArray(_Count, 16ul, true);
    }

    internal static unsafe std._Container_proxy* AddressOf(std.my* self, std._Container_proxy* _Val)
    {
        return _Val;
    }

    internal static unsafe std.mv* GetData(std.mu* self)
    {
        return (std.mv*)self;
    }

    internal static unsafe std.mv* GetDataConst(std.mu* self)
    {
        return (std.mv*)self;
    }

    internal static unsafe std.mi** Allocate(std.mz* self, ulong _Count)
    {
        return (std.mi**)AllocateArray(_Count, 8ul, true);
    }

    internal static unsafe void Deallocate(std.mz* self, std.mi** _Ptr, ulong _Count)
    {
        DeallocateArray(_Ptr, _Count, 8ul);
    }

    /// <summary>
    /// Same ulong.MaxValue / 56 limit for 56-byte elements.
    /// </summary>
    internal static unsafe ulong MaxSize(std.mp* self, std._Nil tag)
    {
        return 329406144173384850ul;
    }

    internal static unsafe std.mp* GetAllocatorConst(std.mt* self)
    {
        return (std.mp*)self;
    }

    /// <summary>
    /// The proxy pointer is the first field, so its slot is self itself.
    /// </summary>
    internal static unsafe std._Container_proxy** GetProxy(std.mt* self)
    {
        return (std._Container_proxy**)self;
    }

    internal static unsafe void Deallocate(std.mx* self, std.mi* _Ptr, ulong _Count)
    {
        DeallocateArray(_Ptr, _Count, 56ul);
    }

    internal static unsafe std._Container_proxy* AddressOf(std._Container_proxy* _Val)
    {
        return _Val;
    }

    internal static unsafe std._Container_proxy* Allocate(std.nb* self, ulong _Count)
    {
        return (std._Container_proxy*)AllocateArray(_Count, 16ul, true);
    }

    internal static unsafe void Deallocate(std.nb* self, std._Container_proxy* _Ptr, ulong _Count)
    {
        DeallocateArray(_Ptr, _Count, 16ul);
    }

    internal static unsafe std.mp* GetAllocatorConst(std.mu* self)
    {
        return (std.mp*)self;
    }

    /// <summary>
    /// Copies the first 8 bytes of _Pdeque into self; a null _Pdeque leaves self unchanged.
    /// </summary>
    internal static unsafe void AdoptDeque(std.mo* self, std.mv* _Pdeque)
    {
        if (_Pdeque != null)
        {
            *(long*)self = *(long*)_Pdeque;
        }
    }

    /// <summary>
    /// Same ulong.MaxValue / 56 limit as the 56-byte MaxSize overloads.
    /// </summary>
    internal static unsafe ulong TraitsMaxSize(std.mx* _Al)
    {
        return 329406144173384850ul;
    }

    internal static unsafe ulong MaxSize(std.mx* self)
    {
        return 329406144173384850ul;
    }

    internal static unsafe std.mi* Unfancy(std.mi* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.mi* Forward(std.mi* _Arg)
    {
        return _Arg;
    }

    internal static unsafe LcOpSceneConvertServer.Status* Forward(LcOpSceneConvertServer.Status* _Arg)
    {
        return _Arg;
    }

    internal static unsafe LcOpSceneConvertStatusInfo* Forward(LcOpSceneConvertStatusInfo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.mw* RebindAllocator(std.mw* self, std.mp* _Right)
    {
        return self;
    }

    internal static unsafe std.mi** AddressOf(std.mi** _Val)
    {
        return _Val;
    }

    internal static unsafe void Destroy(std.mp* self, std.mi** _Ptr)
    {
    }

    internal static unsafe void DestroyRange(std.mi** _First, std.mi** _Last, std.mw* _Al)
    {
    }

    internal static unsafe std.my* RebindAllocator(std.my* self, std.mp* _Right)
    {
        return self;
    }

    internal static unsafe void Destroy(std.my* self, std._Container_proxy* _Ptr)
    {
    }

    internal static unsafe std._Container_proxy* Unfancy(std._Container_proxy* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std._Container_proxy* Move(std._Container_proxy* _Val)
    {
        return _Val;
    }

    internal static unsafe std.mp* Identity(std.mp* self)
    {
        return self;
    }

    internal static unsafe std.mx* Identity(std.mx* self)
    {
        return self;
    }

    internal static unsafe LcOpSceneConvertStatusInfo* ForwardArg(LcOpSceneConvertStatusInfo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.mi* ForwardArg(std.mi* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.mp* Forward(std.mp* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.mz* RebindAllocator(std.mz* self, std.mx* other)
    {
        return self;
    }

    internal static unsafe void TraitsDestroy(std.mx* _Al, std.mi** _Ptr)
    {
    }

    internal static unsafe std.mi** Move(std.mi** _Src)
    {
        return _Src;
    }

    /// <summary>
    /// Stores _Src into the slot at _Dest and returns _Dest.
    /// </summary>
    internal static unsafe std.mi*** AssignPointer(std.mi*** _Dest, std.mi** _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }

    /// <summary>
    /// Empty: the range is left as it is for this tag.
    /// </summary>
    internal static unsafe void UninitializedMove(std.mi** _First, std.mi** _Last, std.mw* _Al, std.he tag)
    {
    }

    internal static unsafe std.nb* RebindAllocator(std.nb* self, std.mx* other)
    {
        return self;
    }

    internal static unsafe void TraitsDestroy(std.nb* _Al, std._Container_proxy* _Ptr)
    {
    }

    internal static unsafe std._Container_proxy* Forward(std._Container_proxy* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void Destroy(std.mx* self, std.mi** _Ptr)
    {
    }

    internal static unsafe std._Really_trivial_ptr_iterator_tag* MakeTag(std._Really_trivial_ptr_iterator_tag* self, std.mi*** first, std.mi*** last)
    {
        return self;
    }

    internal static unsafe void Destroy(std.nb* self, std._Container_proxy* _Ptr)
    {
    }

    /// <summary>
    /// Empty: destroying a SceneListener through this helper releases nothing.
    /// </summary>
    internal static unsafe void SceneListenerDestroy(SceneListener* self)
    {
    }

    /// <summary>
    /// Forwards to InvokeDispose with the same listener pointer.
    /// </summary>
    internal static unsafe void SceneListenerDispose(SceneListener* self)
    {
        InvokeDispose(self);
    }

    /// <summary>
    /// Never returns: wraps the exception that started the failure and the one raised while
    /// cleaning up, so both reach the caller in one ModuleLoadExceptionHandlerException.
    /// nestedException may be null.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// Never returns: throws ModuleLoadException carrying errorMessage; the overload below also
    /// attaches innerException.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds handler to the module uninitializer list; RegisterUnloadEvents uses it for
    /// OnDomainUnload.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// True only when __scrt_native_dllmain_reason is greater than 1; values 0 and 1 give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        return __scrt_native_dllmain_reason > 1u;
    }

    /// <summary>
    /// cookie is not read; the call keeps a boxed int alive and then returns 0.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int KeepAliveCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when either native part still needs setting up: native code exists and
    /// nativeInitialized is false, or per-process code exists, perProcessInitialized is false and
    /// native startup is still uninitialized. Example: HasNative true with nativeInitialized false
    /// gives true whatever the per-process checks say.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsNativeInitialization()
    {
        return (HasNative() && !nativeInitialized) || (HasPerProcess() &&
            !perProcessInitialized && __scrt_current_native_startup_state == __scrt_native_startup_state.__scrt_uninitialized);
    }

    /// <summary>
    /// Reports defaultDomainReady as it stands.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetInitializedState()
    {
        return defaultDomainReady;
    }

    /// <summary>
    /// Each Reset method writes one field back to its starting value and touches nothing else; this
    /// one closes OnDomainUnload's gate again.
    /// </summary>
    internal static void ResetModuleInitialized()
    {
        moduleInitialized = 0;
    }

    /// <summary>
    /// With this back at 0, the next OnDomainUnload after initialization does its work again.
    /// </summary>
    internal static void ResetUnloadHandled()
    {
        domainUnloadHandled = 0;
    }

    internal static void ResetInitializedFlag()
    {
        initializedFlag = false;
    }

    internal static void ResetProgressC()
    {
        initProgressC = CrtImplementationDetails.Progress.NotStarted;
    }

    internal static void ResetProgressA()
    {
        initProgressA = CrtImplementationDetails.Progress.NotStarted;
    }

    internal static void ResetProgressD()
    {
        initProgressD = CrtImplementationDetails.Progress.NotStarted;
    }

    internal static void ResetProgressB()
    {
        initProgressB = CrtImplementationDetails.Progress.NotStarted;
    }

    /// <summary>
    /// The failure message is stored in self's handle before InitializeNative runs. Initialize
    /// builds its ModuleLoadException from whatever text the handle holds when a failure arrives,
    /// so the message set last names the step that was running.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* self)
    {
        SetHandleString((gcroot*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeNative();
    }

    /// <summary>
    /// Same pattern: the message is set before registering, and OnDomainUnload becomes an
    /// uninitializer handler for this module.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* self)
    {
        SetHandleString((gcroot*)self, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(OnDomainUnload));
    }

    /// <summary>
    /// Runs the app-level exit callback; OnDomainUnload and Cleanup both call this after
    /// decrementing domainCount.
    /// </summary>
    [SecurityCritical]
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs the exit callback, then marks native code uninitialized. If this module owned native
    /// startup, _cexit runs, the startup state returns to uninitialized and ownership is dropped,
    /// so NeedsNativeInitialization can report true again. perProcessInitialized is cleared last
    /// and 0 is returned; cookie is not read.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int NativeExitCallback(void* cookie)
    {
        _exit_callback();
        nativeInitialized = false;
        if (nativeStartupOwned)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_uninitialized;
            nativeStartupOwned = false;
        }

        perProcessInitialized = false;
        return 0;
    }

    /// <summary>
    /// Does nothing until moduleInitialized is nonzero. Interlocked.Exchange lets one caller
    /// through: it writes 1 and sees the old 0, while later callers see 1 and stop. That caller
    /// decrements domainCount, runs the app exit callback and, only if the count reached 0,
    /// uninitializes the default domain. Example: domainCount 2 becomes 1 and the default domain
    /// stays up.
    /// </summary>
    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static void OnDomainUnload(object sender, EventArgs args)
    {
        if (moduleInitialized != 0 && Interlocked.Exchange(ref domainUnloadHandled, 1) == 0)
        {
            // The decrement result is captured first so the last-reference decision comes from
            // this call's own atomic decrement, not from a later read of domainCount.
            bool lastReference = Interlocked.Decrement(ref domainCount) == 0;
            RunAppExitCallback();
            if (lastReference)
            {
                UninitializeDefaultDomain();
            }
        }
    }

    /// <summary>
    /// Undo path for a failed Initialize: the same decrement, app exit callback and last-reference
    /// check as OnDomainUnload, without its gating. A failure during cleanup becomes a nested load
    /// exception carrying both innerException and the new one, so the first error is not lost; if
    /// cleanup succeeds this returns and Initialize throws its own ModuleLoadException.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void Cleanup(CrtImplementationDetails.LanguageSupport* self, Exception innerException)
    {
        try
        {
            bool lastReference = Interlocked.Decrement(ref domainCount) == 0;
            RunAppExitCallback();
            if (lastReference)
            {
                UninitializeDefaultDomain();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
        catch
        {
            // The bare catch covers anything the typed clause above does not, and it has no
            // exception object to pass, hence null.
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Allocates a GCHandle with no target and stores its value in the first 8 bytes of self; the
    /// handle later holds the current load-failure message. LanguageSupportDestruct frees it.
    /// </summary>
    [SecurityCritical]
    internal static unsafe CrtImplementationDetails.LanguageSupport* LanguageSupportConstruct(CrtImplementationDetails.LanguageSupport* self)
    {
        AllocateHandle((gcroot*)self);
        return self;
    }

    [SecurityCritical]
    internal static unsafe void LanguageSupportDestruct(CrtImplementationDetails.LanguageSupport* self)
    {
        FreeHandle((gcroot*)self);
    }

    /// <summary>
    /// Sets the generic failure text, then raises domainCount and records that fact inside the
    /// finally block of an empty try, so the increment and countIncremented happen together under a
    /// constrained region. InitializeStages runs next. On failure Cleanup runs only if the
    /// increment happened, so the count is never lowered for an increment that did not occur; then
    /// ModuleLoadException is thrown with the handle's current message.
    /// </summary>
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static unsafe void Initialize(CrtImplementationDetails.LanguageSupport* self)
    {
        var countIncremented = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandleString((gcroot*)self, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                // Finally blocks are not cut short by a thread abort, so the increment and the
                // flag cannot be separated.
                Interlocked.Increment(ref domainCount);
                countIncremented = true;
            }
            InitializeStages(self);
        }
        catch (Exception exception)
        {
            if (countIncremented)
            {
                Cleanup(self, exception);
            }

            // GetHandleString returns the text set most recently, so the message names the stage
            // that failed, such as the unload-event registration text if RegisterUnloadEvents had
            // just set it.
            ThrowModuleLoadException(GetHandleString((gcroot*)self), exception);
        }
        catch
        {
            if (countIncremented)
            {
                Cleanup(self, null);
            }

            ThrowModuleLoadException(GetHandleString((gcroot*)self), null);
        }
    }

    /// <summary>
    /// Rebuilds the GCHandle from the first 8 bytes of self and returns its target as a string; a
    /// null target yields null. The slot must hold a live handle from AllocateHandle, since a zero
    /// value makes the GCHandle conversion throw.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GetHandleString(gcroot* self)
    {
        IntPtr handlePtr = new IntPtr(*(long*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (string)handle.Target;
    }

    /// <summary>
    /// Replaces the handle's target with text and returns self; the same live-handle rule as
    /// GetHandleString applies.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe gcroot* SetHandleString(gcroot* self, string text)
    {
        IntPtr handlePtr = new IntPtr(*(long*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = text;
        return self;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot, so a second call fails in the GCHandle conversion
    /// instead of freeing the same handle twice.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle(gcroot* self)
    {
        IntPtr handlePtr = new IntPtr(*(long*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// GCHandle.Alloc with a null target gives a normal handle whose target is set later through
    /// SetHandleString; its value is stored as a 64-bit integer.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe gcroot* AllocateHandle(gcroot* self)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = handlePtr.ToInt64();
        return self;
    }

    /// <summary>
    /// Widens count to ulong and forwards to the ulong overload. count must not be negative: in the
    /// default unchecked context the conversion turns -1 into 18446744073709551615.
    /// </summary>
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
    {
        __ehvec_dtor(ptr, size, (ulong)count, destructor);
    }

    /// <summary>
    /// Returns the lock handle boxed as a ValueType, or null when lockHandle is null, so callers
    /// can test for a missing handle with a null check.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ValueType GetLockHandle()
    {
        if (lockHandle != null)
        {
            IntPtr handlePtr = new IntPtr(lockHandle);
            return (ValueType)GCHandle.FromIntPtr(handlePtr);
        }

        return null;
    }

    /// <summary>
    /// Clears lockHandle first, then has StoreLockObject record value.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void SetLockObject(object value)
    {
        lockHandle = null;
        StoreLockObject(value);
    }

    /// <summary>
    /// True when GetLockObject returns an object.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockCreated()
    {
        return GetLockObject() != null;
    }

    /// <summary>
    /// Creates the lock object on first use and restarts lockRefCount at 0, then counts this
    /// reference, so the first call leaves 1 and a second leaves 2. These are plain increments, not
    /// Interlocked ones like those on domainCount.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void AddLockReference()
    {
        if (!IsLockCreated())
        {
            SetLockObject(new object());
            lockRefCount = 0;
        }

        lockRefCount++;
    }

    /// <summary>
    /// Drops one reference; reaching 0 frees the lock handle. Two InitializeLock calls followed by
    /// two TerminateLock calls go 2, 1, 0 and free on the second.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ReleaseLockReference()
    {
        lockRefCount--;
        if (lockRefCount == 0)
        {
            FreeLockHandle();
        }
    }

    /// <summary>
    /// Monitor.Enter throws ArgumentNullException if no lock object exists, so call this only after
    /// IsLockCreated is true, as TryEnterLock does.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void EnterLock()
    {
        System.Threading.Monitor.Enter(GetLockObject());
    }

    /// <summary>
    /// Monitor.Exit throws SynchronizationLockException when the calling thread does not hold the
    /// lock, so each call must follow a matching EnterLock on the same thread.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ExitLock()
    {
        System.Threading.Monitor.Exit(GetLockObject());
    }

    /// <summary>
    /// The try part concerns the lock's existence, not contention: if the object exists, this
    /// blocks in Monitor.Enter until it gets the lock and returns true; false means there was no
    /// object and nothing was entered.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool result = false;
        if (IsLockCreated())
        {
            EnterLock();
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Mirrors TryEnterLock: exits and returns true only when the lock object exists.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool result = false;
        if (IsLockCreated())
        {
            ExitLock();
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Adds one reference and reports whether a lock object exists afterwards; each call should be
    /// balanced by one TerminateLock.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeLock()
    {
        AddLockReference();
        return IsLockCreated();
    }

    /// <summary>
    /// Releases one reference taken by InitializeLock.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void TerminateLock()
    {
        ReleaseLockReference();
    }

    /// <summary>
    /// Sets up the process-level exit table after InitializeLock succeeds: a 256-byte block from
    /// Marshal.AllocHGlobal whose start is stored encoded, an end equal to the start (an empty
    /// table) and a capacity of 32 entries of 8 bytes. Returns 1 on success and 0 when the lock is
    /// not available, in which case nothing is allocated. AllocHGlobal throws OutOfMemoryException
    /// rather than returning null.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        bool expected = true;
        int result = 0;
        if (InitializeLock() == expected)
        {
            System.IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            __onexitbegin_m = (delegate*<void>*)EncodePointer(buffer.ToPointer());
            // The end is copied from the already encoded start, so both fields hold the same
            // encoded value while the table is empty.
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32ul;
            result = 1;
        }

        return result;
    }

    /// <summary>
    /// Same setup for the per-domain table using the _app_domain fields, but it returns 1 whether
    /// or not the lock was available; when it was not, nothing is allocated and the fields keep
    /// their previous values.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        bool expected = true;
        if (InitializeLock() == expected)
        {
            System.IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(buffer.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32ul;
        }

        return 1;
    }

    /// <summary>
    /// Module handle of the module containing CrtImplementationDetails.ThisModule, which
    /// ResolveMethodPointer uses to resolve tokens.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the numeric value of methodToken as a metadata token: it is narrowed to int, so only
    /// its low 32 bits count, resolved within this module, and the method's native entry address is
    /// returned as a callable pointer. ResolveMethodHandle throws when the value is not a method
    /// token of this module.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        ModuleHandle module = GetThisModuleHandle();
        RuntimeMethodHandle method = module.ResolveMethodHandle((int)(nint)methodToken);
        IntPtr pointer = method.GetFunctionPointer();
        return (delegate*<void*>)pointer.ToPointer();
    }
}
