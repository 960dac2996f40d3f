/*
 * Abstract base for old-style form element boxes that can be moved, deleted and copied. Delete
 * removes the box from its container view and returns that view. Subclasses supply the copy, and
 * the untyped ICopyable copy casts their result.
 */
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Elements.OldForms
{
	[OldStyle("This class does not adhere to model/view separation.")]
	public abstract class MoveableBox<TContainer> : ElementBox<TContainer>, IMoveableView, IDeletableView where TContainer : class, IFormsElementContainer
	{
		protected MoveableBox(TContainer container)
			: base(container) {
		}

		public IView Delete() {
			return ContainerView.RemoveChild(this);
		}

		public virtual bool CanBeDeleted() {
			return true;
		}

		void IDeletable.Delete() {
			Delete();
		}

		public bool Initialize() {
			return true;
		}

		public void AfterCreate() {
		}

		public abstract IMoveableView GetCopy();

		ICopyable ICopyable.GetCopy() {
			return (ICopyable) GetCopy();
		}
	}
}
