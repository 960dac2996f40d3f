using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Bases
{
    /// <summary>
    /// Shared base of the documents that hold widgets on a canvas: pages, layouts, snippets,
    /// building blocks and page templates.
    /// </summary>
    [ModelClass("Forms", "FormBase", SdkName = "Pages$FormBase")]
    public abstract class FormBase : NamedDocument, IFormBase
    {
        public const int DEFAULT_CANVAS_WIDTH = 1200;
        public const int DEFAULT_CANVAS_HEIGHT = 600;

        private readonly UndoAware<int> _canvasWidth;
        private readonly UndoAware<int> _canvasHeight;
        private readonly UndoAware<bool> _markAsUsed;

        protected FormBase(IFolder container, string name) : base(container, name)
        {
            _canvasWidth = new UndoAware<int>(this, DEFAULT_CANVAS_WIDTH);
            _canvasHeight = new UndoAware<int>(this, DEFAULT_CANVAS_HEIGHT);
            _markAsUsed = new UndoAware<bool>(this, false);
        }

        [ModelProperty("CanvasWidth", RetentionType.Persistent, SdkName = "canvasWidth")]
        public int CanvasWidth
        {
            get { return _canvasWidth.Value; }
            set { _canvasWidth.Value = value; }
        }

        [ModelProperty("CanvasHeight", RetentionType.Persistent, SdkName = "canvasHeight")]
        public int CanvasHeight
        {
            get { return _canvasHeight.Value; }
            set { _canvasHeight.Value = value; }
        }

        /// <summary>
        /// A document marked as used is exported even when nothing in the app refers to it.
        /// </summary>
        [ModelProperty("MarkAsUsed", RetentionType.Persistent, SdkName = "markAsUsed")]
        public bool MarkAsUsed
        {
            get { return _markAsUsed.Value; }
            set { _markAsUsed.Value = value; }
        }

        public virtual bool IsWebExported => !Excluded;

        public virtual bool IsNativeExported => false;

        /// <summary>
        /// The widgets placed directly in this document (not those nested inside them).
        /// </summary>
        public abstract IEnumerable<Widget> GetTopLevelWidgets();

        /// <summary>
        /// Runs the code for every widget in the document, nested ones included.
        /// </summary>
        public void ForEachWidgetDo(Action<Widget> code)
        {
            foreach (var widget in GetAllStorageObjects<Widget>().ToList())
                code(widget);
        }

        public IReadOnlyCollection<IWidget> GetUnsupportedWidgetsInModernClient()
        {
            return GetAllStorageObjects<Widget>().Where(w => w.GetType().IsDefined(typeof(ForbiddenOfflineAttribute), true) && !IsWebExported).Cast<IWidget>().ToList();
        }

        public List<string> GetUnsupportedWidgetsUniqueNames(IReadOnlyCollection<IWidget> widgets)
        {
            return widgets.Select(w => Description.Type(w)).Distinct().OrderBy(n => n).ToList();
        }

        /// <summary>
        /// The widgets of this document with the given name (names are unique, so at most one).
        /// </summary>
        public IEnumerable<Widget> GetWidgets(string name)
        {
            return GetAllStorageObjects<Widget>().Where(w => w.Name == name);
        }

        /// <summary>
        /// A widget that a data view on this document can listen to: an entity widget of this
        /// document (a grid, list view or reference set selector).
        /// </summary>
        public bool IsListenTarget([NotNull] Widget widget)
        {
            return widget is EntityWidget && GetWidgets(widget.Name).Contains(widget);
        }

        public abstract void RemoveChild(IFormsElement child);

        public abstract void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true);

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            foreach (var widget in GetAllStorageObjects<Widget>())
                widget.Check(problems);
        }
    }
}
