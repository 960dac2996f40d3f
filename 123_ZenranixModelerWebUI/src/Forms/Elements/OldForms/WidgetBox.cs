/*
 * Abstract base for old-style form widgets where the widget object is also its own view: it
 * implements the move, delete, copy, selection and property-editing view interfaces itself.
 * Subclasses supply painting, size calculation and the properties form, which EditProperties and
 * GetCustomProperties both use. ContainerView is only set by InitializeView, and both Delete and
 * GetCopy go through it. The location is held privately, set via SetLocation, and combined with
 * Width and Height to form Rectangle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Elements.OldForms
{
    [OldStyle("This class does not adhere to model/view separation.")]
    [ModelClass("Forms", "WidgetBox")]
    public abstract class WidgetBox : Widget, IWidgetView, IMoveableView, IDeletableView
    {
        #region Properties

        /// <summary>
        /// Subclasses draw the widget's content here.
        /// </summary>
        public abstract void Paint(Graphics graphics);

        /// <summary>
        /// Returning null makes EditProperties do nothing.
        /// </summary>
        protected abstract IDocumentObjectForm GetPropertiesFormObject();

        /// <summary>
        /// Subclasses compute the content size for the given maximum width.
        /// </summary>
        public abstract Size CalculateSizeInner(Graphics graphics, int maxWidth);

        #endregion

        protected WidgetBox(IWidgetContainer container)
            : base(container)
        {
        }

        #region View initialization

        public virtual void InitializeView(IFormsContainerView formsContainerView)
        {
            ContainerView = formsContainerView;
        }

        #endregion

        #region Additional parameters

        public bool IsIncognito
        {
            // True when the form view's view state holds any non-null value for this element under
            // "WidgetIsIncognito".
            get { return FormsExtensions.GetFormView(this).ViewState.Get(Element, "WidgetIsIncognito") != null; }
        }

        public override bool IsLayoutWidget
        {
            get { return false; }
        }

        public virtual List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, Point clickLocation)
        {
            return new List<ToolStripItem>();
        }

        public virtual bool TabStop
        {
            get { return true; }
        }

        /// <summary>
        /// Opens the edit form only when the subclass supplies one.
        /// </summary>
        public virtual void EditProperties()
        {
            IDocumentObjectForm form = GetPropertiesFormObject();
            if (form != null)
                FormEditor.ShowEditForm(form);
        }

        #endregion

        #region IWidgetView Members

        public IContainerView ContainerView { get; private set; }

        public void PaintOverlay(Graphics graphics)
        {
        }

        public bool CanBeSelected
        {
            get { return true; }
        }

        public bool CanEditProperties
        {
            get { return true; }
        }

        #endregion

        public virtual IElementType ElementType
        {
            // A new element type is built from the runtime type on every call, so each subclass
            // reports its own type.
            get { return new CSharpElementType(GetType()); }
        }

        IMoveableView IMoveableView.GetCopy()
        {
            return GetCopy();
        }

        public IView Delete()
        {
            return ContainerView.RemoveChild(this);
        }

        public bool Initialize()
        {
            return true;
        }

        public void AfterCreate() { }

        public IWidgetView GetCopy()
        {
            // Copies this widget with no owner storage object, naming IWidgetContainer as the
            // out-of-scope reference type. The registry then builds a view for the copy in the
            // same container view; the cast throws if that container view is not an
            // IFormsContainerView.
            WidgetBox box = Replicator.MakeCopy(this, ownerStorageObject: null, typesWithOutOfScopeReferences: typeof(IWidgetContainer));

            return PluginBase<WidgetTypeRegistry>.Instance.CreateView((IFormsContainerView)ContainerView, box);
        }

        /// <summary>
        /// The removed view returned by Delete is discarded here.
        /// </summary>
        void IDeletable.Delete()
        {
            Delete();
        }

        ICopyable ICopyable.GetCopy()
        {
            return GetCopy();
        }

        public bool CanBeDeleted()
        {
            return true;
        }

        private Point location;

        /// <summary>
        /// The graphics argument is ignored; only the stored location changes.
        /// </summary>
        public virtual void SetLocation(Graphics graphics, Point newLocation)
        {
            this.location = newLocation;
        }

        #region Implementation of ICanGrowVertically

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// The preferred height is ignored; Height keeps its current value.
        /// </summary>
        public void SetPreferredHeight(int preferredHeight)
        {
        }

        #endregion

        #region Implementation of IHasElement

        public IFormsElement Element
        {
            get { return this; }
        }

        #endregion

        #region Implementation of IWidgetView

        public IEnumerable<Widget> GetContainedWidgets()
        {
            // Collects every Widget storage object held by this widget.
            return GetAllStorageObjects<Widget>();
        }

        public Widget Widget
        {
            get { return this; }
        }

        #endregion

        public Rectangle Rectangle
        {
            // Example: a location of (10, 20) with Width 100 and Height 30 gives a rectangle
            // spanning x 10–110 and y 20–50.
            get { return new Rectangle(location, new Size(Width, Height)); }
        }

        #region Implementation of ICustomPropertiesProvider

        public ICustomTypeDescriptor GetCustomProperties()
        {
            return PropertiesControl.GetCustomTypeDescriptor(GetPropertiesFormObject(), this);
        }

        #endregion

        #region Implementation of IDescribable

        public virtual string GetDescription(bool includeName, bool lower, bool includeContainer)
        {
            // Example: with includeName set this gives "<type description> 'Name'", otherwise just
            // the type description; includeContainer is not used.
            return !includeName ? Description.Type(GetType(), lower) : string.Format("{0} '{1}'", Description.Type(GetType(), lower), Name);
        }

        #endregion

        #region Implementation of IHasTasks

        public void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, Point _location)
        {
            ContainerUtil.RegisterWidgetViewTasks(this, tabbedEditor, registry, _location);
        }

        #endregion
    }
}
