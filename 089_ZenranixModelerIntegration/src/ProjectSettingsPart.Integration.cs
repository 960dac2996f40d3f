/*
 * Adds an integration section to the project settings that has no properties of its own, stored as
 * IntegrationProjectSettingsPart.
 */
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Settings", "IntegrationProjectSettingsPart", SdkName = "Settings$IntegrationProjectSettingsPart")]
	public sealed class IntegrationProjectSettingsPart : ProjectSettingsPart
	{
		public IntegrationProjectSettingsPart(IProjectSettings container) : base(container) { }
	}
}
