using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;

namespace Zenranix.Modeler.WebUI.Forms.PageGeneration
{
    /// <summary>
    /// Fills data views (and the other widget containers of an object) for an entity: an input
    /// widget per attribute an input widget can show, and a footer with save and cancel buttons.
    /// The page generators and the master-detail region call it. Written from those callers.
    /// </summary>
    public static class DataViewGenerator
    {
        /// <summary>
        /// The template placeholder the generated inputs replace, when the template has one.
        /// </summary>
        private const string INPUTS_PLACEHOLDER = "inputs";

        /// <summary>
        /// The template placeholder the generated buttons replace, when the template has one.
        /// </summary>
        private const string BUTTONS_PLACEHOLDER = "buttons";

        /// <summary>
        /// Points the page's outermost data view at an object of the entity passed to the page, and
        /// fills it; configureDataView, when given, runs last on that data view. A page without a
        /// data view is left as it is.
        /// </summary>
        public static void DecoratePage(Page page, IEntity entity, string languageCode, bool generateFooter, Action<DataView> configureDataView = null)
        {
            var dataView = page.GetAllStorageObjects<DataView>().FirstOrDefault(dv => dv.FindContaining<DataView>() == null);
            if (dataView == null)
                return;
            dataView.DataSource = new DataViewSource(dataView, new RootEntityPath(entity));
            GenerateContentOf(dataView, entity, languageCode);
            if (generateFooter)
                GenerateFooter(dataView, languageCode);
            configureDataView?.Invoke(dataView);
        }

        /// <summary>
        /// Replaces the data view's inputs placeholder with the generated widgets, or, without one,
        /// its widgets: editors when the data view is editable and the entity can be written,
        /// else read-only widgets.
        /// </summary>
        public static void GenerateContentOf(DataView dataView, IEntity entity, string languageCode = null)
        {
            var placeholder = FindPlaceholder(INPUTS_PLACEHOLDER, dataView.Widgets);
            var container = placeholder?.Container ?? dataView;
            var widgets = new List<Widget>();
            if (dataView.Editable && entity.Capabilities.CanWrite.Successful)
                GenerateEntityEditor(entity, container, widgets, languageCode);
            else
                GenerateEntityViewer(entity, container, widgets, languageCode);

            if (placeholder != null)
            {
                placeholder.Container.ReplaceChild(placeholder, widgets);
            }
            else
            {
                dataView.Widgets.Clear();
                foreach (var widget in widgets)
                    dataView.Widgets.Add(widget);
            }
        }

        /// <summary>
        /// A save button (primary, closing the page) and a cancel button in the data view's footer,
        /// in place of the footer's buttons placeholder when it has one. A data view that can have
        /// no footer (inside a list view) is left as it is.
        /// </summary>
        public static void GenerateFooter(DataView dataView, string languageCode = null)
        {
            if (!dataView.IsFooterAllowed)
                return;
            languageCode ??= dataView.GetProject().Settings.LanguageSettings.DefaultLanguageCode;

            var placeholder = FindPlaceholder(BUTTONS_PLACEHOLDER, dataView.FooterWidgets);
            var container = placeholder?.Container ?? dataView;

            var saveButton = new ActionButton(container, languageCode, "Save") { ButtonStyle = ButtonStyle.Primary };
            saveButton.Action = new SaveChangesClientAction(saveButton) { ClosePage = true };
            var cancelButton = new ActionButton(container, languageCode, "Cancel");
            cancelButton.Action = new CancelChangesClientAction(cancelButton) { ClosePage = true };
            var buttons = new List<Widget> { saveButton, cancelButton };

            if (placeholder != null)
            {
                placeholder.Container.ReplaceChild(placeholder, buttons);
            }
            else
            {
                dataView.ShowFooter = true;
                dataView.FooterWidgets.Clear();
                foreach (var button in buttons)
                    dataView.AddFooterWidget(button);
            }
        }

        /// <summary>
        /// Adds to widgets an input widget (placed in container) for each attribute of the entity
        /// an input widget can show.
        /// </summary>
        public static void GenerateEntityEditor(IEntity entity, IWidgetContainer container, IList<Widget> widgets, string languageCode = null)
        {
            foreach (var widget in GenerateAttributeWidgets(entity, container))
                widgets.Add(widget);
        }

        /// <summary>
        /// As GenerateEntityEditor, with widgets that are never editable.
        /// </summary>
        public static void GenerateEntityViewer(IEntity entity, IWidgetContainer container, IList<Widget> widgets, string languageCode = null)
        {
            foreach (var widget in GenerateAttributeWidgets(entity, container))
            {
                widget.Editable = EditableEnum.Never;
                widgets.Add(widget);
            }
        }

        private static IEnumerable<AttributeWidget> GenerateAttributeWidgets(IEntity entity, IWidgetContainer container)
        {
            return PageGeneratorUtil.GetAttributesToGenerate(entity, container)
                .Select(attribute => AttributeWidgetGenerator.GenerateFor(new AttributePath(attribute), container))
                .Where(widget => widget != null)
                .ToList();
        }

        /// <summary>
        /// The first template placeholder of the given type among the data view's widgets (or the
        /// footer's), searched in depth; null when there is none.
        /// </summary>
        private static TemplatePlaceholder FindPlaceholder(string type, IEnumerable<Widget> widgets)
        {
            return widgets
                .SelectMany(widget => widget is TemplatePlaceholder own
                    ? new[] { own }
                    : widget.GetAllStorageObjects<TemplatePlaceholder>())
                .FirstOrDefault(placeholder => placeholder.Type == type);
        }
    }
}
