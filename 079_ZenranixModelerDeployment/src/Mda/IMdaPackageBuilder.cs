/*
 * Contract for building a project's package into the given MDA file path while reporting progress.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Deployment.Mda
{
    public interface IMdaPackageBuilder
    {
        void BuildPackage(IProject project, string mdaFilePath, IProgressInfo info);
    }
}
