using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages;

/// <summary>
/// Provides a handler as a fallback for the default import procedure of a module.
/// </summary>
public interface IDefaultModulePackageImporter
{
	/// <summary>
	/// The default/standard module import procedures for modules without special alternative import handlers.
	/// </summary>
	Option<IModule> ImportModule(IProject project, string moduleFilePath, Option<AppStoreInfo> appStoreInfo);
}
