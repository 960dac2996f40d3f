/*
 * Contract for loading app-level extensions from an extensions root of a project, returning their
 * load info.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extensibility.AddOnModules;
using Zenranix.Modeler.Extensibility.Loading;

namespace Zenranix.Modeler.Extensibility
{
    public interface IAppLevelDevExtensionLoader
    {
        IReadOnlyList<ExtensionLoadInfo> LoadExtensions(IProject project, string extensionsRoot, LoadTrigger loadTrigger);
    }
}
