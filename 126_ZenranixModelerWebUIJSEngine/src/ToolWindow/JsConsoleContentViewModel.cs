/*
 * Filters the lines of a shared log store for the JavaScript console and keeps the filter state
 * that the toolbar and grid read. A line is shown only if its level, after mapping through
 * ViewLevel, is enabled and, when any widgets are selected, its source is one of them. Each filter
 * change raises its own event (LogLevelsChanged or WidgetFilterChanged) and then LogLinesChanged.
 * Changes in the store are passed on as LogLinesChanged, so both views query again. The queries
 * are deferred LINQ over the store, so they use the filter sets as they are when enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.WebUI.JSEngine.Logging;
using Eto.Drawing;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.WebUI.JSEngine.ToolWindow
{
	public class JsConsoleContentViewModel : ToolWindowContentViewModelBase
	{
		/// <summary>
		/// Messages longer than this are shortened in the grid and in the detail caption. The full
		/// text then goes into the dialog body.
		/// </summary>
		public const int MAX_MESSAGE_LENGTH = 150;
		private readonly ILogStore logStore;
		private readonly IDialogs dialogs;
		/// <summary>
		/// Levels currently shown, held in the modeler's enum. Engine levels are compared only
		/// after mapping through ViewLevel.
		/// </summary>
		private readonly ISet<Zenranix.Modeler.Utility.Logging.LogLevel> logLevels;
		/// <summary>
		/// Selected widget sources; an empty set means no widget filter, so every source is shown.
		/// </summary>
		private readonly ISet<string> widgetTypes;

		public static readonly Image ErrorIcon = EtoIcons.Error;
		public static readonly Image InfoIcon = EtoIcons.Information;
		public static readonly Image WarningIcon = EtoIcons.Warning;

		public event Action LogLevelsChanged;
		public event Action LogLinesChanged;
		public event Action WidgetFilterChanged;
		public bool ScrollLock { get; set; }

		/// <summary>
		/// Every level is shown and no widget filter is set at first; the store's changes reload
		/// the grid.
		/// </summary>
		public JsConsoleContentViewModel(ILogStore logStore, IDialogs dialogs)
		{
			this.logStore = logStore;
			this.dialogs = dialogs;
			logLevels = new HashSet<Zenranix.Modeler.Utility.Logging.LogLevel>
			{
				Zenranix.Modeler.Utility.Logging.LogLevel.Info,
				Zenranix.Modeler.Utility.Logging.LogLevel.Warning,
				Zenranix.Modeler.Utility.Logging.LogLevel.Error,
			};
			widgetTypes = new HashSet<string>();
			logStore.LogLinesChanged += () => LogLinesChanged?.Invoke();
		}

		public IEnumerable<LogLine> GetLogLines()
		{
			// Returned unevaluated, so the grid sees the filter sets as they are when it
			// enumerates.
			return logStore.GetLogLines()
				.Where(line => logLevels.Contains(ViewLevel(line.Level)))
				.Where(line => !widgetTypes.Any() || widgetTypes.Contains(line.Source));
		}

		public IEnumerable<(string, Image)> GetWidgetTypes()
		{
			// One entry per distinct source. The icon comes from the line that FirstNotNull picks
			// in that source's group.
			return logStore.GetLogLines()
				.GroupBy(log => log.Source)
				.Select(lines => lines.FirstNotNull())
				.Select(line => (line.Source, line.Icon));
		}

		public bool LogLevelEnabled(Zenranix.Modeler.Utility.Logging.LogLevel logLevel)
		{
			return logLevels.Contains(logLevel);
		}

		public void SetLogLevelEnabled(Zenranix.Modeler.Utility.Logging.LogLevel logLevel, bool enabled)
		{
			// Add returns false when the level is already present and Remove returns false when it
			// is absent, so hasChanged is true only on a real change. Only one of the two calls
			// runs.
			var hasChanged = (enabled && logLevels.Add(logLevel)) || (!enabled && logLevels.Remove(logLevel));
			if (!hasChanged)
				return;

			LogLevelsChanged?.Invoke();
			LogLinesChanged?.Invoke();
		}

		public void ClearLogs()
		{
			logStore.Clear();
		}

		public void SetWidgetFilter(string widgetType, bool enabled)
		{
			var hasChanged = (enabled && widgetTypes.Add(widgetType)) || (!enabled && widgetTypes.Remove(widgetType));
			if (!hasChanged)
				return;

			WidgetFilterChanged?.Invoke();
			LogLinesChanged?.Invoke();
		}

		public bool WidgetFilterEnabled(string widgetType)
		{
			return widgetTypes.Contains(widgetType);
		}

		public void ClearFilter()
		{
			// An empty filter returns here without raising events, so clicking "All" twice does
			// not reload.
			if (!widgetTypes.Any())
				return;

			widgetTypes.Clear();
			WidgetFilterChanged?.Invoke();
			LogLinesChanged?.Invoke();
		}

		public string GetFilterCaption()
		{
			// For example, {"chart"} gives "Show chart" and three selected sources give "Show 3
			// widgets".
			switch (widgetTypes.Count)
			{
				case 0:
					return "Show all widgets";
				case 1:
					var singleType = widgetTypes.Single();
					return $"Show {singleType}";
				default:
					return $"Show {widgetTypes.Count} widgets";
			}
		}

		public void ShowDetails(LogLine line)
		{
			var details = new List<string>();

			// A message starting with "{" is treated as a serialized object: the caption becomes
			// "Object" and the full text goes into the body.
			var isObject = line.Message.StartsWith("{");

			var caption = isObject ? "Object" : line.Message.TruncateWithEllipsis(MAX_MESSAGE_LENGTH);
			// The message is repeated in the body only when the caption does not already show it
			// in full. For example, a 200-character message gets a truncated caption and the whole
			// text below it.
			if (isObject || line.CallStack != null || line.Message.Length > MAX_MESSAGE_LENGTH)
				details.Add(line.Message);

			if (line.CallStack != null)
			{
				// The split accepts CRLF, CR and LF endings, so each frame becomes its own
				// tab-indented line.
				var callStackLines = line.CallStack.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
				details.AddRange(callStackLines.Select(stackLine => $"\t{stackLine}"));
			}

			// The dialog kind follows the mapped level; Info covers everything that maps to
			// neither Warning nor Error.
			switch (ViewLevel(line.Level))
			{
				case Zenranix.Modeler.Utility.Logging.LogLevel.Warning:
					dialogs.Warning(caption, details.Separated());
					break;

				case Zenranix.Modeler.Utility.Logging.LogLevel.Error:
					dialogs.Error(caption, details.Separated());
					break;

				default:
					dialogs.Info(caption, details.Separated());
					break;
			}
		}

		/// <summary>
		/// The level of the console's filter buttons for the engine's level of a log line; the
		/// engine's own (internal) lines show as information.
		/// </summary>
		internal static Zenranix.Modeler.Utility.Logging.LogLevel ViewLevel(JSEngine.Logging.LogLevel level)
		{
			switch (level)
			{
				case JSEngine.Logging.LogLevel.Warn:
					return Zenranix.Modeler.Utility.Logging.LogLevel.Warning;
				case JSEngine.Logging.LogLevel.Error:
					return Zenranix.Modeler.Utility.Logging.LogLevel.Error;
				default:
					return Zenranix.Modeler.Utility.Logging.LogLevel.Info;
			}
		}

		public (int infoCount, int warningCount, int errorCount) GetLogCounts()
		{
			// Counts apply the widget filter but not the level filter, so a button still shows how
			// many lines its hidden level holds.
			var logLines = logStore.GetLogLines()
				.Where(line => !widgetTypes.Any() || widgetTypes.Contains(line.Source))
				.ToList();
			var numInfo = logLines.Count(line => ViewLevel(line.Level) == Zenranix.Modeler.Utility.Logging.LogLevel.Info);
			var numWarning = logLines.Count(line => ViewLevel(line.Level) == Zenranix.Modeler.Utility.Logging.LogLevel.Warning);
			var numError = logLines.Count(line => ViewLevel(line.Level) == Zenranix.Modeler.Utility.Logging.LogLevel.Error);
			return (numInfo, numWarning, numError);
		}
	}
}
