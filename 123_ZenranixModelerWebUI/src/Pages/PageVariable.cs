using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues.Native;

namespace Zenranix.Modeler.WebUI.Pages
{
    /// <summary>
    /// The stored choice of a variable on a page: the object of a data widget (or a grid's
    /// selection or all its rows), a page or snippet parameter, or a local variable. It refers
    /// to them by name; its source and type are found again among the variables in scope of its
    /// container.
    /// </summary>
    [ModelClass("Forms", "PageVariable", SdkName = "Pages$PageVariable")]
    public sealed class PageVariable : DocumentObject<IDocumentObject>, IPostprocess
    {
        private static readonly PageVariableCollector collector = new PageVariableCollector();

        private readonly UndoAware<LocalIdentifier<Widget>> _widgetId;
        private readonly UndoAware<bool> _useAllPages;
        private readonly UndoAware<LocalIdentifier<PageParameter>> _pageParameterId;
        private readonly UndoAware<LocalIdentifier<SnippetParameter>> _snippetParameterId;
        private readonly UndoAware<LocalIdentifier<LocalVariable>> _localVariableId;

        [UsedImplicitly]
        private PageVariable(IDocumentObject container) : this(container, null, null, null, null, false)
        {
        }

        public PageVariable(IDocumentObject container, [CanBeNull] LocalIdentifier<Widget> widgetId, bool useAllPages)
            : this(container, widgetId, null, null, null, false)
        {
            _useAllPages.Value = useAllPages;
            Source = useAllPages ? PageVariableSource.AllPages : Source;
        }

        public PageVariable(IDocumentObject container, [CanBeNull] LocalIdentifier<Widget> widgetId,
            [CanBeNull] LocalIdentifier<PageParameter> pageParameterId, [CanBeNull] LocalIdentifier<SnippetParameter> snippetParameterId,
            [CanBeNull] LocalIdentifier<LocalVariable> localVariableId, bool noReference) : base(container)
        {
            _widgetId = new UndoAware<LocalIdentifier<Widget>>(this, widgetId);
            _useAllPages = new UndoAware<bool>(this, false);
            _pageParameterId = new UndoAware<LocalIdentifier<PageParameter>>(this, pageParameterId);
            _snippetParameterId = new UndoAware<LocalIdentifier<SnippetParameter>>(this, snippetParameterId);
            _localVariableId = new UndoAware<LocalIdentifier<LocalVariable>>(this, localVariableId);
            NoReference = noReference;
            Source = SourceFromReferences();
            Type = DataType.Unknown;
        }

        private PageVariable(IDocumentObject container, PageVariableDef definition)
            : this(container, definition.Widget == null ? null : new LocalIdentifier<Widget>(container, definition.Widget.Name),
                (definition.Parameter as PageParameter)?.Apply(p => new LocalIdentifier<PageParameter>(container, p.Name)),
                (definition.Parameter as SnippetParameter)?.Apply(p => new LocalIdentifier<SnippetParameter>(container, p.Name)),
                (definition.Parameter as LocalVariable)?.Apply(v => new LocalIdentifier<LocalVariable>(container, v.Name)),
                false)
        {
            _useAllPages.Value = definition.UseAllPages;
            Source = definition.Source;
            Type = definition.Type;
        }

        [ModelProperty("Widget", RetentionType.String, SdkName = "widget", Optional = true)]
        public LocalIdentifier<Widget> WidgetId
        {
            get { return _widgetId.Value; }
            private set { _widgetId.Value = value; }
        }

        [ModelProperty("UseAllPages", RetentionType.Normal, SdkName = "useAllPages")]
        public bool UseAllPages
        {
            get { return _useAllPages.Value; }
            private set { _useAllPages.Value = value; }
        }

        [ModelProperty("PageParameter", RetentionType.String, SdkName = "pageParameter", Optional = true)]
        public LocalIdentifier<PageParameter> PageParameterId
        {
            get { return _pageParameterId.Value; }
            private set { _pageParameterId.Value = value; }
        }

