/*
 * Changes the settings of a project's source modules for distribution. Each operation edits
 * settings in place inside a try block. Any exception is logged and returned as a
 * DistributionError whose message is built from a resource string, and modules already changed
 * before the exception stay changed.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Distribution
{
    [Service]
    public class DistributionService : IDistributionService
    {
        private readonly ILogger logger;
        
        public DistributionService(ILogManager logManager)
        {
            logger = logManager.GetCurrentClassLogger();
        }

        public Result<Nothing, DistributionError> ConvertSolutionToAppModules(IProject project)
        {
            try
            {
                // Only solution modules that are not hidden are converted. The query runs inside
                // the try, so failures while filtering are caught as well.
                var modules = project.GetModules(ModuleTypeFilter.Source).Where(m => m.IsSolutionModule && m.ModuleSettings.ExportLevel != ModuleExportLevel.Hidden);

                foreach (var module in modules)
                {
                    // Each converted module becomes an add-on exported as source, and its solution
                    // identifier is cleared.
                    module.ModuleSettings.ProtectedModuleType = ProtectedModuleType.AddOn;
                    module.ModuleSettings.ExportLevel = ModuleExportLevel.Source;    //deliver source, but with encrypted warnings
                    module.ModuleSettings.SolutionIdentifier = string.Empty;
                }

                return NewResult.Ok();
            }
            catch (Exception ex)
            {
                // The resource string receives the line break and the exception message as its
                // format arguments.
                var error = new DistributionError(string.Format(Resources.DistributionService_UnableToChangeSolutionToApp, Environment.NewLine, ex.Message));
                logger.Error(error.Message, ex);
                return NewResult.Error(error);
            }
        }

        public Result<Nothing, DistributionError> SetModulesVersion(IProject project, string version)
        {
            try
            {
                // Modules from the app store and add-on modules keep their own version.
                var modules = project.GetModules(ModuleTypeFilter.Source).Where(m => !m.FromAppStore && !m.IsAddOnModule);

                foreach (var module in modules)
                    module.ModuleSettings.Version = version;

                return NewResult.Ok();
            }
            catch (Exception ex)
            {
                var error = new DistributionError(string.Format(Resources.DistributionService_UnableToSetModulesVersion, version, Environment.NewLine, ex.Message));
                logger.Error(error.Message, ex);
                return NewResult.Error(error);
            }
        }
    }
}
