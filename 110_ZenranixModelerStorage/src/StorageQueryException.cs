/*
 * Wraps a database error, putting the query that raised it into the message.
 */
using System.Data.Common;

namespace Zenranix.Modeler.Storage;

public class StorageQueryException : StorageException
{
	public StorageQueryException(string query, DbException innerException)
		: base("An error occurred in the database while executing the following query: " + query, innerException)
	{
	}
}
