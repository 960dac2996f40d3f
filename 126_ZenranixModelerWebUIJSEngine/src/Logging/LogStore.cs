/*
 * Collects log lines from all widgets in one list and notifies listeners when it changes. Widgets
 * log through WidgetLogger instances from CreateWidgetLogger, and their messages are kept only
 * while IsLogging is on. Changes of the logging switch and project closing add an internal status
 * line regardless of that switch. The list is guarded by a lock and read as a copy, and
 * LogLinesChanged is raised after the lock is released.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Zenranix.Modeler.WebUI.JSEngine.Logging
{
    public interface ILogStore
    {
        event Action LogLinesChanged;
        bool IsLogging { get; set; }
        IWidgetJsLogger CreateWidgetLogger(string widgetName, Eto.Drawing.Image widgetIcon);
        void Log(LogLevel logLevel, string widgetName, Eto.Drawing.Image widgetIcon, string message, string callStack = null);
        IEnumerable<LogLine> GetLogLines();
        void Clear();
    }

    [Service]
    sealed class LogStore : ILogStore
    {        
        public event Action LogLinesChanged;
        private readonly List<LogLine> logLines = new List<LogLine>();
        /// <summary>
        /// Static, so one lock guards the lists of all instances.
        /// </summary>
        private static readonly object logLinesLock = new object();

        public LogStore(IProjectManager projectManager)
        {
            logLines = new List<LogLine>();
            // The log starts with a "Logging off" line matching the initial state; no event is
            // raised here.
            AddIsLoggingLine(false);
            projectManager.ProjectClosed += this.OnProjectClosed;
        }

        private void OnProjectClosed(IProject project, bool applicationClosing)
        {
            // Clearing and then re-adding the status line leaves the log after a project closes
            // showing only whether logging is on.
            this.ClearLogLines();
            this.AddIsLoggingLine(this.IsLogging);
            this.RaiseLogLinesChanged();
        }

        public IWidgetJsLogger CreateWidgetLogger(string widgetName, Eto.Drawing.Image widgetIcon)
        {
            return new WidgetLogger(this, widgetName, widgetIcon);
        }

        /// <summary>
        /// 1 when logging is on, 0 when off; accessed through Interlocked so that threads see a
        /// consistent flag.
        /// </summary>
        private int allowLogging = 0;

        public bool IsLogging
        {
            get
            {
                return Interlocked.Exchange(ref this.allowLogging, this.allowLogging) == 1;
            }

            set
            {
                var newValue = value ? 1 : 0;
                var oldValue = Interlocked.Exchange(ref this.allowLogging, newValue);
                // Setting the current value again adds no line and raises no event.
                if (oldValue == newValue)
                {
                    return;
                }

                AddIsLoggingLine(value);
                this.RaiseLogLinesChanged();
            }
        }

        private void AddIsLoggingLine(bool isLogging)
        {
            // Internal lines go straight to the list and bypass the IsLogging check.
            this.AddLog(LogLevel.Internal, isLogging ? "Logging on" : "Logging off", null);
        }

        public void Log(LogLevel logLevel, string widgetName, Eto.Drawing.Image widgetIcon, string message, string callStack = null)
        {
            // Messages arriving while logging is off are dropped, not queued.
            if (!this.IsLogging)
            {
                return;
            }

            this.AddLog(logLevel, message, widgetName, widgetIcon, callStack);
            this.RaiseLogLinesChanged();
        }

        private void AddLog(LogLevel logLevel, string message, string widgetName = null, Eto.Drawing.Image widgetIcon = null, string callStack = null)
        {
            lock (logLinesLock)
            {
                this.logLines.Add(new LogLine
                {
                    Level = logLevel,
                    Message = message,
                    Source = widgetName,
                    Icon = widgetIcon,
                    CallStack = callStack
                });
            }
        }

        private void RaiseLogLinesChanged()
        {
            // Copied to a local so that an unsubscription between the check and the call cannot
            // cause a null call; handlers run on the thread that changed the log.
            var handler = this.LogLinesChanged;
            if (handler != null)
            {
                handler.Invoke();
            }
        }

        public IEnumerable<LogLine> GetLogLines()
        {
            lock (logLinesLock)
            {
                // Returns a copy so that callers can enumerate it while other threads keep
                // logging.
                return this.logLines.ToArray();
            }
        }

        public void Clear()
        {
            this.ClearLogLines();
            this.RaiseLogLinesChanged();
        }


        private void ClearLogLines()
        {
            lock (logLinesLock)
            {
                this.logLines.Clear();
            }
        }
    }
}
