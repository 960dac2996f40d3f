/*
 * Handles Java action code files by wiring the Java action code generator into the shared
 * code-action file handler. File reading and versioned updates come from the base class.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.JavaActions
{
    [Service]
    internal class JavaActionFileResourceHandler : CodeActionFileResourceHandler<IJavaAction>
    {
        public JavaActionFileResourceHandler(IFileSystem fileSystem, IJavaActionCodeGenerator actionCodeGenerator, IVersionedFileSystemUpdater versionedFileSystemUpdater)
            : base(fileSystem, actionCodeGenerator, versionedFileSystemUpdater)
        {
        }
    }
}
