/*
 * Generates a Gradle build setup in a project's deployment directory and runs Gradle against it.
 * GenerateBuildFile creates the directory, copies an embedded build.gradle resource, writes a
 * variables.gradle "ext" block from the context values, and creates an empty settings.gradle. Run
 * starts the configured Gradle executable on the given targets and polls every 50 ms until the
 * process exits or cancellation is requested. It then writes stdout and stderr to a log file under
 * the deployment directory's "log" folder and turns a nonzero exit code into a failure.
 */
using System.Text;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Settings;
using IProcessRunner = Zenranix.Modeler.Utility.Processes.IProcessRunner;

namespace Zenranix.Modeler.Deployment.Build.Scripts.Gradle
{
    /// <summary> Gradle implementation of IBuildTool </summary>
    [Service]
    public class GradleBuildTool : IBuildTool
    {
        public const string NAME = "Gradle";
        /// <summary>
        /// File names that GenerateBuildFile writes into the deployment directory.
        /// </summary>
        public const string BUILD_GRADLE = "build.gradle";
        public const string VARS_GRADLE = "variables.gradle";
        public const string SETTINGS_GRADLE = "settings.gradle";

        private readonly IFileSystem fileSystem;
        private readonly IProcessRunner processRunner;

        public GradleBuildTool(IFileSystem fileSystem, IProcessRunner processRunner)
        {
            this.fileSystem = fileSystem;
            this.processRunner = processRunner;
        }

        public string Name => NAME;

        /// <summary>
        /// Each helper joins the deployment directory with one fixed file name using the platform
        /// separator.
        /// </summary>
        public static string GetBuildFilePath(string deploymentDir)
        {
            return Path.Combine(deploymentDir, BUILD_GRADLE);
        }

        public static string GetVarsFilePath(string deploymentDir)
        {
            return Path.Combine(deploymentDir, VARS_GRADLE);
        }

        public static string GetSettingsFilePath(string deploymentDir)
        {
            return Path.Combine(deploymentDir, SETTINGS_GRADLE);
        }

        /// <summary>
        /// Wraps the three inputs in a BuildGeneratorContext and delegates to the context overload.
        /// </summary>
        public void GenerateBuildFile(IProject project, DeploymentSettings settings, DeploymentConfig config)
        {
            GenerateBuildFile(new BuildGeneratorContext(project, config, settings));
        }

        public void GenerateBuildFile(IBuildGeneratorContext context)
        {
            // The directory is created first so the three file writes below have a parent to open
            // files in.
            fileSystem.CreateDirectory(context.DeploymentDir);
            GenerateBuildGradle(GetBuildFilePath(context.DeploymentDir));
            // variables.gradle also checks the file system for the data snapshot file and data
            // directory to set extractDataSnapshot.
            GenerateVariablesGradle(GetVarsFilePath(context.DeploymentDir), context);
            GenerateSettingsGradle(GetSettingsFilePath(context.DeploymentDir));
        }

