/*
 * Registered as a service, this factory holds the project-independent dependencies injected at
 * construction. For each project passed in, it builds a DataSetJavaFilesProvider over a new
 * DataSetRepository for that project.
 */
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage
{
    [Service]
    internal class DataSetJavaFilesProviderFactory : JavaFilesProviderFactory
    {
        private readonly IFieldNameProvider fieldNameProvider;
        private readonly IFileUpdater fileUpdater;
        private readonly IManualCodeFactory manualCodeFactory;
        private readonly IFileSystem fileSystem;

        public DataSetJavaFilesProviderFactory(IFieldNameProvider fieldNameProvider, IFileUpdater fileUpdater,
            IManualCodeFactory manualCodeFactory, IFileSystem fileSystem)
        {
            this.fieldNameProvider = fieldNameProvider;
            this.fileUpdater = fileUpdater;
            this.manualCodeFactory = manualCodeFactory;
            this.fileSystem = fileSystem;
        }

        public override IJavaFilesProvider CreateCodeFilesProvider(IProject project)
        {
            // A new repository and provider are made on every call, so the factory keeps no
            // project-specific state between projects.
            return new DataSetJavaFilesProvider(project, new DataSetRepository(project), fieldNameProvider, fileUpdater,
                manualCodeFactory, fileSystem);
        }
    }
}
