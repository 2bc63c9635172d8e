/*
 * Runs the program's wmain through Run in two modes and checks what it writes. In -test mode a
 * scene file is converted into an output file, with statuses going to a log file and the console;
 * a failure sets exit code 1 and leaves no output. In -rpc mode wmain blocks while serving, so it
 * runs on its own thread. The test connects over loopback, sends a line holding the input and
 * output paths separated by a tab, reads one status line per step, and sends "stop" to end the
 * run. FreePort picks the port, and Connect retries until the server listens.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[Collection("program")]
public class ConversionTests
{
    [Fact]
    public void TestModeConvertsTheSceneAndLogsEachStatus()
    {
        // The blank line is not counted as an object, which is why the expected header says
        // "objects: 3".
        string input = Run.TempFile("scene.txt", "cube\n\nsphere\r\ncone\n");
        // Without text, TempFile only makes up a path and creates no file, so the program creates
        // the output and the log.
        string output = Run.TempFile("out.txt");
        string log = Run.TempFile("log.txt");

        Assert.Equal(0, Run.Wmain(out string printed, "-test", input, output, log));

        // Three header lines come first, then one object name per line.
        Assert.Equal(new[] { "format: text scene", "source: " + input, "objects: 3", "cube", "sphere", "cone" }, File.ReadAllLines(output));
        Assert.Equal(new[] { "Loading: " + input, "Saving: " + output, "Finished: " + output }, File.ReadAllLines(log));
        // The last status is also printed to the console, not only written to the log.
        Assert.Contains("Finished: " + output, printed);
    }

    [Fact]
    public void TestModeReportsFailedWithTheReason()
    {
        string missing = Run.TempFile("missing.txt");
        // The file exists and can be read, so this failure comes from the ".dwg" name and not from
        // reading.
        string drawing = Run.TempFile("plan.dwg", "cube\n");
        foreach (var (input, reason) in new[] { (missing, "cannot read " + missing), (drawing, "no reader for " + drawing) })
        {
            string output = Run.TempFile("out.txt");
            string log = Run.TempFile("log.txt");

            Assert.Equal(1, Run.Wmain(out _, "-test", input, output, log));

            // The Loading line is the first line of the log, so the failure is the second; no
            // output file is made.
            Assert.Equal("Failed: " + reason, File.ReadAllLines(log)[1]);
            Assert.False(File.Exists(output));
        }
    }

    [Fact]
    public void RpcModeConvertsARequestAndStops()
    {
        int port = FreePort();
        string input = Run.TempFile("scene.txt", "cube\nsphere\n");
        string output = Run.TempFile("out.txt");
        // -2 shows that wmain never returned; the value is checked only after Join.
        int result = -2;
        Thread server = new Thread(() => result = Run.Wmain(out _, "-rpc", port.ToString(), "tests"));
        server.Start();

        using (TcpClient client = Connect(port))
        {
            StreamReader reader = new StreamReader(client.GetStream());
            // AutoFlush sends each line at once, and "\n" matches the line end the other test
            // sends by hand.
            StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
            writer.WriteLine(input + "\t" + output);
            Assert.Equal("Loading\t" + input, reader.ReadLine());
            Assert.Equal("Saving\t" + output, reader.ReadLine());
            Assert.Equal("Finished\t" + output, reader.ReadLine());
            // The null read shows the server closed the connection after "stop".
            writer.WriteLine("stop");
            Assert.Null(reader.ReadLine());
        }

        // The 10 second bound makes a server that hangs fail the test instead of blocking it.
        Assert.True(server.Join(10000));
        Assert.Equal(0, result);
        // Skip(3) drops the three header lines.
        Assert.Equal(new[] { "cube", "sphere" }, File.ReadAllLines(output).Skip(3));
    }

    [Fact]
    public void RpcModeKeepsTheConversionOfAClientThatCloses()
    {
        // The client closes before the statuses come (the server's writes fail), or resets the
        // connection once they came (the server's next read fails): the session ends, and the
        // conversion stands.
        foreach (bool reset in new[] { false, true })
        {
            int port = FreePort();
            string input = Run.TempFile("scene.txt", "cube\n");
            string output = Run.TempFile("out.txt");
            // Holds either wmain's exit code or the exception it threw, so the comparison with 0
            // also fails on an exception.
            object result = null;
            Thread server = new Thread(() =>
            {
                try
                {
                    result = Run.Wmain(out _, "-rpc", port.ToString(), "tests");
                }
                catch (Exception exception)
                {
                    result = exception;
                }
            });
            server.Start();

            using (TcpClient client = Connect(port))
            {
                client.Client.Send(System.Text.Encoding.UTF8.GetBytes(input + "\t" + output + "\n"));
                // The three statuses: the two paths, the words and their tabs and line ends.
                int statuses = input.Length + 2 * output.Length + "Loading\t\nSaving\t\nFinished\t\n".Length;
                // This only runs when resetting, and waits up to 1000 × 10 ms for every status
                // byte. For example, a 40 character input and a 38 character output give 40 + 76 +
                // 27 = 143 bytes.
                for (int wait = 0; reset && client.Available < statuses && wait < 1000; wait++)
                {
                    Thread.Sleep(10);
                }

                // Without the reset, disposing the TcpClient closes the connection normally.
                if (reset)
                {
                    // The socket alone, with the statuses unread, closes with a reset.
                    client.Client.Close();
                }
            }

            Assert.True(server.Join(10000));
            // wmain returns 0 even though "stop" was never sent.
            Assert.Equal(0, result);
            // Index 3 is the first object name after the header.
            Assert.Equal("cube", File.ReadAllLines(output)[3]);
        }
    }

    private static int FreePort()
    {
        // Binding to port 0 lets the system choose a free port, which is read back and released
        // for the server.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>
    /// Catches the first 100 failures, 100 ms apart; on the 101st attempt the filter is false and
    /// the SocketException propagates.
    /// </summary>
    private static TcpClient Connect(int port)
    {
        // The server listens once start-up is done; a bounded wait for it.
        for (int attempt = 0; ; attempt++)
        {
            try
            {
                return new TcpClient("127.0.0.1", port);
            }
            catch (SocketException) when (attempt < 100)
            {
                Thread.Sleep(100);
            }
        }
    }
}
