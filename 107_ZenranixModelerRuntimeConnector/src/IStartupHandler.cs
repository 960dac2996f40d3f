/*
 * Yes/no startup decisions on creating a database and running DDL synchronization.
 */
namespace Zenranix.Modeler.RuntimeConnector;

public interface IStartupHandler
{
	bool ShouldCreateDatabase(string databaseName);

	bool ShouldSynchronizeDatabase(DdlCommands ddlCommands, SynchronizationReason synchronizationReason, int numberOfCommands);
}
