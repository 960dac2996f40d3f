/*
 * Supplies a new SuppressionRules object on each Create call as a project user settings part.
 */
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Suppressions
{ 
    [Service]
    public class SuppressionRulesFactory : IProjectUserSettingsPartFactory
    {
        public IProjectUserSettingsPart Create()
        {
            return new SuppressionRules();
        }
    }
}
