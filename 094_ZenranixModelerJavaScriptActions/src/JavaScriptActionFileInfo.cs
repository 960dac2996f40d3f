/*
 * Locates the .js source directory for a module: protected implementation modules use their
 * protected module's JavaScript source directory, and every other module uses the shared
 * JavaScript source directory.
 */
using System.IO;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions
{
	[Service]
	public class JavaScriptActionFileInfo : ActionFileInfo, IJavaScriptActionFileInfo
	{
		public override string FileExtension
		{
			get { return ".js"; }
		}

		public override string GetModuleActionDirectory(IModule module)
		{
			var treatAsPrivate = module.Type == ModuleType.Protected && module.IsImplementationModule;
			var rootDir = treatAsPrivate ? Locations.GetProtectedModuleJavaScriptSourceDirectory(module.ProtectedModule!.Value) : Locations.GetJavaScriptSourceDirectory();

			// The folder name is the module name lower-cased invariantly, so MyModule gives
			// mymodule.
			return Path.Combine(rootDir, module.Name.ToLowerInvariant());
		}

		protected override string GetModuleActionDirectory(string moduleName)
		{
			return Path.Combine(Locations.GetJavaScriptSourceDirectory(), moduleName.ToLowerInvariant());
		}
	}
}
