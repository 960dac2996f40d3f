/*
 * Produces a new, empty StaticAssistConfiguration each time the project user settings ask this
 * factory for its part.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Configuration
{
    using Zenranix.Modeler.ProjectUserSettings;
    using Zenranix.Modeler.Utility;

    [Service]
    public class StaticAssistConfigurationFactory : IProjectUserSettingsPartFactory
    {
        public IProjectUserSettingsPart Create()
        {
            return new StaticAssistConfiguration();
        }
    }
}
