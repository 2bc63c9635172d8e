using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;

internal partial class Module1
{
    internal static unsafe partial SceneListenerTest* SceneListenerTestConstruct(SceneListenerTest* p0, char* p1, char* p2, char* p3)
    {
        // The three entries, then the input, output and log paths as handles, and no request
        // handed out yet.
        ((void**)p0)[0] = (delegate*<SceneListener*, LoadFileData*>)&TestNextRequest;
        ((void**)p0)[1] = (delegate*<SceneListener*, LcOpSceneConvertServer.Status, char*, void>)&TestReport;
        ((void**)p0)[2] = (delegate*<SceneListener*, void>)&TestDispose;
        SetHandleString(AllocateHandle((gcroot*)((byte*)p0 + 24)), new string(p1));
        SetHandleString(AllocateHandle((gcroot*)((byte*)p0 + 32)), new string(p2));
        SetHandleString(AllocateHandle((gcroot*)((byte*)p0 + 40)), new string(p3));
        *(int*)((byte*)p0 + 48) = 0;
        return p0;
    }

    internal static unsafe LoadFileData* TestNextRequest(SceneListener* self)
    {
        // The first request loads the input into the output; the next one ends the session.
        int* handedOut = (int*)((byte*)self + 48);
        if ((*handedOut)++ != 0)
        {
            return null;
        }

        return NewLoadFileData(LoadFileData.LoadAction.Load, GetHandleString((gcroot*)((byte*)self + 24)), GetHandleString((gcroot*)((byte*)self + 32)));
    }

    internal static unsafe void TestReport(SceneListener* self, LcOpSceneConvertServer.Status status, char* text)
    {
        // Each status is one line, on the console and at the end of the log file.
        string line = status + ": " + new string(text);
        Console.WriteLine(line);
        File.AppendAllText(GetHandleString((gcroot*)((byte*)self + 40)), line + Environment.NewLine);
    }

    internal static unsafe void TestDispose(SceneListener* self)
    {
        FreeHandle((gcroot*)((byte*)self + 24));
        FreeHandle((gcroot*)((byte*)self + 32));
        FreeHandle((gcroot*)((byte*)self + 40));
    }

    internal static unsafe partial SceneListenerRPC* SceneListenerRpcConstruct(SceneListenerRPC* p0, uint p1, char* p2)
    {
        // The program's own RPC transport is replaced by a TCP socket on the loopback address.
        // The three entries, then the listening socket as a handle; the client's handles stay
        // zero until it is accepted.
        ((void**)p0)[0] = (delegate*<SceneListener*, LoadFileData*>)&RpcNextRequest;
        ((void**)p0)[1] = (delegate*<SceneListener*, LcOpSceneConvertServer.Status, char*, void>)&RpcReport;
        ((void**)p0)[2] = (delegate*<SceneListener*, void>)&RpcDispose;
        TcpListener socket = new TcpListener(IPAddress.Loopback, (int)p1);
        socket.Start();
        SetHandleObject(AllocateHandle((gcroot*)((byte*)p0 + 24)), socket);
        *(long*)((byte*)p0 + 32) = *(long*)((byte*)p0 + 40) = *(long*)((byte*)p0 + 48) = 0L;
        Console.WriteLine(new string(p2) + " listening on 127.0.0.1:" + p1);
        return p0;
    }

    internal static unsafe LoadFileData* RpcNextRequest(SceneListener* self)
    {
        // The client is accepted on the first request. Each line it sends is one request:
        // "<input>\t<output>" loads, "stop" stops, and the end of the stream ends the session.
        gcroot* client = (gcroot*)((byte*)self + 32);
        if (*(long*)client == 0L)
        {
            TcpClient accepted = ((TcpListener)GetHandleObject((gcroot*)((byte*)self + 24))).AcceptTcpClient();
            Encoding utf8 = new UTF8Encoding(false);
            SetHandleObject(AllocateHandle(client), accepted);
            SetHandleObject(AllocateHandle((gcroot*)((byte*)self + 40)), new StreamReader(accepted.GetStream(), utf8));
            SetHandleObject(AllocateHandle((gcroot*)((byte*)self + 48)), new StreamWriter(accepted.GetStream(), utf8) { AutoFlush = true, NewLine = "\n" });
        }

        string line;
        try
        {
            line = ((StreamReader)GetHandleObject((gcroot*)((byte*)self + 40))).ReadLine();
        }
        catch (IOException)
        {
            // A connection that the client reset has ended as well.
            line = null;
        }

        if (line == null)
        {
            return null;
        }

        if (line == "stop")
        {
            return NewLoadFileData(LoadFileData.LoadAction.Stop, null, null);
        }

        string[] paths = line.Split('\t');
        return NewLoadFileData(LoadFileData.LoadAction.Load, paths[0], paths.Length > 1 ? paths[1] : string.Empty);
    }

    internal static unsafe void RpcReport(SceneListener* self, LcOpSceneConvertServer.Status status, char* text)
    {
        // One line back to the client per status: "<Status>\t<text>". A client that has gone
        // hears no more; the conversion goes on and its next read ends the session.
        try
        {
            ((StreamWriter)GetHandleObject((gcroot*)((byte*)self + 48))).WriteLine(status + "\t" + new string(text));
        }
        catch (IOException)
        {
        }
    }

    internal static unsafe void RpcDispose(SceneListener* self)
    {
        // The connection, when a client came, then the socket are closed and their handles freed.
        if (*(long*)((byte*)self + 32) != 0L)
        {
            ((TcpClient)GetHandleObject((gcroot*)((byte*)self + 32))).Close();
            FreeHandle((gcroot*)((byte*)self + 32));
            FreeHandle((gcroot*)((byte*)self + 40));
            FreeHandle((gcroot*)((byte*)self + 48));
        }

        ((TcpListener)GetHandleObject((gcroot*)((byte*)self + 24))).Stop();
        FreeHandle((gcroot*)((byte*)self + 24));
    }

    internal static unsafe object GetHandleObject(gcroot* self)
    {
        return GCHandle.FromIntPtr(new IntPtr(*(long*)self)).Target;
    }

    internal static unsafe gcroot* SetHandleObject(gcroot* self, object value)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)self));
        handle.Target = value;
        return self;
    }
}
