/*
 * Applies one userlib migration file to a module's settings, given the project root.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages;

public interface IJavaDependencyMigrationHandler
{
	void HandleMigration(string projectRoot, string migrationFilename, ModuleSettings moduleSettings);
}
