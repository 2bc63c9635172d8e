using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void RunSession(SceneConvertServerHost* self, SceneListener* listener)
    {
        // Requests are taken until the listener ends the session, by null or by a Stop request;
        // each one is freed once handled. A session counts its own conversions: [8] done,
        // [12] failed.
        *(SceneListener**)self = listener;
        *(long*)((byte*)self + 8) = 0L;
        delegate*<SceneListener*, LoadFileData*> next = *(delegate*<SceneListener*, LoadFileData*>*)listener;
        for (LoadFileData* request = next(listener); request != null; request = next(listener))
        {
            bool stop = GetLoadAction(request) == LoadFileData.LoadAction.Stop;
            if (!stop)
            {
                (*(int*)((byte*)self + (ConvertScene(self, request) ? 8 : 12)))++;
            }

            DeleteLoadFileData(request, 1u);
            if (stop)
            {
                break;
            }
        }

        *(SceneListener**)self = null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConvertScene(SceneConvertServerHost* self, LoadFileData* request)
    {
        // The input is read by the host's reader for its kind of file into a scene that a new
        // state owns, then saved to the output. The listener hears Loading, Saving, then
        // Finished; a failure ends in Failed with its reason, which the error log gets as well.
        SceneListener* listener = *(SceneListener**)self;
        string input = GetHandleString((gcroot*)((byte*)request + 8));
        string output = GetHandleString((gcroot*)((byte*)request + 16));
        string reason = null;
        Report(listener, LcOpSceneConvertServer.Status.Loading, input);
        fixed (char* inputChars = input, outputChars = output)
        {
            LcOpFilePlugin* plugin = FindFilePlugin(inputChars, 0u);
            if (plugin == null)
            {
                reason = "no reader for " + input;
            }
            else
            {
                // 8 bytes, the size of the host's state.
                LcOpState* state = StateConstruct((LcOpState*)@new(8ul));
                LcOpScene* scene = LoadSceneFromPlugin((LcOpScenePlugin*)plugin, state);
                if (scene == null)
                {
                    reason = "cannot read " + input;
                }
                else
                {
                    Report(listener, LcOpSceneConvertServer.Status.Saving, output);
                    if (SaveScene(outputChars, inputChars, 0, scene, null, null, null) != LcOpPlugin.SaveStatus.Saved)
                    {
                        reason = "cannot write " + output;
                    }
                }

                StateDestruct(state);
                delete(state, 8ul);
            }
        }

        if (reason == null)
        {
            Report(listener, LcOpSceneConvertServer.Status.Finished, output);
            return true;
        }

        Report(listener, LcOpSceneConvertServer.Status.Failed, reason);
        // The conversion's number in the session: those done and failed so far, plus this one.
        int number = *(int*)((byte*)self + 8) + *(int*)((byte*)self + 12) + 1;
        LcUErrorLogStream log = GetErrorLogStream();
        fixed (char* before = "Conversion ", after = " failed: " + reason + "\n")
        {
            WriteToErrorLog(WriteToErrorLog(WriteToErrorLog(&log, before), number), after);
        }

        return false;
    }

    internal static unsafe void Report(SceneListener* listener, LcOpSceneConvertServer.Status status, string text)
    {
        // The report entry is the listener's second function pointer.
        fixed (char* chars = text)
        {
            (*(delegate*<SceneListener*, LcOpSceneConvertServer.Status, char*, void>*)((byte*)listener + 8))(listener, status, chars);
        }
    }

    internal static unsafe LoadFileData* NewLoadFileData(LoadFileData.LoadAction action, string input, string output)
    {
        // 64 bytes, freed by DeleteLoadFileData: [0] the action, [8] and [16] the paths as
        // handles.
        LoadFileData* data = (LoadFileData*)@new(64ul);
        *(long*)data = (long)action;
        SetHandleString(AllocateHandle((gcroot*)((byte*)data + 8)), input);
        SetHandleString(AllocateHandle((gcroot*)((byte*)data + 16)), output);
        return data;
    }
}
