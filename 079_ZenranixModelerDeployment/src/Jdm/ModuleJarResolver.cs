/*
 * Resolves a module's jar dependencies by generating a throwaway Gradle build under the open
 * project's vendorlib/temp directory. It writes build.gradle and settings.gradle there, then runs
 * the copyDependencies task with JAVA_HOME pointed at the JDK for the project's Java version. It
 * returns the paths of the jars copied into deps, relative to the project directory. A non-zero
 * Gradle exit is parsed into a resolution error, and any exception becomes a
 * DependencySynchronizationException result. Cleanup is a separate call that deletes the temp
 * directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Jdm;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.Deployment.Jdm;

[Service]
public class ModuleJarResolver : IModuleJarResolver
{
    /// <summary>
    /// This name is used both as the Copy task target in build.gradle and as the folder scanned for
    /// jars, so the two always match.
    /// </summary>
    internal const string DEPS_DIR = "deps";

    private readonly IProcessRunner processRunner;
    private readonly IFileSystem fileSystem;
    private readonly IGradleLocationProvider gradleLocationProvider;
    private readonly IJavaLocationProvider javaLocationProvider;
    private readonly IProjectManager projectManager;
    private readonly ModelerSettings settings;

    public ModuleJarResolver(
        IFileSystem fileSystem,
        IProcessRunner processRunner,
        IGradleLocationProvider gradleLocationProvider,
        IJavaLocationProvider javaLocationProvider,
        IProjectManager projectManager,
        IModelerSettingsManager modelerSettingsManager)
    {
        this.fileSystem = fileSystem;
        this.processRunner = processRunner;
        this.gradleLocationProvider = gradleLocationProvider;
        this.javaLocationProvider = javaLocationProvider;
        this.projectManager = projectManager;
        settings = modelerSettingsManager.Settings;
    }

    public Result<List<string>, DependencySynchronizationException> ResolveDependencies(IModule module)
    {
        try
        {
            var moduleDependencies = module.ModuleDependencies();

            // With no included dependencies, the method returns an empty list without opening a
            // project, writing files or starting Gradle.
            if (!moduleDependencies.Any())
            {
                return NewResult.Ok(new List<string>());
            }

            var project = GetProject();
            var gradleWorkDir = GradleWorkDir(project);

            // The work directory must exist before either script is opened for writing inside it.
            fileSystem.CreateDirectory(gradleWorkDir);
            GenerateBuildScript(gradleWorkDir, moduleDependencies);
            GenerateSettingsScript(gradleWorkDir);
            var javaHomeDir = javaLocationProvider.JavaHomeDir(project.Settings.RuntimeSettings.JavaVersion);

            var result = CopyDependencies(gradleWorkDir, javaHomeDir);
            // Gradle's stderr is handed to JarResolver.ParseResolutionError, so a failed
            // resolution produces a parsed error rather than an exception.
            if (result.ExitCode != 0)
            {
                return NewResult.Error(JarResolver.ParseResolutionError(result.StandardError));
            }
            return NewResult.Ok(
                fileSystem.EnumerateFilesInDirectory(Path.Combine(gradleWorkDir, DEPS_DIR), "*.jar",
                        SearchOption.TopDirectoryOnly)
                    .Select(path => path.ToRelativePath(project.ProjectDir))
                    .ToList()
            );
        }
        catch (Exception e)
        {
            // Catches everything here, including GetProject throwing when no project is open and
            // file or process errors. The message and the full e.ToString() are kept.
            return NewResult.Error(new DependencySynchronizationException($"Unknown dependency synchronization error: {e.Message}", e.ToString()));
        }
    }

    /// <summary>
    /// Throws if no project is open, because GetProject does.
    /// </summary>
    public void Cleanup()
    {
        fileSystem.DeleteDirectory(GradleWorkDir(GetProject()));
    }

    private IProject GetProject()
    {
        return projectManager.Project ?? throw new Exception("Trying to get project while there is no project open.");
    }

    private string GradleWorkDir(IProject project)
    {
        // The work directory is vendorlib/temp resolved against the project, so every resolution
        // reuses the same folder.
        return Path.Combine(ProjectUtil.ToAbsolutePath(project, "vendorlib"), "temp");
    }

    private ProcessResult CopyDependencies(string gradleWorkDir, string javaHomeDir)
    {
        var processInfo = new ProcessInfo();
        processInfo.FileName = gradleLocationProvider.GradleExePath;
        processInfo.WorkingDirectory = gradleWorkDir;
        // The extra Gradle arguments from the settings come before the task name. If they are
        // empty, the arguments start with a space.
        processInfo.Arguments = $"{settings.ExtraGradleArguments} copyDependencies";
        // JAVA_HOME selects which JDK Gradle runs on; the path comes from the project's Java
        // version.
        processInfo.EnvironmentVariables.Add("JAVA_HOME", javaHomeDir);
        return processRunner.RunProcessSynchronously(processInfo);
    }

    private void GenerateBuildScript(string gradleWorkDir, IEnumerable<string> dependencies)
    {
        using var stream = fileSystem.OpenNewFileForWriting(Path.Combine(gradleWorkDir, "build.gradle"));
        using var writer = new StreamWriter(stream);
        // Each dependency string is inserted verbatim as a line. The repositories block holds
        // either the custom repository text or mavenCentral(). The copyDependencies task copies
        // the implementation configuration into deps.
        var buildFileContent = "plugins { id \"jvm-ecosystem\" }\r\n" +
                               "group = \"com.zenranix\"\r\n" +
                               "version = \"1.0.0\"\r\n" +
                               "configurations { implementation }\r\n" +
                               "repositories {" + GenerateCustomRepositories("mavenCentral()") + "}\r\n" +
                               "dependencies {" + string.Join("\n", dependencies) + "}\r\n" +
                               "tasks.register(\"copyDependencies\", Copy) { from configurations.implementation into \"" + DEPS_DIR + "\" }";
        writer.WriteLine(buildFileContent);
    }

    private void GenerateSettingsScript(string gradleWorkDir)
    {
        // settings.gradle is created even when custom repositories are off, and in that case it is
        // left empty.
        using var stream = fileSystem.OpenNewFileForWriting(Path.Combine(gradleWorkDir, "settings.gradle"));
        if (settings.UseCustomReposForGradle)
        {
            using var writer = new StreamWriter(stream);
            // The same custom repository text that build.gradle uses for dependencies is reused
            // for plugin resolution.
            var buildFileContent = "pluginManagement {\nrepositories {\n" + settings.CustomReposForGradle + "\n}\n}";
            writer.WriteLine(buildFileContent);
        }
    }

    private string GenerateCustomRepositories(string fallback)
    {
        // Returns the fallback, mavenCentral(), unless custom repositories are enabled.
        return settings.UseCustomReposForGradle ? settings.CustomReposForGradle : fallback;
    }
}
