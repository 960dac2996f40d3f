/*
 * Project check that visits every module, of any type and whether from the app store or not. It
 * reports an error at a module's settings when that module is not eligible for its own export
 * type.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Utility;
using System.Threading;

namespace Zenranix.Modeler.ProtectedModules
{
    [Service]
    internal class ModuleExportTypeCheck : IProjectCheck
    {
        public int Weight
        {
            get { return 3; }
        }

        public void Check(Core.IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            foreach (var module in project.GetModules(ModuleTypeFilter.All, AppStoreModuleFilter.Both))
            {
                var result = module.HasCorrectExportType();
                if (result.IsError)
                {
                    // The error description comes from the eligibility result, so the message
                    // matches the rule that failed.
                    problems.AddError(result.ErrorValue).At(module.ModuleSettings);
                }
            }
        }

        /// <summary>
        /// The check keeps no state between runs, so there is nothing to reset when a project
        /// closes.
        /// </summary>
        public void OnProjectClosed()
        {
            
        }
    }
}
