/*
 * Supplies Java-specific file details to ActionFileInfo: the ".java" extension and the module
 * directory. When only a name is given, the directory is the lowercased module name under the Java
 * source directory, so "MyModule" maps to a "mymodule" folder.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
    [Service]
    public class JavaActionFileInfo : ActionFileInfo, IJavaActionFileInfo
    {
        public override string FileExtension => ".java";

        public override string GetModuleActionDirectory(IModule module) => Locations.GetModuleJavaDirectory(module);

        protected override string GetModuleActionDirectory(string moduleName) => System.IO.Path.Combine(Locations.GetJavaSourceDirectory(), moduleName.ToLowerInvariant());
    }
}
