/*
 * Declares writing suppression rules to a path, with success reported as a bool, and reading them
 * back as a Result.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ProjectUserSettings;

namespace Zenranix.Modeler.Suppressions
{
    public interface ISuppressionRulesExporter
    {
        bool Export(SuppressionRules suppressionRules, string path);
        Result<SuppressionRules> Import(string path);
    }
}
