/*
 * One-time conversion that, in non-system projects, renames the Finished value of the workflow
 * state and workflow task state enumerations to Completed. It builds the two rename pairs,
 * collects the usages of the old values through ConversionHelper, and applies the renames to those
 * usages.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations;

namespace Zenranix.Modeler.Workflows.Conversion
{
	class WorkflowFinishedStateNameConversion : IOneTimeConversion
	{
		public string Name { get { return "WorkflowFinishedStateNameConversion"; } }

		public void Convert(IProject project, ConversionMode mode)
		{
		    if (project.IsSystemProject)
				return;

			// Postprocessing runs before the usage scan, so the scan sees the postprocessed
			// project.
			project.PostprocessProject();

			EnumerationValueIdentifier oldWorkflowFinished = EnumerationValueIdentifier.FromString("System.WorkflowState.Finished");
			EnumerationValueIdentifier oldTaskFinished = EnumerationValueIdentifier.FromString("System.WorkflowTaskState.Finished");
			EnumerationValueIdentifier newWorkflowFinished = EnumerationValueIdentifier.FromString("System.WorkflowState.Completed");
			EnumerationValueIdentifier newTaskFinished = EnumerationValueIdentifier.FromString("System.WorkflowTaskState.Completed");

			var renames = new List<IdentifierRename>
			{
				new IdentifierRename(oldWorkflowFinished, newWorkflowFinished),
				new IdentifierRename(oldTaskFinished, newTaskFinished)
			};

			// Usages of both old values are gathered before any rename is applied.
			var oldUsages = project.CollectUsagesOfOldNames(renames);

			Renamer.ApplyRenames(renames, oldUsages);
		}
	}
}
