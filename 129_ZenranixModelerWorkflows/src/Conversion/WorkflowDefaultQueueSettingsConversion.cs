/*
 * One-time conversion that lowers the two workflow parallelism settings from their old defaults to
 * new ones, leaving values a user changed untouched; system projects are skipped.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Workflows.Settings;

namespace Zenranix.Modeler.Workflows.Conversion
{
	class WorkflowDefaultQueueSettingsConversion : OneTimeConversionBase
	{
		const int OLD_DEFAULT_WORKFLOW_ENGINE_PARALLELISM = 30;
		const int OLD_DEFAULT_TASK_PARALLELISM = 15;

		public override string Name
		{
			get { return "WorkflowDefaultQueueSettingsConversion"; }
		}

		public override void Convert(IProject project)
		{
			if (project.IsSystemProject)
				return;

			var settings = project.Settings.GetPart<WorkflowsProjectSettingsPart>();
			// Only an exact match with the old default is replaced: 30 becomes 5, while 20 stays
			// 20.
			if (settings.WorkflowEngineParallelism == OLD_DEFAULT_WORKFLOW_ENGINE_PARALLELISM)
				settings.WorkflowEngineParallelism = 5;

			// The same rule applies here, so 15 becomes 3.
			if (settings.DefaultTaskParallelism == OLD_DEFAULT_TASK_PARALLELISM)
				settings.DefaultTaskParallelism = 3;
		}
	}
}
