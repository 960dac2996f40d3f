/*
 * UI entry point that exports a given project.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
    public interface IProjectPackageExporterUI
    {
        void Export(IProject project);
    }
}
