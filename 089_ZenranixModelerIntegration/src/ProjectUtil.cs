/*
 * An extension lookup that returns the first integration settings part among a project's settings
 * parts, or null when none is present.
 */
using System.Linq;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Settings;
namespace Zenranix.Modeler.Projects
{
	public static partial class ProjectUtil
	{
		internal static IntegrationProjectSettingsPart GetIntegrationPart(this IProjectSettings projectSettings)
		{
			return projectSettings.SettingsParts.OfType<IntegrationProjectSettingsPart>().FirstOrDefault();
		}
	}
}
