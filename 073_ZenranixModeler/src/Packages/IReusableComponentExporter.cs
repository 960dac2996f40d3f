/*
 * Declares exporting a module and extra files into a package file, with optional progress info
 * that defaults to null.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages
{
    public interface IReusableComponentExporter
    {
        void Export(IModule module, System.Collections.Generic.IEnumerable<string> extraFiles, string packageFile, IProgressInfo info = null);
    }
}