        [ModelProperty("SnippetParameter", RetentionType.String, SdkName = "snippetParameter", Optional = true)]
        public LocalIdentifier<SnippetParameter> SnippetParameterId
        {
            get { return _snippetParameterId.Value; }
            private set { _snippetParameterId.Value = value; }
        }

        [ModelProperty("LocalVariable", RetentionType.String, SdkName = "localVariable", Optional = true)]
        public LocalIdentifier<LocalVariable> LocalVariableId
        {
            get { return _localVariableId.Value; }
            private set { _localVariableId.Value = value; }
        }

        /// <summary>
        /// True for the placeholder variable that names nothing on purpose.
        /// </summary>
        public bool NoReference { get; }

        /// <summary>
        /// True for the placeholder a new mapping starts with: it names no widget, parameter or
        /// local variable, and is not meant to name none.
        /// </summary>
        public bool IsUninitialized => WidgetId == null && PageParameterId == null && SnippetParameterId == null && LocalVariableId == null && !NoReference;

        /// <summary>
        /// Where the variable comes from: found again among the variables in scope at Postprocess.
        /// </summary>
        public PageVariableSource Source { get; private set; }

        public DataType Type { get; private set; }

        /// <summary>
        /// The name expressions and XPath constraints use for it.
        /// </summary>
        public string Name => PageParameterId?.Name ?? SnippetParameterId?.Name ?? LocalVariableId?.Name ?? WidgetId?.Name ?? DefaultVariableName;

        /// <summary>
        /// The name the page editor shows when there is no widget: the document's parameter.
        /// </summary>
        public string DefaultVariableName => WidgetId?.Name ?? (this.GetDocument() is Snippet ? "snippetEntity" : "pageParameter");

        /// <summary>
        /// The name a new parameter takes from this variable: the parameter's or local variable's
        /// own name (local variables only when asked), null for a widget's object.
        /// </summary>
        public string NonDefaultName(bool includeLocalVariables)
        {
            return PageParameterId?.Name ?? SnippetParameterId?.Name ?? (includeLocalVariables ? LocalVariableId?.Name : null);
        }

