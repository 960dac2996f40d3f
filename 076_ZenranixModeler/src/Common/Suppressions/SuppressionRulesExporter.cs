/*
 * Moves suppression rules between the project user settings and a file. Export serializes the
 * project's SuppressionRules part and writes the text. Import reads the text, deserializes it with
 * the same settings manager and normalizes the version field. Both do their file access inside
 * fileSystem.WithAllowedPath and turn any exception into a logged error plus a false or empty
 * result.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Suppressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using SuppressionRules = Zenranix.Modeler.Suppressions.SuppressionRules;

namespace Zenranix.Modeler.Common.Suppressions
{
    [Service]
    internal class SuppressionRulesExporter : ISuppressionRulesExporter
    {
        private readonly IProjectUserSettingsManager projectUserSettingsManager;
        private readonly IFileSystem fileSystem;
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public SuppressionRulesExporter(IProjectUserSettingsManager projectUserSettingsManager, IFileSystem fileSystem)
        {
            this.projectUserSettingsManager = projectUserSettingsManager;
            this.fileSystem = fileSystem;
        }

        public bool Export(IProject project, string path)
        {
            // Stays false unless WriteAllText returns without throwing.
            var fileExported = false;
            fileSystem.WithAllowedPath(path, () =>
            {
                try
                {
                    var suppressions = projectUserSettingsManager.GetPart<SuppressionRules>(project);
                    // Stamps the exported text with version 2, the value that Import recognizes.
                    suppressions.SerializationVersion = 2;
                    fileSystem.WriteAllText(path, projectUserSettingsManager.SerializePart(suppressions));
                    fileExported = true;
                }
                catch (Exception ex)
                {
                    LoggerUtil.ErrorException(logger, $"Failed to export suppression rules to path {path}.", ex);
                }
            });
            return fileExported;
        }

        public Option<SuppressionRules> Import(string path)
        {
            var input = string.Empty;
            try
            {
                fileSystem.WithAllowedPath(path, () => input = fileSystem.ReadAllText(path));
                var rules = projectUserSettingsManager.DeserializePart<SuppressionRules>(input);
                // A file written by Export carries version 2, which is reset to the type's default
                // before the rules are returned; any other version is kept as read.
                if (rules.SerializationVersion == 2)
                {
                    rules.SerializationVersion = default;
                }

                return rules;
            }
            catch(Exception ex)
            {
                // Read and parse failures both end here, and callers get Option.None and show
                // their own message.
                LoggerUtil.ErrorException(logger, $"Failed to import suppression rules from path {path}.", ex);
            }
            return Option.None;
        }
    }
}
