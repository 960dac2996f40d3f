using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Elements
{
	/// <summary>
	/// Base of the page editor's views of a part of an element that is no element itself (a
	/// search bar, a report check box, a date range field): the view lives in its container view,
	/// records its changes in the container's undo manager, and two views are equal when they are
	/// of one type, in one container, with equal contents.
	/// </summary>
	public abstract class FormsView<TView> : View<TView>, IFormsView, IDescribable, IUndoManagerProvider
		where TView : FormsView<TView>
	{
		protected FormsView(IContainerView container)
			: base(container)
		{
		}

		/// <summary>
		/// Whether the contents that set this view apart from the other views of its container are equal.
		/// </summary>
		protected abstract bool ContentsEquals(TView other);

		protected abstract int ContentsHashCode { get; }

		public virtual IElementType ElementType
		{
			get { return new CSharpElementType(GetType()); }
		}

		/// <summary>
		/// Views that have a property form return it; null makes EditProperties do nothing.
		/// </summary>
		protected virtual IDocumentObjectForm GetPropertiesFormObject()
		{
			return null;
		}

		public override void EditProperties()
		{
			IDocumentObjectForm form = GetPropertiesFormObject();
			if (form != null)
			{
				// OK commits the form's changes as one undoable action in the container's undo manager.
				form.ShowDialogInTransaction(this, "edit " + GetDescription(false, true, false));
			}
		}

		public virtual string GetCustomDescription(DescriptionType descriptionType)
		{
			return null;
		}

		LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType)
		{
			string description = GetCustomDescription(descriptionType);
			return description == null ? null : (LocalizableString)description;
		}

		public virtual string GetDescription(bool includeName, bool lower, bool includeContainer)
		{
			string text = GetCustomDescription(DescriptionType.Instance) ?? GetType().Name;
			return lower ? text.LowerCaseFirst() : text;
		}

		public UndoManager GetUndoManager()
		{
			return ((IUndoManagerProvider)ContainerView).GetUndoManager();
		}

		public override bool Equals(object obj)
		{
			var other = obj as TView;
			return other != null && other.GetType() == GetType() && Equals(other.ContainerView, ContainerView) && ContentsEquals(other);
		}

		public override int GetHashCode()
		{
			return (ContainerView == null ? 0 : ContainerView.GetHashCode()) * 31 + ContentsHashCode;
		}
	}
}
