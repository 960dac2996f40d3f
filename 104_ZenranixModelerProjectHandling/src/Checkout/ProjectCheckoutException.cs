using System;

namespace Zenranix.Modeler.ProjectHandling.Checkout
{
	/// <summary>
	/// Downloading an app failed; the message and its details are shown to the user.
	/// </summary>
	public class ProjectCheckoutException : Exception
	{
		public ProjectCheckoutException(string message, string details = null) : base(message)
		{
			Details = details;
		}

		public string Details { get; }
	}
}
