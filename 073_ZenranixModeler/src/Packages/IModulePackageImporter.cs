using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
    public interface IModulePackageImporter
    {
        /// <param name="project">The <see cref="IProject"/> that the package is to be imported into</param>
        /// <param name="info">Contains version information about the package to be imported</param>
        Option<IModule> ImportModule(IProject project, HandlerInfo info);
    }
}
