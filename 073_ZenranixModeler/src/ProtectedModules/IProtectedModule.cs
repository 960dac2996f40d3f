/*
 * Describes a protected module tied to a package. It holds its owning project, an API module, and
 * an implementation module wrapped in Result because getting it can fail. It also holds the
 * package file names, path and UTC modification time, and an optional extension name and version.
 * Check adds any problems to the supplied collection.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProtectedModules
{
    public interface IProtectedModule
    {
        IProject Container { get; set; }

        Result<Module> ImplementationModule { get; }
        
        Module ApiModule { get; }

        string PackageFileName { get; }
        
        IEnumerable<string> PackageFiles { get; }

        string ProtectedModulePath { get; }
        
        DateTime PackageLastModifiedUtc { get; }
        
        void Check(IProblems problems);

        Option<(string moduleName, string moduleVersion)> Extension { get; }
    }
}
