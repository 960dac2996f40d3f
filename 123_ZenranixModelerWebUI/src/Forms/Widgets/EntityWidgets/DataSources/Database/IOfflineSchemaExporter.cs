/*
 * Produces the offline schemas for a project with respect to one navigation profile.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.WebUI.Navigation;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database
{
    public interface IOfflineSchemaExporter
    {
        IEnumerable<OfflineSchema> Export(IProject project, NavigationProfile profile);
    }
}
