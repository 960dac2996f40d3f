/*
 * Holds widget packages: finds a widget type by id, selects packages for widget ids, refreshes
 * from a project, and exposes a PackagesChanged event.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.WidgetPackages
{
    public interface IWidgetPackageManager
    {
        event System.Action PackagesChanged;

        CustomWidgetType FindWidgetType(string widgetId);
        IEnumerable<WidgetPackage> Packages { get; }

        IEnumerable<WidgetPackage> GetPackages(IEnumerable<string> widgetIds);

        void RefreshPackages(IProject project);
    }
}
