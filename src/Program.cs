using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    // The modeller interface that start-up creates and Shutdown frees (8 bytes).
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe LcOpModellerInterface* modellerInterface;

    // The host, created by the first GetHost.
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe SceneConvertServerHost* hostInstance;

    [SuppressUnmanagedCodeSecurity]
    [DllImport("lcnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void bwy(void* p0, int p1, uint p2, void* p3, void* p4, void* p5);

    internal static unsafe int Main(string[] args)
    {
        // The module is initialized first, on a LanguageSupport that lives only for that step.
        CrtImplementationDetails.LanguageSupport languageSupport = default;
        LanguageSupportConstruct(&languageSupport);
        try
        {
            Initialize(&languageSupport);
        }
        finally
        {
            LanguageSupportDestruct(&languageSupport);
        }

        // argv holds native wide strings: the program's path, then the arguments.
        int argc = args.Length + 1;
        char** argv = stackalloc char*[argc];
        argv[0] = (char*)Marshal.StringToHGlobalUni(typeof(Module1).Assembly.Location);
        for (int i = 1; i < argc; i++)
        {
            argv[i] = (char*)Marshal.StringToHGlobalUni(args[i - 1]);
        }

        int result = wmain(argc, argv);
        for (int i = 0; i < argc; i++)
        {
            Marshal.FreeHGlobal((IntPtr)argv[i]);
        }

        return result;
    }

    internal static void print_usage()
    {
        Console.WriteLine("Usage:");
        Console.WriteLine("  SceneConvertServer -test <input> <output> <log>");
        Console.WriteLine("  SceneConvertServer -rpc <port> <name>");
    }

    internal static unsafe void Startup()
    {
        // The host libraries start in the reverse of Shutdown's teardown order: each teardown
        // step NativeProcN is undone by the start step NativeProc(N-1).
        NativeProc10();
        NativeProc28();
        NativeProc12();
        NativeProc03();
        NativeProc14();
        NativeProc16();
        NativeProc05();
        NativeProc22();
        NativeProc20();
        NativeProc18();
        NativeProc26();
        NativeProc07();
        modellerInterface = ModellerInterfaceConstruct((LcOpModellerInterface*)@new(8ul));
        ConfigureHost(GetHost());
    }

    internal static unsafe void AddOption(std.hv* self, string name, int valueCount)
    {
        // The storage grows by one: the options are moved into the new block and the old block
        // freed, then the new option is built at the end, not yet seen (index -1).
        CommandLineParser.Option** pointers = (CommandLineParser.Option**)self;
        CommandLineParser.Option* storage = Allocate(GetAllocator((std.jl*)self), (ulong)(pointers[1] - pointers[0]) + 1ul);
        CommandLineParser.Option* option = UninitializedMoveOptions(self, pointers[0], pointers[1], storage);
        Tidy(self);
        fixed (char* chars = name)
        {
            StringConstruct((std.bv*)option, chars);
        }

        *(int*)((byte*)option + 32) = valueCount;
        *(int*)((byte*)option + 36) = -1;
        pointers[0] = storage;
        pointers[1] = pointers[2] = option + 1;
    }

    internal static unsafe int Run(int argc, char** argv)
    {
        // -test takes the input, output and log paths, -rpc a port and a name. An unknown
        // argument, a missing value, a port that is not a number from 1 to 65535, or no mode at
        // all prints the usage and returns -1.
        MyOptions myOptions = default;
        std.hv* options = (std.hv*)&myOptions;
        std.iz* values = (std.iz*)((byte*)&myOptions + 24);
        AddOption(options, "-test", 3);
        AddOption(options, "-rpc", 2);
        // The value list holds the argv index of each option value, in order; argc bounds it.
        int** ints = (int**)values;
        ints[0] = ints[1] = Allocate(GetAllocator((std.jo*)values), (ulong)argc);
        ints[2] = ints[0] + argc;
        bool valid = true;
        for (int i = 1; i < argc && valid; i++)
        {
            std.bv argument = default;
            StringConstruct(&argument, argv[i]);
            valid = false;
            for (ulong k = 0ul; k < 2ul && !valid; k++)
            {
                CommandLineParser.Option* option = OptionAt(options, k);
                int count = *(int*)((byte*)option + 32);
                if (StringsEqual((std.bv*)option, &argument) && i + count < argc)
                {
                    *(int*)((byte*)option + 36) = (int)(ints[1] - ints[0]);
                    for (int index = i + 1; index <= i + count; index++)
                    {
                        Construct(GetAllocator((std.jo*)values), ints[1]++, &index);
                    }

                    i += count;
                    valid = true;
                }
            }

            StringFree(&argument);
        }

        int test = *(int*)((byte*)OptionAt(options, 0ul) + 36);
        int rpc = *(int*)((byte*)OptionAt(options, 1ul) + 36);
        SceneListener* listener = null;
        if (valid && test >= 0)
        {
            int first = *IntAt(values, (ulong)test);
            listener = (SceneListener*)SceneListenerTestConstruct((SceneListenerTest*)@new(56ul), argv[first], argv[first + 1], argv[first + 2]);
        }
        else if (valid && rpc >= 0)
        {
            int first = *IntAt(values, (ulong)rpc);
            int whole = 0;
            int port = WideStringToInt(argv[first], &whole);
            if (whole != 0 && port >= 1 && port <= 65535)
            {
                listener = (SceneListener*)SceneListenerRpcConstruct((SceneListenerRPC*)@new(56ul), (uint)port, argv[first + 1]);
            }
        }

        TidyOptions(options);
        TidyInts(values);
        if (listener == null)
        {
            print_usage();
            return -1;
        }

        SceneConvertServerHost* host = GetHost();
        RunSession(host, listener);
        SceneListenerDispose(listener);
        SceneListenerDestroy(listener);
        delete(listener, 56ul);
        // 0 only when no conversion of the session failed.
        return *(int*)((byte*)host + 12) == 0 ? 0 : 1;
    }

    internal static unsafe SceneConvertServerHost* SceneConvertServerHostConstruct(SceneConvertServerHost* self)
    {
        // All 112 bytes start zeroed: no listener, no conversions counted.
        for (int i = 0; i < 14; i++)
        {
            ((long*)self)[i] = 0L;
        }

        return self;
    }

    internal static unsafe void InvokeDispose(SceneListener* self)
    {
        // The dispose entry is the listener's third function pointer.
        (*(delegate*<SceneListener*, void>*)((byte*)self + 16))(self);
    }

    internal static unsafe void LoadFileDataDestruct(LoadFileData* self)
    {
        FreeHandle((gcroot*)((byte*)self + 8));
        FreeHandle((gcroot*)((byte*)self + 16));
    }
}
