/*
 * Imports a module package into a project, optionally with app store details, returning an
 * optional module.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages;

public interface IModulePackageImporter
{
	Option<IModule> ImportModule(IProject project, string moduleFilePath);
	Option<IModule> ImportModuleFromAppStore(IProject project, string moduleFilePath, AppStoreInfo appStoreInfo);
}
