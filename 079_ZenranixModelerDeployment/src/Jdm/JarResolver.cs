/*
 * Builds a throwaway Gradle project in a temporary folder to download a list of dependency
 * declarations and a CycloneDX bill of materials, then mirrors the result into the open project's
 * vendorlib folder. ResolveDependencies writes build.gradle and settings.gradle and then calls
 * CopyDependencies. CopyDependencies runs Gradle with the copyDependencies and cyclonedxBom tasks
 * under the project's JDK and, on success, replaces vendorlib with the deps output. When the new
 * bill lists the same set of group:name:version entries as the old one, the old text is written
 * back so the file stays unchanged. On failure, ParseResolutionError maps Gradle's error output to
 * a specific exception type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Jdm;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.Deployment.Jdm
{
    [Service]
    public class JarResolver : IJarResolver
    {
        /// <summary>
        /// Matches Gradle's report of a resource it failed to download; group 1 is the quoted URL,
        /// which ParseResolutionError reduces to its host.
        /// </summary>
        private static readonly Regex couldNotGetResourceRegex =
            new Regex("Could not get resource '(.*)'\\.", RegexOptions.Compiled);

        /// <summary>
        /// Matches a missing artifact as three colon-separated parts. The groups are greedy, so
        /// with more than two colons on the line the first group absorbs the extra parts, and the
        /// last group ends at the final period on the line.
        /// </summary>
        private static readonly Regex dependencyResolutionFailureRegex =
            new Regex("Could not find (.*):(.*):(.*)\\.", RegexOptions.Compiled);

        /// <summary>
        /// Plugin version written into build.gradle; ParseResolutionError looks for this same
        /// version in its plugin-not-found text, so the two have to change together.
        /// </summary>
        private const string CYCLONEDX_PLUGIN_VERSION = "1.10.0";
        /// <summary>
        /// Schema version of the generated bill of materials.
        /// </summary>
        private const string CYCLONEDX_SCHEMA_VERSION = "1.4";

        private readonly IProcessRunner processRunner;
        private readonly IFileSystem fileSystem;
        private readonly IGradleLocationProvider gradleLocationProvider;
        private readonly IJavaLocationProvider javaLocationProvider;
        private readonly IProjectManager projectManager;
        private readonly ILogger logger;
        private readonly ModelerSettings settings;

        public JarResolver(IFileSystem fileSystem, IProcessRunner processRunner, IGradleLocationProvider gradleLocationProvider,
            IJavaLocationProvider javaLocationProvider, IProjectManager projectManager, IModelerSettingsManager modelerSettingsManager,
            ILogManager logManager)
        {
            this.fileSystem = fileSystem;
            this.processRunner = processRunner;
            this.gradleLocationProvider = gradleLocationProvider;
            this.javaLocationProvider = javaLocationProvider;
            this.projectManager = projectManager;
            // Only the Settings object read here is used later, for the extra Gradle arguments and
            // the custom repository switch.
            this.settings = modelerSettingsManager.Settings;
            this.logger = logManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Resolves the dependencies of the open project into its vendorlib folder (with the bill
        /// of materials beside them), working in a scratch folder that is removed afterwards. Any
        /// exception becomes an Error result instead of propagating.
        /// </summary>
        public Result<Nothing, DependencySynchronizationException> ResolveDependencies(IEnumerable<string> dependencies)
        {
            // A fresh GUID in the name keeps separate runs from sharing a folder; the finally
            // block removes it whatever the outcome.
            var gradleWorkDir = Path.Combine(Path.GetTempPath(), "zenranix-jdm-" + Guid.NewGuid().ToString("N"));
            try
            {
                var project = projectManager.Project ?? throw new Exception("Trying to get project while there is no project open.");
                var vendorLib = ProjectUtil.ToAbsolutePath(project, "vendorlib");
                var sbomPath = Path.Combine(vendorLib, "vendorlib-sbom.json");
                // The previous bill is read before anything changes, because CopyDependencies
                // clears vendorlib and only this copy lets it restore the old text when the
                // component set is unchanged.
                var maybeOldSbomContents = fileSystem.FileExists(sbomPath) ? Option.From(fileSystem.ReadAllText(sbomPath)) : Option.None;

                // Both scripts are written before the build tool runs; the vendorlib folder is only
                // touched once it succeeded.
                fileSystem.CreateDirectory(gradleWorkDir);
                fileSystem.CreateDirectory(vendorLib);
                GenerateBuildScript(gradleWorkDir, dependencies);
                GenerateSettingsScript(gradleWorkDir);
                // The JDK follows the project's Java version and is handed to Gradle as JAVA_HOME.
                var javaHomeDir = javaLocationProvider.JavaHomeDir(project.Settings.RuntimeSettings.JavaVersion);

                var result = CopyDependencies(gradleWorkDir, vendorLib, javaHomeDir, maybeOldSbomContents);
                // A nonzero exit leaves vendorlib's contents as they were, and the error text
                // Gradle wrote is classified instead; an exception thrown while parsing that text
                // is caught below and ends as the generic error.
                if (result.ExitCode != 0)
                {
                    return NewResult.Error(ParseResolutionError(result.StandardError));
                }

                return NewResult.Ok(Nothing.Default);
            }
            catch (Exception e)
            {
                // Covers a missing project, file system failures and anything thrown while
                // parsing; the full exception text goes into the details.
                return NewResult.Error(new DependencySynchronizationException($"Unknown dependency synchronization error: {e.Message}", e.ToString()));
            }
            finally
            {
                // Cleanup failures are only logged at debug level, so they never replace the
                // result being returned.
                try
                {
                    if (fileSystem.DirectoryExists(gradleWorkDir))
                    {
                        fileSystem.DeleteDirectory(gradleWorkDir);
                    }
                }
                catch (Exception e)
                {
                    logger.DebugException("Unable to remove the dependency resolution folder.", e);
                }
            }
        }

        /// <summary>
        /// Runs Gradle once and, on exit code 0, replaces vendorlib with its output; on any other
        /// exit code vendorlib is not touched and the process result is returned for error parsing.
        /// </summary>
        private ProcessResult CopyDependencies(string gradleWorkDir, string vendorLib, string javaHomeDir, Option<string> maybeOldSbomContents)
        {
            var processInfo = new ProcessInfo
            {
                FileName = this.gradleLocationProvider.GradleExePath,
                WorkingDirectory = gradleWorkDir,
                Arguments = settings.ExtraGradleArguments + " copyDependencies cyclonedxBom"
            };

            processInfo.EnvironmentVariables.Add("JAVA_HOME", javaHomeDir);

            var processResult = this.processRunner.RunProcessSynchronously(processInfo);

            if (processResult.ExitCode == 0)
            {
                // Every file in vendorlib is deleted first, so jars of dropped dependencies do not
                // linger; the deps folder then holds both the jars and vendorlib-sbom.json.
                this.fileSystem.DeleteAllFilesInDirectory(vendorLib);
                this.fileSystem.CopyDirectory(Path.Combine(gradleWorkDir, "deps"), vendorLib);

                // Only runs when a bill existed before the build.
                maybeOldSbomContents.Do(oldSbomContents =>
                {
                    var sbomPath = Path.Combine(vendorLib, "vendorlib-sbom.json");
                    try
                    {
                        var sbomData = Newtonsoft.Json.Linq.JObject.Parse(oldSbomContents);
                        var newSbomData = Newtonsoft.Json.Linq.JObject.Parse(fileSystem.ReadAllText(sbomPath));

                        // The comparison ignores component order and every field except group,
                        // name and version. Example: old components a:x:1 and b:y:2 against new
                        // b:y:2 and a:x:1 give equal sets, so the old text is written back; a new
                        // version 3 of x makes the sets differ and the new file stays.
                        if (CollectComponentCoordinates(sbomData).SetEquals(CollectComponentCoordinates(newSbomData)))
                        {
                            fileSystem.WriteAllText(sbomPath, oldSbomContents);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Read or parse failures land here, and the newly generated bill is then
                        // kept.
                        logger.DebugException("Unable to compare old sbom with new one due to.", ex);
                    }
                });
            }

            return processResult;
        }

        /// <summary>
        /// Turns the components array into a set of group:name:version strings; duplicates collapse
        /// into one entry.
        /// </summary>
        static HashSet<string> CollectComponentCoordinates(Newtonsoft.Json.Linq.JObject sbom) => sbom
                .Value<Newtonsoft.Json.Linq.JArray>("components")
                .Values<Newtonsoft.Json.Linq.JObject>()
                .Select(GetComponentCoordinate)
                .ToSet();

        /// <summary>
        /// A missing field becomes an empty segment, e.g. a component without a group gives
        /// ":name:1.0".
        /// </summary>
        static string GetComponentCoordinate(Newtonsoft.Json.Linq.JObject component) =>
            $"{component.Value<string>("group")}:{component.Value<string>("name")}:{component.Value<string>("version")}";

        /// <summary>
        /// Each dependency string is written verbatim as its own line inside the dependencies
        /// block, so it has to be a valid Gradle dependency declaration.
        /// </summary>
        private void GenerateBuildScript(string gradleWorkDir, IEnumerable<string> dependencies)
        {
            using (var outputStream = fileSystem.OpenNewFileForWriting(Path.Combine(gradleWorkDir, "build.gradle")))
            using (var writer = new StreamWriter(outputStream))
            {
                GeneratePluginsPart(gradleWorkDir, writer);
                writer.WriteLine("configurations { implementation }");
                // When custom repositories are enabled their text replaces mavenCentral()
                // completely.
                writer.WriteLine("repositories {\n" +
                                 this.GenerateCustomRepositories("mavenCentral()") +
                                 "\n}");

                writer.WriteLine("dependencies {");
                writer.WriteLine(string.Join("\n", dependencies));
                writer.WriteLine("}");

                // Copies every resolved file of the implementation configuration into deps, which
                // CopyDependencies later mirrors into vendorlib.
                writer.WriteLine("tasks.register(\"copyDependencies\", Copy) {" +
                                 " from configurations.implementation" +
                                 " into \"deps\"" +
                                 " }");
            }
        }

        /// <summary>
        /// settings.gradle is created even when custom repositories are off and is then left empty;
        /// when they are on, the same repository text also serves plugin resolution, which covers
        /// the CycloneDX plugin.
        /// </summary>
        private void GenerateSettingsScript(string gradleWorkDir)
        {
            using (var outputStream = fileSystem.OpenNewFileForWriting(Path.Combine(gradleWorkDir, "settings.gradle")))
            {
                if(this.settings.UseCustomReposForGradle)
                {
                    using (var writer = new StreamWriter(outputStream))
                    {
                        writer.WriteLine("pluginManagement {\n" +
                                        "repositories {\n" +
                                        this.settings.CustomReposForGradle +
                                        "\n}\n}");
                    }
                }
            }
        }

        /// <summary>
        /// Group and version are fixed values for the generated project.
        /// </summary>
        private void GeneratePluginsPart(string gradleWorkDir, StreamWriter writer)
        {
            writer.WriteLine("plugins {");
            writer.WriteLine($"id \"org.cyclonedx.bom\" version \"{CYCLONEDX_PLUGIN_VERSION}\"");
            writer.WriteLine("id \"jvm-ecosystem\"");
            writer.WriteLine("}");
            writer.WriteLine("group = \"com.zenranix\"");
            writer.WriteLine("version = \"1.0.0\"");

            GenerateCycloneDxPart(gradleWorkDir, writer);
        }

        /// <summary>
        /// Points the bill's output at deps/vendorlib-sbom.json and, after the task runs, strips
        /// the timestamp line so two runs over the same dependencies differ less.
        /// </summary>
        private void GenerateCycloneDxPart(string gradleWorkDir, StreamWriter writer)
        {
            writer.WriteLine("cyclonedxBom {");
            writer.WriteLine("includeConfigs = [\"implementation\"]");
            writer.WriteLine($"destination = file({QuotePath(Path.Combine(gradleWorkDir, "deps"))})");
            writer.WriteLine("projectType = \"application\"");
            writer.WriteLine($"schemaVersion = \"{CYCLONEDX_SCHEMA_VERSION}\"");
            writer.WriteLine("outputFormat = \"json\"");
            writer.WriteLine("outputName = \"vendorlib-sbom\"");
            writer.WriteLine($"includeLicenseText = false");
            writer.WriteLine($"includeBomSerialNumber = false");
            writer.WriteLine("doLast {");
            writer.WriteLine($"def file = new File({QuotePath(Path.Combine(gradleWorkDir, "deps", "vendorlib-sbom.json"))})");
            writer.WriteLine("def lines = file.readLines()");
            // Example: lines A, B, a timestamp line, C give prefix A, B; dropping three lines
            // leaves C, so the file becomes A, B, C. Without a timestamp line the prefix is every
            // line and nothing is dropped.
            writer.WriteLine("def prefix = lines.takeWhile { !it.contains('\"timestamp\"') }");
            writer.WriteLine("def fileContent = prefix + lines.drop(prefix.size() + 1)");
            writer.WriteLine("file.text = fileContent.join(\"\\n\")");
            writer.WriteLine("}");
            writer.WriteLine("}");
        }

        /// <summary>
        /// Returns the fallback only when custom repositories are switched off; otherwise the
        /// configured text is used as is.
        /// </summary>
        private string GenerateCustomRepositories(string fallback)
        {
            if (!this.settings.UseCustomReposForGradle)
            {
                return fallback;
            }

            return this.settings.CustomReposForGradle;
        }

        /// <summary>
        /// Builds a double-quoted Groovy string from the path after ToUnixStyle, escaping each
        /// embedded double quote with a backslash.
        /// </summary>
        internal static string QuotePath(string path) => $"\"{path.ToUnixStyle().Replace("\"", "\\\"")}\"";

        /// <summary>
        /// Checks run from most specific to most general and the first match wins, so a build-file
        /// compile error is reported as a repository problem even if the output also mentions hosts
        /// or artifacts.
        /// </summary>
        public static DependencySynchronizationException ParseResolutionError(string errorOutput)
        {
            if (errorOutput.Contains("Could not compile build file"))
            {
                return new IncorrectRepositoryConfigurationException("Failed to parse repository configuration.", errorOutput);
            }

            if (errorOutput.Contains("because no repositories are defined."))
            {
                return new IncorrectRepositoryConfigurationException("No repositories defined in repository configuration.", errorOutput);
            }

            if (errorOutput.Contains("Plugin [id: 'org.cyclonedx.bom', version: '1.10.0'] was not found"))
            {
                return new RequiredDependencyResolutionFailure("Could not resolve the CycloneDX Gradle plugin", errorOutput);
            }

            // Example error message: Could not get resource 'https://golang.org/golang.org/x/xerrors/@v/list'.

            var unknownHosts = couldNotGetResourceRegex
                .Matches(errorOutput).Cast<Match>()
                .Select(match => new Uri(match.Groups[1].Value).Host)
                .Distinct()
                .ToList();

            // Each URL is reduced to its host and duplicates are removed, so several failures on
            // one server yield one entry; a quoted value that is not an absolute URI makes the Uri
            // constructor throw.
            if (unknownHosts.Count > 0)
            {
                return new UnknownHostFailure("Failed to find some hosts. Either the network is down or the custom repository configuration contains an unknown host name.",
                    errorOutput, unknownHosts);
            }

            // Example: "Could not find g:a:1.0." yields the tuple (g, a, 1.0), since the last
            // group stops before the final period.
            var couldNotFindDependencies = dependencyResolutionFailureRegex
                .Matches(errorOutput).Cast<Match>()
                .Select(match => Tuple.Create(match.Groups[1].Value, match.Groups[2].Value, match.Groups[3].Value))
                .ToList();

            if (couldNotFindDependencies.Count > 0)
            {
                // Example error message: Could not find io.dropwizard:dropwizard-configuration:0.6.2.
                return new DependencyResolutionFailure("Failed to resolve some dependencies.", errorOutput, couldNotFindDependencies);
            }

            // Fallback when none of the known patterns appear.
            return new DependencySynchronizationException("Unknown dependency synchronization error.", errorOutput);
        }
    }
}
