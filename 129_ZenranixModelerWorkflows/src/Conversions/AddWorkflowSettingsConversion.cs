/*
 * One-time project conversion that adds a new Workflows settings part, built from the project's
 * settings, to the settings parts of each non-system project.
 */
using System;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Workflows.Settings;

namespace Zenranix.Modeler.Workflows.Conversions
{
	/// <summary>
	/// Adds the Workflows specific settings part.
	/// </summary>
	public class AddWorkflowSettingsConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "AddWorkflowSettings"; }
		}

		public override void Convert(IProject project)
		{
			// System projects are skipped, so they never receive the Workflows settings part.
			if (project.IsSystemProject)
				return;

			var settingsPart = new WorkflowsProjectSettingsPart(project.Settings);
			project.Settings.SettingsParts.Add(settingsPart);

			FixIDs(project.Settings);
		}
	}
}
