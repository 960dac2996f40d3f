/*
 * Carries whether the stories view's controls should be enabled.
 */
using System;

namespace Zenranix.Modeler.Sprintr
{
	public sealed class StoriesControlStateEventArgs : EventArgs
	{
		public bool AreControlsEnabled { get; set; }
	}
}
