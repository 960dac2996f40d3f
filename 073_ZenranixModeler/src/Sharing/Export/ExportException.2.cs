/*
 * Exception type for export failures that carries only a message.
 */
using System;

namespace Zenranix.Modeler.Sharing.Export
{
	public class ExportException : Exception
	{
		public ExportException(string message) : base(message)
		{
		}
	}
}
