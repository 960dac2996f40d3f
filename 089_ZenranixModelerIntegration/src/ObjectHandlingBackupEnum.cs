/*
 * Backup object handling choices; Create is value 0 and the default.
 */
namespace Zenranix.Modeler.Integration
{
	public enum ObjectHandlingBackupEnum
	{
		Create,
		Ignore,
		Error
	}
}
