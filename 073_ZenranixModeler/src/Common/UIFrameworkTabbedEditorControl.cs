using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Common {
	/// <summary>
	/// Tabbed editor whose content is built from a UI-framework control spec. It is the WinForms
	/// counterpart of UIFrameworkTabbedEditor: subclasses call Init with their spec in their
	/// constructor, and the rendered control is embedded in this editor.
	/// </summary>
	public class UIFrameworkTabbedEditorControl : TabbedEditorControl {
		private IUIFrameworkControl uiFrameworkControl;
		private Control control;

		protected UIFrameworkTabbedEditorControl([NotNull] IDocument document) : base(document) {
		}

		/// <summary>
		/// The embedded control that shows the spec; its host sizes it.
		/// </summary>
		public Control Control => control;

		public virtual string TabTitle => Title;

		protected void Init(IUIFrameworkControlSpec controlSpec) {
			uiFrameworkControl = ServiceLocator.Resolve<IUIFrameworkControlFactory>().Create(controlSpec);
			control = ServiceLocator.Resolve<ILegacyEmbedder>().ToWinForms((Eto.Forms.Control)uiFrameworkControl);
			control.Dock = DockStyle.Fill;
			Controls.Add(control);
		}

		public override void RebuildContents() {
			uiFrameworkControl.RebuildContents();
		}
	}
}
