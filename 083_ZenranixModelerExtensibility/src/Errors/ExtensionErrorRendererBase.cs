/*
 * Base renderer whose default RenderError only logs the error's message and exception, using a
 * logger obtained once at construction. Subclasses can override RenderError and still call
 * LogError.
 */
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Extensibility.Errors
{
    public abstract class ExtensionErrorRendererBase : IExtensionErrorRenderer
    {
        private readonly ILogger logger;

        protected ExtensionErrorRendererBase(ILogManager logManager)
        {
            logger = logManager.GetCurrentClassLogger();
        }

        protected void LogError(string message, System.Exception exception) => LoggerUtil.ErrorException(logger, message, exception);

        public virtual void RenderError(IExtensionError extensionError) => LogError(extensionError.Message, extensionError.Exception);
    }
}
