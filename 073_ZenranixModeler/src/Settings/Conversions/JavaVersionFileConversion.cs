/*
 * Moves a Java version stored in a "java-version" file in the project directory into the project's
 * runtime settings, then deletes the file. A missing file means there is nothing to do. Trimmed
 * contents of "11", "17" or "21" set the matching JavaVersion. Anything else is logged as a
 * warning and leaves the setting unchanged, but the file is still deleted.
 */
using System;
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Settings.Conversions
{
    public class JavaVersionFileConversion : OneTimeConversionBase
    {
        public static readonly string JAVA_VERSION_FILE_NAME = "java-version";
        private readonly IFileSystem fileSystem;
        private readonly ILogger logger;

        public JavaVersionFileConversion(IFileSystem fileSystem, ILogManager logManager)
        {
            this.fileSystem = fileSystem;
            logger = logManager.GetCurrentClassLogger();
        }

        public override string Name => "JavaVersionFileConversion";

        public override void Convert(IProject project)
        {
            var path = Path.Combine(project.ProjectDir, JAVA_VERSION_FILE_NAME);
            if (!fileSystem.FileExists(path))
            {
                return;
            }

            // Any exception while reading, applying or deleting is logged as a warning and not
            // rethrown. If reading or deleting fails, the file stays in place.
            try
            {
                // Trimming lets contents such as " 17\n" still match the "17" case.
                var contents = fileSystem.ReadAllText(path).Trim();
                switch (contents)
                {
                    case "11":
                        project.Settings.RuntimeSettings.JavaVersion = JavaVersion.Java11;
                        break;
                    case "17":
                        project.Settings.RuntimeSettings.JavaVersion = JavaVersion.Java17;
                        break;
                    case "21":
                        project.Settings.RuntimeSettings.JavaVersion = JavaVersion.Java21;
                        break;
                    default:
                        logger.Log(LogLevel.Warning, $"Unexpected contents in {JAVA_VERSION_FILE_NAME} file: {contents}", null);
                        break;
                }

                fileSystem.DeleteFile(path);
            }
            catch (Exception e)
            {
                logger.Log(LogLevel.Warning, $"Error occurred while converting the {JAVA_VERSION_FILE_NAME} file", e);
            }
        }
    }
}
