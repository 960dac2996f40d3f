using System;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.RuntimeConnector;

namespace Zenranix.Modeler.RALMETIXGui
{
	/// <summary>
	/// Shows one console log line in full: its time, level and node, the message and, when the
	/// runtime sent one, the cause (stack trace). The text can be selected and copied.
	/// </summary>
	public class ShowLogLineDetailsForm : Form
	{
		public ShowLogLineDetailsForm(LogLine logLine)
		{
			Text = "Log message details";
			StartPosition = FormStartPosition.CenterParent;
			Size = new Size(800, 500);
			MinimizeBox = false;
			ShowInTaskbar = false;

			var details = $"{logLine.TimeStamp:yyyy-MM-dd HH:mm:ss.fff}  {logLine.Level}  {logLine.Node}\r\n\r\n{logLine.Message}";
			if (!string.IsNullOrEmpty(logLine.Cause))
				details += "\r\n\r\n--------\r\n\r\n" + logLine.Cause;

			var textBox = new TextBox
			{
				Dock = DockStyle.Fill,
				Multiline = true,
				ReadOnly = true,
				ScrollBars = ScrollBars.Both,
				WordWrap = false,
				Font = new Font(FontFamily.GenericMonospace, 9f),
				Text = details.Replace("\r\n", "\n").Replace("\n", Environment.NewLine)
			};

			var closeButton = new Button { Text = "Close", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			var buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			buttonPanel.Controls.Add(closeButton);

			Controls.Add(textBox);
			Controls.Add(buttonPanel);
			AcceptButton = closeButton;
			CancelButton = closeButton;
		}
	}
}
