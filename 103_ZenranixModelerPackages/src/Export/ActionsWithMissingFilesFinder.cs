/*
 * Gathers, for one module, the actions that the injected export checkers report as having missing
 * files, along with a combined name of the checkers that reported them. Only checkers whose
 * HasMissingFiles returns true are queried for their action lists. GetActionsWithMissingFiles
 * returns only the action part of that pair.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages.Export
{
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

        public (IEnumerable<string>, string) GetActionsAndSourcesWithMissingFiles(IModule module)
        {
            var project = module.GetProject();
            var missingFilesPerChecker =
                packageExportCheckers
                    .Where(pec => pec.HasMissingFiles(project, module))
                    .Select(pec => (pec.GetActionsWithMissingFiles(project, module), pec.SourceName))
                    .ToList();

            if (missingFilesPerChecker.Any())
            {
                // Aggregate throws on an empty sequence, so it runs only inside the Any check;
                // checkers named "A" and "B" give "A and B", and a single checker gives its name
                // unchanged.
                var nameOfSource = missingFilesPerChecker.Select(m => m.SourceName).Aggregate((a, b) => a + " and " + b);
                return (missingFilesPerChecker.SelectMany(m => m.Item1), nameOfSource);
            }

            // When no checker reports missing files, the result is an empty action list and an
            // empty source name.
            return ([], "");
        }
    }
}
