/*
 * One-time conversion that passes each workflow document in the project to FixIDs.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.Conversion
{
	class WorkflowUserTaskOnCreatedEventConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "WorkflowUserTaskOnCreatedEventConversion"; }
		}

		public override void Convert(IProject project)
		{
			// Unlike the settings conversions, this one does not skip system projects.
			foreach (Workflow workflow in project.GetDocuments<Workflow>())
			{
				FixIDs(workflow);
			}
		}
	}
}
