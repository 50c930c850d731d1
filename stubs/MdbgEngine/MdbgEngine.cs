// Stand-in for the MDbg debugger engine: runs the debuggee and reads its unhandled exception.
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;

namespace Microsoft.Samples.Debugging.MdbgEngine;

public class MDbgOptions
{
    public bool StopOnException;
}

public class MDbgEngine
{
    public MDbgOptions Options = new();

    public MDbgProcess CreateProcess(string path, string arguments, CorDebug.NativeApi.DebugModeFlag mode, string version) => new MDbgProcess(Process.Start(new ProcessStartInfo(path, arguments) { RedirectStandardError = true }));
}

public class MDbgProcess(Process debuggee)
{
    public bool IsAlive = true;
    public object StopReason;
    public MDbgThreads Threads;

    /// <summary>
    /// This stub's Go blocks until the debuggee exits and returns an already set handle, while
    /// MDbg's Go resumes the process and returns a handle set when it next stops.
    /// </summary>
    public WaitHandle Go()
    {
        Match report = Regex.Match(debuggee.StandardError.ReadToEnd(), @"Unhandled exception\. ([^:\s]+)[\s\S]*?\n   at ([^(]+)\(.*?\)(?: in (.+):line (\d+))?");
        debuggee.WaitForExit();
        IsAlive = false;
        if (report.Success)
        {
            StopReason = new ExceptionThrownStopReason("Unhandled");
            Threads = new MDbgThreads(new MDbgThread(new MDbgValue(report.Groups[1].Value), new MDbgFrame(new MDbgFunction(report.Groups[2].Value)), report.Groups[3].Success ? new MDbgSourcePosition(report.Groups[3].Value, int.Parse(report.Groups[4].Value)) : null));
        }
        return new ManualResetEvent(true);
    }
}

public record ExceptionThrownStopReason(string EventType);
public record MDbgThreads(MDbgThread Active);
public record MDbgThread(MDbgValue CurrentException, MDbgFrame CurrentFrame, MDbgSourcePosition CurrentSourcePosition);
public record MDbgValue(string TypeName);
public record MDbgFrame(MDbgFunction Function);
public record MDbgFunction(string FullName);
public record MDbgSourcePosition(string Path, int Line);
