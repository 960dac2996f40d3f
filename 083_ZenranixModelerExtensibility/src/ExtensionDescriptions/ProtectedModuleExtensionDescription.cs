/*
 * Describes an extension packaged in a protected module. The identifier comes from the second item
 * of the module's extension tuple, the name from the first item and the source from the package
 * file name. The lifecycle is always AppLevelProtectedModule, and the extension is never a
 * development extension and always project-specific.
 */
using Zenranix.Modeler.ProtectedModules;

namespace Zenranix.Modeler.Extensibility.ExtensionDescriptions
{
    public class ProtectedModuleExtensionDescription : ExtensionDescription
    {
        // Description for extensions contained in a protected module
        public ProtectedModuleExtensionDescription(IProtectedModule protectedModule)
            : base(protectedModule.Extension.Value.Item2,
                protectedModule.Extension.Value.Item1,
                protectedModule.PackageFileName,
                protectedModule.ApiModule.ModuleSettings.Version,
                ExtensionLifecycle.AppLevelProtectedModule)
        {
        }

        public override bool IsDevExtension()
        {
            return false;
        }

        public override bool IsProjectSpecific()
        {
            return true;
        }
    }
}
