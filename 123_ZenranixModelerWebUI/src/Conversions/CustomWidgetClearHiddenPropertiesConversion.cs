using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.WidgetPackages;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Conversions;

public class CustomWidgetClearHiddenPropertiesConversion : OneTimeConversionBase
{
    /// <summary>
    /// The "2" suffix gives this conversion a distinct name from earlier runs.
    /// </summary>
    public override string Name => "CustomWidgetClearHiddenPropertiesConversion2";

    public override void Convert(IProject project) {
        // Ensure that there are packages to work with
        var widgetManager = DIContainer.ServiceLocator.ObsoleteResolve<IWidgetPackageManager>();
        var widgetUpdater = DIContainer.ServiceLocator.ObsoleteResolve<IWidgetUpdater>();
        var widgetJsExtensionManager = DIContainer.ServiceLocator.ObsoleteResolve<IWidgetJsExtensionManager>();
        // Packages are reloaded first because property visibility is looked up from them; with no
        // packages, every widget would look invalid.
        widgetManager.RefreshPackages(project);
        if (!widgetManager.Packages.Any()) {
            return;
        }
        
        // Group all custom widgets by their containing form, looking only at non-system modules
        var widgetsByForm = project.GetModules(ModuleTypeFilter.SourceOrProtected, AppStoreModuleFilter.Exclude)
            .SelectMany(m => m.GetDocuments<FormBase>(false)).SelectMany(fb => fb.GetAllStorageObjects<CustomWidget>())
            // Select all widgets that have invalid/defaulted properties
            .Where(cw => cw.HasInvalidPropertyValues(widgetJsExtensionManager.GetAllVisibleProperties(cw), null))
            // Group all widgets by their containing IFormBase
            .GroupBy(cw => cw.GetForm());
        
        // Remove properties of each custom widget which are no longer relevant, if any
        foreach (var formWidgets in widgetsByForm) {
            foreach (var cw in formWidgets) {
                widgetUpdater.ClearUnusedProperties(cw, null);
            }
            // IDs are fixed after all widgets of the form are cleared, so removed properties are
            // accounted for.
            FixIDs(formWidgets.Key);
        }
    }
}
