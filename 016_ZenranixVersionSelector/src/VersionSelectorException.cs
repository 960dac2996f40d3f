/*
 * Signals version selector failures with a message meant for the user, optionally wrapping the
 * exception that caused it.
 */
using System;

namespace Zenranix.VersionSelector
{
	internal class VersionSelectorException : Exception
	{
		public VersionSelectorException(string message) : base(message)
		{}

		public VersionSelectorException(string message, Exception innerException) : base(message, innerException)
		{}
	}
}
