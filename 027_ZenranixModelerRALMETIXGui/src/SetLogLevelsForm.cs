using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.RuntimeConnector;

namespace Zenranix.Modeler.RALMETIXGui
{
	/// <summary>
	/// Lists the log nodes of the running app with the level the console subscribes to for each,
	/// and sets a node's level on the runtime as soon as it is changed.
	/// </summary>
	public class SetLogLevelsForm : Form
	{
		private readonly IRuntimeController runtimeController;
		private readonly DataGridView grid;

		public SetLogLevelsForm(IRuntimeController runtimeController)
		{
			this.runtimeController = runtimeController;

			Text = "Set log levels";
			StartPosition = FormStartPosition.CenterParent;
			Size = new Size(500, 600);
			MinimizeBox = false;
			ShowInTaskbar = false;

			grid = new DataGridView
			{
				Dock = DockStyle.Fill,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				RowHeadersVisible = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect,
				AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
				EditMode = DataGridViewEditMode.EditOnEnter
			};
			grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Node", HeaderText = "Log node", ReadOnly = true, SortMode = DataGridViewColumnSortMode.Automatic });
			var levelColumn = new DataGridViewComboBoxColumn { Name = "Level", HeaderText = "Log level", FlatStyle = FlatStyle.Flat };
			levelColumn.Items.AddRange(Enum.GetNames(typeof(LogLevel)).Cast<object>().ToArray());
			grid.Columns.Add(levelColumn);

			// The level of the node is sent to the runtime once the combo box value is committed.
			grid.CurrentCellDirtyStateChanged += (sender, e) =>
			{
				if (grid.IsCurrentCellDirty)
					grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
			};
			grid.CellValueChanged += OnCellValueChanged;

			var closeButton = new Button { Text = "Close", DialogResult = DialogResult.OK };
			var buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			buttonPanel.Controls.Add(closeButton);

			Controls.Add(grid);
			Controls.Add(buttonPanel);
			AcceptButton = closeButton;
			CancelButton = closeButton;

			LoadLogLevels();
		}

		private void LoadLogLevels()
		{
			var levelColumn = (DataGridViewComboBoxColumn)grid.Columns["Level"];
			var logLevels = runtimeController.GetLogLevels();
			if (logLevels == null)
				return;

			foreach (var nodeAndLevel in logLevels.OrderBy(p => p.Key, StringComparer.OrdinalIgnoreCase))
			{
				// A level the runtime names that is not in the list is added, so the row shows it as it is.
				if (!levelColumn.Items.Contains(nodeAndLevel.Value))
					levelColumn.Items.Add(nodeAndLevel.Value);
				grid.Rows.Add(nodeAndLevel.Key, nodeAndLevel.Value);
			}
		}

		private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || grid.Columns[e.ColumnIndex].Name != "Level")
				return;

			var row = grid.Rows[e.RowIndex];
			runtimeController.SetLogLevel((string)row.Cells["Node"].Value, (string)row.Cells["Level"].Value);
		}
	}
}
