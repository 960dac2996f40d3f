/*
 * Base for modal property specs with default answers: no title, commit always allowed, nothing
 * done on close or focus, and a max form height of zero.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Common.Editors {
	public abstract class DefaultModalPropertiesSpec : DefaultControlSpec, IModalPropertiesSpec {
		public virtual string Title { get { return null; } }
		public virtual bool BeforeCommit() { return true; } 
		public virtual void OnClosed() {}
		public virtual void FocusElement(FocusInfo focusInfo) {}
		public virtual int MaxFormHeight { get { return 0; }}
	}
}
