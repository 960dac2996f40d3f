/*
 * Supplies the Java code-generation pipeline with the data sets whose source is Java. For those
 * data sets it lists the generated Java action files, and it pairs each file with the data set's
 * name. It also creates a data-set directory for each source module and writes the Java code.
 * CollectFiles and CollectFilesByActionName both read from the repository and build each JavaFile
 * the same way, from the data set's module and its name parts. CreateDirectories and WriteFiles
 * work from the project instead of the repository, and WriteFiles hands generation to a new
 * DataSetCode built from the same dependencies.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage
{
    internal class DataSetJavaFilesProvider : IJavaFilesProvider
    {
        private IProject project;
        private IDataSetRepository dataSetRepository;
        private IFieldNameProvider fieldNameProvider;
        private IFileUpdater fileUpdater;
        private IManualCodeFactory manualCodeFactory;
        private IFileSystem fileSystem;

        public DataSetJavaFilesProvider(IProject project, IDataSetRepository dataSetRepository,
            IFieldNameProvider fieldNameProvider, IFileUpdater fileUpdater,
            IManualCodeFactory manualCodeFactory, IFileSystem fileSystem)
        {
            this.project = project;
            this.dataSetRepository = dataSetRepository;
            this.fieldNameProvider = fieldNameProvider;
            this.fileUpdater = fileUpdater;
            this.manualCodeFactory = manualCodeFactory;
            this.fileSystem = fileSystem;
        }

        public IEnumerable<JavaFile> CollectFiles(ModuleTypeFilter moduleTypeFilter)
        {
            // Only data sets whose Source is a JavaDataSetSource produce a file, so data sets
            // still on the OQL source that DataSet starts with are skipped. The filtering and the
            // JavaFile construction run only when the result is enumerated.
            return dataSetRepository.GetDataSets(moduleTypeFilter)
                .Where(dataSet => dataSet.Source is JavaDataSetSource)
                .Select(dataSet =>
                {
                    var module = dataSet.GetModule();
                    return new JavaFile(JavaFileKind.JavaAction, module,
                        DataSetCode.GetDataSetNameParts(module, dataSet.Name));
                });
        }

        public IEnumerable<FileAndActionName<JavaFile>> CollectFilesByActionName()
        {
            // This method queries every module type regardless of any filter. ActionName is the
            // data set's plain Name, while the file is built from the module-qualified name parts.
            return dataSetRepository.GetDataSets(ModuleTypeFilter.All)
                .Where(dataSet => dataSet.Source is JavaDataSetSource)
                .Select(dataSet =>
                {
                    var module = dataSet.GetModule();
                    var file = new JavaFile(JavaFileKind.JavaAction, module,
                        DataSetCode.GetDataSetNameParts(module, dataSet.Name));

                    return new FileAndActionName<JavaFile>
                    {
                        File = file,
                        ActionName = dataSet.Name
                    };
                });
        }

        public void CreateDirectories(ModuleTypeFilter moduleTypeFilter)
        {
            // A directory is made for every source module, app store modules included, whether or
            // not that module has any Java data sets.
            var modules = project.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.All);
            foreach (var module in modules)
            {
                var directory = DataSetCode.GetDataSetDirectory(module);
                // DataSetCode gives a project-relative directory, which is resolved to an absolute
                // path before the file system is touched.
                fileSystem.CreateDirectory(project.ToAbsolutePath(directory));
            }
        }

        public void WriteFiles(CancellationToken cancellationToken)
        {
            // A fresh generator is built on each call and is given the project, not the collected
            // list. Which data sets get written is therefore decided inside DataSetCode.
            var code = new DataSetCode(project, fieldNameProvider, fileUpdater, manualCodeFactory, fileSystem);
            code.GenerateJava();
        }
    }
}
