/*
 * One-time conversion that adds a Java actions settings part, with parameter postfix generation
 * turned on, to the project settings and then calls FixIDs on those settings. Projects without a
 * project settings document are left unchanged.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.JavaActions.Conversions
{
	class JavaActionsSettingsConversion : OneTimeConversionBase
	{
		public override string Name => "JavaActionSettingsConversion";

		public override void Convert(IProject project)
		{
			if (!project.ProjectDocuments.OfType<IProjectSettings>().Any())
				return;

			var projectSettings = project.Settings;

			CreateJavaSettings(projectSettings);
			FixIDs(projectSettings);
		}

		internal void CreateJavaSettings(IProjectSettings projectSettings)
		{
			var javaSettings = new JavaActionsSettings(projectSettings);

			javaSettings.GeneratePostfixesForParameters = true;

			projectSettings.SettingsParts.Add(javaSettings);
		}
	}
}
