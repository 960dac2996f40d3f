/*
 * One-time project conversion that sets the user entity in the Workflows settings of each
 * non-system project to the system module's user, replacing whatever value was stored.
 */
using System;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Workflows.Settings;

namespace Zenranix.Modeler.Workflows.Conversions
{
	/// <summary>
	/// Sets the UserEntityId to System.User on all existing projects.
	/// </summary>
	public class SetSystemUserTargetConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "SetSystemUserTargetConversion"; }
		}

		public override void Convert(IProject project)
		{
			if (project.IsSystemProject)
				return;

			// The Workflows part is found by type among the project's settings parts and changed
			// in place.
			var workflowSettings = project.Settings.GetPart<WorkflowsProjectSettingsPart>();
			workflowSettings.UserEntityId = SystemModule.UserId;

			FixIDs(project.Settings);
		}
	}
}
