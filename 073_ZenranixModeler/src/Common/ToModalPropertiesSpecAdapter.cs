/*
 * Adapts a form object and a FormsControlConfig into an IModalPropertiesSpec: BeforeCommit defers
 * to the form object, OnClosed and FocusElement do nothing, and the title is the one passed in.
 */
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.UIFramework;
namespace Zenranix.Modeler.Common {
	internal class ToModalPropertiesSpecAdapter : FromFormObjectAndConfig, IModalPropertiesSpec, IUIFrameworkControlSpec {
		private readonly IFormObject formObject;

		public ToModalPropertiesSpecAdapter(IFormObject formObject, FormsControlConfig config, string title = null) : base(formObject, config) {
			this.formObject = formObject;
			this.Title = title;
		}

		public string Title {
			get;
		}

		public bool BeforeCommit() {
			return this.formObject.BeforeCommit();
		}

		public void OnClosed() {
		}

		public void FocusElement(FocusInfo focusInfo) {
		}

		public int MaxFormHeight {
			get {
				// Recomputed on every read by collecting the form object's controls into a fresh
				// FormSpec.
				var formSpec = new FormSpec();
				this.formObject.CollectControls(formSpec);
				return formSpec.MaxFormHeight;
			}
		}
	}
}
