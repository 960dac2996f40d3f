/*
 * Brings custom widgets in line with their declared widget types and clears property values that
 * are hidden under the widget's visibility. The single-widget entry points wrap their work in an
 * undo step. UpdateAllWidgets first scans every form in every module and builds, per form, a list
 * of entries that each ask for either a type update or a property cleanup. It then hands those
 * forms to an updater that applies each form's entries. A type update always ends with a property
 * cleanup, using visibility computed after the new definition is applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util.WidgetPropertyConverter;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.WidgetPackages
{
    [Service]
    public class WidgetUpdater : IWidgetUpdater
    {
        private readonly IUpdaterFactory updaterFactory;
        private readonly IWidgetPackageManager packageManager;
        private readonly IWidgetJsExtensionManager extensionManager;
        private readonly ICopier copier;
        private readonly IProjectManager projectManager;
        private readonly IWidgetPropertyConverterRegistry widgetPropertyConverterRegistry;

        public WidgetUpdater(
            IUpdaterFactory updaterFactory,
            IWidgetPackageManager packageManager,
            IWidgetJsExtensionManager extensionManager,
            ICopier copier,
            IProjectManager projectManager,
            IWidgetPropertyConverterRegistry widgetPropertyConverterRegistry)
        {
            this.updaterFactory = updaterFactory;
            this.packageManager = packageManager;
            this.extensionManager = extensionManager;
            this.copier = copier;
            this.projectManager = projectManager;
            this.widgetPropertyConverterRegistry = widgetPropertyConverterRegistry;
        }

        public void UpdateWidget(CustomWidget widget, CustomWidgetType declaredWidgetType)
        {
            // With no declared type there is nothing to update against, so the widget is left
            // untouched and no undo step is recorded.
            if (declaredWidgetType == null)
            {
                return;
            }

            UndoManager.Do(widget, "update widget", () => UpdateDefinition(widget, declaredWidgetType));
        }

        public void ClearUnusedProperties(CustomWidget widget, CustomWidgetPropertyVisibility customWidgetPropertyVisibility = null)
        {
            // When no visibility is passed in, it is computed by the JS extension manager for this
            // widget; a given visibility is wrapped into an Option.
            UndoManager.Do(widget, "update widget", () => ClearUnusedProperties(widget, customWidgetPropertyVisibility != null ? (Option<CustomWidgetPropertyVisibility>)customWidgetPropertyVisibility : this.extensionManager.GetAllVisibleProperties(widget)));
        }

        public void UpdateAllWidgets(IProject project)
        {
            // Entries are gathered before the updater runs, so forms with no outdated widgets
            // never appear as keys and are not touched.
            Dictionary<FormBase, List<IOutdatedEntry>> outOfDateWidgetsPerForm = GatherOutOfDateWidgets(project);
            updaterFactory.Create(projectManager.Project).UpdateDocuments(
                "Updating widgets",
                outOfDateWidgetsPerForm.Keys,
                "update all widgets",
                form =>
                {
                    foreach (IOutdatedEntry outOfDateEntry in outOfDateWidgetsPerForm[form])
                    {
                        // Entry types other than these two fall through the switch and are not
                        // applied.
                        switch (outOfDateEntry)
                        {
                            case OutdatedTypeEntry outdatedTypeEntry:
                                UpdateDefinition(outdatedTypeEntry.widget, outdatedTypeEntry.declaredWidgetType);
                                break;
                            case OutdatedPropertiesEntry outdatedPropertiesEntry:
                                ClearUnusedProperties(outdatedPropertiesEntry.widget, outdatedPropertiesEntry.visibleProperties);
                                break;
                        }
                    }
                });
        }

        private void UpdateDefinition(CustomWidget widget, CustomWidgetType declaredWidgetType)
        {
            WidgetInstantiator.UpdateWidget(widget, declaredWidgetType, this.copier, this.widgetPropertyConverterRegistry);
            // Visibility is recomputed after the definition update rather than reused, so it
            // reflects the updated widget.
            ClearUnusedProperties(widget, this.extensionManager.GetAllVisibleProperties(widget));
        }

        private static void ClearUnusedProperties(CustomWidget widget, Option<CustomWidgetPropertyVisibility> visibleProperties)
        {
            // Labels are refreshed in the project's active language before hidden values are
            // cleared.
            string language = widget.GetProject().Settings.LanguageSettings.ActiveLanguage.Code;
            widget.UpdateLabels(visibleProperties, language);
            clearUnusedProperty(widget.Object);

            void clearUnusedProperty(WidgetObject element)
            {
                foreach (WidgetProperty property in element.Properties)
                {
                    // A hidden property keeps its value if that value is valid while hidden.
                    // Otherwise it is reset, and it is set to a default only when its value type
                    // declares a hidden default.
                    if (property.IsHiddenProperty(visibleProperties) && !property.Value.IsValidHiddenValue())
                    {
                        property.Value.Reset();
                        if (property.Type.ValueType.HasHiddenDefault)
                        {
                            property.Value.SetToDefault();
                        }
                    }

                    // Recurses into the nested objects of every property value, hidden or not, so
                    // the cleanup reaches the whole widget object tree.
                    property.Value.Objects.ForEach(clearUnusedProperty);
                }
            }
        }

        private Dictionary<FormBase, List<IOutdatedEntry>> GatherOutOfDateWidgets(IProject project)
        {
            var outOfDateWidgetsPerForm = new Dictionary<FormBase, List<IOutdatedEntry>>();
            // Covers the FormBase documents of all modules, with both app store filter options
            // included.
            foreach (var form in project.GetOrderedModules(ModuleTypeFilter.All, AppStoreModuleFilter.Both).SelectMany(m => m.GetDocuments<FormBase>()))
            {
                var widgets = form.GetAllStorageObjects<CustomWidget>();
                foreach (CustomWidget widget in widgets)
                {
                    // A form's list is created on its first outdated widget, so forms whose
                    // widgets yield no entry get no key.
                    GetEntry(widget).Do(entry => outOfDateWidgetsPerForm.GetOrCreate(form, () => new List<IOutdatedEntry>()).Add(entry));
                }
            }

            return outOfDateWidgetsPerForm;
        }

        private Option<IOutdatedEntry> GetEntry(CustomWidget widget)
        {
            // A widget whose type id the package manager cannot find gets no entry at all.
            CustomWidgetType declaredWidgetType = this.packageManager.FindWidgetType(widget.Type.WidgetId);
            if (declaredWidgetType == null)
            {
                return Option.None;
            }

            // An outdated type takes precedence: the widget gets only a type entry, because
            // UpdateDefinition performs the property cleanup as well.
            if (!widget.IsWidgetTypeUpToDate(declaredWidgetType))
            {
                return new OutdatedTypeEntry
                {
                    widget = widget,
                    declaredWidgetType = declaredWidgetType,
                };
            }

            Option<CustomWidgetPropertyVisibility> visibleProperties = this.extensionManager.GetAllVisibleProperties(widget);
            // A widget with an up-to-date type gets an entry only when some value is invalid under
            // its current visibility, and that same visibility is stored for the later cleanup.
            if (!widget.HasInvalidPropertyValues(visibleProperties))
            {
                return Option.None;
            }

            return new OutdatedPropertiesEntry
            {
                widget = widget,
                visibleProperties = visibleProperties,
            };
        }
    }
}
