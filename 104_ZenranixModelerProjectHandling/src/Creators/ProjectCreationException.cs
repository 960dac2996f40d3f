using System;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
	/// <summary>
	/// Creating an app failed; the inner exception, when there is one, tells why (for example
	/// a failed Team Server sign-in or connection).
	/// </summary>
	public class ProjectCreationException : Exception
	{
		public ProjectCreationException(string message) : base(message)
		{
		}

		public ProjectCreationException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
