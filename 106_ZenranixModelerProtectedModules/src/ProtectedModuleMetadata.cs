/*
 * Holds the path of a protected module together with either its loaded implementation module or
 * the error that stopped it from loading. Check turns a failed load into an error at the given
 * module and attaches a task that opens the module file's folder in the system file manager.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Processes;
using System.IO;

namespace Zenranix.Modeler.ProtectedModules
{
    class ProtectedModuleMetadata : IProtectedModuleMetadata
    {
        public string ProtectedModulePath { get; }
        public Result<Module> ImplementationModule { get; }

        public ProtectedModuleMetadata(string path, Module implementation)
        {
            ProtectedModulePath = path;
            ImplementationModule = implementation;
        }

        /// <summary>
        /// Used when loading failed, so the message is kept as a failed result for Check to report.
        /// </summary>
        public ProtectedModuleMetadata(string path, string errorMessage)
        {
            ProtectedModulePath = path;
            ImplementationModule = Result.Failure<Module>(errorMessage);
        }

        public void Check(IModule module, IProblems problems)
        {
            // A successful load adds nothing to problems.
            if (ImplementationModule.Failed)
            {
                problems
                    .AddError(ProblemDescriptions.CE1893__PROTECTED_MODULE_COULD_NOT_BE_LOADED(ProtectedModulePath, ImplementationModule.ErrorMessage))
                    .AddTasks(OpenProtectedModulesFolder)
                    .AtModule(module);
            }
        }

        void OpenProtectedModulesFolder(ITaskRegistry taskRegistry)
        {
            taskRegistry.RegisterBasicAction("Show modules folder in Explorer.",
                () =>
                {
                    try
                    {
                        // Opens the directory that holds the module file, not the file itself; any
                        // exception from this is shown in an error dialog and does not propagate.
                        ServiceLocator.Resolve<IProcessRunner>().OpenFolderInFileManager(Path.GetDirectoryName(ProtectedModulePath));
                    }
                    catch (Exception e)
                    {
                        ServiceLocator.Resolve<IDialogs>().Error("Unable to show the protected modules directory.", e.ToString());
                    }
                });
        }
    }
}
