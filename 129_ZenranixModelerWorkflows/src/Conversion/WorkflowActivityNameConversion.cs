/*
 * One-time conversion that walks each workflow document in the project and passes every activity
 * in it to WorkflowUtils.FixActivityName, along with the usages collected for that workflow.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.Conversion
{
	class WorkflowActivityNameConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "WorkflowActivityNameConversion"; }
		}

		public override void Convert(IProject project)
		{
			foreach (Workflow workflow in project.GetDocuments<Workflow>())
			{
				// Usages are collected once per workflow, so each activity is checked only against
				// its own workflow.
				LocalUsages usages = LocalUsages.Collect(workflow);
				foreach (WorkflowActivity activity in workflow.GetAllStorageObjects<WorkflowActivity>())
					WorkflowUtils.FixActivityName(activity, usages);
			}
		}
	}
}
