/*
 * Runs the deployment steps for a project: preparing folders and the Ant build file, checking for
 * errors, cleaning, copying and generating files, compiling Java and zipping the deployment
 * package. Callers invoke the public methods as phases. The Ant-based phases run the build file
 * that GetBuildFilePath points to, which PrepareDeployment writes. Failures in most phases become
 * DeploymentPhaseException. CompileJava instead returns its Result for the caller to inspect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Processes;
using System.IO;
using Ionic.Zip;

namespace Zenranix.Modeler.Deployment
{
    [Service]
    public class CoreDeploymentWork : ICoreDeploymentWork
    {
        private readonly IMetadataFileGenerator metadataFileGenerator;
        private readonly IEnumerable<ICodeFilesManager> codeFilesManagers;
        private readonly IRunFilesGenerator runFilesGenerator;
        private readonly IFileSystem fileSystem;
        /// <summary>
        /// Built on first use through DeploymentConfigProvider, then shared by the build-file and
        /// run-file generators.
        /// </summary>
        private readonly Lazy<DeploymentConfig> config;
        private readonly IProcessRunner processRunner;
        private readonly IAntBuildGenerator antBuildGenerator;
        private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
        private readonly IProjectChecker projectChecker;
        private readonly IBackgroundChecker backgroundChecker;

        public CoreDeploymentWork(IMetadataFileGenerator metadataFileGenerator, IEnumerable<ICodeFilesManager> codeFilesManagers, IRunFilesGenerator runFilesGenerator, IFileSystem fileSystem, IProcessRunner processRunner, IAntBuildGenerator antBuildGenerator, IFileSystemPluginRegistry fileSystemPluginRegistry, IBackgroundChecker backgroundChecker, IProjectChecker projectChecker)
        {
            this.metadataFileGenerator = metadataFileGenerator;
            this.codeFilesManagers = codeFilesManagers;
            this.runFilesGenerator = runFilesGenerator;
            this.fileSystem = fileSystem;
            this.processRunner = processRunner;
            this.antBuildGenerator = antBuildGenerator;
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
            this.backgroundChecker = backgroundChecker;
            this.projectChecker = projectChecker;
            config = new Lazy<DeploymentConfig>(new DeploymentConfigProvider().GetDeploymentConfig);
        }

        public void PrepareDeployment(IProject project, DeploymentSettings settings, IProgressInfo info)
        {
            info.ReportMessage("Preparing deployment...");

            fileSystemPluginRegistry.CreateFileSystemStructure(project);
            // RunAnt writes its logs into this "log" folder, so it needs to exist before any Ant
            // target runs.
            fileSystem.CreateDirectory(Path.Combine(project.DeploymentDir, "log"));

            antBuildGenerator.GenerateBuildFile(project, settings, config.Value);
        }

        public void CheckForErrors(IProject project, DeploymentSettings settings, IProgressInfo info)
        {
            info.ReportMessage("Checking for errors...");
            // Console mode checks the project directly. Otherwise the background checker's current
            // result is used. A null result is treated as a checker failure rather than "no
            // problems".
            IProblems problems = settings.IsConsoleMode ? projectChecker.Check(project) : backgroundChecker.Check();
            if (problems == null)
            {
                throw new DeploymentException("An error occurred while checking the project for errors.", "");
            }
            if (problems.HasErrors)
            {
                throw new DeploymentCheckException("The project cannot be deployed, because it contains errors.", problems.GetAllProblems());
            }
        }

        public void CleanDeploymentDirectory(IProject project, DeploymentSettings settings, IProgressInfo info)
        {
            info.ReportMessage("Cleaning deployment directory...");

            // The project's temp directory is deleted before Ant's "clean" target runs against the
            // deployment directory.
            fileSystem.DeleteDirectory(Locations.GetTempDirectory(project));
            string buildFilePath = antBuildGenerator.GetBuildFilePath(project);
            Result result = RunAnt(buildFilePath, "clean", project.DeploymentDir, settings.JavaHomeDir, settings.JavaExePath);
            if (!result.Successful)
            {
                // The message carries the combined Ant output captured by RunAnt.
                throw new DeploymentPhaseException("cleaning the deployment directory", result.ErrorMessage);
            }
        }

        public void WriteFiles(IProject project, DeploymentSettings settings, IProgressInfo info, bool generateForLocalDeployment)
        {
            using (Profiling.Start(null))
            {
                info.ReportMessage("Writing files...");
                // Ant's "deploy" target copies files first, and generation runs after it, so
                // generated files are written on top of whatever was copied.
                CopyFiles(project, settings);
                GenerateFiles(project, settings, generateForLocalDeployment);
            }
        }

        public void UpdateFiles(IProject project, IProgressInfo info)
        {
            using (Profiling.Start(null))
            {
                new TranslationBundleGenerator(project).GenerateTranslationBundle();
                // Unlike GenerateFiles, only managers reporting SupportsUpdate run here, and no
                // Ant target, run files or metadata are produced.
                foreach (ICodeFilesManager codeFilesManager in codeFilesManagers.Where(m => m.SupportsUpdate))
                {
                    codeFilesManager.WriteFiles(project);
                }
            }
        }

        private void CopyFiles(IProject project, DeploymentSettings settings)
        {
            using (Profiling.Start(null))
            {
                string buildFilePath = antBuildGenerator.GetBuildFilePath(project);
                Result result = RunAnt(buildFilePath, "deploy", project.DeploymentDir, settings.JavaHomeDir, settings.JavaExePath);
                if (!result.Successful)
                {
                    throw new DeploymentPhaseException("copying files", result.ErrorMessage);
                }
            }
        }

        private void GenerateFiles(IProject project, DeploymentSettings settings, bool generateForLocalDeployment)
        {
            using (Profiling.Start(null))
            {
                foreach (ICodeFilesManager codeFilesManager in codeFilesManagers)
                {
                    codeFilesManager.WriteFiles(project);
                }

                runFilesGenerator.GenerateRunFiles(project, settings, config.Value);

                new TranslationBundleGenerator(project).GenerateTranslationBundle();

                metadataFileGenerator.GenerateMetadataFile(project);

                // config.json and the certificate files are written only for local deployments.
                if (generateForLocalDeployment)
                {
                    ConfigFileGenerator.GenerateConfigFile(project, settings.StartupInfo);
                    new CertificateFilesGenerator(project).GenerateCertificateFiles();
                }
            }
        }

        public Result CompileJava(IProject project, DeploymentSettings settings, bool cleanClassFiles)
        {
            string buildFilePath = antBuildGenerator.GetBuildFilePath(project);
            
            using (Profiling.Start("Zenranix.Modeler.Deployment.CoreDeploymentWork.CompileJava - Clean"))
            {
                if (cleanClassFiles)
                {
                    // The result of this clean target is ignored, so compilation proceeds even if
                    // it fails.
                    RunAnt(buildFilePath, "clean-custom-classes", project.DeploymentDir, settings.JavaHomeDir, settings.JavaExePath);
                }
            }

            using (Profiling.Start("Zenranix.Modeler.Deployment.CoreDeploymentWork.CompileJava - Compile"))
            {
                // Ant receives several space-separated targets. With CheckJavaDependencies set,
                // the target string is "compile checkDependencies package". Otherwise it is
                // "compile package".
                var checkDependencies = settings.CheckJavaDependencies ? " checkDependencies" : "";
                return RunAnt(buildFilePath, "compile" + checkDependencies + " package", project.DeploymentDir, settings.JavaHomeDir, settings.JavaExePath);
            }
        }

        public void BuildDeploymentPackage(IProject project, string mdaFilePath, IProgressInfo info)
        {
            info.ReportMessage("Creating deployment package...");
            try
            {
                fileSystem.CreateDirectory(Path.GetDirectoryName(mdaFilePath));
                using (ZipFile dataSnapshot = TryReadDataSnapshotFile(project))
                using (ZipFile zipFile = ZipUtil.CreateZipFile())
                {
                    // Every top-level folder of the deployment directory except data, run and log
                    // goes into the zip under its own folder name.
                    foreach (string dir in fileSystem.GetDirectories(project.DeploymentDir).Select(Path.GetFileName).Where(dir => dir != "data" && dir != "run" && dir != "log"))
                    {
                        zipFile.AddDirectory(Path.Combine(project.DeploymentDir, dir), dir);
                    }
                    // Without a snapshot file the package simply has no sample data.
                    if (dataSnapshot != null)
                    {
                        AddDataSnapshotContents(zipFile, dataSnapshot);
                    }

                    // Both zips stay open until Save, because snapshot entries are read lazily
                    // while saving.
                    zipFile.Save(mdaFilePath);
                }
            }
            catch (Exception e)
            {
                // Any failure, including an unreadable snapshot, is wrapped with the full
                // exception text.
                throw new DeploymentPhaseException("creating the deployment package", e.ToString());
            }
        }

        private static ZipFile TryReadDataSnapshotFile(IProject project)
        {
            try
            {
                // Only a missing file yields null. Other read errors propagate to
                // BuildDeploymentPackage.
                return ZipFile.Read(VersionControl.RevSnapshotter.GetSnapshotFilePath(project));
            }
            catch (FileNotFoundException)
            {
                return null;
            }
        }

        private static void AddDataSnapshotContents(ZipFile mdaFile, ZipFile dataSnapshotFile)
        {
            foreach (ZipEntry entry in dataSnapshotFile.Entries)
            {
                ZipEntry entry1 = entry;
                // Each entry is copied under model/sampledata. Its stream is opened from the
                // snapshot only when the package is saved, and it is closed after writing.
                mdaFile.AddEntry(Path.Combine("model", "sampledata", entry1.FileName), (name => entry1.OpenReader()), (name, stream) => stream.Close());
            }
        }

        private Result RunAnt(string buildFilePath, string target, string deploymentDir, string javaHomeDir, string javaExePath)
        {
            var processInfo = new ProcessInfo();
            processInfo.FileName = javaExePath;
            processInfo.WorkingDirectory = deploymentDir;

            var antLibDir = Path.Combine(Locations.ToolsDir, "ant");
            var antLauncherPath = Path.Combine(antLibDir, "lib", "ant-launcher.jar");
            // Runs the Ant launcher jar from the tools folder through the given java executable,
            // naming the build file and target(s).
            processInfo.Arguments = "-classpath \"" + antLauncherPath + "\" org.apache.tools.ant.launch.Launcher -buildfile \"" + buildFilePath + "\" " + target;
            processInfo.EnvironmentVariables.Add("ANT_HOME", antLibDir);
            processInfo.EnvironmentVariables.Add("JAVA_HOME", javaHomeDir);

            processInfo.StdoutBuilder = new StringBuilder();
            // Standard error shares the stdout builder, so both streams are interleaved into one
            // output.
            processInfo.StderrBuilder = processInfo.StdoutBuilder;

            ProcessResult processResult = processRunner.RunProcessSynchronously(processInfo);

            // The log name combines build file and target. For example, "build.xml" with target
            // "clean" gives "build_clean_log.txt", and with multiple targets the name contains
            // their spaces.
            string logFileName = Path.GetFileNameWithoutExtension(buildFilePath) + "_" + target + "_log.txt";
            string logFilePath = Path.Combine(deploymentDir, "log", logFileName);
            fileSystem.WriteAllText(logFilePath, processResult.StandardOutput);

            // Success means exit code 0. The captured output is passed as the Result's message
            // either way.
            return Result.Conditional(processResult.ExitCode == 0, processResult.StandardOutput);
        }
    }
}
