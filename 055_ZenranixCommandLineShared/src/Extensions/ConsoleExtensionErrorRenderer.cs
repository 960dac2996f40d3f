/*
 * Writes extension errors to standard error after the base renderer has handled them.
 */
using Zenranix.Common;
using Zenranix.Modeler.Extensibility.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.CommandLine.Shared.Extensions;

[Service]
internal class ConsoleExtensionErrorRenderer : ExtensionErrorRendererBase
{
    public ConsoleExtensionErrorRenderer([NotNull] ILogManager logManager)
        : base(logManager)
    {
    }

    /// <summary>
    /// Built again on each access, so each message is stamped with the local time it is rendered.
    /// </summary>
    private static string ErrorPrefix => $"Error | {DateTime.Now} | ";

    private static string FormatMessage(string message, Exception exception)
    {
        // The exception text follows on a new line; a null exception leaves that line empty.
        return $"{ErrorPrefix}{message}{Environment.NewLine}{exception}";
    }

    public override void RenderError(IExtensionError extensionError)
    {
        base.RenderError(extensionError);
        Console.Error.WriteLine(FormatMessage(extensionError.Message, extensionError.Exception));
    }
}
