using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Represents a tab that hosts a tabbed editor control.
	/// </summary>
	public class EditorTab : ModelerTab, IEditorTab {
		public ITabbedEditor Editor => editorControl;
		public IEditorTabClosingBehavior ClosingBehavior { get; }

		private readonly TabbedEditorControl editorControl;
		private System.ComponentModel.IContainer components;

		public EditorTab([NotNull] TabbedEditorControl editorControl, [NotNull] IEditorTabClosingBehavior closingBehavior)
		{
			// Both arguments are required. The editor fills the tab, and its Title becomes the tab
			// text, read only once here.
			this.editorControl = editorControl ?? throw new ArgumentNullException(nameof(editorControl));
			this.ClosingBehavior = closingBehavior ?? throw new ArgumentNullException(nameof(closingBehavior));
			this.InitializeComponent();
			editorControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Controls.Add(editorControl);
			this.Text = editorControl.Title;
		}

		public override void Open()
		{
			// The editor's Shown runs only after the base tab has opened.
			base.Open();
			this.editorControl.Shown();
		}

		/// <summary>
		/// When no tabbed editor is active any more, listeners are told there is none before the
		/// GUI updates for the active tab. The closing editor is notified last.
		/// </summary>
		private void SandDockTab_Closed(object sender, EventArgs e) {
			// The built tab manager's active editor (015's TabbedEditorManager) in place of the main form's, which nothing sets.
			if (Utility.DIContainer.ServiceLocator.Resolve<ITabbedEditorManager>().ActiveEditor == null) {
				ModelerGui.Instance.RaiseActiveEditorTabChanged(null);
			}
			ModelerGui.Instance.UpdateForActiveTab(true);
			this.editorControl.OnTabClosed();
		}

		protected override void OnVisibleChanged(EventArgs e) {
			base.OnVisibleChanged(e);
			this.editorControl.OnTabVisibilityChanged(this.Visible);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// UndoableEditorTab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "UndoableEditorTab";
			this.Closed += new System.EventHandler(this.SandDockTab_Closed);
			this.ResumeLayout(false);

		}

		bool IEditorTab.Close() {
			return base.Close();
		}

		void IEditorTab.Activate() {
			base.Activate();
		}
	}
}
