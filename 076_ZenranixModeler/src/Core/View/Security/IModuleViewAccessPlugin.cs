using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Security
{
    /// <summary>
    /// Tab plugins, ordered by Weight and named by Name.
    /// </summary>
    [RegisterAll]
    public interface IModuleViewAccessPlugin
    {
        string Name { get; }

        float Weight { get; }

        /// <summary>
        /// Based on the module and the current security level either show the plugin or not
        /// </summary>
        /// <param name="module">the current module</param>
        /// <param name="securityLevel">the current security level</param>
        /// <returns>should the plugin be shown as a tab</returns>
        bool Show(IModule module, SecurityLevel securityLevel);

        /// <summary>
        /// When for instance the automatic generated version is overridden by export/import,
        /// we don't need to show the tab, because security is configured.
        /// </summary>
        /// <param name="module">the module</param>
        /// <param name="publicIds">for a quick in memory check</param>
        /// <returns>Is configured</returns>
        bool IsConfigured(IModule module, HashSet<IIdentifier> publicIds);

        /// <summary>
        /// Create the tabpage that binds the UI and the underlying module security.
        /// </summary>
        /// <param name="moduleSecurity">the module security</param>
        /// <param name="publicIdsUsages">for a quick in-memory check</param>
        /// <returns>The tab page that binds the UI and the module security.</returns>
        IModuleViewAccessFormTabPage CreateTabPage(ModuleSecurity moduleSecurity, IDictionary<IIdentifier, IEnumerable<IDocumentObject>> publicIdsUsages);
    }
}
