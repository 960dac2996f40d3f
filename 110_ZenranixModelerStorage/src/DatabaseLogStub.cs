/*
 * A log that discards every message it is given.
 */
namespace Zenranix.Modeler.Storage;

public class DatabaseLogStub : IDatabaseLog
{
	public void Add(string message)
	{
	}
}
