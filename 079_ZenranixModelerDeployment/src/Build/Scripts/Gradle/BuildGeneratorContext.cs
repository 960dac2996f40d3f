/*
 * Collects everything the Gradle build generator reads (paths, fixed directory names, the Java
 * version and jar and template exclusions) from the project, the deployment config and the
 * deployment settings, and exposes it as read-only properties. Scalar values are copied in the
 * constructor. JarExclusions and ProtectedModules hold deferred LINQ queries, so they read the
 * project's exclusion settings each time they are enumerated rather than at construction.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Settings.JarDeployment;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.Deployment.Build.Scripts.Gradle
{
    public class BuildGeneratorContext : IBuildGeneratorContext
    {
	    public BuildGeneratorContext(IProject project, DeploymentConfig deploymentConfig, DeploymentSettings deploymentSettings)
	    {
		    JavaVersion = project.Settings.RuntimeSettings.JavaVersion;
		    ZenranixInstallDir = Locations.ZenranixInstallDir;
            TemplatesDir = Locations.TemplatesDir;
		    // The result depends only on the deployment mode, which is read here once.
		    RunTemplateExclusions = GetRunTemplateExclusions(deploymentSettings);
		    DeploymentDirectoryName = "deployment";
		    ModelDirectoryName = "model";
		    ResourcesDirectoryName = "resources";
		    JavaSourceDirectoryName = "javasource";
		    LibDirectoryName = "lib";
		    UserlibDirectoryName = "userlib";
		    VendorlibDirectoryName = "vendorlib";

		    DeploymentDir = project.DeploymentDir;
		    ProjectName = project.Name;
		    ProjectSafeName = project.SafeName;
		    ProjectDir = project.ProjectDir;
		    DataDir = project.DataDir;
		    DataSnapshotFile = RevSnapshotter.GetSnapshotFilePath(project);
		    // Because this is a deferred query, later changes to the project's exclusion list show
		    // up when it is enumerated.
		    JarExclusions = GetExcludedJars(project);
		    ProtectedModules = GetProtectedModules(project);

		    RunDir = deploymentConfig.RunDir;
		    CompileTargetDir = deploymentConfig.CompileTargetDir;
		    CompileLibs = deploymentConfig.CompileLibs;

		    GenerateFullJavaDebugInfo = deploymentSettings.GenerateFullJavaDebugInfo;
	    }

	    public JavaVersion JavaVersion { get; }
	    public string DeploymentDir { get; }
	    public string ProjectName { get; }
	    public string ZenranixInstallDir { get; }
	    public string ProjectSafeName { get; }
	    public string ProjectDir { get; }
	    public string DataDir { get; }
	    public string RunDir { get; }
	    public string CompileTargetDir { get; }
	    public string DeploymentDirectoryName { get; }
	    public IEnumerable<string> CompileLibs { get; }
	    public bool GenerateFullJavaDebugInfo { get; }
	    public string ModelDirectoryName { get; }
	    public string ResourcesDirectoryName { get; }
	    public string JavaSourceDirectoryName { get; }
	    public string LibDirectoryName { get; }
	    public string UserlibDirectoryName { get; }
	    public string VendorlibDirectoryName { get; }
	    public string DataSnapshotFile { get; }
	    public IEnumerable<string> JarExclusions { get; }
	    public IEnumerable<(string baseDirectory, IEnumerable<string> allJars, IEnumerable<string> exclusions)> ProtectedModules { get; }
	    public string TemplatesDir { get; }
	    public IEnumerable<string> RunTemplateExclusions { get; }

	    private static IEnumerable<string> GetRunTemplateExclusions(DeploymentSettings deploymentSettings)
	    {
		   
		    // The template pattern is always present, so Package mode yields two entries and any
		    // other mode yields one.
		    var exclusions = new List<string> { "**/*.template" };
		    if (deploymentSettings.Mode == DeploymentMode.Package)
		    {
			    exclusions.Add("web/index-example.html");
		    }

		    return exclusions;
	    }

		private static IEnumerable<string> GetExcludedJars(IProject project)
		{
			// Only UserLibJarLocation entries are kept, and each is reduced by ToUnixStyle and
			// then Path.GetFileName to its bare file name.
			return project.Settings.JarDeploymentSettings.Exclusions
				.OfType<UserLibJarLocation>()
				.Select(x => Path.GetFileName(x.JarFileName.ToUnixStyle()));
		}
		private static IEnumerable<(string baseDirectory, IEnumerable<string> allJars, IEnumerable<string> exclusions)> GetProtectedModules(IProject project)
		{
			// Each tuple holds the module directory, its deployable jar names and its excluded jar
			// entries, built by the two local functions below.
			return project.GetProtectedModules(false).Select(module => (Zenranix.Modeler.Projects.Locations.GetProtectedModuleDirectory(module), AllJars(module), GetExclusions(module)));

			// Null exclusion settings give an empty sequence. Entries match by module API name and
			// are returned as stored, not reduced to file names.
			IEnumerable<string> GetExclusions(IProtectedModule module)
				=> project.Settings.JarDeploymentSettings.Exclusions
					.EmptyIfNull()
					.OfType<ProtectedModuleJarLocation>()
					.Where(exclusion => exclusion.ModuleName == module.ApiModule.Name)
					.Select(exclusion => exclusion.JarFileName);

			IEnumerable<string> AllJars(IProtectedModule module)
			{
				// Reduced to file names so that the comparison below ignores directories.
				var exclusions = GetExclusions(module).Select(e => Path.GetFileName(e.ToUnixStyle())).ToSet();

				// A null PackageFiles counts as empty. Only paths starting with the user-lib
				// directory are kept, then reduced to file names with excluded names dropped; for
				// example, lib files a.jar and b.jar with b.jar excluded give "a.jar".
				return (module.PackageFiles ?? [])
					.Where(f => f.StartsWith(Zenranix.Modeler.Projects.Locations.GetUserLibDirectory()))
					.Select(f => Path.GetFileName(f.ToUnixStyle()))
					.Where(f => !exclusions.Contains(f));
			}
		}
	}
}
