/*
 * Renders every template file found under the templates directory into the project directory,
 * filling placeholders from one data object built from the project's active configuration, the
 * deployment settings and the compile config. GenerateRunFiles builds that object and hands it,
 * with a map of template names to template paths, to WriteTemplateFiles. That method formats both
 * the relative file name and the file content with the same SmartFormat formatter before replacing
 * the target file. Private Java package names come from a recursive walk over the Java source
 * directory, and a nested formatter adds HTML encoding options to the standard extensions.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;
using SmartFormat;
using SmartFormat.Core.Extensions;
using SmartFormat.Core.Parsing;
using SmartFormat.Core.Settings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using IConfiguration = Zenranix.Modeler.Settings.IConfiguration;

namespace Zenranix.Modeler.Deployment
{
	[Service]
	public class RunFilesGenerator : IRunFilesGenerator
	{
		private readonly IJavaFilesManager javaFilesManager;
		private readonly IFileSystem fileSystem;

		public RunFilesGenerator(IJavaFilesManager javaFilesManager, IFileSystem fileSystem)
		{
			this.javaFilesManager = javaFilesManager;
			this.fileSystem = fileSystem;
		}

		public void GenerateRunFiles(IProject project, DeploymentSettings settings, DeploymentConfig config)
		{
			var installDir = Locations.ZenranixInstallDir.ToUnixStyle();
			IConfiguration configuration = project.Settings.ConfigurationSettings.ActiveConfiguration;
			// Each jar path is wrapped in an object with a Path member so templates can address it
			// by name inside list formatting; paths are relative to the project directory with
			// Unix separators.
			var jarFiles = Directory.GetFiles(Locations.GetUserLibDirectory(project), "*.jar")
				.Select(path => new { Path = path.ToRelativePath(project.ProjectDir).ToUnixStyle() })
				.ToList();
			// The two IPv6 entries are empty when the port is local only, and otherwise hold an
			// extra mapEntry line that starts on a new line. InstallWorkingDirectory is true only
			// when not running on Mono and neither the install directory nor the project directory
			// is a network path.
			var data = new
			{
				InstallDir = installDir,
				InstallRuntimeDir = installDir + "/runtime",
				DeploymentDir = project.DeploymentDir.ToUnixStyle(),
				ProjectDir = project.ProjectDir.ToUnixStyle(),
				NodeHome = installDir + "/modeler/tools/node",
				ProjectSafeName = project.SafeName,
				PrivateJavaPackageNames = GetPrivatePackageNames(project).Select(name => new { Name = name }),
				AdminPort = configuration.AdminPortNumber.ToString(),
				AdminPortIPv6 = configuration.AdminPortOnlyLocal ? "" : $"{Environment.NewLine}<mapEntry key=\"RALMETIX_ADMIN_LISTEN_ADDRESSES\" value=\"*\"/>",
				RuntimePort = configuration.RuntimePortNumber.ToString(),
				RuntimePortIPv6 = configuration.RuntimePortOnlyLocal ? "" : $"{Environment.NewLine}<mapEntry key=\"MXCONSOLE_RUNTIME_LISTEN_ADDRESSES\" value=\"*\"/>",
				Jar = jarFiles,
				FelixCacheDir = "run/felixcache",
				ProjectCompileTargetDir = config.CompileTargetDir,
				Extensions = config.CompileLibs.Select(lib => new { Path = lib, InstallDir = installDir }),
				ProjectBundlesDir = config.ProjectBundlesDir,
				Args = RunUtil.GetJavaArgsList(configuration, settings.JavaExePath).Select(a => new { Arg = a }),
				SrcDir = Locations.GetJavaSourceDirectory(project),
				JavaSourceFiles = javaFilesManager.GetQualifiedNames(project).Select(name => new { Name = name }),
				ClientBuildName = ModelerVersion.GetBuildNumber(),
				InstallWorkingDirectory = !ProcessHelper.IsRunningOnMono && !Locations.IsNetworkPath(Locations.ZenranixInstallDir) && !Locations.IsNetworkPath(project.ProjectDir)
			};

			WriteTemplateFiles(project.ProjectDir, data, GetTemplateFileDic());
		}

		private static IDictionary<string, string> GetTemplateFileDic()
		{
			return GetTemplateFileNames(Locations.TemplatesDir).ToDictionary(pr => pr.Item1, pr => pr.Item2);
		}

		private void WriteTemplateFiles(string outputDirectory, object data, IDictionary<string, string> templateFileDic)
		{
			SmartFormatter formatter = GetSmartFormatter();

			foreach (KeyValuePair<string, string> pair in templateFileDic)
			{
				var templateFileName = pair.Key;
				var templateFilePath = pair.Value;

				// The template's relative name is itself a format string, so a placeholder in a
				// file or folder name produces a project-specific target path.
				string targetFileName = formatter.Format(templateFileName.ToUnixStyle(), data);
				string content = File.ReadAllText(templateFilePath, Encoding.UTF8);
				string text = formatter.Format(content, data);

				var targetFilePath = Path.Combine(outputDirectory, targetFileName);
				WriteOutputFile(targetFilePath, text);
			}
		}

		private static IEnumerable<Tuple<string, string>> GetTemplateFileNames(string templatesDir)
		{
			try
			{
				const string templateSuffix = ".template";

				// Each entry pairs the path relative to the templates directory, minus the suffix,
				// with the full path; for example <templates>/run/start.cmd.template gives the key
				// for run/start.cmd. Directory.GetFiles runs eagerly, so a missing templates
				// directory is caught here and leads to no files being written.
				return Directory.GetFiles(templatesDir, "*" + templateSuffix, SearchOption.AllDirectories)
					.Select(fp => Tuple.Create(
						fp.Substring(0, fp.Length - templateSuffix.Length).ToRelativePath(templatesDir),
						fp));
			}
			catch (DirectoryNotFoundException)
			{
				return Enumerable.Empty<Tuple<string, string>>();
			}
		}

		private static IEnumerable<string> GetPrivatePackageNames(IProject project)
		{
			// The name system always comes first; after it, each top-level folder of the Java
			// source directory is walked recursively.
			var result = new[] {"system"}.Concat(
				Directory.GetDirectories(Locations.GetJavaSourceDirectory(project, false))
					.SelectMany(packageDir => CollectPrivatePackageNames("", packageDir)));
			return result;
		}

		/// <summary>
		/// Yields a folder's dotted package name, prefix included, only when the folder directly
		/// holds files, then recurses into its subfolders with that name plus a dot as the new
		/// prefix. A folder whose name fails strict validation is skipped together with its whole
		/// subtree. For example, src/com/acme/Foo.java yields com.acme but not com, because com
		/// holds no files itself.
		/// </summary>
		private static IEnumerable<string> CollectPrivatePackageNames(string prefix, string directory)
		{
			string name = Path.GetFileName(directory) ?? "";

			if (NameUtil.IsValidName(NameConfig.Strict, name).Failed)
			{
				yield break;
			}

			string packageName = prefix + name;

			if (Directory.GetFiles(directory).Any())
			{
				yield return packageName;
			}

			foreach (string subName in Directory.GetDirectories(directory).SelectMany(subDir => CollectPrivatePackageNames(packageName + ".", subDir)))
			{
				yield return subName;
			}
		}

		private void WriteOutputFile(string targetFilePath, string text)
		{
			// The old file is deleted and the parent directory created before writing, so template
			// subfolders exist in the output.
			fileSystem.DeleteFile(targetFilePath);
			fileSystem.CreateDirectory(Path.GetDirectoryName(targetFilePath));
			fileSystem.WriteAllText(targetFilePath, text);
		}

		private static SmartFormatter GetSmartFormatter()
		{
			var formatter = new SmartFormatter();

			// ThrowError makes any placeholder that cannot be resolved fail the generation instead
			// of being left in the output.
			formatter.Settings.FormatErrorAction = ErrorAction.ThrowError;
			// Formatters are tried in this order, so the HTML encode formats are matched before
			// the catch-all default formatter.
			formatter.AddExtensions(
				new SmartFormat.Extensions.ListFormatter(formatter),
				new SmartFormat.Extensions.PluralLocalizationFormatter("en"),
				new SmartFormat.Extensions.ConditionalFormatter(),
				new SmartFormat.Extensions.TimeFormatter("en"),
				new HtmlEncodeFormatter(),
				//Catch-all formatter MUST always be last!
				new SmartFormat.Extensions.DefaultFormatter()
				);

			formatter.AddExtensions(
				new SmartFormat.Extensions.ReflectionSource(formatter),
				new SmartFormat.Extensions.DictionarySource(formatter),
				//Catch-all source MUST always be last!
				new SmartFormat.Extensions.DefaultSource(formatter));

			// Lets a backslash escape braces in templates, which would otherwise be read as
			// placeholders.
			formatter.Parser.UseAlternativeEscapeChar('\\');
			return formatter;
		}

		/// <summary>
		/// Handles string values whose format text is HtmlEncode, HtmlAttributeEncode or
		/// HtmlAttributeEncodeTwice; returning false for anything else passes the value on to the
		/// next formatter.
		/// </summary>
		private class HtmlEncodeFormatter : IFormatter
		{

			/// <summary>
			/// An empty name lets this formatter be tried on placeholders that name no formatter.
			/// </summary>
			public string[] Names { get; set; } = { "" };


			public bool TryEvaluateFormat(IFormattingInfo formattingInfo)
			{

				var formatResult = formattingInfo.CurrentValue as string;
				if (formatResult == null || formattingInfo.Format == null)
					return false;

				switch (formattingInfo.Format.RawText)
				{
					case "HtmlEncode":
						formattingInfo.Write(HttpUtility.HtmlEncode(formatResult));
						break;

					case "HtmlAttributeEncode":
						formattingInfo.Write(HttpUtility.HtmlAttributeEncode(formatResult));
						break;

					// Encodes twice, so & becomes &amp; and then &amp;amp;.
					case "HtmlAttributeEncodeTwice":
						formattingInfo.Write(HttpUtility.HtmlAttributeEncode(HttpUtility.HtmlAttributeEncode(formatResult)));
						break;

					default:
						return false;
				}

				return true;

			}
		}
	}


}
