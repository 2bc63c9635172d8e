using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

// The native types that Module1 reaches by pointer and offset. Each struct only fixes a size where
// the code or the stand-in relies on one; the fields are read by offset, as the comments state.

internal enum __scrt_native_startup_state
{
    __scrt_uninitialized,
    __scrt_initializing,
    __scrt_initialized,
}

// One GCHandle slot: [0] the handle as an integer.
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct gcroot { }

internal struct _EXCEPTION_POINTERS { }
internal struct _s__ThrowInfo { }
internal struct _iobuf { }
internal struct __std_exception_data { }

namespace std
{
    internal struct _Any_tag { }
    internal struct _Container_base0 { }
    internal struct _Container_base12 { }
    internal struct _Iterator_base12 { }
    internal struct _Nil { }
    internal struct _Really_trivial_ptr_iterator_tag { }
    internal struct exception_ptr { }

    // [0] the deque, [8] the first iterator.
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct _Container_proxy { }

    // Wide string: [0] a 16-byte buffer (the characters in place while the capacity is at most 7,
    // else a pointer to them), [16] size, [24] capacity.
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct bv { }

    // Narrow string, laid out as bv.
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct cy { }

    // Vector of CommandLineParser.Option: [0] first, [8] last, [16] end of storage.
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct hv { }

    // Vector of int, laid out as hv.
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct iz { }

    // One deque element.
    [StructLayout(LayoutKind.Sequential, Size = 56)]
    internal struct mi { }

    // Deque: [0] proxy, [8] map of element pointers, [16] map size, [24] offset of the first
    // element, [32] size.
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal struct mt { }

    // Deque iterator: [0] the proxy, [8] offset.
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct mo { }

    internal struct df
    {
        internal struct _Bxty { }
    }

    internal struct dg
    {
        internal struct _Bxty { }
    }

    internal struct al { }
    internal struct bk { }
    internal struct bl { }
    internal struct cx { }
    internal struct db { }
    internal struct dc { }
    internal struct dh { }
    internal struct dr { }
    internal struct du { }
    internal struct dv { }
    internal struct he { }
    internal struct hs { }
    internal struct jl { }
    internal struct jm { }
    internal struct jo { }
    internal struct jp { }
    internal struct jr { }
    internal struct js { }
    internal struct jz { }
    internal struct ka { }
    internal struct kb { }
    internal struct ki { }
    internal struct mj { }
    internal struct mn { }
    internal struct mp { }
    internal struct mu { }
    internal struct mv { }
    internal struct mw { }
    internal struct mx { }
    internal struct my { }
    internal struct mz { }
    internal struct nb { }
}

namespace CrtImplementationDetails
{
    // One GCHandle slot holding the message of the load stage under way.
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct LanguageSupport { }

    internal enum Progress
    {
        NotStarted,
        Started,
        Finished,
    }

    internal class ThisModule { }

    internal class ModuleLoadException : Exception
    {
        internal ModuleLoadException(string message) : base(message) { }

        internal ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
    }

    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        internal Exception NestedException { get; }
    }

    // Runs the module's unload handlers, newest first, once: on the domain's unload or, for the
    // default domain, at process exit.
    internal class ModuleUninitializer
    {
        internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        internal readonly Stack<EventHandler> handlers = new Stack<EventHandler>();

        private int uninitialized;

        private ModuleUninitializer()
        {
            AppDomain.CurrentDomain.DomainUnload += Uninitialize;
            AppDomain.CurrentDomain.ProcessExit += Uninitialize;
        }

        internal void AddHandler(EventHandler handler)
        {
            lock (handlers)
            {
                handlers.Push(handler);
            }
        }

        private void Uninitialize(object sender, EventArgs args)
        {
            if (Interlocked.Exchange(ref uninitialized, 1) == 0)
            {
                while (handlers.Count > 0)
                {
                    handlers.Pop()(sender, args);
                }
            }
        }
    }
}

internal struct CommandLineParser
{
    // [0] name (std.bv), [32] int value count, [36] int index of its first value in the parser's
    // value list, -1 until seen.
    [StructLayout(LayoutKind.Sequential, Size = 80)]
    internal struct Option { }
}

// [0] the options (std.hv), [24] the value list (std.iz).
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct MyOptions { }

// [0] LoadAction, [8] input path and [16] output path as gcroot handles.
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct LoadFileData
{
    internal enum LoadAction
    {
        Load,
        Stop,
    }
}

// [0] the current listener, [8] int conversions done, [12] int conversions failed.
[StructLayout(LayoutKind.Sequential, Size = 112)]
internal struct SceneConvertServerHost { }

// [0] next request, [8] report, [16] dispose: function pointers taking the listener.
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct SceneListener { }

// The three entries, then [24] input, [32] output and [40] log paths as gcroot handles, [48] int
// requests handed out.
[StructLayout(LayoutKind.Sequential, Size = 56)]
internal struct SceneListenerTest { }

// The three entries, then gcroot handles: [24] the socket that listens, [32] the client, [40] its
// reader, [48] its writer.
[StructLayout(LayoutKind.Sequential, Size = 56)]
internal struct SceneListenerRPC { }

internal struct LcOpSceneConvertServer
{
    internal enum Status
    {
        Loading,
        Saving,
        Finished,
        Failed,
    }
}

internal struct LcOpPlugin
{
    internal enum SaveStatus
    {
        Saved,
        CannotWrite,
    }
}

// The stand-in's sizes: an interface is one pointer, a state holds the scene it owns.
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct LcOpModellerInterface { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct LcOpState { }

internal struct LcUErrorLogStream { }
internal struct LcOpFilePlugin { }
internal struct LcOpScenePlugin { }
internal struct LcOpScene { }
internal struct LcOpNavisScene { }
internal struct LcOpSceneValidData { }
internal struct LcOpProgress { }
internal struct LcOpSceneConvertStatusInfo { }
internal struct LcOpSceneConvertServerData { }
internal struct LcOpFileResolverInterface { }
internal struct LcOpKernelFileData { }
internal struct LcOpFileInfo { }
internal struct LcOpElementWriteContext { }
internal struct LcOpSceneProps { }
internal struct LcOaArchive { }
internal struct LcOaPartition { }
internal struct LcOcTraversable { }
internal struct LcUWideString { }
internal struct LcUWideStringBuffer { }
internal struct LcUWriteStream { }
internal struct LcUFile { }
internal struct LcUCriticalSection { }
internal struct LcUCondition { }
internal struct LcUThread { }
internal struct LcUStreamFileHandle { }
internal struct LcUBaseWeakReference { }
internal struct LcUAnonWeakReference { }
internal struct LcUAutoLocaleOverride { }
internal struct LcUAutoCriticalSection { }
internal struct LcUSysExceptionFilterProtector { }
internal struct LcUSysDynamicLibHandle { }
internal struct LcUPageOutProgress { }

internal struct LcOpElementRWContext
{
    internal enum Action { }
}

internal struct LcUPage
{
    internal enum Context { }
    internal enum Action { }
    internal enum PageOutStatus { }
}

internal struct LcUSysFile
{
    internal enum AccessMode { }
    internal enum CreationMode { }
    internal enum TranslationMode { }
    internal enum ShareMode { }
}

internal struct LcUSysPathModifier
{
    internal enum ModifyMode { }
}
