/*
 * Supplies every value GradleBuildTool writes into variables.gradle: directories as paths,
 * directory names as plain strings, the Java version, a debug flag, and the jar and template
 * lists.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Deployment.Build.Scripts
{
    public interface IBuildGeneratorContext
    {
        /// <summary>
        /// Written as an integer through Number().
        /// </summary>
        JavaVersion JavaVersion { get; }

        /// <summary>
        /// Also the directory in which the Gradle files are created.
        /// </summary>
        string DeploymentDir { get; }

        string ProjectName { get; }

        string ZenranixInstallDir { get; }

        string ProjectSafeName { get; }

        string ProjectDir { get; }

        /// <summary>
        /// If this directory is absent while the snapshot file exists, extractDataSnapshot is
        /// written as true.
        /// </summary>
        string DataDir { get; }

        string RunDir { get; }

        string CompileTargetDir { get; }
        string DeploymentDirectoryName { get; }
        /// <summary>
        /// Written as the publicApiJars list.
        /// </summary>
        IEnumerable<string> CompileLibs { get; }
        bool GenerateFullJavaDebugInfo { get; }
        string ModelDirectoryName { get; }
        string ResourcesDirectoryName { get; }
        string JavaSourceDirectoryName { get; }
        string LibDirectoryName { get; }
        string UserlibDirectoryName { get; }
        string VendorlibDirectoryName { get; }

        /// <summary>
        /// B64 compressed data snapshot file with extension .data.
        /// </summary>
        string DataSnapshotFile { get; }

        /// <summary>
        /// Written as the excludedJars list.
        /// </summary>
        IEnumerable<string> JarExclusions { get; }
        /// <summary>
        /// Each module carries its directory, its jars and its own exclusions.
        /// </summary>
        IEnumerable<(string baseDirectory, IEnumerable<string> allJars, IEnumerable<string> exclusions)> ProtectedModules { get; }
        string TemplatesDir { get; }
        /// <summary>
        /// Written as the excludedRunTemplatesFiles list.
        /// </summary>
        IEnumerable<string> RunTemplateExclusions { get; }
    }
}
