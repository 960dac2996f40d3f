using Zenranix.Modeler.Common;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Shows the usages of an element of the app model in the IDE's find results, as its own Find
    /// usages does.
    /// </summary>
    [Service]
    public class FindResultsPaneService : IFindResultsPaneService
    {
        private readonly IUsageFinder usageFinder;

        public FindResultsPaneService(IUsageFinder usageFinder)
        {
            this.usageFinder = usageFinder;
        }

        public void ShowUsagesOf(IReferableStructure referableStructure) => usageFinder.FindUsages((IIdentifiable)ExtensionModel.OriginalOf(referableStructure));
    }
}
