using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProtectedModules.AppStore
{
	/// <summary>
	/// Keeps the marketplace information of add-on (protected) modules. Such a module is read anew
	/// from its package at every load, so what the marketplace download told about it is kept aside
	/// and put back on the module each time.
	/// </summary>
	public interface IAppStoreInfoManager
	{
		/// <summary>
		/// With information given, it is put on the module and kept; without, the kept information
		/// of a module of that name (if any) is put on it.
		/// </summary>
		Result UpdateAppStoreInformation(IProject project, Option<AppStoreInfo> appStoreInfo, Module module);

		/// <summary>
		/// Forgets the kept information of removed add-on modules.
		/// </summary>
		void CleanupAppStoreInfoForAddOnModules(IProject project, IEnumerable<IProtectedModule> removedModules);
	}
}
