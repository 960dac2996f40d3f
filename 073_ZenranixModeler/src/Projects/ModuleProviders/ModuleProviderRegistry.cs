/*
 * Holds every injected IModuleProvider and lets each one, in enumeration order, add modules to the
 * given project.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Projects.ModuleProviders
{
	[Service]
	internal class ModuleProviderRegistry : PluginBase<ModuleProviderRegistry>
	{
		private readonly IEnumerable<IModuleProvider> providers;

		public ModuleProviderRegistry(IEnumerable<IModuleProvider> providers)
		{
			this.providers = providers;
		}

		public void BuildModules(IProject project)
		{
			foreach (var p in providers)
				p.BuildModules(project);
		}
	}
}
