/*
 * One-time project conversion that hands each dependency migration file in the project's userlib
 * folder to IJavaDependencyMigrationHandler. It skips all work in ModelOnly mode, in headless
 * runs, and when the folder is absent. Each top-level *.migration file is matched by name to a
 * module of the project, and the handler receives the project directory, the bare file name and
 * that module's settings.
 */
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages.Conversions;

public class JavaDependencyConversion : OneTimeConversionBase
{
	private readonly IFileSystem fileSystem;
	private readonly IJavaDependencyMigrationHandler javaDependencyMigrationHandler;
	private readonly IApplicationRunModeProvider applicationRunModeProvider;

	public JavaDependencyConversion(
		IFileSystem fileSystem,
		IJavaDependencyMigrationHandler javaDependencyMigrationHandler,
		IApplicationRunModeProvider applicationRunModeProvider)
	{
		this.fileSystem = fileSystem;
		this.javaDependencyMigrationHandler = javaDependencyMigrationHandler;
		this.applicationRunModeProvider = applicationRunModeProvider;
	}

	public override string Name => nameof(JavaDependencyConversion);

	public override void Convert(IProject project)
	{
		// Does nothing when only the model is converted (userlib stays untouched) or when the application runs headless.
		if (Mode == ConversionMode.ModelOnly || this.applicationRunModeProvider.IsHeadless())
			return;

		var userlibFolder = Path.Combine(project.ProjectDir, "userlib");
		if (!fileSystem.DirectoryExists(userlibFolder))
			return;

		var migrationFiles = fileSystem.EnumerateFilesInDirectory(userlibFolder, "*.migration", SearchOption.TopDirectoryOnly);
		foreach (var migrationFile in migrationFiles)
		{
			// For userlib/MyModule.migration this gives MyModule. The match below is an exact,
			// case-sensitive string comparison, and files with no such module are skipped.
			var moduleName = Path.GetFileNameWithoutExtension(migrationFile);
			var module = project.GetModules(ModuleTypeFilter.All, AppStoreModuleFilter.Both)
				.FirstOrDefault(m => m.Name == moduleName);
			if (module is null)
				continue;

			var migrationFilename = Path.GetFileName(migrationFile);
			// The handler gets the project root and the bare file name, not the full path.
			this.javaDependencyMigrationHandler.HandleMigration(project.ProjectDir, migrationFilename, module.ModuleSettings);
		}
	}
}
