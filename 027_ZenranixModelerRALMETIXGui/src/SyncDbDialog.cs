using System;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.RALMETIXGui
{
	/// <summary>
	/// Asks whether the runtime may change the database schema on start-up: it says why the
	/// database has to be synchronized and how many statements that takes, and lists them. Yes
	/// lets the runtime run them, No leaves the database as it is.
	/// </summary>
	public class SyncDbDialog : Form
	{
		public SyncDbDialog(DdlCommands ddlCommands, SynchronizationReason synchronizationReason, int numberOfCommands)
		{
			Text = "Synchronize database";
			StartPosition = FormStartPosition.CenterParent;
			Size = new Size(700, 450);
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;

			var question = new Label
			{
				Dock = DockStyle.Top,
				AutoSize = false,
				Height = 48,
				Padding = new Padding(6),
				Text = $"The database has to be synchronized ({synchronizationReason.GetCaption()}). "
					+ $"This takes {numberOfCommands} statement{(numberOfCommands == 1 ? "" : "s")}. Do you want to synchronize the database now?"
			};

			var commands = new TextBox
			{
				Dock = DockStyle.Fill,
				Multiline = true,
				ReadOnly = true,
				ScrollBars = ScrollBars.Both,
				WordWrap = false,
				Font = new Font(FontFamily.GenericMonospace, 9f),
				Text = string.Join(Environment.NewLine, ddlCommands.Commands)
			};

			var noButton = new Button { Text = "No", DialogResult = DialogResult.No };
			var yesButton = new Button { Text = "Yes", DialogResult = DialogResult.Yes };
			var buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			buttonPanel.Controls.Add(noButton);
			buttonPanel.Controls.Add(yesButton);

			Controls.Add(commands);
			Controls.Add(question);
			Controls.Add(buttonPanel);
			AcceptButton = yesButton;
			CancelButton = noButton;
		}
	}
}
