/*
 * Contract for writing a project's suppression rules to a file path and reading rules back from
 * one.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Suppressions;

namespace Zenranix.Modeler.Common.Suppressions
{
    internal interface ISuppressionRulesExporter
    {
        bool Export(IProject project, string path);
        Option<SuppressionRules> Import(string path);
    }
}
