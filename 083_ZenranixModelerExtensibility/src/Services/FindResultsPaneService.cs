using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Shows the usages of an element of the app model in the IDE's find results; the element comes
    /// from the app model, which the IDE does not give extensions yet.
    /// </summary>
    [Service]
    public class FindResultsPaneService : IFindResultsPaneService
    {
        public void ShowUsagesOf(IReferableStructure referableStructure) => throw ExtensionServices.NoAppModel();
    }
}
