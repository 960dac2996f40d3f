/*
 * Storage exception that carries only a message about the stored format.
 */
namespace Zenranix.Modeler.Storage;

public class StorageFormatException : StorageException
{
	public StorageFormatException(string message)
		: base(message)
	{
	}
}
