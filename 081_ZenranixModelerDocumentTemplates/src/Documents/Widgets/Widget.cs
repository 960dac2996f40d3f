using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates.Documents.Styling;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets
{
    /// <summary>
    /// Something that holds widgets of a document template: the template, a drop zone, a table
    /// cell.
    /// </summary>
    public interface IWidgetContainer : IDocumentObject
    {
    }

    /// <summary>
    /// Base of the widgets of a document template: a named box on the template's canvas with its
    /// own style, drawn at the height it computes for the width it gets.
    /// </summary>
    [ModelClass("DocumentTemplates", "Widget", SdkName = "DocumentTemplates$Widget")]
    public abstract class Widget : Box<IWidgetContainer>, IHasStyling
    {
        private readonly UndoAware<string> _name;
        private readonly UndoAware<MxStyle> _style;

        protected Widget(IWidgetContainer container) : base(container)
        {
            _name = new UndoAware<string>(this, "");
            _style = new UndoAware<MxStyle>(this, null);
            // The field, not the property: a widget that stores its own style (grid, table, dynamic label) overrides it.
            UndoManager.JustDo(this, () => _style.Value = new MxStyle(this));
        }

        /// <summary>
        /// Whether the widget was made as a toolbox item rather than placed in a template; not
        /// stored, and not significant in document templates.
        /// </summary>
        public bool IsToolboxWidget { get; set; }

        [ModelProperty("Name", RetentionType.Persistent, SdkName = "name")]
        public string Name
        {
            get { return _name.Value; }
            set { _name.Value = value; }
        }

        [ModelProperty("Style", RetentionType.Owned, SdkName = "style")]
        public virtual MxStyle Style
        {
            get { return _style.Value; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _style.Value = value;
                value.Container = this;
            }
        }

        public bool IsRoot => false;

        public virtual bool HasFontStyling => true;

        public virtual bool HasBorderAndBackgroundStyling => true;

        public virtual Rectangle GetBorderRectangle() => Rectangle;

        /// <summary>
        /// Default names are the prefix followed by a number: "dataGrid1".
        /// </summary>
        protected abstract string GetNamePrefix();

        internal string NamePrefix => GetNamePrefix();

        /// <summary>
        /// The name prefix followed by the first number no other widget of the document has.
        /// </summary>
        public string GetUniqueName()
        {
            var document = GetDocument();
            var names = document == null
                ? new HashSet<string>()
                : new HashSet<string>(document.GetAllStorageObjects<Widget>().Where(other => other != this).Select(other => other.Name));
            var number = 1;
            while (names.Contains(NamePrefix + number))
                number++;
            return NamePrefix + number;
        }

        /// <summary>
        /// The height the widget takes on the canvas for the given width; kept for GetHeight.
        /// </summary>
        internal abstract int ComputeHeight(Graphics graphics, int width);

        protected internal abstract int GetHeight();

        /// <summary>
        /// The drop zones inside the widget (a data view's contents, a table's cells).
        /// </summary>
        protected abstract IEnumerable<IDropZone> GetContainedDropZones();

        /// <summary>
        /// Runs the code for this widget and every widget inside it.
        /// </summary>
        internal virtual void ForEachWidgetDo(Action<Widget> code)
        {
            code(this);
        }

        /// <summary>
        /// The widget takes the style of its context (what it does not set itself), and passes the
        /// result on to the widgets in its drop zones.
        /// </summary>
        public virtual void CascadeStyle(MxStyle contextStyle)
        {
            Style.Cascade(contextStyle);
            foreach (var dropZone in GetContainedDropZones())
                dropZone.CascadeStyle(Style);
        }

        /// <summary>
        /// The entity of the nearest widget around this one that is bound to an entity.
        /// </summary>
        public IEntity FindEnclosingEntity()
        {
            for (var container = GetUntypedContainer(); container != null; container = container.GetUntypedContainer())
            {
                if (container is IEntityContainer entityContainer)
                    return entityContainer.EntityId.ApplyResolve(this);
            }
            return null;
        }

        /// <summary>
        /// As FindEnclosingEntity; when there is no such entity, reason tells why.
        /// </summary>
        public IEntity FindEnclosingEntity(ref LocalizableString reason)
        {
            var entity = FindEnclosingEntity();
            if (entity == null)
                reason = Localizations.I18n("The containing widget does not refer to a valid entity.");
            return entity;
        }

        /// <summary>
        /// The nearest entity widget around this one (data view or grid), or null.
        /// </summary>
        public EntityWidget FindEnclosingEntityWidget() => FindEnclosingWidget<EntityWidget>();

        /// <summary>
        /// The nearest widget of type T around this one (this one not included), or null.
        /// </summary>
        public T FindEnclosingWidget<T>() where T : Widget
        {
            for (var container = GetUntypedContainer(); container != null; container = container.GetUntypedContainer())
            {
                if (container is T widget)
                    return widget;
            }
            return null;
        }

        /// <summary>
        /// The type of the template parameter this widget asks for (DocumentTemplate.GetParameters
        /// keeps only known ones). A widget takes none of its own; top-level data views and grids
        /// override this with their entity.
        /// </summary>
        public virtual DataType GetParameterType()
        {
            return DataType.Unknown;
        }

        internal virtual void Check(IProblems problems)
        {
            if (string.IsNullOrEmpty(Name))
                problems.LegacyAddError("The name of this widget is empty.").At(this);
        }

        public override string ToString() => Name;
    }
}