        public Result Run(IProject project, DeploymentSettings settings, string[] targets, IProgressInfo info)
        {
            // The build file path is used only to derive the log file name further down.
            string buildGradlePath = GetBuildFilePath(project.DeploymentDir);
            string deploymentDir = project.DeploymentDir;
            string javaHomeDir = settings.JavaHomeDir;
            string gradleExePath = settings.GradleExePath;
            string extraGradleArguments = settings.ExtraGradleArguments;

            // Example: extra arguments "-q", deployment dir C:\d and targets {"clean","build"}
            // give: --info -q --project-dir "C:\d" clean build.
            var processInfo = new ProcessInfo
            {
                FileName = gradleExePath,
                WorkingDirectory = deploymentDir,
                Arguments = $"--info {extraGradleArguments} --project-dir \"{deploymentDir}\" {String.Join(" ", targets)}",
                StdoutBuilder = new StringBuilder(),
                StderrBuilder = new StringBuilder(),
            };

            // JAVA_HOME is set only in the child process's environment, through processInfo.
            processInfo.EnvironmentVariables.Add("JAVA_HOME", javaHomeDir);

            IGradleProcess gradleProcess = CreateGradleProcess(processInfo);
            // The runner gets processInfo, whose stdout and stderr builders are read once the
            // process has exited.
            processRunner.RunProcessAsynchronously(gradleProcess.GetProcess(), processInfo);

            // This loop blocks the calling thread, checking for cancellation between 50 ms sleeps.
            while (!gradleProcess.HasExited())
            {
                if (info.IsCancellationRequested)
                {
                    // On cancellation the whole process tree is killed and Success is returned at
                    // once, so no log is written.
                    gradleProcess.Kill(true);
                    return Result.Success();
                }

                Thread.Sleep(50);
            }

            string stdoutput = processInfo.StdoutBuilder.ToString();
            string stderror = processInfo.StderrBuilder.ToString();
            // Example: for build.gradle and targets {"clean","build"} the name is
            // "build_clean_build_gradle_log.txt".
            string fileName = Path.GetFileNameWithoutExtension(buildGradlePath) + "_" + String.Join("_", targets) + "_gradle_log.txt";
            string logpath = Path.Combine(deploymentDir, "log", fileName);

            // The log is written whatever the exit code turns out to be.
            fileSystem.WriteAllText(logpath, stdoutput + Environment.NewLine + stderror);

            if (gradleProcess.ExitCode() != 0)
            {
                // The failure message is stderr, or stdout when stderr is empty or whitespace.
                return Result.Failure(Localizations.NotI18n(string.IsNullOrWhiteSpace(stderror) ? stdoutput : stderror));
            }

            return Result.Success();
        }

        /// <summary>
        /// Virtual, so a subclass can return a different IGradleProcess built from the same
        /// ProcessInfo.
        /// </summary>
        protected virtual IGradleProcess CreateGradleProcess(ProcessInfo processInfo)
        {
            return new GradleProcessWrapper(processRunner.CreateProcess(processInfo));
        }

        /// <summary>
        /// GetType() is the runtime type, so a subclass in another namespace or assembly looks up a
        /// resource named after its own namespace; the resource is copied unchanged.
        /// </summary>
        private void GenerateBuildGradle(string path)
        {
            var assembly = GetType().Assembly;
            var resourceName = GetType().Namespace + ".build.gradle";
            using var resourceStream = assembly.GetManifestResourceStream(resourceName);
            using var stream = fileSystem.OpenNewFileForWriting(path);
            resourceStream.CopyTo(stream);
        }

        /// <summary>
        /// Writes a Groovy "ext { ... }" block, one assignment per line, using the formatting
        /// helpers below.
        /// </summary>
        private void GenerateVariablesGradle(string path, IBuildGeneratorContext context)
        {
            using Stream stream = fileSystem.OpenNewFileForWriting(path);
            using var writer = new StreamWriter(stream);
            writer.WriteLine("ext {");

            writer.WriteLine(IntVariable("zenranixJavaVersion", context.JavaVersion.Number()));
            writer.WriteLine(PathVariable("zenranixInstallDir", context.ZenranixInstallDir));
            writer.WriteLine(StringVariable("projectName", context.ProjectName));
            writer.WriteLine(StringVariable("projectSafeName", context.ProjectSafeName));
            writer.WriteLine(PathVariable("zenranixProjectDir", context.ProjectDir));
            writer.WriteLine(PathVariable("deploymentDir", context.DeploymentDir));
            writer.WriteLine(PathVariable("dataSnapshotFile", context.DataSnapshotFile));
            writer.WriteLine(PathVariable("dataDir", context.DataDir));
            // True only when the snapshot file exists and the data directory does not yet exist.
            writer.WriteLine(BooleanVariable("extractDataSnapshot", fileSystem.FileExists(context.DataSnapshotFile) && !fileSystem.DirectoryExists(context.DataDir)));
            writer.WriteLine(PathVariable("templatesDir", context.TemplatesDir));
            writer.WriteLine(PathVariable("runDir", context.RunDir));
            writer.WriteLine(PathVariable("compileTargetDir", context.CompileTargetDir));
            writer.WriteLine(StringVariable("deploymentDirName", context.DeploymentDirectoryName));
            writer.WriteLine(StringVariable("modelDirName", context.ModelDirectoryName));
            writer.WriteLine(StringVariable("resourcesDirName", context.ResourcesDirectoryName));
            writer.WriteLine(StringVariable("javaSourceDirName", context.JavaSourceDirectoryName));
            writer.WriteLine(StringVariable("libDirName", context.LibDirectoryName));
            writer.WriteLine(StringVariable("userlibDirName", context.UserlibDirectoryName));
            writer.WriteLine(StringVariable("vendorlibDirName", context.VendorlibDirectoryName));

            writer.WriteLine(BooleanVariable("generateFullDebugInfo", context.GenerateFullJavaDebugInfo));
            // Lists go through ListVariable, which writes "[]" when a list is empty.
            writer.WriteLine(ListVariable("excludedRunTemplatesFiles", context.RunTemplateExclusions));
            writer.WriteLine(ListVariable("publicApiJars", context.CompileLibs));
            writer.WriteLine(ListVariable("excludedJars", context.JarExclusions));
            // Each protected module becomes a nested list through MapModuleItem instead of one
            // quoted string.
            writer.WriteLine(ListVariable("protectedModules", context.ProtectedModules, MapModuleItem));

            writer.WriteLine("}");
        }

