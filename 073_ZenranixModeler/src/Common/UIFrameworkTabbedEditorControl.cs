using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.UIFramework.Controls;

namespace Zenranix.Modeler.Common {
	/// <summary>
	/// Tabbed editor whose content is a form built from a UI-framework control spec. It is the
	/// WinForms counterpart of UIFrameworkTabbedEditor: subclasses call Init with their spec in
	/// their constructor.
	/// </summary>
	public class UIFrameworkTabbedEditorControl : TabbedEditorControl {
		private readonly FormsControl formsControl = new FormsControl();

		protected UIFrameworkTabbedEditorControl([NotNull] IDocument document) : base(document) {
		}

		/// <summary>
		/// The control that shows the spec; its host sizes it.
		/// </summary>
		public Control Control => formsControl;

		public virtual string TabTitle => Title;

		protected void Init(IFormsControlSpec controlSpec) {
			formsControl.Dock = DockStyle.Fill;
			formsControl.Init(controlSpec);
			Controls.Add(formsControl);
		}

		public override void RebuildContents() {
			formsControl.RebuildContents();
		}
	}
}
