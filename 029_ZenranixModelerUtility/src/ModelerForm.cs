/*
 * Base dialog form that sets fixed window chrome and a start position centred on the parent. It
 * opens a help page on F1, clicks the accept button on Ctrl+Enter, and lets subclasses lock their
 * height. Subclasses name their help page by overriding GetHelpPageName.
 */
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Help;

namespace Zenranix.Modeler.Utility {
	public class ModelerForm : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.ToolTip toolTip1;

		protected ModelerForm() {
			InitializeComponent();
		}

		/// <summary>
		/// Handled keys return true so they go no further; all others pass to the base handling.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData) {
			if (keyData == System.Windows.Forms.Keys.F1) {
				OpenHelpPage();
				return true;
			}

			if (keyData == (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Enter) && AcceptButton != null) {
				AcceptButton.PerformClick();
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected void OpenHelpPage() {
			// The IHelpPageOpener is resolved from ServiceLocator on each call and gets the page
			// name with a null second argument.
			ServiceLocator.Resolve<IHelpPageOpener>().OpenHelpPage(GetHelpPageName(), null);
		}

		protected virtual string GetHelpPageName() {
			return "";
		}

		protected void DisallowVerticalResize(int minWidth) {
			// Minimum and maximum height both take the current Height, so the final height must be
			// set before calling; the width may then range from minWidth to 10000.
			MinimumSize = new System.Drawing.Size(minWidth, Height);
			MaximumSize = new System.Drawing.Size(10000, Height);
		}

		protected override void Dispose(bool disposing) {
			// components owns the tooltip, so disposing it frees the tooltip as well.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			toolTip1 = new System.Windows.Forms.ToolTip(components);
			SuspendLayout();
			AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(644, 403);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ModelerForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "ModelerForm";
			ResumeLayout(false);
		}
	}
}
