/*
 * Abstract root for storage errors: only subclasses can be thrown, and they may wrap the exception
 * that caused them.
 */
using System;

namespace Zenranix.Modeler.Storage
{
	public abstract class StorageException: ApplicationException
	{
		protected StorageException(string message) : base(message)
		{ }

		protected StorageException(string message, Exception innerException) : base(message, innerException)
		{ }
	}
}
