/*
 * Writes suppression rules to a file and reads them back through the project user settings
 * serializer, with file access wrapped in the file system's allowed-path scope. Export marks the
 * rules with serialization version 2 before writing, and Import clears that version again after
 * reading.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Suppressions
{ 
    [Service]
    internal class SuppressionRulesExporter : ISuppressionRulesExporter
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        private readonly IProjectUserSettingsManager projectUserSettingsManager;
        private readonly IFileSystem fileSystem;
        
        public SuppressionRulesExporter(
            IProjectUserSettingsManager projectUserSettingsManager,
            IFileSystem fileSystem)
        {
            this.projectUserSettingsManager = projectUserSettingsManager;
            this.fileSystem = fileSystem;
        }
        
        public bool Export(SuppressionRules suppressionRules, string path)
        {
            bool fileExported = false;

            // The try sits inside the callback, so only failures while serializing or writing are
            // caught and turned into a false result; errors raised by WithAllowedPath itself
            // propagate.
            fileSystem.WithAllowedPath(path, () =>
            {
                try
                {
                    // Set on the caller's object, which keeps it after the call.
                    suppressionRules.SerializationVersion = 2;

                    fileSystem.WriteAllText(path, projectUserSettingsManager.SerializePart(suppressionRules));
                    fileExported = true;
                }
                catch (Exception e)
                {
                    logger.ErrorException($"Failed to export suppression rules to '{path}'.", e);
                }
            });

            return fileExported;
        }

        public Result<SuppressionRules> Import(string path)
        {

            try
            {
                var text = string.Empty;
                fileSystem.WithAllowedPath(path, () => text = fileSystem.ReadAllText(path));
                var suppressionRules = projectUserSettingsManager.DeserializePart<SuppressionRules>(text);
                // Only version 2 is cleared to null; any other version read from the file is kept
                // as is.
                if (suppressionRules.SerializationVersion == 2) suppressionRules.SerializationVersion = null;
                return suppressionRules;
            }
            catch (Exception e)
            {
                logger.ErrorException($"Failed to import suppression rules from '{path}'.", e);
                // Read and parse failures are both logged and returned as a failed Result holding
                // the exception and the path.
                return Result.Failure<SuppressionRules>(
                    e, 
                    "Failed to import suppression rules from '{0}': {1}", path, e.Message
                );
            }
        }
    }
}
