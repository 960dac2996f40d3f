/*
 * Exports a module plus extra files to a package file, optionally protected, with optional
 * progress reporting.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages
{
    public interface IModulePackageExporter
    {
        void Export(
            IModule sourceModule,
            IEnumerable<string> extraFiles,
            string packageFile,
            bool protect,
            IProgressInfo info = null);
    }
}
