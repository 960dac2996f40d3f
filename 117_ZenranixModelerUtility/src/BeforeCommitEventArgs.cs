/*
 * Cancellable event data carrying the description of the action about to be committed.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Utility
{
	public class BeforeCommitEventArgs : CancelEventArgs
	{
		public BeforeCommitEventArgs(string actionDescription)
		{
			ActionDescription = actionDescription;
		}

		public string ActionDescription { get; private set; }
	}
}
