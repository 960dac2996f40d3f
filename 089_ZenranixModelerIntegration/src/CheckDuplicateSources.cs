/*
 * Scans the entities of every module in the project and reports an error for each group of OData
 * entity sources that share both source document id and remote id. That error is placed on the
 * container of every source in the group. The check has no fields, so nothing needs clearing when
 * the project closes.
 */
namespace Zenranix.Modeler.Integration;

using Zenranix.Modeler.DomainModels;
using System.Linq;
using System.Threading;
using Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.Checks;
using IProjectCheck = Zenranix.Modeler.Projects.Checks.IProjectCheck;

[Service]
public class CheckDuplicateSources : IProjectCheck
{
	public int Weight
	{
		get { return 4; }
	}

	public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
	{
		// OfType drops entities whose source is not an OData entity source, so only OData sources
		// take part in the key comparison.
		var duplicates = project.GetOrderedModules(ModuleTypeFilter.All).Select(module => module.DomainModel)
                                                    .SelectMany(model => model.Entities).Select(entity => entity.Source)
                                                    .OfType<IODataEntitySource>()
                                                    .DuplicatesAsDictionary(source => (source.SourceDocumentId, source.RemoteId));

        foreach (var duplicate in duplicates)
		{
            problems.AddError(ProblemDescriptions.CE6609__REMOTE_ENTITY_WITH_SAME_REMOTE_SOURCE_ALREADY_EXISTS).AtMany(duplicate.Value.Select(source => source.Container));
        }
	}

	public void OnProjectClosed()
	{
	}
}
