/*
 * Holds a button's caption text and the parameterless delegate paired with it.
 */
using System;

namespace Zenranix.Modeler.Utility.NotificationWindows
{
	public class NotificationButton
	{
		public string Text { get; set; }

		public Action Action { get; set; }
	}
}
