/*
 * Finds which actions in a module have missing files by asking every registered package export
 * checker in turn. Only checkers that report missing files for the module's project contribute.
 * Their action lists are merged, and their source names are joined with " and ".
 * GetActionsWithMissingFiles uses the same path and discards the source name.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages
{
    /// <summary>
    /// Finds the actions in a module with missing files and returns them in a list.
    /// </summary>
    [Service]
    public class ActionsWithMissingFilesFinder : IActionsWithMissingFilesFinder
    {
        private readonly IEnumerable<IPackageExportChecker> packageExportCheckers;

        public ActionsWithMissingFilesFinder(IEnumerable<IPackageExportChecker> packageExportCheckers)
        {
            this.packageExportCheckers = packageExportCheckers;
        }

        public IEnumerable<string> GetActionsWithMissingFiles(IModule module)
        {
            var (actionsWithMissingFiles, _) = GetActionsAndSourcesWithMissingFiles(module);
            return actionsWithMissingFiles;
        }

        public (IEnumerable<string> files, string sourceName)
            GetActionsAndSourcesWithMissingFiles(IModule module)
        {
            IProject project = module.GetProject();

            // A checker is asked for its action list only after HasMissingFiles returns true, so a
            // checker that reports no missing files adds neither actions nor a source name.
            var missingFiles = this.packageExportCheckers
                .Where(pec => pec.HasMissingFiles(project, module))
                .Select(pec => (pec.GetActionsWithMissingFiles(project, module), pec.SourceName))
                .ToList();

            // Aggregate without a seed throws on an empty sequence, so it must run only after this
            // check; for sources "A", "B", "C" it yields "A and B and C".
            if (missingFiles.Any())
            {
                var source = missingFiles.Select(m => m.SourceName)
                    .Aggregate((a, b) => a + " and " + b);

                return (missingFiles.SelectMany(m => m.Item1), source);
            }

            // If no checker reports missing files, the result is an empty list with an empty
            // source name.
            return (new List<string>(), "");
        }
    }
}
