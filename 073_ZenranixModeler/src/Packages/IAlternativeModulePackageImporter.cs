/*
 * Marked RegisterAll. CanImportModule tells whether a HandlerInfo suits this importer, and
 * ImportModule imports it into a project.
 */
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages
{
    [RegisterAll]
    public interface IAlternativeModulePackageImporter
    {
        bool CanImportModule(HandlerInfo info);
        void ImportModule(IProject project, HandlerInfo info);
    }
}
