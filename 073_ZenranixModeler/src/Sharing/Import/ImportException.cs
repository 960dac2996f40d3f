/*
 * Exception with a descriptive message, raised when importing a model share fails.
 */
using System;

namespace Zenranix.Modeler.Sharing.Import
{
	internal class ImportException : Exception
	{
		public ImportException(string message) : base(message)
		{
		}
	}
}
