/*
 * Concrete storage error for metadata failures, built with a message and the exception that caused
 * it.
 */
using System;

namespace Zenranix.Modeler.Storage
{
	public class StorageMetadataException: StorageException
	{
		public StorageMetadataException(string message, Exception exception) : base(message, exception)
		{ }
	}
}
