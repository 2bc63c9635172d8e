using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

// Every test touches the program's static state, so they run one at a time.
[CollectionDefinition("program", DisableParallelization = true)]
public class ProgramCollection { }

internal static unsafe class Run
{
    // Calls wmain as Main does, with argv[0] and the arguments as native wide strings; returns
    // the exit code, and what the program printed.
    internal static int Wmain(out string printed, params string[] args)
    {
        TextWriter console = Console.Out;
        StringWriter capture = new StringWriter();
        Console.SetOut(capture);
        char** argv = stackalloc char*[args.Length + 1];
        argv[0] = (char*)Marshal.StringToHGlobalUni("SceneConvertServer.exe");
        for (int i = 0; i < args.Length; i++)
        {
            argv[i + 1] = (char*)Marshal.StringToHGlobalUni(args[i]);
        }

        try
        {
            return Module1.wmain(args.Length + 1, argv);
        }
        finally
        {
            Console.SetOut(console);
            printed = capture.ToString();
            for (int i = 0; i <= args.Length; i++)
            {
                Marshal.FreeHGlobal((IntPtr)argv[i]);
            }
        }
    }

    internal static string TempFile(string name, string text = null)
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "-" + name);
        if (text != null)
        {
            File.WriteAllText(path, text);
        }

        return path;
    }
}
