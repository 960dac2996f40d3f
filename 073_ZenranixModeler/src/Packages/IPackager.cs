/*
 * Exports a project directory to a package file using a manifest. protect defaults to false and
 * the progress info to null.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages
{
    public interface IPackager
    {
        void Export(
            string sourceProjectDir,
            IProject project,
            string packageFilePath,
            PackageManifest packageManifest,
            bool protect = false,
            IProgressInfo info = null);
    }
}
