/*
 * Checks the program's start-up and shutdown. Main with no arguments must initialise Module1's
 * exit lists, lock and unload handler, print usage and return -1. The test then calls
 * OnDomainUnload directly twice: the first call tears the state down, and the second leaves
 * domainCount as it was. Malformed command lines passed through wmain must also print usage and
 * return -1.
 */
using System;
using System.IO;
using Xunit;

[Collection("program")]
public unsafe class StartTests
{
    [Fact]
    public void MainWithoutArgumentsInitializesTheModulePrintsUsageAndUnloadsOnce()
    {
        TextWriter console = Console.Out;
        StringWriter capture = new StringWriter();
        // Console output is captured to check the usage text, and restored in finally so later
        // tests print normally.
        Console.SetOut(capture);
        int result;
        try
        {
            // Main takes managed strings, unlike the native argv that Run.Wmain builds.
            result = Module1.Main(new string[0]);
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Equal(-1, result);
        Assert.Contains("-test <input> <output> <log>", capture.ToString());
        Assert.Contains("-rpc <port> <name>", capture.ToString());
        // Initialize set up both exit lists and the lock, and registered the unload handler.
        Assert.True(Module1.__onexitbegin_m != null);
        Assert.True(Module1.__onexitbegin_app_domain != null);
        Assert.True(Module1.IsLockCreated());
        Assert.True(Module1.defaultDomainReady);
        Assert.Contains((EventHandler)Module1.OnDomainUnload, CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.handlers);

        // The unload runs the exit work of both lists and releases the lock; a second event
        // changes nothing.
        Module1.OnDomainUnload(null, EventArgs.Empty);
        Assert.True(Module1.__onexitbegin_m == null);
        Assert.True(Module1.__onexitbegin_app_domain == null);
        Assert.False(Module1.IsLockCreated());
        Assert.False(Module1.nativeInitialized);
        int holders = Module1.domainCount;
        Module1.OnDomainUnload(null, EventArgs.Empty);
        Assert.Equal(holders, Module1.domainCount);
    }

    /// <summary>
    /// The cases are an unknown flag, no flag at all, -test without a log, a port that is not a
    /// number, and a port above 65535.
    /// </summary>
    [Theory]
    [InlineData("-bogus")]
    [InlineData("input.txt")]
    [InlineData("-test", "a.txt", "b.txt")]
    [InlineData("-rpc", "port", "name")]
    [InlineData("-rpc", "70000", "name")]
    public void BadCommandLinesPrintUsageAfterStartUpAndShutdown(params string[] args)
    {
        Assert.Equal(-1, Run.Wmain(out string printed, args));
        Assert.Contains("Usage:", printed);
        Assert.Contains("-rpc <port> <name>", printed);
    }
}
