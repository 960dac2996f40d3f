/*
 * Builds the pieces used when a selector widget is converted to a custom widget: Result warnings
 * for settings the target cannot carry, conversion map items for the option caption, and the data
 * source that supplies the options. Warning helpers return Result.Success when nothing is lost and
 * a single Failure with a message otherwise. The data source comes either from the list widget on
 * the widget's select page or from the widget's own selector source. Any XPath-based source is
 * rebuilt as a CustomWidgetXPathSource that joins all applicable constraints and gets its own copy
 * of the sort bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Forms.Widgets.Validations;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.XPathConstraints;
using static MoreLinq.Extensions.DistinctByExtension; // DistinctBy on net48

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter
{
    public static class ComboBoxConverterHelper
    {
        /// <summary>
        /// Fails only when the label is hidden and a screen reader label template is set; a shown
        /// label or an empty template both succeed.
        /// </summary>
        public static Result ScreenReaderLabelWarning(AttributeWidget w)
        {
            if (!w.ShowLabel && !string.IsNullOrEmpty(w.ScreenReaderLabel?.Template))
            {
                return Result.Failure((LocalizableString)"Screen reader caption is not supported");
            }

            return Result.Success();
        }

        /// <summary>
        /// A validation without an expression counts as absent. With one, the message names
        /// Required when HasRequiredValidation is true and Custom otherwise.
        /// </summary>
        public static Result ValidationWarning(WidgetValidation validation)
        {
            if (validation.Expression is null) return Result.Success();
            return Result.Failure((LocalizableString)
                (validation.HasRequiredValidation() ? "Validation 'Required' is not supported" : "Validation 'Custom' is not supported"));
        }

        /// <summary>
        /// Searches the whole project for calls of this snippet and keeps the data views enclosing
        /// them whose read-only style is Text. Calls outside any data view drop out at the null
        /// check, and DistinctBy keeps one data view per document so each document is named once.
        /// </summary>
        private static Result CheckSnippetCalls(Snippet snippet)
        {
            DataView[] dataViews =
                ((Document)snippet).GetProject()
                .GetAllStorageObjects<SnippetCall>()
                .Where(sc => sc.SnippetId == snippet.Identifier)
                .Select(sc => sc.FindContaining<DataView>())
                .Where(dv => dv != null && dv.ReadOnlyStyle == DataViewReadOnlyStyle.Text)
                .DistinctBy(dv => dv.GetDocument()).ToArray();

            if (!dataViews.Any()) return Result.Success();
            return ConstructFailureMessage(dataViews);
        }

        private static Result ConstructFailureMessage(IEnumerable<DataView> dataViews)
        {
            return Result.Failure((LocalizableString)"Text read-only style (inherited from the snippet call(s) in {0}) is not supported",
                    string.Join(", ", dataViews.Select(dv => dv.GetDocument())));
        }

        /// <summary>
        /// A String attribute, or a path that does not resolve, maps straight to the caption
        /// attribute. Any other type is shown through an expression, and formatting that expression
        /// cannot keep is reported as warnings.
        /// </summary>
        public static IList<ConversionMapItem<T>> GetCaptionConversionMapItems<T>(ISourceVariableContainer container,
            AttributePath attributePath,
            FormattingInfo? formattingInfo = null,
            Func<T, bool>? enabled = null) where T : Widget
        {
            IAttr? attribute = attributePath?.Resolve(container);
            if (attribute is null || attribute.Type is StringAttributeType)
            {
                // An unresolved attribute maps to null, so a null attributePath is never
                // dereferenced inside the lambda.
                return new List<ConversionMapItem<T>>
                {
                    new("optionsSourceAssociationCaptionAttribute", _ =>
                        attribute == null ? null : new AttributePath(attributePath!.AttributeId), Enabled: enabled)
                };
            }

            List<Result> warnings = new();
            // Without formatting info no warnings are produced. For example, a Decimal attribute
            // with DecimalPrecision 2 gets the precision warning, DecimalPrecision 0 does not, and
            // AutoNumber attributes never get the group digits warning.
            if (formattingInfo is not null)
            {
                if (attribute.Type is DecimalAttributeType && formattingInfo.DecimalPrecision > 0)
                {
                    warnings.Add(Result.Failure((LocalizableString)("Decimal precision formatting is not supported")));
                }

                NumericAttributeTypeBase? numericType = attribute.Type as NumericAttributeTypeBase;
                if (numericType is not null and not AutoNumberAttributeType && formattingInfo.GroupDigits)
                {
                    warnings.Add(Result.Failure((LocalizableString)("Group digits formatting is not supported")));
                }
            }


            // The first item carries only the warnings. The other two set the caption type to
            // "expression" and build that expression with the formatting applied.
            return new List<ConversionMapItem<T>>
            {
                new(_ => warnings),
                new("optionsSourceAssociationCaptionType", _ => "expression"),
                new("optionsSourceAssociationCaptionExpression", _ =>
                    ClientTemplateParameter.ToExpressionWithFormatting(container, new AttributePath(attributePath!.AttributeId),
                    formattingInfo, true))
            };
        }

        /// <summary>
        /// A configured select page takes precedence over the selector source, and its data source
        /// is taken from the first list widget on that page. First throws if the page has none, and
        /// a page source without an entity gives null.
        /// </summary>
        public static DataSource? GetSourceAssociationDataSource(SelectorBase w)
        {
            Page? page = w.SelectPageSettings.Page;
            DataSource dataSource;

            if (page != null)
            {
                dataSource = page.GetAllStorageObjects<IListWidget>().First().DataSource;

                if (dataSource.EntityId == null) return null;

                if (dataSource is GridXPathSource grid)
                    return GetCustomWidgetXPathSource(w, grid);

                if (dataSource is ListViewXPathSource listView)
                    return GetCustomWidgetXPathSource(w, listView);

                return dataSource;
            }

            SelectorSource source = w.SelectorSource;
            // The entity path is set only when the widget has an attribute path, and there is no
            // page source constraint to combine. The sort bar is copied after construction because
            // the copy is given the new source, which must already exist.
            if (source is SelectorDatabaseSource xPathSource)
            {
                var customWidgetXPathDataSource = new CustomWidgetXPathSource(null, null)
                {
                    EntityPath = w.AttributePath != null ?
                            new RootEntityPath(xPathSource.EntityId)
                            : null,
                    XPathConstraint = CombinedXPathConstraint(w),
                };
                customWidgetXPathDataSource.SortBar = xPathSource.SortBar.MakeCopy<GridSortBar>(customWidgetXPathDataSource);
                return customWidgetXPathDataSource;
            }

            // A microflow source keeps only its microflow id. Any other source kind yields null.
            if (source is SelectorMicroflowSource microflowSource)
            {
                return new MicroflowSource(null, microflowSource.DataSourceMicroflowSettings.MicroflowId);
            }
            return null;
        }

        /// <summary>
        /// The page is taken from the first add button in the control bar. No button, no page, or a
        /// source without an entity all give null, but First still throws when the page has no list
        /// widget.
        /// </summary>
        public static DataSource? GetSourceAssociationDataSource(ReferenceSetSelector w)
        {
            var addButton = w.ControlBar.Items.OfType<DataGridAddButton>().FirstOrDefault();
            var dataSource = addButton?.PageSettings.Page?.GetAllStorageObjects<IListWidget>().First().DataSource;

            if (dataSource == null || dataSource.EntityId == null)
            {
                return null;
            }

            if (dataSource is GridXPathSource grid)
                return GetCustomWidgetXPathSource(w, grid);

            if (dataSource is ListViewXPathSource listView)
                return GetCustomWidgetXPathSource(w, listView);

            return dataSource;
        }

        /// <summary>
        /// Concatenates the constraint strings in a fixed order: source, page, reference set
        /// selector, database source, then the constrained-by filter. Null parts interpolate as
        /// empty text, so a source "[Active = true()]" plus a widget constraint "[Name != empty]"
        /// gives "[Active = true()][Name != empty]".
        /// </summary>
        private static XPathConstraint CombinedXPathConstraint(Widget w,
            XPathConstraint? sourceXPathConstraint = default,
            XPathConstraint? pageXPathConstraint = default)
        {
            var combinedXPath = $"{sourceXPathConstraint}{pageXPathConstraint}";

            if (w is ReferenceSetSelector referenceSetSelectorWidget)
            {
                combinedXPath += $"{referenceSetSelectorWidget.XPathConstraint}";
            }

            if (w is SelectorBase { SelectorSource: SelectorDatabaseSource source } assoc)
            {
                combinedXPath += $"{source.XPathConstraint}";
                // The constrained-by filter is added only when the source has ConstrainedBy
                // entries and the widget is not an InputReferenceSetSelector.
                var userFilterConstraint = assoc is not InputReferenceSetSelector && source.ConstrainedBy.Any() ? assoc.TranslateConstrainedByToXPath(source) : "";
                combinedXPath += userFilterConstraint;
            }

            return XPathConstraint.FromString(combinedXPath!)!;
        }

        /// <summary>
        /// Copies the container, a reference to the entity path, EntityOfVariable and the combined
        /// constraint. The sort bar is copied onto the new source the same way as for a database
        /// source.
        /// </summary>
        private static CustomWidgetXPathSource GetCustomWidgetXPathSource<T>(Widget w, T source)
            where T : SortableEntityPathSource, IXPathSourceBase
        {
            var customWidgetXPathDataSource = new CustomWidgetXPathSource(source.Container, source.EntityPath?.ToRef())
            {
                EntityOfVariable = source.EntityOfVariable,
                XPathConstraint = CombinedXPathConstraint(w, source.XPathConstraint)
            };
            customWidgetXPathDataSource.SortBar = source.SortBar.MakeCopy<GridSortBar>(customWidgetXPathDataSource);
            return customWidgetXPathDataSource;
        }
    }
}
