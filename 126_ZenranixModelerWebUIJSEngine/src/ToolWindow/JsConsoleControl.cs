/*
 * Builds the console tool window: a toolbar above a grid of log lines that takes up the remaining
 * space. The grid gets its rows from viewModel.GetLogLines. It reloads whenever the view model
 * raises LogLinesChanged and then scrolls to the last row unless scroll lock is on. Activating a
 * row, or using the "Show details…" context menu, opens that line's detail dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.WebUI.JSEngine.Logging;

namespace Zenranix.Modeler.WebUI.JSEngine.ToolWindow
{
	class JsConsoleGrid : Grid<LogLine>
	{
		private readonly JsConsoleContentViewModel viewModel;

		public JsConsoleGrid(JsConsoleContentViewModel viewModel) : base(viewModel.GetLogLines, InitGrid)
		{
			this.viewModel = viewModel;

			viewModel.LogLinesChanged += () =>
			{
				// Invoke runs the reload on the Eto UI thread, whichever thread raised the event.
				Application.Instance.Invoke(this.OnLogLinesChanged);
			};

			ActivateRow += (sender, line) =>
			{
				viewModel.ShowDetails(line);
			};

			SelectionChanged += OnSelectionChanged;
		}

		private void OnSelectionChanged(object sender, IEnumerable<LogLine> selection)
		{
			var singleSelection = selection.SingleOrDefault();

			// MultiSelect is off, so the selection holds at most one line. With no line selected,
			// the context menu is removed.
			ContextMenu = singleSelection == null ? null : new ContextMenu(new ButtonMenuItem((s, a) => viewModel.ShowDetails(singleSelection))
			{
				Text = "Show details…"
			});
		}

		private void OnLogLinesChanged()
		{
			ReloadObjects();

			// The RowCount check avoids scrolling to row -1 when the grid is empty.
			if (viewModel.ScrollLock || RowCount <= 0)
				return;

			ScrollToRow(RowCount - 1);
		}

		private static void InitGrid(IEtoGridConfig<LogLine> initializer)
		{
			initializer.FullRowSelect = true;
			initializer.MultiSelect = false;

			initializer.AddIconColumn(line => GetLogLevelImage(JsConsoleContentViewModel.ViewLevel(line.Level)), null);

			initializer.AddDateColumn("Date/time", 120, line => line.TimeStamp)
				.FixedWidth().Sortable();

			// Lines with a call stack always end in "...", which hints at more detail.
			// Truncate(147) plus the three dots keeps the text within MAX_MESSAGE_LENGTH, which is
			// 150.
			initializer.AddTextColumn("Message", 300, line => line.CallStack != null ? $"{line.Message.Truncate(147)}..." : line.Message.TruncateWithEllipsis(JsConsoleContentViewModel.MAX_MESSAGE_LENGTH))
				.Sortable();

			initializer.AddTextColumn("Widget", 80, line => line.Source)
				.FixedWidth().Sortable();
		}

		private static Image GetLogLevelImage(Zenranix.Modeler.Utility.Logging.LogLevel level)
		{
			switch (level)
			{
				case Zenranix.Modeler.Utility.Logging.LogLevel.Info:
					return JsConsoleContentViewModel.InfoIcon;

				case Zenranix.Modeler.Utility.Logging.LogLevel.Warning:
					return JsConsoleContentViewModel.WarningIcon;

				case Zenranix.Modeler.Utility.Logging.LogLevel.Error:
					return JsConsoleContentViewModel.ErrorIcon;
				default:
					// ViewLevel returns only Info, Warning or Error, so mapped levels never reach
					// this branch.
					throw new ArgumentOutOfRangeException(nameof(level), level, null);
			}
		}
	}

	public class JsConsoleControl : ToolWindowControl
	{
		public JsConsoleControl(JsConsoleContentViewModel viewModel)
		{
			var toolBar = new JsConsoleToolBar(viewModel);
			var logView = new JsConsoleGrid(viewModel);

			Content = new TableLayout(toolBar, new TableRow(TableLayout.HorizontalScaled(logView)) { ScaleHeight = true });
		}
	}
}
