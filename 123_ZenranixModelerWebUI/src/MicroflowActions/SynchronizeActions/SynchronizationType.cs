/*
 * Which objects a synchronize action covers: all, only unsynchronized ones, or the selected
 * objects.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.MicroflowActions.SynchronizeActions
{
	public enum SynchronizationType
	{
		[Description("All objects")] All,
		[Description("Unsynchronized objects")] Unsynchronized,
		[Description("Selected object(s)")] Specific
	}
}
