/*
 * Creates ILogger wrappers around NLog loggers, either from an explicit name or from the calling
 * class found by walking the call stack. It also has a unit-test setup that replaces NLog's global
 * configuration with a single console output.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using NLog.Config;
using NLog.Targets;
using LogManager = NLog.LogManager;

namespace Zenranix.Modeler.Utility.Logging;

public static class LogManagerImpl {
    /// <summary>
    /// NoInlining keeps this method as its own stack frame, so the default skip of 1 lands on the
    /// direct caller. Frames whose type's module is mscorlib.dll are stepped past, and a frame with
    /// no declaring type yields the method name instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ILogger GetCurrentClassLoggerImpl(int framesToSkip = 1) {
        string className;
        Type declaringType;
        do {
            StackFrame frame = new StackFrame(framesToSkip, false);
            var method = frame.GetMethod()!;
            declaringType = method.DeclaringType!;
            if (declaringType == null) {
                className = method.Name;
                break;
            }
            framesToSkip++;
            className = declaringType.FullName!;
        } while (declaringType.Module.Name.Equals("mscorlib.dll", StringComparison.OrdinalIgnoreCase));

        return GetLoggerImpl(className);
    }

    public static ILogger GetLoggerImpl(string loggerName) {
        return new NLogLogger(NLog.LogManager.GetLogger(loggerName));
    }

    /// <summary>
    /// Note: only for unittests
    /// </summary>
    public static void ConfigureLoggingForUnitTests() {
        var config = new LoggingConfiguration();

        var consoleTarget = new ConsoleTarget();
        config.AddTarget("console", consoleTarget);
        consoleTarget.Layout =
            "${date:format=HH\\:mm\\:ss.fff} ${level:uppercase=true} ${logger} ${message}${onexception:inner=" +
            "\r\n" +
            "${exception:format=ToString}}";

        // The pattern "*" matches every logger name, and the Debug minimum drops Trace messages.
        var rule = new LoggingRule("*", NLog.LogLevel.Debug, consoleTarget);
        config.LoggingRules.Add(rule);

        // Assigning Configuration replaces any earlier NLog setup for the whole process.
        NLog.LogManager.Configuration = config;
    }
}
