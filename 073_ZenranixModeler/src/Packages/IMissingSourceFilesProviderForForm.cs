/*
 * Generates missing source files for a project and lists the missing files of each module.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
    public interface IMissingSourceFilesProviderForForm
    {
        void GenerateMissingSourceFiles(IProject project);
        IEnumerable<string> GetMissingFiles(IModule module);
    }
}
