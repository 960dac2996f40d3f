/*
 * Gathers, for a module's project, the actions that each injected export checker reports as having
 * missing files, and joins the names of those checkers into one source string.
 * GetActionsWithMissingFiles delegates to the tuple method and discards the source. When no
 * checker reports missing files, the result is an empty list and an empty source.
 */
using Zenranix.Modeler.Core;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Packages.Export
{
	public interface IActionsWithMissingFilesFinder
	{
		IEnumerable<string> GetActionsWithMissingFiles(IModule module);

		(IEnumerable<string> ActionsWithMissingFiles, string Source) GetActionsAndSourcesWithMissingFiles(IModule module);
	}

	[Utility.Service]
	public class ActionsWithMissingFilesFinder : IActionsWithMissingFilesFinder
	{
		readonly IEnumerable<IPackageExportChecker> packageExportCheckers;
		public ActionsWithMissingFilesFinder(IEnumerable<IPackageExportChecker> packageExportCheckers)
		{
			this.packageExportCheckers = packageExportCheckers;
		}

		public IEnumerable<string> GetActionsWithMissingFiles(IModule module)
		{
			var (actionsWithMissingFiles, _) = GetActionsAndSourcesWithMissingFiles(module);
			return actionsWithMissingFiles;
		}

		public (IEnumerable<string> ActionsWithMissingFiles, string Source) GetActionsAndSourcesWithMissingFiles(IModule module)
		{
			var project = module.GetProject();
			var missingModels = packageExportCheckers
				.Where(pec => pec.HasMissingFiles(project, module))
				.Select(pec => new
				{
					ActionsWithMissingFiles = pec.GetActionsWithMissingFiles(project, module),
					Source = pec.SourceName
				})
				.ToList();

			if (missingModels.Any())
			{
				// Checker names are joined in order, so names A and B give "A and B". The unseeded
				// Aggregate is only reached when the list is non-empty.
				var source = missingModels
					.Select(m => m.Source)
					.Aggregate((a, b) => a + " and " + b);
				return (missingModels.SelectMany(m => m.ActionsWithMissingFiles), source);
			}
			else
			{
				return (new List<string>(), "");
			}
		}
	}
}
