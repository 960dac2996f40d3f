/*
 * Refreshes the project's widget packages and, if any exist, finds each custom widget on the pages
 * of source modules whose property values fail the check against its currently visible properties.
 * Each such widget has its unused properties cleared through the widget updater, and identifiers
 * are then fixed once per page. The widgets are grouped by their form, so all checks finish before
 * the first widget is changed.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.WidgetPackages;

namespace Zenranix.Modeler.WebUI.Conversions
{
    /// <summary>
    /// Convert all the CustomWidget that are hidden to the default value in .mpr
    /// </summary>
    public class CustomWidgetResetHiddenPropertiesConversion : OneTimeConversionBase
    {
        public override string Name { get { return "CustomWidgetResetHiddenPropertiesConversion"; } }
        public override void Convert(IProject project)
        {
            var customWidgetPackageManager = ServiceLocator.ObsoleteResolve<IWidgetPackageManager>();
            var widgetUpdater = ServiceLocator.ObsoleteResolve<IWidgetUpdater>();
            var widgetJsExtensionManager = ServiceLocator.ObsoleteResolve<IWidgetJsExtensionManager>();
            // Packages is read only after this refresh, so the emptiness check below sees the
            // packages loaded for this project.
            customWidgetPackageManager.RefreshPackages(project);

            // With no packages the project is left untouched, and FixIDs is not called for any
            // form.
            if (!customWidgetPackageManager.Packages.Any())
            {
                return;
            }

            // Only source modules are searched, and custom widgets are collected from every
            // storage object inside each page document.
            var forms = project.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.Both)
                .SelectMany(m => FolderUtil.GetDocuments<Forms.Documents.Bases.FormBase>(m))
                .SelectMany(fb => fb.GetAllStorageObjects<CustomWidget>())
                .SelectNotNull(customWidget =>
                 {
                     var result = widgetJsExtensionManager.GetAllVisibleProperties(customWidget);
                     // The nullable-property list is passed as a delegate, so
                     // GetAllNullableWidgetProperties runs only if HasInvalidPropertyValues
                     // invokes it.
                     if (customWidget.HasInvalidPropertyValues(result, () => GetAllNullableWidgetProperties(customWidget)))
                     {
                         // When the visibility lookup has no value, null is passed on as
                         // VisibleProperties and reaches ClearUnusedProperties unchanged.
                         return new CustomWidgetVisibility(
                           customWidget,
                           result.HasValue ? result.Value : null
                         );
                     }
                     else
                     {
                         return null;
                     }
                 })
                 .GroupBy(cv => cv.CustomWidget.GetForm());

            foreach (var form in forms)
            {
                foreach (var cv in form)
                {
                    // Widgets without invalid values were dropped by returning null above, so only
                    // flagged widgets reach this call.
                    widgetUpdater.ClearUnusedProperties(cv.CustomWidget, cv.VisibleProperties);
                }

                //This is run here for each form because a Custom Widget could reference another Custom Widget and cause a child document to be Loaded.
                FixIDs(form.Key);
            }
        }

        /// <summary>
        /// Keeps every Icon property, and keeps String or Image properties only when their default
        /// type is not None; other value types are never included.
        /// </summary>
        public IEnumerable<WidgetProperty> GetAllNullableWidgetProperties(CustomWidget widget)
        {
            return widget.GetAllWidgetProperties().Where(p =>
                      p.Type.ValueType.Type == Forms.Widgets.CustomWidgets.Types.WidgetValueTypeEnum.Icon ||
                      (
                        (p.Type.ValueType.Type == Forms.Widgets.CustomWidgets.Types.WidgetValueTypeEnum.String ||
                        p.Type.ValueType.Type == Forms.Widgets.CustomWidgets.Types.WidgetValueTypeEnum.Image)
                        && p.Value.Type.DefaultType != Zenranix.ModelSDK.CustomWidgets.DefaultTypeEnum.None
                      )
                    );
        }

        /// <summary>
        /// Private pairing of a flagged widget with the visibility result computed for it, so the
        /// result is not recomputed when the widget's properties are cleared.
        /// </summary>
        private record CustomWidgetVisibility
        {
            public CustomWidgetVisibility(CustomWidget CustomWidget, CustomWidgetPropertyVisibility VisibleProperties)
            {
                this.CustomWidget = CustomWidget;
                this.VisibleProperties = VisibleProperties;
            }

            public CustomWidget CustomWidget { get; init; }
            public CustomWidgetPropertyVisibility VisibleProperties { get; init; }
        }
    }
}
