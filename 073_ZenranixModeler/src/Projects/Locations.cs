/*
 * Central set of directory and file names and of path builders for the install, the project and
 * its deployment. Install paths derive from ZenranixInstallDir, which is computed afresh on each
 * access. Project paths combine a project's ProjectDir or DeploymentDir with these names. The
 * remaining methods return relative paths, with protected-module paths lowercased and rooted at
 * the cache directory.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Utility.Processes;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Zenranix.Modeler.Projects
{
	public static class Locations
	{
		/// <summary>
		/// Bare directory and file names, which the members below or callers combine with a base
		/// directory.
		/// </summary>
		public const string JAVA_SOURCE_DIRECTORY_NAME = "javasource";
		public const string JAVASCRIPT_SOURCE_DIRECTORY_NAME = "javascriptsource";
		public const string USER_LIB_DIRECTORY_NAME = "userlib";
		public const string VENDOR_LIB_DIRECTORY_NAME = "vendorlib";
		public const string VENDOR_LIB_TEMP_SUB_DIRECTORY_NAME = "temp";
		public const string VENDOR_LIB_SBOM_FILE_NAME = "vendorlib-sbom";
		public const string VENDOR_LIB_SBOM_FILE_NAME_AND_EXT = VENDOR_LIB_SBOM_FILE_NAME + ".json";
		public const string RESOURCES_DIRECTORY_NAME = "resources";
		public const string DEPLOYMENT_DIRECTORY_NAME = "deployment";
		public const string MDA_DIRECTORY_NAME = "releases";
		public const string PACKAGES_DIRECTORY_NAME = "packages";
		public const string PROXIES_SUB_DIRECTORY_NAME = "proxies";
		public const string SYSTEM_JAVA_SOURCE_SUB_DIRECTORY_NAME = "system";
		public const string NODE_MODULES_DIRECTORY_NAME = "node_modules";
		public const string MODEL_DIRECTORY_NAME = "model";
		public const string LIB_DIRECTORY_NAME = "lib";
		public const string DATA_DIRECTORY_NAME = "data";
		public const string RUN_DIRECTORY_NAME = "run";
		public const string LOG_DIRECTORY_NAME = "log";
		public const string GRADLE_PROJECT_CACHE_DIRECTORY_NAME = ".gradle";
		public const string GRADLE_BUILD_DIRECTORY_NAME = "build";
		public const string NATIVE_MOBILE_DIRECTORY_NAME = "nativemobile";
		public const string NATIVE_MOBILE_BUILDS_DIRECTORY_NAME = "builds";
		// Theme cache directory holding theme related compiled sass files for javascript projects
		public const string THEME_CACHE_DIRECTORY_NAME = "theme-cache";
		public const string CACHE_DIRECTORY_NAME = ".zenranix-cache";
		public const string PROTECTED_MODULES_DIRECTORY_NAME = "modules";
		public const string DEV_EXTENSIONS_DIRECTORY_NAME = "extensions";
		public const string SVN_DIRECTORY_NAME = ".svn"; // old-style vc-repositories
		private const string NODE_DIRECTORY_NAME = "node";
		private const string TMP_DIRECTORY_NAME = "tmp";

		public static string ZenranixInstallDir
		{
			get
			{
				// Returns the parent of the application's base directory, so a base of
				// C:\Z\modeler\ gives C:\Z. At a drive root Parent is null and this throws.
				return new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName;
			}
		}

		public static string DeploymentConfigFile
		{
			get
			{
				// ModelerDir is already rooted, so Path.Combine drops ZenranixInstallDir here and
				// the result is ModelerDir plus the file name. The same holds for the other paths
				// built from ModelerDir.
				return Path.Combine(ZenranixInstallDir, ModelerDir, "deployconfig.json");
			}
		}

		public static string RuntimeDir
		{
			get
			{
				// Runtime sits beside the modeler folder in the install directory, not inside it.
				return Path.Combine(ZenranixInstallDir, "runtime");
			}
		}

		public static string ModelerDir
		{
			get
			{
				return Path.Combine(ZenranixInstallDir, "modeler");
			}
		}

		public static string TorreTixExePath
		{
			get
			{
				// With an install at C:\Z this yields C:\Z\modeler\torretix.exe.
				return Path.Combine(ZenranixInstallDir, ModelerDir, "torretix.exe");
			}
		}

		public static string AntivirusUtilExePath
		{
			get
			{
				return Path.Combine(ZenranixInstallDir, ModelerDir, "msdefenderutil.exe");
			}
		}

		public static string TemplatesDir
		{
			get
			{
				return Path.Combine(ZenranixInstallDir, ModelerDir, "runtemplates");
			}
		}

		public static string ToolsDir
		{
			get
			{
				return Path.Combine(ZenranixInstallDir, ModelerDir, "tools");
			}
		}

		public static string NodeDir
		{
			get
			{
				return Path.Combine(ToolsDir, NODE_DIRECTORY_NAME);
			}
		}

		public static string NodeExecutableFilePath
		{
			get
			{
				// Gives ToolsDir, then node, then the platform subfolder, then node.exe on
				// Windows. On other systems the executable is the file named by
				// NODE_DIRECTORY_NAME.
				return Path.Combine(NodeDir, ProcessHelper.GetPlatformSubfolder(true), RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "node.exe" : NODE_DIRECTORY_NAME);
			}
		}

		public static string GetProjectBundlePath([NotNull] IProject project, string bundleFileName)
		{
			// A deployment directory D and bundle file x.js give D/model/bundles/x.js.
			return Path.Combine(project.DeploymentDir, MODEL_DIRECTORY_NAME, "bundles", bundleFileName);
		}

		public static string GetJavaScriptSourceDirectory()
		{
			// These getters return bare relative names with no base directory, which callers must
			// combine themselves.
			return JAVASCRIPT_SOURCE_DIRECTORY_NAME;
		}

		public static string GetResourcesDirectory()
		{
			return RESOURCES_DIRECTORY_NAME;
		}

		public static string GetUserLibDirectory()
		{
			return USER_LIB_DIRECTORY_NAME;
		}

		public static string GetVendorLibDirectory()
		{
			return VENDOR_LIB_DIRECTORY_NAME;
		}

		public static string GetJavaSourceDirectory()
		{
			return JAVA_SOURCE_DIRECTORY_NAME;
		}

		public static string GetModuleJavaDirectory([NotNull] IModule module)
		{
			// Non-protected modules pass an empty first segment, which Path.Combine skips. Module
			// MyMod gives javasource/mymod, while a protected one gives modules/javasource/mymod.
			return Path.Combine(module.Type == ModuleType.Protected ? PROTECTED_MODULES_DIRECTORY_NAME : "", JAVA_SOURCE_DIRECTORY_NAME, module.Name.ToLowerInvariant());
		}

		public static string GetProtectedModuleApiJavaSourceDirectory()
		{
			// One path shared by all protected modules, unlike the per-package paths below, and
			// without the cache directory prefix.
			return Path.Combine(PROTECTED_MODULES_DIRECTORY_NAME, JAVA_SOURCE_DIRECTORY_NAME);
		}

		public static string GetProtectedModuleJavaScriptSourceDirectory([NotNull] IProtectedModule protectedModule)
		{
			// All protected-module paths are keyed by the lowercased package file name under the
			// cache directory, e.g. ".zenranix-cache/modules/<package>/javascriptsource".
			return Path.Combine(CACHE_DIRECTORY_NAME, PROTECTED_MODULES_DIRECTORY_NAME, protectedModule.PackageFileName.ToLowerInvariant(), JAVASCRIPT_SOURCE_DIRECTORY_NAME);
		}

		public static string GetProtectedModuleJavaDirectory([NotNull] IProtectedModule protectedModule)
		{
			// The implementation module must have loaded, because its name forms the last segment.
			// Package P whose module is Core gives cache directory/modules/p/javasource/core.
			if (protectedModule.ImplementationModule.Failed)
			{
				throw new Exception("Protected module that failed to load does not have a java directory. Module: " + protectedModule.PackageFileName);
			}

			return Path.Combine(GetProtectedModuleJavaSourceDirectory(protectedModule), protectedModule.ImplementationModule.Value.Name.ToLowerInvariant());
		}

		public static string GetProtectedModuleJavaSourceDirectory([NotNull] IProtectedModule protectedModule)
		{
			return Path.Combine(CACHE_DIRECTORY_NAME, PROTECTED_MODULES_DIRECTORY_NAME, protectedModule.PackageFileName.ToLowerInvariant(), JAVA_SOURCE_DIRECTORY_NAME);
		}

		public static string GetProtectedModuleUserLibDirectory([NotNull] IProtectedModule protectedModule)
		{
			return Path.Combine(CACHE_DIRECTORY_NAME, PROTECTED_MODULES_DIRECTORY_NAME, protectedModule.PackageFileName.ToLowerInvariant(), USER_LIB_DIRECTORY_NAME);
		}

		public static string GetProtectedModuleDirectory([NotNull] IProtectedModule protectedModule)
		{
			return Path.Combine(CACHE_DIRECTORY_NAME, PROTECTED_MODULES_DIRECTORY_NAME, protectedModule.PackageFileName.ToLowerInvariant());
		}

		public static string GetProtectedModuleDirectory([NotNull] string packageFileName)
		{
			// Same path as the overload above, for callers that hold only the package file name.
			return Path.Combine(CACHE_DIRECTORY_NAME, PROTECTED_MODULES_DIRECTORY_NAME, packageFileName.ToLowerInvariant());
		}

		public static string GetProtectedModulesDirectory()
		{
			// Parent of all the per-package directories above.
			return Path.Combine(CACHE_DIRECTORY_NAME, PROTECTED_MODULES_DIRECTORY_NAME);
		}

		public static string GetTempDirectory(IProject project)
		{
			// There are two separate temp folders: DeploymentDir/tmp here, and
			// DeploymentDir/data/tmp for Java below.
			return Path.Combine(project.DeploymentDir, TMP_DIRECTORY_NAME);
		}

		public static string GetJavaTempDirectory(IProject project)
		{
			return Path.Combine(project.DeploymentDir, DATA_DIRECTORY_NAME, TMP_DIRECTORY_NAME);
		}

		public static string NativeAppBuilderDirectory
		{
			get
			{
				// Per-user location under LocalApplicationData, independent of both the install
				// and the project.
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zenranix Builder");
			}
		}

		public static string NativeAppBuilderExePath
		{
			get
			{
				return Path.Combine(NativeAppBuilderDirectory, "Builder.exe");
			}
		}

		public static string GetThemeCacheDirectory(IProject project)
		{
			// Lives under ProjectDir, not DeploymentDir.
			return Path.Combine(project.ProjectDir, THEME_CACHE_DIRECTORY_NAME);
		}
	}
}
