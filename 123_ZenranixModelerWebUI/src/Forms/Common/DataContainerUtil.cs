using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    /// <summary>
    /// Provides utility methods to retrieve data container information.
    /// </summary>
    public static class DataContainerUtil
    {
        /// <summary>
        /// Checks if the element is contained in a data context for Conditional Visibility (ENG-808) purposes.
        /// </summary>
        public static bool HasDataContainer(this IDocumentObject element)
        {
            // Snippet parameters count as a data context even when no enclosing entity is found.
            return element.GetExpressionScope().FindEnclosingEntity() != null ||
                   (element.GetDocument() is Snippet snippet && snippet.Parameters.Any());
        }

        /// <summary>
        /// Checks if the element is contained in a data context where conditional formatting is allowed.
        /// </summary>
        public static Result IsConditionalFormattingForContextAllowed(this IDocumentObject element)
        {
            // Native documents and elements with a data container skip the widget check entirely.
            if (element.InsideNativeDocument() || element.HasDataContainer())
            {
                return Result.Success();
            }

            var widget = element.FindContaining<Widget>();
            if (widget is not IExportAsPluginWidget)
            {
                // A null widget is not an IExportAsPluginWidget, so an element outside any widget
                // also lands here; the empty-string fallback covers a missing type description.
                return Result.Failure(Localizations.NotI18n(Description.Type(widget) ?? ""));
            }

            // A plugin-exportable widget allows formatting only when none of its content is
            // unsupported; the message lists the offending widgets.
            var unsupportedWidgets = widget.GetUnsupportedWidgetsInContent();
            return Result.Conditional(
                !unsupportedWidgets.Any(),
                (LocalizableString)(Description.Type(widget) + " containing the following unsupported widgets: " +
                                    unsupportedWidgets.GetUnsupportedWidgetsDescription()));
        }

        /// <summary>
        /// The widgets inside the widget (not the widget itself) that the React client cannot
        /// show: those that do not export themselves as a plugin widget, or whose export condition
        /// is Never (PluginWidgetUtil makes an UnsupportedWidget placeholder of each).
        /// </summary>
        public static IReadOnlyCollection<IWidget> GetUnsupportedWidgetsInContent(this Widget widget)
        {
            return StorageUtil.GetAllStorageObjects<Widget>(widget)
                .Where(w => w != widget && !(w is IExportAsPluginWidget export && export.ExportCondition != PluginWidgetCondition.Never))
                .Cast<IWidget>()
                .ToList();
        }

        /// <summary>
        /// The kinds of the widgets, each named once, in alphabetical order, e.g. "Data grid, Template grid".
        /// </summary>
        public static string GetUnsupportedWidgetsDescription(this IEnumerable<IWidget> widgets)
        {
            return string.Join(", ", widgets.Select(w => Description.Type(w)).Distinct().OrderBy(n => n));
        }

        /// <summary>
        /// Returns the expression evaluation scope of the containing page or snippet.
        /// </summary>
        public static IDocumentObject GetExpressionScope(this IDocumentObject element)
        {
            // An element that is itself a variable scope uses its own scope; otherwise its direct
            // container's scope is used, and with neither the element itself stands as the scope.
            return element is IPageVariableScope directVariableScope
                ? directVariableScope.GetVariableScope()
                : element.GetUntypedContainer() is IPageVariableScope containingVariableScope
                    ? containingVariableScope.GetVariableScope()
                    : element;
        }

        /// <summary>
        /// Returns the default (first) unwrapped pagevariable in the containing page or snippet (if any).
        /// </summary>
        /// <returns>First unwrapped <see cref="PageVariable"/>.</returns>
        public static PageVariable GetDefaultObject(this IDocumentObject element)
        {
            // The search starts from the scope's container, and only variables whose source is
            // Source or Widget count, so other variable kinds never become the default object.
            return PageVariable.GetAllAvailable(
                    element.GetExpressionScope().GetUntypedContainer(), 
                    pv => pv.Source == PageVariableSource.Source || pv.Source == PageVariableSource.Widget)
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns the default object name or [unknown].
        /// </summary>
        /// <returns>Returns the default object name or [unknown] if there is no default object.</returns>
        public static string GetDefaultObjectName(this IDocumentObject element)
        {
            return element.GetDefaultObject()?.Name ?? "[unknown]";
        }
    }
}
