/*
 * Exception raised when the native packager cannot start, carrying the packager's log text.
 */
using System;

namespace Zenranix.Modeler.Deployment.Native;

public class UnableToStartNativePackagerException : Exception
{
    public string PackagerLog { get; }

    public UnableToStartNativePackagerException(string packagerLog) : base("Unable to start native packager") =>
        PackagerLog = packagerLog;
}
