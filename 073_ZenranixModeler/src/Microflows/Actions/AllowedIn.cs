/*
 * Flags for where an action may appear; bits combine with OR, so Microflows | Nanoflows is 5.
 */
using System;

namespace Zenranix.Modeler.Microflows.Actions
{
	[Flags]
	public enum AllowedIn
	{
		Microflows = 1 << 0,
		Rules = 1 << 1,
		Nanoflows = 1 << 2
	}
}
