/*
 * Renders a project's run and build files from template files. GenerateRunFiles collects paths,
 * ports, jar lists, Java package and class names and feature flags into one anonymous data object.
 * Each *.template file found under the templates directory is then formatted with SmartFormat
 * against that object and written below the project directory. Both the template's relative path
 * and its text are formatted, so file names can hold placeholders too. Output files are rewritten
 * on every call, and a missing templates directory yields no files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Versioning;
using SmartFormat;
using SmartFormat.Core.Extensions;
using SmartFormat.Core.Settings;
using SmartFormat.Extensions;

namespace Zenranix.Modeler.Deployment
{
	[Service]
	public class RunFilesGenerator : IRunFilesGenerator
	{
		/// <summary>
		/// Suffix that marks a template file; it is cut from the path to give the output file's
		/// relative name.
		/// </summary>
		private const string _TEMPLATE_EXTENSION = ".template";

		private readonly IJavaFilesManager javaFilesManager;
		private readonly IFileSystem fileSystem;

		public RunFilesGenerator(IJavaFilesManager javaFilesManager, IFileSystem fileSystem)
		{
			this.javaFilesManager = javaFilesManager;
			this.fileSystem = fileSystem;
		}

		public void GenerateRunFiles(IProject project, DeploymentSettings settings, DeploymentConfig config)
		{
			// Install, deployment and project directories and jar paths are turned into
			// forward-slash form before they reach the templates.
			var installDir = PathUtil.ToUnixStyle(Locations.ZenranixInstallDir);
			var configuration = settings.Configuration;

			// Each user-lib jar becomes an object with one name property holding its path relative
			// to the project directory. That is the shape a list placeholder iterates over. This
			// lookup is not guarded, while vendorlib is checked with Directory.Exists and gives an
			// empty list when absent.
			var _userLibRelativeJarFilePaths = Directory.GetFiles(project.ToAbsolutePath(Zenranix.Modeler.Projects.Locations.GetUserLibDirectory()), "*.jar")
				.Select(path => new { name = PathUtil.ToUnixStyle(path.ToRelativePath(project.ProjectDir)) }).ToList();

			var vendorLibDir = project.ToAbsolutePath("vendorlib");
			var _vendorLibJarFilePaths = (Directory.Exists(vendorLibDir) ? Directory.GetFiles(vendorLibDir, "*.jar") : Array.Empty<string>())
				.Select(path => new { name = PathUtil.ToUnixStyle(path.ToRelativePath(project.ProjectDir)) }).ToList();

			// The member names of this object are the placeholder names the templates use. Each
			// OnlyLocalText value is empty when its port is local-only. Otherwise it holds a
			// newline plus a map entry whose value is "*", so a template can insert it
			// unconditionally.
			var data = new
			{
				installDir,
				runtimeDir = $"{installDir}/runtime",
				deploymentDir = PathUtil.ToUnixStyle(project.DeploymentDir),
				projectDir = PathUtil.ToUnixStyle(project.ProjectDir),
				nodeDir = $"{installDir}/modeler/tools/node",
				projectName = project.SafeName,
				privatePackageNames = GetPrivatePackageNames(project).Select(name => new { name = name }),
				adminPortNumber = configuration.AdminPortNumber.ToString(),
				adminPortOnlyLocalText = !configuration.AdminPortOnlyLocal ? $"{Environment.NewLine}<mapEntry key=\"RALMETIX_ADMIN_LISTEN_ADDRESSES\" value=\"*\"/>" : "",
				runtimePortNumber = configuration.RuntimePortNumber.ToString(),
				runtimePortOnlyLocalText = !configuration.RuntimePortOnlyLocal ? $"{Environment.NewLine}<mapEntry key=\"MXCONSOLE_RUNTIME_LISTEN_ADDRESSES\" value=\"*\"/>" : "",
				coreLibJarFilePaths = _userLibRelativeJarFilePaths,
				vendorLibJarFilePaths = _vendorLibJarFilePaths,
				compileTargetDir = config.CompileTargetDir,
				compileLibPaths = config.CompileLibs.Select(lib => new { path = lib, absolutePath = installDir }),
				projectBundleDir = config.ProjectBundlesDir,
				javaArgs = RunUtil.GetJavaArgsList(configuration, settings.JavaExePath).Select(a => new { name = a }),
				javaFilesDir = Zenranix.Modeler.Projects.Locations.GetJavaSourceDirectory(),
				javaFiles = javaFilesManager.GetQualifiedNames(project).Select(name => new { name = name }),
				modelerBuildNumber = ModelerVersion.GetBuildNumber(),
				isWatchmanSupported = NativePackagerUtil.IsWatchmanSupported(Environment.UserName, project.ProjectDir, Locations.ZenranixInstallDir),
				isProtectedModuleAPIAvailable = new
				{
					exists = project.GetProtectedModules(false).Any(),
					directory = Zenranix.Modeler.Projects.Locations.GetProtectedModuleApiJavaSourceDirectory()
				}
			};
			// The templates directory is scanned again on every generation.
			WriteTemplateFiles(project.ProjectDir, data, GetTemplateFileDic());
		}

		private static IDictionary<string, string> GetTemplateFileDic()
		{
			// Keys are output paths relative to the templates directory, with .template removed.
			// Values are the full template paths. Keys come from distinct file paths, so they do
			// not collide.
			var templateFileDic = GetTemplateFileNames(Locations.TemplatesDir).ToDictionary(pr => pr.Item1, pr => pr.Item2);
			return templateFileDic;
		}

		private void WriteTemplateFiles(string outputDirectory, object data, IDictionary<string, string> templateFileDic)
		{
			var formatter = GetSmartFormatter();
			foreach (var pair in templateFileDic)
			{
				var fileName = pair.Key;
				var templateFilePath = pair.Value;
				// The relative name is formatted like the text. For example, the key
				// {projectName}.cmd with projectName "app" is written as app.cmd inside
				// outputDirectory.
				var formattedFileName = formatter.Format(English, PathUtil.ToUnixStyle(fileName), data);
				var template = File.ReadAllText(templateFilePath, Encoding.UTF8);
				// The formatter is set to throw, so an unknown placeholder throws here and ends
				// the loop. Files written for earlier templates remain, and later templates are
				// not written.
				var formattedText = formatter.Format(English, template, data);
				var targetFilePath = Path.Combine(outputDirectory, formattedFileName);

				WriteOutputFile(targetFilePath, formattedText);
			}
		}

		private static IEnumerable<Tuple<string, string>> GetTemplateFileNames(string templatesDir)
		{
			try
			{
				// GetFiles runs eagerly inside the try, so a missing directory is caught here and
				// gives an empty sequence. fp[..^n] drops the trailing .template characters before
				// the path is made relative.
				return Directory.GetFiles(templatesDir, $"*{_TEMPLATE_EXTENSION}", SearchOption.AllDirectories)
					.Select(fp => Tuple.Create(fp[..^_TEMPLATE_EXTENSION.Length].ToRelativePath(templatesDir), fp));
			}
			catch (DirectoryNotFoundException)
			{
				return Enumerable.Empty<Tuple<string, string>>();
			}
		}

		private static IEnumerable<string> GetPrivatePackageNames(IProject project)
		{
			// "system" always comes first, ahead of the names found on disk.
			var reservedPackageNames = new[] { "system" };
			var javaSourceDirectory = project.ToAbsolutePath(Zenranix.Modeler.Projects.Locations.GetJavaSourceDirectory());
			// Each top-level folder of the Java source directory starts its own walk with an empty
			// prefix.
			var privatePackageNames = Directory.GetDirectories(javaSourceDirectory).SelectMany(packageDir => CollectPrivatePackageNames("", packageDir));

			return reservedPackageNames.Concat(privatePackageNames);
		}

		/// <summary>
		/// Walks one folder tree depth-first. A folder whose name fails the strict name check ends
		/// the walk for itself and everything below it. A folder yields its dotted name only if it
		/// directly holds files, then its subfolders follow. Example: for a/b/X.java with no files
		/// directly in a, the walk yields only "a.b".
		/// </summary>
		private static IEnumerable<string> CollectPrivatePackageNames(string prefix, string directory)
		{
			var fileName = Path.GetFileName(directory) ?? "";

			if (NameUtil.IsValidName(NameConfig.Strict, fileName).Failed)
			{
				yield break;
			}

			var packageName = prefix + fileName;

			if (Directory.GetFiles(directory).Any())
			{
				yield return packageName;
			}

			foreach (var name in Directory.GetDirectories(directory).SelectMany(subDir => CollectPrivatePackageNames(packageName + ".", subDir)))
			{
				yield return name;
			}
		}

		private void WriteOutputFile(string targetFilePath, string text)
		{
			// Any existing output is removed first. The parent folder is created because templates
			// can sit in subfolders, and then the new text is written.
			fileSystem.DeleteFile(targetFilePath);
			fileSystem.CreateDirectory(Path.GetDirectoryName(targetFilePath));
			fileSystem.WriteAllText(targetFilePath, text);
		}

		// Plural and time formatting follow English whatever the machine's culture.
		private static readonly System.Globalization.CultureInfo English = System.Globalization.CultureInfo.GetCultureInfo("en");

		private static SmartFormatter GetSmartFormatter()
		{
			// An unknown placeholder fails generation instead of writing half-filled text. Templates
			// escape braces as \{ and \}, which is what StringFormatCompatibility = false parses.
			var formatter = new SmartFormatter(new SmartSettings { Formatter = { ErrorAction = FormatErrorAction.ThrowError }, StringFormatCompatibility = false });
			// HtmlEncodeFormatter declines any value or format text it does not handle, which
			// leaves ordinary placeholders to the other formatters such as DefaultFormatter.
			formatter.AddExtensions(new ListFormatter(), new PluralLocalizationFormatter(), new ConditionalFormatter(),
				new TimeFormatter(), new HtmlEncodeFormatter(), new DefaultFormatter());
			// ReflectionSource resolves placeholder names against the anonymous data object's
			// properties.
			formatter.AddExtensions(new ReflectionSource(), new DictionarySource(), new DefaultSource());
			return formatter;
		}

		private class HtmlEncodeFormatter : IFormatter
		{
			public HtmlEncodeFormatter()
			{
				Names = new[]
				{
					""
				};
			}

			public bool TryEvaluateFormat(IFormattingInfo formattingInfo)
			{
				// Only string values that carry a format part are handled. For example,
				// {projectName:HtmlEncode} writes "<" as "&lt;". Any other case returns false so
				// that another formatter takes the placeholder.
				if (!(formattingInfo.CurrentValue is string strValue) || formattingInfo.Format == null)
				{
					return false;
				}

				switch (formattingInfo.Format.RawText)
				{
					case "HtmlEncode":
						formattingInfo.Write(System.Web.HttpUtility.HtmlEncode(strValue));
						break;
					case "HtmlAttributeEncode":
						formattingInfo.Write(System.Web.HttpUtility.HtmlAttributeEncode(strValue));
						break;
					// Encodes twice, so "&" becomes "&amp;amp;".
					case "HtmlAttributeEncodeTwice":
						formattingInfo.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.HtmlAttributeEncode(strValue)));
						break;
					default:
						return false;
				}

				return true;
			}

			public string[] Names { get; set; }

			// The formatter has no name of its own (Names holds only ""), so it is tried for every
			// placeholder.
			public string Name { get; set; } = "";

			public bool CanAutoDetect { get; set; } = true;
		}
	}
}
