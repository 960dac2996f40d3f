using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Elements
{
	/// <summary>
	/// Base of the page editor's views of one forms element (widgets, regions, table cells and
	/// columns): the view keeps its element and its container view, opens the element's property
	/// form, and describes itself through the element.
	/// </summary>
	public abstract class FormsElementView<TElement> : View<FormsElementView<TElement>>, IFormsView, IDescribable,
		IHelpPageNameProvider, IHasElement, IHasTasks, ICustomPropertiesProvider, IDocumentObjectView, IUndoManagerProvider
		where TElement : class, IDocumentObject
	{
		protected FormsElementView(IFormsContainerView container, TElement element)
			: base(container)
		{
			Element = element;
		}

		public TElement Element { get; }

		/// <summary>
		/// The container view this view was made in.
		/// </summary>
		public IFormsContainerView Container
		{
			get { return (IFormsContainerView)ContainerView; }
		}

		/// <summary>
		/// The form that holds this view's element: the one its container view is in.
		/// </summary>
		public Documents.Bases.IFormBase Form => Container.Form;

		/// <summary>
		/// Null for the views of objects that are no forms element (custom widget objects).
		/// </summary>
		IFormsElement IHasElement.Element
		{
			get { return Element as IFormsElement; }
		}

		IDocumentObject IDocumentObjectView.UntypedElement
		{
			get { return Element; }
		}

		public virtual IElementType ElementType
		{
			get { return new CSharpElementType(Element.GetType()); }
		}

		/// <summary>
		/// Views whose element has a property form return it; null makes EditProperties do nothing.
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
				// OK commits the form's changes as one undoable action on the element.
				form.ShowDialogInTransaction(Element, "edit " + Description.Type(Element, true));
			}
		}

		public ICustomTypeDescriptor GetCustomProperties()
		{
			// A fresh form on each call, so the properties reflect the element's current state.
			return PropertiesControl.GetCustomTypeDescriptor(GetPropertiesFormObject(), Element);
		}

		/// <summary>
		/// The widgets nested in the element (all its storage objects that are widgets).
		/// </summary>
		public virtual IEnumerable<Widget> GetContainedWidgets()
		{
			return StorageUtil.GetAllStorageObjects<Widget>(Element);
		}

		public virtual string GetDescription(bool includeName, bool lower, bool includeContainer)
		{
			// includeContainer is not used here; views that name their container override this.
			return includeName ? Description.TypeAndName(Element) : Description.Type(Element, lower);
		}

		/// <summary>
		/// No custom description by default (null): the element's type description is used.
		/// </summary>
		public virtual string GetCustomDescription(DescriptionType descriptionType)
		{
			return null;
		}

		LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType)
		{
			string description = GetCustomDescription(descriptionType);
			return description == null ? null : (LocalizableString)description;
		}

		/// <summary>
		/// Changes made through the view are recorded in the undo manager of its element.
		/// </summary>
		public UndoManager GetUndoManager()
		{
			return Element.GetUndoManager();
		}

		public string GetHelpPageName()
		{
			return Element.GetHelpPageName();
		}

		/// <summary>
		/// The editor registers a view's tasks through IHasTasks; in a page editor control the
		/// overload for TabbedEditorControl is the one views extend.
		/// </summary>
		public virtual void RegisterTasks(TaskRegistry registry, ITabbedEditor tabbedEditor, Point location)
		{
			var tabbedEditorControl = tabbedEditor as TabbedEditorControl;
			if (tabbedEditorControl != null)
			{
				RegisterTasks(registry, tabbedEditorControl, location);
			}
		}

		public virtual void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, Point location)
		{
		}

		public virtual List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			return new List<MenuItemModel>();
		}
	}
}
