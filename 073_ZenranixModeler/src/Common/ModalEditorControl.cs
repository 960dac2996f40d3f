using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	public class ModalEditorControl : UserControl
	{
		private System.ComponentModel.IContainer components;

		internal bool Editable { get; private set; }

		protected ModalEditorControl(IDocument document) {
			this.InitializeComponent();
			this.Document = document;
			// A document outside any module is editable; otherwise the module decides.
			this.Editable = document.GetModule() == null ||
			                document.GetModule().IsEditable;
		}

		/// <summary>
		/// error: true turns any call into a compile error, leaving this for the designer. Here
		/// Document stays null and Editable false.
		/// </summary>
		[Obsolete("Designer-only constructor. Please use the constructor with a Document parameter instead.", error: true)]
		protected ModalEditorControl() {
			this.InitializeComponent();
		}

		public virtual bool AllowVerticalResize {
			get { return true; }
		}

		[Category("Behavior")]
		[Description("Occurs when the PreferredHeight property of the PropertiesControl changes.")]
		public event Action PreferredHeightChanged;

		/// <summary>
		/// Does nothing when there are no subscribers.
		/// </summary>
		protected void RaisePreferredHeightChanged() {
			if (PreferredHeightChanged != null) {
				PreferredHeightChanged();
			}
		}

		/// <summary>
		/// Defaults to the control's current Height.
		/// </summary>
		protected internal virtual int PreferredHeight {
			get { return this.Height; }
		}

		protected internal virtual int MaxFormHeight {
			get { return 0; }
		}

		internal IDocument Document { get; private set; }

		public virtual bool BeforeOK() {
			return true;
		}

		/// <summary>
		/// This functions can be used to focus on a specific element that needs user input.
		/// </summary>
		/// <param name="focusInfo"></param>
		public virtual void FocusElement(FocusInfo focusInfo) {
		}

		/// <summary>
		/// Called after the form has been shown, give the opportunity
		/// to specify focus.
		/// </summary>
		internal virtual void Shown() {
		}

		/// <summary>
		/// Called before the form is being closed
		/// </summary>
		internal virtual void Closed() {
		}

		internal virtual string FormTitle => this.Document.TypeAndName(false, true).TitleCase();

	    protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// ModalEditorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ModalEditorControl";
			this.Size = new System.Drawing.Size(292, 266);
			this.ResumeLayout(false);

		}

		#endregion
    }
}
