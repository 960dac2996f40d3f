/*
 * Abstract base for elements drawn on a form in the editor. Subclasses paint and describe
 * themselves, while the base keeps the position and size and links property editing. SetLocation
 * stores the position that Rectangle combines with Width and Height. Both property routes go
 * through GetPropertiesFormObject, which returns null unless a subclass overrides it.
 */
namespace Zenranix.Modeler.WebUI.Forms.Elements.OldForms
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.DockControls;
	using Zenranix.Modeler.FormEditorControls;
	using Zenranix.Modeler.UIFramework;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.WebUI.Forms.Common;

	using ToolStripItem = System.Windows.Forms.ToolStripItem;

	[FocusObject]
	public abstract class ElementBox<TContainer> : DocumentObject<TContainer>, IFormsView, IFormsElement
		where TContainer : class, IDocumentObject, IFormsElementContainer
	{
		private Point location;

		public IContainerView ContainerView { get; set; }

		public Rectangle Rectangle
		{
			get
			{
				return new Rectangle(this.location, new Size(this.Width, this.Height));
			}
		}

		public virtual bool TabStop { get { return true; } }

		protected ElementBox(TContainer container)
			: base(container)
		{
		}

		public ICustomTypeDescriptor GetCustomProperties()
		{
			return PropertiesControl.GetCustomTypeDescriptor(this.GetPropertiesFormObject(), this);
		}

		public abstract void Paint(Graphics graphics);

		public abstract string GetDescription(bool includeName, bool lower, bool includeContainer);

		protected virtual IDocumentObjectForm GetPropertiesFormObject()
		{
			return null;
		}

		public void EditProperties()
		{
			// When a subclass supplies no form object, editing properties does nothing.
			IDocumentObjectForm form = this.GetPropertiesFormObject();
			if (form != null)
			{
				FormEditor.ShowEditForm(form);
			}
		}

		public virtual void PaintOverlay(Graphics graphics)
		{
		}

		public bool CanBeSelected { get { return true; } }

		public bool CanEditProperties { get { return true; } }

		public IElementType ElementType
		{
			// Built from the runtime type, so each subclass reports its own element type.
			get { return new CSharpElementType(this.GetType()); }
		}

		public virtual void SetLocation(Graphics graphics, Point _location)
		{
			this.location = _location;
		}

		public int Width { get; set; }

		public int Height { get; set; }

		IFormsElementContainer IFormsElement.Container
		{
			get { return this.Container; }
			// Setting the container through the interface casts to TContainer, so a container of
			// another type throws InvalidCastException.
			set { this.Container = (TContainer)value; }
		}

		public virtual List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, Point _location)
		{
			// Returns a new empty list on each call, so callers can add to it without affecting
			// other calls.
			return new List<ToolStripItem>();
		}
	}
}
