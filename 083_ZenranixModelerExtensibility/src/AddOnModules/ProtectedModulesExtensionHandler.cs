using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility.AddOnModules
{
    /// <summary>
    /// Of the given add-on modules, only those that ship an extension the trust verifier trusts for
    /// this app are loaded: an extension the user did not enable, or whose files changed since, is
    /// left out.
    /// </summary>
    [Service]
    internal class ProtectedModulesExtensionHandler : IProtectedModulesExtensionHandler
    {
        private readonly IExtensionTrustVerifier extensionTrustVerifier;
        private readonly IExtensibilityUtils extensibilityUtils;

        public ProtectedModulesExtensionHandler(IExtensionTrustVerifier extensionTrustVerifier, IExtensibilityUtils extensibilityUtils)
        {
            this.extensionTrustVerifier = extensionTrustVerifier;
            this.extensibilityUtils = extensibilityUtils;
        }

        public IList<IProtectedModule> GetEnabledProtectedModuleExtensions(IProject project, IEnumerable<IProtectedModule> modules)
        {
            return modules.Where(module => module.Extension.HasValue && IsTrusted(project, module)).ToList();
        }

        private bool IsTrusted(IProject project, IProtectedModule module)
        {
            var (folderName, extensionKey) = module.Extension.Value;
            // The same folder the add-on module extension loader loads the extension from.
            var extensionDirectory = Path.Combine(ProjectUtil.ToAbsolutePath(module.Container, Locations.GetProtectedModuleDirectory(module)),
                extensibilityUtils.GetExtensionsDevLoadDirectory(), folderName);
            var modified = extensionTrustVerifier.HasExtensionBeenModified(extensionKey, extensionDirectory, project, out _);
            return extensionTrustVerifier.IsExtensionTrusted(extensionKey, modified, project);
        }
    }
}
