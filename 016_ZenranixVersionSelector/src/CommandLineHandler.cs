/*
 * Decides what happens at startup from the command-line arguments. A project file or URL yields a
 * required version. If that version is installed, the modeler is launched at once and no form is
 * returned. Otherwise a form lets the user pick a version, and the launch happens when that form
 * closes. With no file or URL the management form is shown, and any VersionSelectorException
 * becomes an information form.
 */
using System;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Ionic.Zip;

namespace Zenranix.VersionSelector
{
	[Service]
	class CommandLineHandler : ICommandLineHandler
	{
		private readonly IProjectMetadataProvider projectMetadataProvider;
		private readonly ICommandLineParser commandLineParser;
		private readonly IMpkHandler mpkHandler;
		private readonly IModelerLauncher modelerLauncher;
		private readonly IDialogs dialogs;
		private readonly IFormFactory formFactory;
		private readonly IModelerCollection modelers;

		public CommandLineHandler(ICommandLineParser commandLineParser, IProjectMetadataProvider projectMetadataProvider, IMpkHandler mpkHandler, IModelerLauncher modelerLauncher, IDialogs dialogs, IFormFactory formFactory, IModelerCollection modelers)
		{
			this.commandLineParser = commandLineParser;
			this.projectMetadataProvider = projectMetadataProvider;
			this.mpkHandler = mpkHandler;
			this.modelerLauncher = modelerLauncher;
			this.dialogs = dialogs;
			this.formFactory = formFactory;
			this.modelers = modelers;
		}

		public VersionSelectorBaseForm HandleCommandLineOptions()
		{
			try
			{
				// The first element is the executable path, so it is skipped before parsing.
				var args = Environment.GetCommandLineArgs().Skip(1);
				var parameters = commandLineParser.ParseCommandLineArguments(args);

				// A file path takes precedence over a URL; the parser already rejects having both.
				if (!string.IsNullOrEmpty(parameters.FilePath))
				{
					return HandleFile(parameters.FilePath);
				}
				
				if (!string.IsNullOrEmpty(parameters.Url))
				{
					return HandleUrl(parameters);
				}

				return ShowManagementUI();
			}
			catch (VersionSelectorException e)
			{
				var writer = new StringWriter();

				// Zip errors show only their message, without the usage text.
				if (e.InnerException is ZipException)
				{
					writer.WriteLine(e.Message);
				}
				else
				{
					writer.WriteLine("There was a problem starting the Version Selector.");

					writer.WriteLine();
					writer.WriteLine(e.Message);

					writer.WriteLine();
					writer.WriteLine("Usage: VersionSelector.exe [OPTIONS]");

					writer.WriteLine();
					writer.WriteLine("Options:");

					// The option set is built with no-op setters only so that it can print its
					// option descriptions.
					commandLineParser
						.GetOptionSet(s => { }, s => { })
						.WriteOptionDescriptions(writer);
				}
				
				return formFactory.CreateInformationForm(writer.ToString());
			}
		}

		private VersionSelectorBaseForm ShowManagementUI()
		{
			var form = formFactory.CreateManagementForm(modelers, "Launch", "Exit");
			// On Cancel the form clears SelectedItem, so this handler receives null.
			form.Closed += () => LaunchModeler(form.SelectedItem, "");
			return form;
		}

		private VersionSelectorBaseForm HandleUrl(CommandLineParameters parameters)
		{
			if (!string.IsNullOrEmpty(parameters.AppId))
			{
				// An app id is checked before a project id; the parser sets at most one of them.
				return HandleVersion(parameters.Version, $"/appstore:{parameters.AppId}", "App Store");
			}

			if (!string.IsNullOrEmpty(parameters.ProjectId))
			{
				return HandleVersion(parameters.Version, $"/teamserver:{parameters.ProjectId}", "Team Server");
			}

			return null;
		}

		private VersionSelectorBaseForm HandleFile(string filePath)
		{
			if (filePath.EndsWith(".mpk", StringComparison.InvariantCultureIgnoreCase))
			{
				// The .mpk is turned into an .mpr path. An empty result ends handling with no
				// form.
				filePath = mpkHandler.ExtractMpr(filePath);
			
				if (string.IsNullOrEmpty(filePath))
				{
					return null;
				}
			}

			if (!filePath.EndsWith(".mpr", StringComparison.InvariantCultureIgnoreCase))
			{
				return null;
			}

			string version = GetProjectVersion(filePath);
			
			if (string.IsNullOrEmpty(version))
			{
				return null;
			}

			// The path is wrapped in quotes for the launch argument. The unquoted path is the
			// location shown if the version is missing.
			return HandleVersion(version, $"\"{filePath}\"", filePath);
		}

		private string GetProjectVersion(string filePath)
		{
			try
			{
				return projectMetadataProvider.GetMetadata(filePath).ProductVersion;
			}
			catch (FileNotFoundException e)
			{
				throw new VersionSelectorException($"Cannot find the file '{filePath}'.", e);
			}
			catch (StorageException e)
			{
				throw new VersionSelectorException($"Cannot determine Zenranix version from the project file '{filePath}'.", e);
			}
		}

		private VersionSelectorBaseForm HandleVersion(string version, string argument, string location)
		{
			if (modelers.HasModeler(version))
			{
				// Unlike LaunchModeler, this call is not wrapped here. A VersionSelectorException
				// from it reaches the catch in HandleCommandLineOptions and becomes an information
				// form.
				modelerLauncher.Launch(modelers.GetModeler(version), argument);
				return null;
			}

			var form = formFactory.CreateVersionNotFoundForm(modelers, location, version);
			
			form.Closed += () =>
			{
				// The version chosen on the form replaces the project's version. If the collection
				// does not have it, nothing is launched.
				version = form.ModelerVersion;
				
				if (modelers.HasModeler(version))
				{
					LaunchModeler(modelers.GetModeler(version), argument);
				}
			};
			
			return form;
		}

		private void LaunchModeler(IModelerInfo modelerInfo, string arguments)
		{
			try
			{
				modelerLauncher.Launch(modelerInfo, arguments);
			}
			catch (VersionSelectorException e)
			{
				dialogs.Info(e.Message, e.ToString());
			}
		}
	}
}
