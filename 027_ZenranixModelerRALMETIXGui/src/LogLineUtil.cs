/*
 * Shows runtime log lines in a grid whose row count is capped at MAX_ROW_COUNT. Any thread can
 * call AppendLogLine to push lines onto a blocking queue, and a loop that Init hands to
 * BackgroundUtil.Do drains that queue in batches. Each batch is marshalled to the UI thread, where
 * rows are appended and the oldest rows are dropped. Each row stores its LogLine in Tag. The
 * right-click menu, double-click and clipboard copy read it back to show or copy the full message
 * and cause. Until Init runs, appended lines only accumulate in the queue.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.RALMETIXGui
{
	public static class LogLineUtil
	{
		/// <summary>
		/// Builds the text from the message and, when Cause is non-empty, a dashed line between
		/// blank lines followed by the cause. It then normalises newlines with TextUtil.FixNewLines
		/// before placing the text on the clipboard.
		/// </summary>
		public static void CopyDetailsToClipboard(this LogLine logLine)
		{
			var details = logLine.Message;
			if (!string.IsNullOrEmpty(logLine.Cause))
				details += "\r\n\r\n--------\r\n\r\n" + logLine.Cause;
			WindowsClipboardUtil.SetText(TextUtil.FixNewLines(details));
		}
	}

	public class RALMETIXLoggingControl : UserControl
	{
		/// <summary>
		/// Upper bound on grid rows, separator rows included. AddLogLinesToGrid trims both the
		/// incoming batch and the oldest existing rows to stay within it.
		/// </summary>
		private const int MAX_ROW_COUNT = 1000;
		/// <summary>
		/// Shared by callers of AppendLogLine and the drain loop in HandleLogQueue. Created with no
		/// capacity bound, so lines pile up here while the loop is not running.
		/// </summary>
		private readonly BlockingCollection<LogLine> logQueue = new BlockingCollection<LogLine>();
		private System.ComponentModel.IContainer components;
		private DataGridView grdMessages;
		private DataGridViewImageColumn colLevelImage;
		private DataGridViewImageColumn colCauseImage;
		private DataGridViewTextBoxColumn colDateTime;
		private DataGridViewTextBoxColumn colLogNode;
		private DataGridViewTextBoxColumn colMessage;
		private ContextMenuStrip contextMenu;
		private ToolStripMenuItem mnuViewDetails;
		private ToolStripSeparator lsToolStripMenuItem;
		private ToolStripMenuItem mnuCopyDetails;

		public RALMETIXLoggingControl()
		{
			this.InitializeComponent();
			// Scales the row height and the fixed-width columns for DPI. Fill-mode columns such as
			// colMessage are skipped because their width comes from the fill weight.
			grdMessages.RowTemplate.MinimumHeight = DpiUtil.DpiAware(20);
			foreach (DataGridViewColumn col in this.grdMessages.Columns)
			{
				if (col.AutoSizeMode == DataGridViewAutoSizeColumnMode.None)
					col.Width = DpiUtil.DpiAware(col.Width);
			}
			// Auto-scrolling to the newest row is on by default; the runtime control's Scroll Lock
			// button switches it off.
			EnableScrolling = true;
		}

		public void Init()
		{
			BackgroundUtil.Do(HandleLogQueue);
		}

		public void Clear()
		{
			// Drops every row together with its Tag; lines still waiting in the queue will appear
			// afterwards.
			grdMessages.RowCount = 0;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool EnableScrolling { get; set; }

		public void AppendLogLine(LogLine line)
		{
			logQueue.Add(line);
		}

		private void HandleLogQueue()
		{
			while (true)
			{
				// Use BlockingCollection so that we wait until another log line is added
				var first = logQueue.Take();
				// Take blocks only for the first line; TryTake then drains whatever else is queued
				// without waiting. A burst of 50 lines therefore becomes one grid update instead
				// of 50.
				var lines = new List<LogLine> { first };
				while (logQueue.TryTake(out var next))
					lines.Add(next);
				// Invoke blocks this loop until the grid update finishes, so only one batch is in
				// flight while new lines wait in the queue. A fresh list is made per batch, so the
				// captured list never changes while the UI thread reads it.
				DoOnGuiThread(() => AddLogLinesToGrid(lines));
			}
		}

		private void AddLogLinesToGrid(List<LogLine> lines)
		{
			// A batch of 1200 lines keeps only its last 1000, because earlier ones would be
			// removed at once anyway.
			var linesToAdd = lines.Count > MAX_ROW_COUNT ? lines.Skip(lines.Count() - MAX_ROW_COUNT).ToList() : lines;

			grdMessages.SuspendLayout();

			// With 900 rows and 300 new lines, 200 rows are removed from the top. A zero or
			// negative result skips the loop, and a full 1000-line batch on a full grid removes
			// every existing row.
			var rowsToRemove = grdMessages.RowCount + linesToAdd.Count() - MAX_ROW_COUNT;
			for (var i = 0; i < rowsToRemove; i++)
				grdMessages.Rows.RemoveAt(0);

			var rowIndex = 0;
			foreach (var line in linesToAdd)
			{
				// Values follow the column order: level icon, cause icon (blank when there is no
				// cause), timestamp, node, and the message cut to its first line with an ellipsis.
				rowIndex = grdMessages.Rows.Add(GetIcon(line.Level),
				                 string.IsNullOrEmpty(line.Cause) ? Icons.Blank : Icons.Cause,
				                 line.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff"),
				                 line.Node,
				                 TextUtil.FirstLineEllipsis(line.Message));
				var row = grdMessages.Rows[rowIndex];
				this.SetRowColors(row, line);
				// The menu handlers and the double-click handler read the LogLine back from Tag to
				// show or copy its full text.
				row.Tag = line;
			}

			if (EnableScrolling)
			{
				// can sometime cause an error if window is not visible
				try
				{
					// rowIndex holds the last row added in this batch, so the view jumps to the
					// newest line.
					grdMessages.FirstDisplayedScrollingRowIndex = rowIndex;
				}
				catch (System.InvalidOperationException)
				{}
			}

			grdMessages.ResumeLayout();
		}

		/// <summary>
		/// Critical rows get white text on red; Error, Warning and the lower levels change only the
		/// text colour. Any level not listed keeps the row's default style.
		/// </summary>
		private void SetRowColors(DataGridViewRow row, LogLine line)
		{
			switch (line.Level)
			{
				case LogLevel.Critical:
					row.DefaultCellStyle.ForeColor = Color.White;
					row.DefaultCellStyle.BackColor = Color.Red;
					break;
				case LogLevel.Error:
					row.DefaultCellStyle.ForeColor = Color.Red;
					break;
				case LogLevel.Warning:
					row.DefaultCellStyle.ForeColor = Color.DarkOrange;
					break;
				case LogLevel.NoLogging:
				case LogLevel.Debug:
				case LogLevel.Info:
					row.DefaultCellStyle.ForeColor = Color.Black;
					break;
			}
		}


		/// <summary>
		/// Levels not covered by the switch get null, which leaves the level cell without an image.
		/// </summary>
		private static Image GetIcon(LogLevel level)
		{
			switch (level)
			{
				case LogLevel.NoLogging:
				case LogLevel.Debug:
				case LogLevel.Info:
					return Icons.Blank;
				case LogLevel.Warning:
					return Icons.Warning;
				case LogLevel.Error:
					return Icons.Error;
				case LogLevel.Critical:
					return Icons.Critical;
			}
			return null;
		}

		/// <summary>
		/// On right-click, selects only the row under the cursor, because both menu handlers read
		/// SelectedRows[0]. Clicks outside rows, and rows with no Tag such as separators, get no
		/// menu.
		/// </summary>
		private void grdMessages_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
				return;

			var hit = grdMessages.HitTest(e.X, e.Y);
			if (hit.RowIndex >= 0 && hit.RowIndex < this.grdMessages.RowCount)
			{
				var row = grdMessages.Rows[hit.RowIndex];
				if (row.Tag == null)
					return;

				grdMessages.SuspendLayout(); // suppress problem where the 'View details' item is missing
				grdMessages.ClearSelection();
				row.Selected = true;
				grdMessages.ResumeLayout();

				contextMenu.Show(grdMessages, e.X, e.Y);
			}
		}

		/// <summary>
		/// Relies on the selection made in grdMessages_MouseDown before the menu opened.
		/// </summary>
		private void mnuViewDetails_Click(object sender, EventArgs e)
		{
			using (var form = new ShowLogLineDetailsForm((LogLine) this.grdMessages.SelectedRows[0].Tag))
				form.ShowDialog();
		}

		private void mnuCopyDetails_Click(object sender, EventArgs e)
		{
			((LogLine)this.grdMessages.SelectedRows[0].Tag).CopyDetailsToClipboard();
		}

		private void grdMessages_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// RowIndex is -1 for the header, so header double-clicks are ignored; separator rows
			// have no Tag and are skipped below.
			if (e.RowIndex >= 0 && e.RowIndex < this.grdMessages.RowCount)
			{
				var line = (LogLine)this.grdMessages.Rows[e.RowIndex].Tag;
				if (line == null)
					return;

				using (var form = new ShowLogLineDetailsForm(line))
					form.ShowDialog();
			}
		}

		/// <summary>
		/// Adds a grey, empty, untagged row. It is skipped on an empty grid, so a log never starts
		/// with a separator, and the menus and double-click ignore it.
		/// </summary>
		public void AddSeparator()
		{
			if (this.grdMessages.Rows.Count == 0)
				return;

			var i = this.grdMessages.Rows.Add();
			var row = this.grdMessages.Rows[i];
			row.SetValues(Icons.Blank, Icons.Blank, "", "", "");

			row.DefaultCellStyle.ForeColor = Color.White;
			row.DefaultCellStyle.BackColor = Color.Gray;
		}

		private void DoOnGuiThread(Action action)
		{
			// This will block the current thread until this call finishes.
			this.Invoke(new MethodInvoker(action));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.grdMessages = new System.Windows.Forms.DataGridView();
			this.colLevelImage = new System.Windows.Forms.DataGridViewImageColumn();
			this.colCauseImage = new System.Windows.Forms.DataGridViewImageColumn();
			this.colDateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colLogNode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuViewDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.lsToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCopyDetails = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.grdMessages)).BeginInit();
			this.contextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// grdMessages
			// 
			this.grdMessages.AllowUserToAddRows = false;
			this.grdMessages.AllowUserToDeleteRows = false;
			this.grdMessages.AllowUserToResizeRows = false;
			this.grdMessages.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.grdMessages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grdMessages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colLevelImage,
            this.colCauseImage,
            this.colDateTime,
            this.colLogNode,
            this.colMessage});
			this.grdMessages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdMessages.Location = new System.Drawing.Point(0, 0);
			this.grdMessages.Name = "grdMessages";
			this.grdMessages.ReadOnly = true;
			this.grdMessages.RowHeadersVisible = false;
			this.grdMessages.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grdMessages.Size = new System.Drawing.Size(720, 480);
			this.grdMessages.TabIndex = 2;
			this.grdMessages.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdMessages_CellDoubleClick);
			this.grdMessages.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdMessages_MouseDown);
			// 
			// colLevelImage
			// 
			this.colLevelImage.HeaderText = "";
			this.colLevelImage.Name = "colLevelImage";
			this.colLevelImage.ReadOnly = true;
			this.colLevelImage.Width = 24;
			// 
			// colCauseImage
			// 
			this.colCauseImage.HeaderText = "";
			this.colCauseImage.Name = "colCauseImage";
			this.colCauseImage.ReadOnly = true;
			this.colCauseImage.Width = 24;
			// 
			// colDateTime
			// 
			this.colDateTime.HeaderText = "Date/time";
			this.colDateTime.Name = "colDateTime";
			this.colDateTime.ReadOnly = true;
			this.colDateTime.Width = 140;
			// 
			// colLogNode
			// 
			this.colLogNode.HeaderText = "Log node";
			this.colLogNode.Name = "colLogNode";
			this.colLogNode.ReadOnly = true;
			this.colLogNode.Width = 140;
			// 
			// colMessage
			// 
			this.colMessage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colMessage.FillWeight = 76.92308F;
			this.colMessage.HeaderText = "Message";
			this.colMessage.Name = "colMessage";
			this.colMessage.ReadOnly = true;
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuViewDetails,
            this.lsToolStripMenuItem,
            this.mnuCopyDetails});
			this.contextMenu.Name = "contextMenu";
			this.contextMenu.Size = new System.Drawing.Size(234, 54);
			// 
			// mnuViewDetails
			// 
			this.mnuViewDetails.Name = "mnuViewDetails";
			this.mnuViewDetails.Size = new System.Drawing.Size(233, 22);
			this.mnuViewDetails.Text = "View details...";
			this.mnuViewDetails.Click += new System.EventHandler(this.mnuViewDetails_Click);
			// 
			// lsToolStripMenuItem
			// 
			this.lsToolStripMenuItem.Name = "lsToolStripMenuItem";
			this.lsToolStripMenuItem.Size = new System.Drawing.Size(230, 6);
			// 
			// mnuCopyDetails
			// 
			this.mnuCopyDetails.Name = "mnuCopyDetails";
			this.mnuCopyDetails.Size = new System.Drawing.Size(233, 22);
			this.mnuCopyDetails.Text = "Copy message and stack trace";
			this.mnuCopyDetails.Click += new System.EventHandler(this.mnuCopyDetails_Click);
			// 
			// RALMETIXLoggingControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grdMessages);
			this.Name = "RALMETIXLoggingControl";
			this.Size = new System.Drawing.Size(720, 480);
			((System.ComponentModel.ISupportInitialize)(this.grdMessages)).EndInit();
			this.contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
