/*
 * Builds a fixed-layout dialog around one multiline text box that shows the given compile errors,
 * with a single button to close it. The anchors let the text box grow with the window while the
 * button stays in the bottom-right corner.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.Deployment
{
	/// <summary>
	/// The WinForms dialog that JavaCompileErrorForm's details link opens: the compiler's output,
	/// read-only and scrollable, with a Close button.
	/// </summary>
	internal sealed class ShowCompileErrorsForm : Form
	{
		public ShowCompileErrorsForm(string compileErrors)
		{
			Text = "Java Compile Errors";
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(700, 400);

			var errorsTextBox = new TextBox
			{
				Multiline = true,
				ReadOnly = true,
				ScrollBars = ScrollBars.Both,
				WordWrap = false,
				Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9f),
				Text = compileErrors ?? "",
				Left = 10,
				Top = 10,
				Width = 680,
				Height = 345,
				Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
			};
			var closeButton = new Button
			{
				Text = "Close",
				Left = 615,
				Top = 365,
				Width = 75,
				DialogResult = DialogResult.Cancel,
				Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
			};

			Controls.AddRange(new Control[] { errorsTextBox, closeButton });
			CancelButton = closeButton;
		}
	}
}
