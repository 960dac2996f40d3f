/*
 * Base class for documents stored in a folder. It derives the folder, module and project through
 * the storage container, and uses the modules help page.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Common
{
	public abstract class ModuleDocument : Document
	{
		public override IFolder? GetFolderBase() => (IFolder)StorageContainer!;
		public override IModule? GetModule() => GetFolderBase()?.GetModule();
		public override IProject? GetProject() => GetModule()?.Container;

		protected ModuleDocument(IFolder container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "modules";
		}
	}
}
