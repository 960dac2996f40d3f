/*
 * Wraps a UIFrameworkControl configured by an IModalPropertiesSpec so ModalEditorForm can host it.
 * Size changes of the inner control are re-raised as preferred-height changes, which the hosting
 * form answers by resizing itself. The preferred height and vertical resizing come from the inner
 * control, while the title and maximum form height come from the spec. BeforeOK runs property
 * validation and then the spec's BeforeCommit, and Shown, Closed and FocusElement forward to the
 * inner control or the spec.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.UIFramework;
namespace Zenranix.Modeler.Common {
	public sealed class ModalPropertiesEditorControl : ModalEditorControl {
		private readonly IModalPropertiesSpec spec;
		private System.ComponentModel.IContainer components = null;
		private UIFrameworkControl propertiesControl;
		// The (Eto) properties control as the WinForms control this editor holds.
		private Control propertiesHost;

		public Action ShownAction {
			// Readable only inside this class; Shown runs it after the inner control's
			// HandleFocus.
			private get;
			set;
		}

		/// <summary>
		/// A form object is wrapped in a ToModalPropertiesSpecAdapter, with a default
		/// FormsControlConfig when none is given.
		/// </summary>
		public ModalPropertiesEditorControl(IDocument document, IFormObject formObj, string formTitle = null, FormsControlConfig config = null) : this(document, new ToModalPropertiesSpecAdapter(formObj, config ?? new FormsControlConfig(), formTitle)) {
		}

		public ModalPropertiesEditorControl(IDocument document, IModalPropertiesSpec spec) : base(document) {
			this.InitializeComponent();
			this.propertiesControl.Init(spec, null);
			// The Eto control has no preferred-height event of its own; a change of its size stands for it.
			this.propertiesControl.SizeChanged += (sender, e) => propertiesControl_PreferredHeightChanged();
			// PreferredHeight reads only the inner control, so it can be used here before spec is
			// stored.
			this.Height = this.PreferredHeight;
			this.spec = spec;
		}

		internal override string FormTitle {
			get {
				// Falls back to the base title when the spec gives none.
				return this.spec.Title ?? base.FormTitle;
			}
		}

		private void propertiesControl_PreferredHeightChanged() {
			this.RaisePreferredHeightChanged();
		}

		protected internal override int PreferredHeight {
			get {
				// Rounded up, so a preferred height of 120.2 gives 121 rather than 120.
				return (int)Math.Ceiling(this.propertiesControl.GetPreferredSize().Height);
			}
		}

		protected internal override int MaxFormHeight {
			get {
				return this.spec.MaxFormHeight;
			}
		}

		public override bool AllowVerticalResize {
			get {
				return this.propertiesControl.HasDynamicHeight;
			}
		}

		internal override void Shown() {
			this.propertiesControl.HandleFocus();
			this.ShownAction?.Invoke();
		}

		internal override void Closed() {
			this.spec.OnClosed();
		}

		public override bool BeforeOK() {
			// Short-circuits: BeforeCommit is not called when validation fails, and
			// ModalEditorForm keeps the dialog open when either step returns false.
			return this.propertiesControl.ValidateProperties() && this.spec.BeforeCommit();
		}

		public override void FocusElement(FocusInfo focusInfo) {
			this.spec.FocusElement(focusInfo);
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
			this.propertiesControl = new Zenranix.Modeler.UIFramework.UIFrameworkControl(Zenranix.Modeler.Utility.DialogsServiceLocator.ObsoleteInstance);
			this.propertiesHost = Zenranix.Modeler.Utility.DIContainer.ServiceLocator.ObsoleteResolve<Zenranix.Modeler.Controls.ILegacyEmbedder>().ToWinForms(this.propertiesControl);
			this.SuspendLayout();
			//
			// propertiesControl
			//
			this.propertiesHost.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				    | System.Windows.Forms.AnchorStyles.Left)
				    | System.Windows.Forms.AnchorStyles.Right);
			this.propertiesHost.Location = new System.Drawing.Point(0, 0);
			this.propertiesHost.Name = "propertiesControl";
			this.propertiesHost.Size = new System.Drawing.Size(590, 442);
			this.propertiesHost.TabIndex = 0;
			//
			// ModalPropertiesEditorControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.propertiesHost);
			this.Name = "ModalPropertiesEditorControl";
			this.Padding = new System.Windows.Forms.Padding(6, 6, 6, 0);
			this.Size = new System.Drawing.Size(590, 442);
			this.ResumeLayout(false);
		}
  #endregion
	}
}
