/*
 * Works out which variables (current objects, grid selections, full grid lists, the page parameter
 * or the snippet entity) an element inside a page or snippet can use. It starts at the element and
 * follows the chain of IEntityContext containers that FindContaining returns. Each PageVariable
 * pairs a DataType with the widget or form it comes from, and gives display text, a default name
 * and an export ID. The public entry wraps the element and the optional flow settings in a
 * ScopeContainer, whose flags decide how grid selections are typed and when grid variables are
 * left out. The page parameter is added at the end unless a data view on the root entity path has
 * already supplied it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    public class PageVariable
    {
        public PageVariableSource Source { get; }

        public DataType Type { get; }

        [CanBeNull]
        private readonly INamedElement widget;
        private readonly IFormBase document;

        /// <summary>
        /// The document comes from the widget's form. A FormParameter variable built here, for a
        /// data view on the root path, therefore has both a widget and a document.
        /// </summary>
        private PageVariable(DataType type, INamedElement widget, PageVariableSource source = PageVariableSource.Object)
        {
            Type = type;
            this.widget = widget;
            document = widget.GetForm();
            Source = source;
        }

        /// <summary>
        /// The widget field stays null here. DefaultVariableName and ToString use that null to
        /// recognise a bare page parameter or snippet entity.
        /// </summary>
        private PageVariable(DataType type, IFormBase document)
        {
            Type = type;
            this.document = document;
            Source = PageVariableSource.FormParameter;
        }

        /// <summary>
        /// This is null for every FormParameter source, including the root-path data view variable
        /// that does have a widget. Every other source is keyed by the document and the widget's
        /// name.
        /// </summary>
        public LocalIdentifier<EntityWidget> StorageId => Source == PageVariableSource.FormParameter ? null :
            new LocalIdentifier<EntityWidget>((IDocumentObject)document, widget.Name);

        /// <summary>
        /// When there is a widget, its name wins, even for a root-path FormParameter. Without a
        /// widget, snippets give "snippetEntity" and anything else gives "pageParameter".
        /// </summary>
        public string DefaultVariableName => widget != null ? widget.Name :
            this.document is Snippet ? "snippetEntity" : "pageParameter";

        public override string ToString()
        {
            return ToString(false);
        }

        public string ToString(bool @short)
        {
            // A variable with no widget is described by its document, for example "Parameter of X
            // (type)" for a page or "Entity of X (type)" for a snippet.
            if (widget == null)
            {
                return $"{(document is Snippet ? "Entity" : "Parameter")} of {document.Name} ({Type})";
            }

            // A root-path data view variable has the FormParameter source but is captioned as a
            // plain object of its widget.
            var source = Source == PageVariableSource.FormParameter ? PageVariableSource.Object : Source;
            return @short ? $"({Type})" : $"{source.GetCaption()} of {widget.Name} ({Type})";
        }

        public string GetExportId(IExportContext context)
        {
            // The choice turns on Source, not on the widget. A root-path data view on a page
            // therefore also exports as "$pageParameter".
            if (Source == PageVariableSource.FormParameter)
            {
                if (this.document is Snippet snippet)
                {
                    // First() throws if the snippet has no widgets. The ID used belongs to the
                    // EntityWidget that contains the snippet's first widget.
                    var widget = snippet.Widgets.First();
                    return context.GetExportID(context.FindContaining<EntityWidget>(widget));
                }
                return "$pageParameter";
            }
            return context.GetExportID(widget);
        }

        internal static PageVariable[] GetAllAvailable(IDocumentObject scopeContainer, [CanBeNull] FlowSettingsConfig config)
        {
            // ToArray runs the lazy iterator once, so callers get a fixed list. The config may be
            // null, and then both grid button flags are false.
            return GetAllAvailable(new ScopeContainer(scopeContainer, config)).ToArray();
        }

        /// <summary>
        /// Flags taken once from the starting element and the config, and read by every step of the
        /// walk.
        /// </summary>
        private class ScopeContainer
        {
            public IDocumentObject Object { get; }
            public bool IsGridDefaultButton { get; }
            public bool IsGridOpenPage { get; }
            public bool IsGridNewButton { get; }

            internal ScopeContainer(IDocumentObject scopeContainerObject, [CanBeNull] FlowSettingsConfig config)
            {
                Object = scopeContainerObject;
                // True only when the config has a grid action button marked as default. A null
                // anywhere along the chain gives false.
                IsGridDefaultButton = config?.GridActionButton?.IsDefaultButton == true;
                IsGridOpenPage = config?.GridActionButton?.Action is OpenPageClientAction;
                // Set when the element lies inside a grid's new button. Such an element then gets
                // no grid variables at all.
                IsGridNewButton = scopeContainerObject.FindContaining<GridNewButton>() != null;
            }
        }

        private static IEnumerable<PageVariable> GetAllAvailable(ScopeContainer scopeContainer)
        {
            // Set when a data view on the root path has already produced the page parameter, so
            // the one at the end is not added twice.
            var hasPageParameterVariable = false;
            for (var contextWidget = scopeContainer.Object.FindContaining<IEntityContext>();
                contextWidget != null;
                contextWidget = contextWidget.FindContaining<IEntityContext>())
            {
                // Inside a for loop, continue still moves to the next container. A context without
                // an entity adds nothing but does not stop the walk.
                if (contextWidget.EntityId == null)
                {
                    continue;
                }

                // The cases are tested in order and the first match wins, so the specific context
                // types come before the general EntityWidget case.
                switch (contextWidget)
                {
                    case TemplatedWidgetValue templatedWidgetValue: // list view template in property
                        yield return new PageVariable(
                            DataType.Object(templatedWidgetValue.EntityId),
                            templatedWidgetValue.EntityWidget, // widget of which property is associated
                            PageVariableSource.Object);
                        break;
                    // The variable's widget is the PluginWidget that encloses the nested value.
                    case NestedWidgetValue nestedWidgetValue:
                        yield return new PageVariable(
                            DataType.Object(nestedWidgetValue.EntityId),
                            nestedWidgetValue.FindContaining<PluginWidget>(),
                            PageVariableSource.Object);
                        break;
                    case ListViewTemplate listViewTemplate: // list view template
                        yield return new PageVariable(
                            DataType.Object(listViewTemplate.EntityId),
                            listViewTemplate.Container,
                            PageVariableSource.Object);
                        break;
                    // Both the type and the widget come from the grid that holds the template.
                    case TemplateGridContents templateGridContents: // grid template
                        yield return new PageVariable(
                            DataType.Object(templateGridContents.Container.EntityId),
                            templateGridContents.Container,
                            PageVariableSource.Object);
                        break;
                    case Grid grid:
                        // Skipping moves on to the outer contexts. This happens for a new button,
                        // or when the element is the grid's data source or lies inside it.
                        if (scopeContainer.IsGridNewButton || ContainingButtonsIncludeDataSource(scopeContainer.Object, grid))
                        {
                            continue;
                        }

                        // Example: Multiple selection for a button that does not open a page gives
                        // a Selection list, followed by the AllPages list. Selection mode None on
                        // a button that is not the default gives Unknown, so only AllPages is
                        // yielded.
                        var selectionVariable = GetGridSelectionVariables(grid, scopeContainer.IsGridDefaultButton, scopeContainer.IsGridOpenPage);
                        if (selectionVariable.IsKnown)
                        {
                            yield return new PageVariable(
                                selectionVariable,
                                grid,
                                PageVariableSource.Selection);
                        }
                        yield return new PageVariable(
                            DataType.List(grid.EntityId),
                            grid,
                            PageVariableSource.AllPages);
                        break;
                    // A snippet context gives its entity as a FormParameter variable with no
                    // widget. It does not set hasPageParameterVariable.
                    case Snippet snippet:
                        yield return new PageVariable(
                            DataType.Object(snippet.EntityId),
                            (IFormBase)snippet);
                        break;
                    case EntityWidget entityWidget:
                        // An element that is, or lies within, this widget's data source cannot use
                        // the object that the data source produces.
                        if (ContainingButtonsIncludeDataSource(scopeContainer.Object, entityWidget))
                        {
                            continue;
                        }

                        if (entityWidget.DataSource is DataViewSource dataViewSource)
                        {
                            // For a DataView with a reference to the Root (for example /Caption) the variable
                            // is $pageParameter instead of $currentObject. Also, only include one.
                            switch (dataViewSource.EntityPath)
                            {
                                case RootEntityPath _:
                                    yield return new PageVariable(
                                        DataType.Object(entityWidget.EntityId),
                                        entityWidget,
                                        PageVariableSource.FormParameter);
                                    hasPageParameterVariable = true;
                                    break;
                                default:
                                    yield return new PageVariable(
                                        DataType.Object(entityWidget.EntityId),
                                        entityWidget,
                                        PageVariableSource.Object);
                                    break;
                            }
                        }
                        else
                        {
                            // Any data source other than a data view gives a plain current-object
                            // variable.
                            yield return new PageVariable(
                                DataType.Object(entityWidget.EntityId),
                                entityWidget,
                                PageVariableSource.Object);
                        }
                        break;
                    default:
                        // Any other IEntityContext type throws, so a new context type needs its
                        // own case here.
                        throw new ArgumentOutOfRangeException();
                }
            }

            if (!hasPageParameterVariable)
            {
                // Only pages add a parameter here. Elements in other documents, such as snippets,
                // get nothing from this step.
                if (scopeContainer.Object.GetDocument() is Page page)
                {
                    var parameter = page.GetFormParameter();
                    // A page whose parameter type is unknown adds no variable.
                    if (parameter.IsKnown)
                    {
                        yield return new PageVariable(parameter, (IFormBase)page);
                    }
                }
            }
        }

        /// <summary>
        /// Gives the selection type: one object for single selection, or for a default button with
        /// no selection; a list for multiple or active-row selection; Unknown otherwise.
        /// </summary>
        private static DataType GetGridSelectionVariables(IGrid grid, bool isDefaultButton, bool isGridOpenPage)
        {
            switch (grid.SelectionMode)
            {
                case GridSelectionMode.Single:
                case GridSelectionMode.None when isDefaultButton:
                    return DataType.Object(grid.EntityId);
                case GridSelectionMode.Multiple:
                case GridSelectionMode.ActiveRow:
                case GridSelectionMode.ActiveRowReadonlyText:
                    // A multiple or active-row selection that opens a page hands over one row; any
                    // other action gets the list.
                    return isGridOpenPage
                        ? DataType.Object(grid.EntityId)
                        : DataType.List(grid.EntityId);
                default:
                    return DataType.Unknown;
            }
        }

        internal static bool ContainingButtonsIncludeDataSource(IDocumentObject element, EntityWidget widget)
        {
            // True when the element is the widget's data source itself, or when any DataSource
            // that contains the element is that data source.
            return element == widget.DataSource || element
                .FindAllContaining<DataSource>()
                .Contains(widget.DataSource);
        }
    }
}
