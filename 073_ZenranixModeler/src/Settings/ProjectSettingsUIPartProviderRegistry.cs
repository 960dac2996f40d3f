using System.Collections.Generic;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Settings
{

	/// <summary>
	/// Registry of ProjectSettingsUIPartProviders
	/// </summary>
	[Service]
	class ProjectSettingsUIPartProviderRegistry : GuiPluginBase
	{
		/// <summary>
		/// The instance that can be resolved through the ServiceLocator
		/// </summary>
		public static ProjectSettingsUIPartProviderRegistry Instance
		{
			// Resolved anew from the ServiceLocator on each access, not cached here.
			get { return ServiceLocator.Resolve<ProjectSettingsUIPartProviderRegistry>(); }
		}

		/// <summary>
		/// The providers that are registered at this registry
		/// </summary>
		public IEnumerable<IProjectSettingsUIPartProvider> Providers { get; private set; }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="providers">Providers that have been registered</param>
		public ProjectSettingsUIPartProviderRegistry(IEnumerable<IProjectSettingsUIPartProvider> providers)
		{
			// The providers sequence is stored as given; Init and any other caller enumerate it
			// again on each use.
			Providers = providers;
		}

		/// <summary>
		/// Initializes all settings part providers
		/// </summary>
		public override void Init()
		{
			// Every registered provider gets Init once per registry Init, in the order the
			// sequence yields them.
			foreach (var provider in Providers)
			{
				provider.Init();
			}
		}
	}
}