        /// <summary>
        /// The variable an element without a stored choice uses: the object of its nearest data
        /// widget.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                var first = GetAllAvailable(Container, null).FirstOrDefault();
                return first != null && IsEqual(first) && first.Source != PageVariableSource.AllPages && first.Source != PageVariableSource.Selection;
            }
        }

        /// <summary>
        /// True while the variable is one of those in scope of its container.
        /// </summary>
        /// <summary>
        /// The element that provides the variable: the parameter or local variable it names, else its widget.
        /// </summary>
        [CanBeNull]
        public INamedElement VariableProvider => (INamedElement)PageParameterId?.ResolveUncached() ?? (INamedElement)SnippetParameterId?.ResolveUncached() ?? (INamedElement)LocalVariableId?.ResolveUncached() ?? WidgetId?.ResolveUncached();

        public bool IsValid => Container != null && GetAllAvailable(Container, null).Any(IsEqual);

        public void Postprocess()
        {
            if (Container == null)
            {
                return;
            }

            var match = GetAllAvailable(Container, null).FirstOrDefault(IsEqual);
            if (match != null)
            {
                Source = match.Source;
                Type = match.Type;
            }
            else
            {
                Source = SourceFromReferences();
                Type = DataType.Unknown;
            }
        }

        private PageVariableSource SourceFromReferences()
        {
            if (LocalVariableId != null) return PageVariableSource.LocalVariable;
            if (PageParameterId != null) return PageVariableSource.Page;
            if (SnippetParameterId != null) return PageVariableSource.Snippet;
            if (WidgetId != null) return UseAllPages ? PageVariableSource.AllPages : PageVariableSource.Widget;
            return PageVariableSource.Object;
        }

        /// <summary>
        /// Same reference: the same widget (and all rows or not), parameter or local variable.
        /// </summary>
        public bool IsEqual([CanBeNull] PageVariable other)
        {
            return other != null
                   && other.WidgetId?.Name == WidgetId?.Name
                   && other.UseAllPages == UseAllPages
                   && other.PageParameterId?.Name == PageParameterId?.Name
                   && other.SnippetParameterId?.Name == SnippetParameterId?.Name
                   && other.LocalVariableId?.Name == LocalVariableId?.Name
                   && (other.Source == PageVariableSource.Selection) == (Source == PageVariableSource.Selection);
        }

        public static bool IsEqualNullSafe([CanBeNull] PageVariable a, [CanBeNull] PageVariable b)
        {
            return a == null ? b == null : a.IsEqual(b);
        }

        /// <summary>
        /// The part of a description that names the variable, empty without one.
        /// </summary>
        public static LocalizableString GetDescription([CanBeNull] PageVariable variable)
        {
            return variable == null ? LocalizableString.Empty : Localizations.I18n(" (from {0})", variable.ToString());
        }

        public static PageVariable FromWidget(IDocumentObject container, LocalIdentifier<Widget> widgetId)
        {
            return new PageVariable(container, widgetId, null, null, null, false);
        }

        public static PageVariable FromPageParameter(IDocumentObject container, LocalIdentifier<PageParameter> pageParameterId, LocalIdentifier<Widget> widgetId = null)
        {
            return new PageVariable(container, widgetId, pageParameterId, null, null, false);
        }

        public static PageVariable FromSnippetParameter(IDocumentObject container, LocalIdentifier<SnippetParameter> snippetParameterId, LocalIdentifier<Widget> widgetId = null)
        {
            return new PageVariable(container, widgetId, null, snippetParameterId, null, false);
        }

        /// <summary>
        /// A new variable in the same container with the same references, source and type.
        /// </summary>
        public PageVariable Clone()
        {
            var clone = new PageVariable(Container, WidgetId, PageParameterId, SnippetParameterId, LocalVariableId, NoReference);
            clone._useAllPages.Value = UseAllPages;
            clone.Source = Source;
            clone.Type = Type;
            return clone;
        }

        public override string ToString()
        {
            if (WidgetId == null)
            {
                return Name;
            }
            return UseAllPages || Source == PageVariableSource.Selection
                ? $"{Source.GetCaption()} of {WidgetId.Name}"
                : WidgetId.Name;
        }

        public string GetExportId(IExportContext context)
        {
            var parameter = (INamedElement)PageParameterId?.ResolveUncached() ?? (INamedElement)SnippetParameterId?.ResolveUncached() ?? LocalVariableId?.ResolveUncached();
            if (parameter != null)
            {
                return context.GetExportID(parameter);
            }
            var widget = WidgetId == null ? null : context.Resolve(WidgetId);
            return widget == null ? null : context.GetExportID(widget);
        }

        /// <summary>
        /// The source as the client names it (camel case of the source's name).
        /// </summary>
        public string GetExportSource()
        {
            var name = Source.ToString();
            return char.ToLowerInvariant(name[0]) + name.Substring(1);
        }

        /// <summary>
        /// The variables the container may use.
        /// </summary>
        public static IEnumerable<PageVariable> GetAvailableFor(IPageVariableContainer container)
        {
            return GetAllAvailable(container, container.CanUseVariable);
        }

        /// <summary>
        /// Every variable in scope of the element that the filter lets through (all without one),
        /// innermost first: the objects of the surrounding data widgets, grid selections and rows,
        /// hoisted selections, then the document's parameters and local variables.
        /// </summary>
        public static IEnumerable<PageVariable> GetAllAvailable(IDocumentObject element, [CanBeNull] Func<PageVariable, bool> filter)
        {
            var all = CollectAvailable(element);
            return filter == null ? all : all.Where(filter);
        }

        private static IEnumerable<PageVariable> CollectAvailable(IDocumentObject element)
        {
            if (element == null)
            {
                yield break;
            }

            foreach (var definition in element.FindAllContaining<IDocumentObject>().SelectMany(collector.ResolveFor))
            {
                yield return new PageVariable(element, definition);
            }

            foreach (var container in element.FindAllContaining<IDocumentObject>())
            {
                switch (container)
                {
                    case TemplatedWidgetValue templatedWidgetValue when templatedWidgetValue.EntityId != null:
                        // a list template in a pluggable widget's property: the object of the widget
                        yield return FromDefinition(element, templatedWidgetValue.FindContaining<Widget>(), PageVariableSource.Widget, DataType.Object(templatedWidgetValue.EntityId));
                        break;
                    case ListViewTemplate listViewTemplate when listViewTemplate.Container.EntityId != null:
                        yield return FromDefinition(element, listViewTemplate.Container, PageVariableSource.Widget, DataType.Object(listViewTemplate.Container.EntityId));
                        break;
                    case ListView _:
                        // its object is there inside its template only
                        break;
                    case EntityWidget entityWidget when entityWidget.EntityId != null:
                        if (IsInsideDataSource(element, entityWidget))
                        {
                            continue;
                        }
                        if (entityWidget is IGrid grid)
                        {
                            var selection = GetSelectionType(grid);
                            if (selection.IsKnown)
                            {
                                yield return FromDefinition(element, entityWidget, PageVariableSource.Selection, selection);
                            }
                            yield return new PageVariable(element, new PageVariableDef(entityWidget, null, true, PageVariableSource.AllPages, DataType.List(entityWidget.EntityId), entityWidget));
                        }
                        else
                        {
                            yield return FromDefinition(element, entityWidget, PageVariableSource.Widget, DataType.Object(entityWidget.EntityId));
                        }
                        break;
                }
            }

            switch (element.GetDocument())
            {
                case Page page:
                    foreach (var parameter in page.Parameters)
                    {
                        yield return new PageVariable(element, new PageVariableDef(null, parameter, false, PageVariableSource.Page, parameter.Type, page));
                    }
                    break;
                case Snippet snippet:
                    foreach (var parameter in snippet.Parameters)
                    {
                        yield return new PageVariable(element, new PageVariableDef(null, parameter, false, PageVariableSource.Snippet, parameter.Type, snippet));
                    }
                    break;
            }

            if (element.GetDocument() is IHasLocalVariables hasLocalVariables)
            {
                foreach (var variable in hasLocalVariables.Variables)
                {
                    yield return new PageVariable(element, new PageVariableDef(null, variable, false, PageVariableSource.LocalVariable, variable.Type, hasLocalVariables));
                }
            }
        }

        /// <summary>
        /// True when the element is the widget's data source or lies inside it: the object that
        /// data source produces is not there yet.
        /// </summary>
        private static bool IsInsideDataSource(IDocumentObject element, EntityWidget widget)
        {
            return element == widget.DataSource || element.FindAllContaining<DataSource>().Contains(widget.DataSource);
        }

        /// <summary>
        /// A grid's selection: one object for single selection, a list for multi-selection,
        /// unknown without selection.
        /// </summary>
        private static DataType GetSelectionType(IGrid grid)
        {
            switch (grid.SelectionMode)
            {
                case GridSelectionMode.Single:
                case GridSelectionMode.SingleAndMaintain:
                    return DataType.Object(grid.EntityId);
                case GridSelectionMode.Multi:
                case GridSelectionMode.SimpleMulti:
                    return DataType.List(grid.EntityId);
                default:
                    return DataType.Unknown;
            }
        }

        private static PageVariable FromDefinition(IDocumentObject element, [CanBeNull] Widget widget, PageVariableSource source, DataType type)
        {
            return new PageVariable(element, new PageVariableDef(widget, null, false, source, type, widget));
        }
    }
}
