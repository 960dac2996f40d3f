/*
 * Defines log levels and the per-widget logger interface; WidgetLogger forwards each call to
 * LogStore with its widget name and icon, so entries show their source.
 */
using Eto.Drawing;

namespace Zenranix.Modeler.WebUI.JSEngine.Logging
{
    /// <summary>
    /// Internal marks the store's own status lines.
    /// </summary>
    public enum LogLevel { Info, Warn, Error, Internal }

    public interface IWidgetJsLogger
    {
        bool IsLogging { get; }
        void Log(LogLevel logLevel, string message, string callStack = null);
    }

    sealed class WidgetLogger(LogStore parent, string widgetName, Image widgetIcon) : IWidgetJsLogger
    {
        private readonly LogStore parent = parent;
        private readonly string widgetName = widgetName;
        private readonly Image widgetIcon = widgetIcon;

        public bool IsLogging
        {
            get
            {
                // Reads the store's flag on every access, so toggling logging affects existing
                // loggers at once.
                return this.parent.IsLogging;
            }
        }

        public void Log(LogLevel logLevel, string message, string callStack = null)
        {
            this.parent.Log(logLevel, this.widgetName, this.widgetIcon, message, callStack);
        }
    }
}