        private void GenerateSettingsGradle(string path)
        {
            // Opening and immediately disposing the stream leaves settings.gradle as an empty
            // file.
            using var _ = fileSystem.OpenNewFileForWriting(path);
        }

        private static string StringVariable(string name, string value)
        {
            return Variable(name, Quote(value));
        }

        /// <summary>
        /// The path goes through ToUnixStyle before being quoted.
        /// </summary>
        private static string PathVariable(string name, string path)
        {
            return StringVariable(name, path.ToUnixStyle());
        }

        private static string BooleanVariable(string name, bool value)
        {
            // bool.ToString() gives "True" or "False"; lowering it yields the Groovy literals true
            // and false.
            return Variable(name, value.ToString().ToLower());
        }

        private static string IntVariable(string name, int value)
        {
            return Variable(name, $"{value}");
        }

        /// <summary>
        /// Values go through EmptyIfNull first; the default mapper indents each item with two tabs
        /// and quotes it. Example: {"a.jar","b.jar"} yields the line "\tname = [", the lines
        /// "\t\t\"a.jar\"," and "\t\t\"b.jar\"", and the line "\t]".
        /// </summary>
        private static string ListVariable<T>(string name, IEnumerable<T> values, Func<T, string> itemMapper = null)
        {
            var nl = Environment.NewLine;
            var separator = "," + nl;

            var processed = values.EmptyIfNull();
            var statement = String.Join(separator, processed.Select(itemMapper ?? (x => "\t\t" + Quote(x))));
            return Variable(name, String.IsNullOrWhiteSpace(statement) ? "[]" : $"[{nl}{statement}{nl}\t]");
        }

        /// <summary>
        /// Example: ("projectName", "\"App\"") gives a tab followed by projectName = "App".
        /// </summary>
        private static string Variable(string name, string statement)
        {
            return "\t" + name + " = " + statement;
        }

        /// <summary>
        /// Example: ("x", {"a.jar"}, empty) gives a line of two tabs followed by [ "x", ["a.jar"],
        /// [] ].
        /// </summary>
        private static string MapModuleItem((string, IEnumerable<string>, IEnumerable<string>) module)
        {
            string Merge(IEnumerable<string> list) =>
                string.Join(", ", list.Select(Quote));

            return $"\t\t[ {Quote(module.Item1.ToUnixStyle())}, [{Merge(module.Item2)}], [{Merge(module.Item3)}] ]";
        }

        /// <summary>
        /// Only double quotes are escaped, so ab"c becomes "ab\"c"; a null value throws when
        /// ToString is called on it.
        /// </summary>
        internal static string Quote<T>(T value)
        {
            return "\"" + value.ToString().Replace("\"", "\\\"") + "\"";
        }
    }
}
