/*
 * One-time conversion that sets the workflow user entity to the System module's user entity when
 * none is set; system projects are skipped.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Workflows.Settings;

namespace Zenranix.Modeler.Workflows.Conversion
{
	class WorkflowDefaultUserEntityConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "WorkflowDefaultUserEntityConversion"; }
		}

		public override void Convert(IProject project)
		{
		    if (project.IsSystemProject)
				return;

			var settings = project.Settings.GetPart<WorkflowsProjectSettingsPart>();
			// An entity that is already chosen is kept, and only null is replaced.
			if (settings.UserEntityId == null)
				settings.UserEntityId = SystemModule.UserId;
		}
	}
}
