/*
 * Attaches to another .NET process by id with ClrMD, without suspending it, and returns a text
 * dump of every managed thread's id, state and stack frames. Progress notes go to the console only
 * when enableConsoleLogging is true.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Diagnostics.Runtime;

namespace Zenranix.Modeler.Utility.Threading;

public static class ThreadDiagnostics
{
    public static string GetStackTraces(int processId, bool enableConsoleLogging = false)
    {
        void ConsoleLog(string message)
        {
            if (enableConsoleLogging)
            {
                Console.WriteLine(message);
            }
        }

        ConsoleLog("Attaching to the Studio Pro process...");

        // The second argument false means the target keeps running while its stacks are read, so
        // frames can change between threads. Disposing the data target at method exit detaches
        // from the process.
        using var dataTarget = DataTarget.AttachToProcess(processId, false);
        ConsoleLog("Getting the CLR version...");

        var clrInfo = dataTarget.ClrVersions.FirstOrDefault();

        // When no CLR is found in the target, the method returns an empty string rather than
        // throwing.
        if (clrInfo == null)
        {
            ConsoleLog("   Failed to get the CLR version.");
            return string.Empty;
        }

        ConsoleLog("Located debugging libraries:");

        foreach (var lib in clrInfo.DebuggingLibraries)
        {
            ConsoleLog("   - " + lib.FileName);
        }

        ConsoleLog("Creating the debugging runtime...");

        var runtime = clrInfo.CreateRuntime();
        ConsoleLog("Getting all threads from the Studio Pro process...");

        var threads = runtime.Threads;

        var result = new StringBuilder();

        result.AppendLine();

        foreach (var thread in threads)
        {
            result.AppendLine($"Managed Thread ID: {thread.ManagedThreadId}");
            // State is printed as hexadecimal, for example a value of 32 appears as 0x20.
            result.AppendLine($"Thread State: 0x{thread.State:X}");
            result.AppendLine("------------------------");

            foreach (var frame in thread.EnumerateStackTrace(false).ToArray())
            {
                result.AppendLine(frame.ToString());
            }

            result.AppendLine();
        }

        return result.ToString();
    }
}
