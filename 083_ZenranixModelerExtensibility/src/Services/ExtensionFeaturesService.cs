using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Keeps the extensions that turned themselves off (for this run of the IDE).
    /// </summary>
    [Service]
    public class ExtensionFeaturesService : IExtensionFeaturesService
    {
        private readonly HashSet<ExtensionBase> disabledExtensions = new HashSet<ExtensionBase>();

        public void DisableExtension(ExtensionBase extension)
        {
            disabledExtensions.Add(extension);
        }

        public bool IsDisabled(ExtensionBase extension)
        {
            return disabledExtensions.Contains(extension);
        }
    }
}
