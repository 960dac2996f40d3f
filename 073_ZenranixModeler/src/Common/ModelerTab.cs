using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using TD.SandDock;
namespace Zenranix.Modeler.Common {
	public readonly struct ResolvingMarker {
		/// <summary>
		/// One empty 16x16 bitmap shared by every tab, used only to flag a tab as under merge.
		/// </summary>
		public static readonly Image MarkerImage = new Bitmap(16, 16);
		public static readonly Color TabTextColor = Color.White;
		public static readonly Color TabBackground = Color.DarkOrange;
		public static readonly Color InactiveTabTextColor = Color.Black;
		/// <summary>
		/// Blend of DarkOrange and #F5F5F5 with factor 0.8.
		/// </summary>
		public static readonly Color InactiveTabBackground = Modeler.Utility.ColorUtil.Lerp(Color.DarkOrange, ColorTranslator.FromHtml("#F5F5F5"), 0.8f);
	}

	/// <summary>
	/// Represents a tab of <code>DockableWindow</code> that does not belong to the toolbox.
	/// </summary>
	public class ModelerTab : UserTabbedDocument {
		
		// Container for resources used during the lifetime of the user control.
		private IContainer components;

		/// <summary>
		/// Write-only. false clears any tab image, not just the merge marker.
		/// </summary>
		public bool IsForMergingDocument {
			set {
				TabImage = value ? ResolvingMarker.MarkerImage : null;
			}
		}

		protected ModelerTab() {
			this.InitializeComponent();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			var keyEventArgs = new KeyEventArgs(keyData);
			// Ctrl+F4 closes the tab only when Control is the sole modifier, so Ctrl+Shift+F4 goes
			// to the base. Returning true stops further key processing.
			if (msg.Msg == Native.WM_KEYDOWN && keyEventArgs.Modifiers == Keys.Control && keyEventArgs.KeyCode == Keys.F4) {
				Close();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null))
				this.components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}
